using System;
using System.Windows.Forms;
using System.Threading;
using Quatevia.Pmsi.Paprica.Dgf.Metier;
using System.IO;

namespace Launcher
{
    static class Startup
    {
        [STAThread]
        static void Main()
        {
            bool bAppCree;
            string strMutexID = StringResources.ResourceStrings.AWp9yypC4(23530);
            // The named mutex is created already owned, so bAppCree is true only for the first
            // running instance; a second launch gets false and only shows the warning.
            System.Threading.Mutex appMutex = new System.Threading.Mutex(true, strMutexID, out bAppCree);
            if (bAppCree)
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

                // Runs before any status is read or any window is built.
                App.Placeholders.Placeholder.Prime();

                // Must run before the test below, since it sets Moteur.ChaineStatut and every path
                // through it assigns a value.
                ChargerStatutEtablissement();
                // Only the Gerer status opens the main window; Interroger and NonPaprica end the
                // process without a form.
                if (Moteur.ChaineStatut == StatutEtab.Gerer)
                {
                    System.Windows.Forms.Application.Run(new Quatevia.Pmsi.Paprica.Public());
                }
                else
                {
                    System.Windows.Forms.Application.Exit();
                }
                // Reached only after Run returns, so the mutex stays held for as long as the main
                // window is open.
                appMutex.ReleaseMutex();
            }
            else
            {
                MessageBox.Show(StringResources.ResourceStrings.AWp9yypC4(23632), StringResources.ResourceStrings.AWp9yypC4(23720), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void ChargerStatutEtablissement()
        {
            // The status file is looked for under RepAppli.Sys and read with the system's default
            // ANSI encoding.
            string strNomFichier = RepAppli.Sys + StringResources.ResourceStrings.AWp9yypC4(23750);
            string chaine;
            string cr;
            if (File.Exists(strNomFichier))
            {
                using (StreamReader Reader = new StreamReader(strNomFichier, System.Text.Encoding.Default))
                {
                    // Only the first line is compared, exactly and case-sensitively; an empty file
                    // gives null, which matches neither value and falls to NonPaprica.
                    chaine = Reader.ReadLine();
                    if (chaine == StringResources.ResourceStrings.AWp9yypC4(23774))
                    {
                        Quatevia.Pmsi.Paprica.Dgf.Metier.Moteur.ChaineStatut = StatutEtab.Gerer;
                    }
                    else if (chaine == StringResources.ResourceStrings.AWp9yypC4(23790))
                    {
                        Quatevia.Pmsi.Paprica.Dgf.Metier.Moteur.ChaineStatut = StatutEtab.Interroger;
                    }
                    else
                    {
                        Quatevia.Pmsi.Paprica.Dgf.Metier.Moteur.ChaineStatut = StatutEtab.NonPaprica;
                    }
                }
            }
            else
            {
                // A missing file is reported to the user and then treated like an unrecognised
                // status.
                cr = StringResources.ResourceStrings.AWp9yypC4(23804) + strNomFichier + StringResources.ResourceStrings.AWp9yypC4(23862);
                cr = cr + System.Environment.NewLine + System.Environment.NewLine;
                cr += StringResources.ResourceStrings.AWp9yypC4(23916);
                MessageBox.Show(cr, StringResources.ResourceStrings.AWp9yypC4(24064), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Quatevia.Pmsi.Paprica.Dgf.Metier.Moteur.ChaineStatut = StatutEtab.NonPaprica;
            }
        }
    }
}
