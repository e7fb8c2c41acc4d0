/*
 * Runs the native leclchad routine on the intermediate RSF file in the working directory and turns
 * its result into a boolean. A return code of 0 means success; any other code shows a warning with
 * that code. An exception from the call, such as a library that cannot be loaded, shows its
 * message. Both failure paths return false.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Quatevia.Pmsi.Paprica.Metier.Prive
{
	class LetCleHad
	{
		[DllImport("letclehad.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "leclchad")]
		static extern int leclchad(System.String drep, System.String fic_rsf);
		public static bool goLeclchad()
		{
			bool b = false;

			try
			{
				int CodeRetour = leclchad(RepAppli.Wks, MoteurPrive.FicRSFIntermediaire);
				b = (CodeRetour == 0);
				if (b == false)
				{
					string Mess;

					Mess = "Problème lors de l'appel de la dll de contrôle des factures. ";
					Mess += "Le code retour de la fonction est : " + CodeRetour;

					MessageBox.Show(Mess, "PAPRICA - Anonymisation des factures", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				return true;
			}
			catch (Exception Ex)
			{
				string Mess;

				Mess = "Une erreur s'est produite lors du traitement intermédiare des factures . ";
				Mess += "L'erreur est la suivante : ";
				Mess += System.Environment.NewLine + System.Environment.NewLine + Ex.Message;

				MessageBox.Show(Mess, "PAPRICA - Appel à la dll leclchad", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
		}
	}
}
