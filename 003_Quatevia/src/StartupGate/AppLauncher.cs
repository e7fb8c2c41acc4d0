using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Runtime.CompilerServices;
using Startup;
namespace StartupGate
{
/// <summary>
/// Allows one running instance per session and opens the main window only when the status read from
/// PAPRICA.ini is the short-chain value.
/// </summary>
internal static class AppLauncher
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    [STAThread]
    static void Main()
    {
        bool t;
        // The "Local\\" prefix scopes the named mutex to the current session, so other logged-on
        // users are not blocked.
        string u = "Local\\" + Quatevia.Pmsi.Paprica.Public.AppAssemblyGUID;
        var mutex = new System.Threading.Mutex(true, u, out t);
        // t is true only when this call created the mutex and so owns it; a second launch shows
        // the warning instead.
        if (t)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            StartupSetup.Init();
            SetChaineStatut();
            // Only a first line of "0" leads here; "1", any other value or a missing file ends in
            // Exit.
            if (Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineStatut == Quatevia.Pmsi.Paprica.Metier.StatutEtab.ChaineCourte)
            {
              Application.Run(new Quatevia.Pmsi.Paprica.Public());
            }
            else
            {
                Application.Exit();
            }
            // Reached after Run returns or after Exit, giving up the ownership taken at creation.
            mutex.ReleaseMutex();
        }
        else
        {
            MessageBox.Show("L'application PAPRICA est déjà lancée !", Quatevia.Pmsi.Paprica.Public.AppInfos(3), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void SetChaineStatut()
    {
        string v = Quatevia.Pmsi.Paprica.Metier.RepAppli.Sys + "\\PAPRICA.ini";
        string l;
        if (File.Exists(v))
        {
            using (StreamReader sr = new StreamReader(v, Encoding.Default))
            {
                // ReadLine returns null on an empty file, which falls through to the default case.
                l = sr.ReadLine();
                switch (l)
                {
                    case "0": Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineStatut = Quatevia.Pmsi.Paprica.Metier.StatutEtab.ChaineCourte; break;
                    case "1": Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineStatut = Quatevia.Pmsi.Paprica.Metier.StatutEtab.ChaineLongue; break;
                    default: Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineStatut = Quatevia.Pmsi.Paprica.Metier.StatutEtab.P_NonTraonne; break;
                }
            }
        }
        else
        {
            l = " Le fichier '" + v + " n'a pas été trouvé.";
            l = l + Environment.NewLine + Environment.NewLine;
            l += "Le chef d'établissement n'a pas donné son autorisation d'utiliser l'application. L'application va s'arrêter.";
            MessageBox.Show(l, "Attention !", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            // A missing file is treated like an unknown value, so Main exits.
            Quatevia.Pmsi.Paprica.Metier.Moteur.ChaineStatut = Quatevia.Pmsi.Paprica.Metier.StatutEtab.P_NonTraonne;
        }
    }
}
}
