/*
 * Lets only one copy of the application run at a time, using a named mutex. The first instance
 * takes ownership, runs the main form until it closes, then releases the mutex. A later instance
 * finds the mutex already owned, shows a warning and exits.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace Quatevia.Pmsi.Paprica
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool ret;
            string uniqueChaineQuelconque = "UNE CHAINE QUELCONQUE ET UNIQUE DE PAPRICA";
            // ret is true only when this call created the mutex and this thread therefore owns it.
            System.Threading.Mutex editMutex = new System.Threading.Mutex(true, uniqueChaineQuelconque, out ret);
            if (ret)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new frTraitement());
                editMutex.ReleaseMutex();
            }
            else
            {
                MessageBox.Show("Une instance de PAPRICA est déjà lancée...", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }
    }
}
