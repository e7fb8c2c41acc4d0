using System;
using System.Windows.Forms;
using System.Threading;
using Quatevia.Pmsi.Paprica;

namespace Startup
{
    /// <summary> Encapsule le programme principal de PAPRICA. </summary>
    internal static class SingleInstanceStarter
   {
      /// <summary>
      /// Point d'entrée principal de l'application.
      /// </summary>
      [STAThread]
      static void Main( )
      {
         bool createdNew;
         /** Accepte une seule instance de l'application à la fois */
         Mutex mutex = new Mutex( true, "y&R54,N11qP4UA,A0 &BB4U&7&09^aR19", out createdNew );
         // createdNew is false when another process already holds the name, so this copy only
         // warns and exits.
         if (createdNew)
         {
            Application.EnableVisualStyles( );
            // Must run before any window is created, otherwise WinForms throws.
            Application.SetCompatibleTextRenderingDefault( false );
            Application.Run( new Prive( ) );
            // Release only after Run returns, so the name stays owned while the main window is
            // open. The mutex stays referenced until here, which keeps it from being collected
            // early.
            mutex.ReleaseMutex( );
         }
         else
            MessageBox.Show( "Une autre instance de PAPRICA est déjà en cours d'exécution sur cet ordinateur.",
               "PAPRICA", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
      }
   }
}
