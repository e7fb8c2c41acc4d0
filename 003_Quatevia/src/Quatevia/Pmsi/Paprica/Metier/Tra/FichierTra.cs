/*
 * Builds the .tra file in Wks by pairing the sorted RPSS file and the RAPSS file named in Moteur
 * line by line. Each pair produces one fixed-width line made of fields cut from both. All three
 * streams are closed in the finally block, and any error is shown to the user and yields false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Utilite;


namespace Quatevia.Pmsi.Paprica.Metier.Tra
{
	/// <summary>
	/// Description résumée de FichierTra.
	/// </summary>
	internal class FichierTra
	{
		/// <summary>
		/// Création du fichier tra a un format CALPAG
		/// </summary>
		/// <returns></returns>
		public static bool Creer ()
		{
			StreamReader rdTriRpss = null ;
			StreamReader rdRapss = null ;
			StreamWriter oFicOut = null;
			try
			{
				
				string sLigneRpss = string.Empty ;
				string sLigneRapss = string.Empty;
				rdTriRpss = new StreamReader( Moteur.FichierRPSSTrie, System.Text.Encoding.Default ) ;
				rdRapss = new StreamReader( Moteur.FichierRAPSS, System.Text.Encoding.Default ) ; 	
			
				oFicOut = new StreamWriter(RepAppli.Wks + Moteur.RacineNomTraitement + ".tra", false, System.Text.Encoding.Default);

				
				// Line N of one file is paired with line N of the other, and the loop stops at the
				// first end of file. When RPSS still has a line but RAPSS has none, that RPSS line
				// is read and dropped.
				while((sLigneRpss = rdTriRpss.ReadLine()) != null && (sLigneRapss = rdRapss.ReadLine()) != null)
				{

					// The 41/20, 105/2 and 210/3 cuts are the same number pairs Trier writes as
					// KEY entries for the RPSS sort. A line too short for any Substring throws,
					// and the whole method then ends with false.
					string cttno20 = sLigneRpss.Substring(41,20).PadLeft(20,' ') ;
					string ndref = sLigneRpss.Substring(105,2).PadLeft(2,' ') ; 
					string enddc = sLigneRpss.Substring(85,8).PadLeft(8,' ') ; 
					string endbl = sLigneRpss.Substring(95,8).PadLeft(8,' ') ; 
					string endbr = sLigneRpss.Substring(107,8).PadLeft(8,' ') ; 
					string enddp = sLigneRpss.Substring(115,8).PadLeft(8,' ') ; 
					string ende8 = sLigneRpss.Substring(210,3).PadLeft(3,' ') ; 

					string ntfen = sLigneRapss.Substring(21,5).PadLeft(5,' ') ; 
					string caac1 = sLigneRapss.Substring(55,2).PadLeft(2,' ') ; 
					string tsajrs  = sLigneRapss.Substring(135,3).PadLeft(3,' ') ; 
					string nsem2 = sLigneRapss.Substring(63,1).PadLeft(1,' ') ; 

					// Each output line is 20+2+8+8+8+8+3+5+2+3+1 = 68 characters long.
					oFicOut.WriteLine(cttno20 +
						ndref +
						enddc + 
						endbl + 
						endbr + 
						enddp +
						ende8 +
						ntfen +
						caac1 +
						tsajrs +
						nsem2) ;
				}

			}

			 
	
			catch (Exception ex)
			{
				string messageErreur = "Problème lors de la constitution du fichier TRA : " + ex.Message;
				MessageBox.Show(messageErreur,
					"PAPRICA - Génération du fichier TRA",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
			}
			finally
			{
				if(rdTriRpss != null)
				{
					rdTriRpss.Close();
				}
				if(rdRapss != null)
				{
					rdRapss.Close();
				}
				if(oFicOut != null)
				{
					oFicOut.Close();
				}

			}
			return true ;
		}

	}


}
