/*
 * Starts a Windows Forms application only when no other process holds a named system mutex, and
 * shows a warning otherwise. Before opening the main window, Main calls
 * StartupInitializer.UCSBcGNzXuqco and then LoadEstablishmentStatus. LoadEstablishmentStatus reads
 * the first line of a file under RepAppli.Sys and sets Moteur.ChaineStatut, and the window opens
 * only when that status is MCO. This order matters because Main reads ChaineStatut right after
 * LoadEstablishmentStatus sets it.
 */
namespace SingleInstanceApp
{
    internal static class Launcher
    {
        [System.STAThread]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void Main()
        {
            bool createdNew;
            // Asking for initial ownership together with createdNew means that when the mutex
            // already exists, createdNew is false and this thread does not own it, so a second
            // launch falls through to the warning box.
            System.Threading.Mutex mutex = new System.Threading.Mutex(true, ResourceStrings.StringLookup.bo(13964), out createdNew);
            if (createdNew)
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                Bootstrap.StartupInitializer.UCSBcGNzXuqco();
                LoadEstablishmentStatus();
                // Any status other than MCO, including SSR and Erreur, skips the main window.
                if (Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineStatut != Quatevia.Pmsi.Paprica.Metier.StatutEtab.MCO)
                {
                    System.Windows.Forms.Application.Exit();
                }
                else
                {
                    System.Windows.Forms.Application.Run(new Quatevia.Pmsi.Paprica.Public());
                }

                // Reached both after Run returns and after the Exit branch, so the owning thread
                // releases the mutex on either path.
                mutex.ReleaseMutex();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(ResourceStrings.StringLookup.bo(14066), ResourceStrings.StringLookup.bo(14154), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void LoadEstablishmentStatus()
        {
            var reader = Quatevia.Pmsi.Paprica.Metier.RepAppli.Sys + ResourceStrings.StringLookup.bo(14184);
            if (System.IO.File.Exists(reader))
            {
                using (var it = new System.IO.StreamReader(reader, System.Text.Encoding.Default))
                {
                    // Only the first line is compared, and any value other than the two expected
                    // ones sets Erreur.
                    var i = it.ReadLine();
                    if (i == ResourceStrings.StringLookup.bo(14208))
                    {
                        Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineStatut = Quatevia.Pmsi.Paprica.Metier.StatutEtab.MCO;
                    }
                    else if (i == ResourceStrings.StringLookup.bo(14224))
                    {
                        Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineStatut = Quatevia.Pmsi.Paprica.Metier.StatutEtab.SSR;
                    }
                    else
                    {
                        Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineStatut = Quatevia.Pmsi.Paprica.Metier.StatutEtab.Erreur;
                    }
                }
            }
            else
            {
                // The message embeds the full path that was looked for, then a blank line and
                // further text. Setting Erreur afterwards makes Main skip the main window.
                var r = ResourceStrings.StringLookup.bo(14238) + reader + ResourceStrings.StringLookup.bo(14296);
                var rD = r;
                var rV = rD + System.Environment.NewLine + System.Environment.NewLine;
                rD = rV + ResourceStrings.StringLookup.bo(14350);
                System.Windows.Forms.MessageBox.Show(rD, ResourceStrings.StringLookup.bo(14498), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineStatut = Quatevia.Pmsi.Paprica.Metier.StatutEtab.Erreur;
            }
        }
    }
}
