/*
 * Checks that an RPSS file starts with an accepted three-character format code and records the
 * result in Moteur.FicRpssAuBonFormat. It also runs the external RPSS chaining control and copies
 * its control report into the Rapss folder under the treatment name.
 */
using System.IO;
using System.Windows.Forms;
using Utilite;

namespace Quatevia.Pmsi.Paprica.Metier.Controle
{
	/// <summary>
	/// Description résumée de FormatSequencement.
	/// </summary>
	internal class FormatSequencement
	{
		public static bool ControleFormatFichierRPSS (string sPathFicRPSS) 
		{
			try 
			{
				StreamReader lecteurDeFichierRPSS = new StreamReader(sPathFicRPSS, System.Text.Encoding.Default );

				string ligne1RPSS = lecteurDeFichierRPSS.ReadLine() ;

				// Only the first three characters of the first line are compared. An empty file
				// gives a null line, and a line shorter than three characters throws; both cases
				// land in the catch, which returns false.
				string formatDuFichier = ligne1RPSS.Substring(0, 3); ; 

				//boolean qui monitore le fait qu'un format est accepte ou non
				bool formatEstTrouve =false ; //on initialise à faux
				foreach (string s in Cst.Globales.formatsAcceptes) 
				{
					if ( formatDuFichier == s ) 
					{
						lecteurDeFichierRPSS.Close();
						Moteur.FicRpssAuBonFormat = true ;
						return true;
					}
				}

				lecteurDeFichierRPSS.Close();

				Moteur.FicRpssAuBonFormat = false ;
				return formatEstTrouve ;

			}
				
			catch
			{				
				Moteur.FicRpssAuBonFormat = false ;
				return false ;
			}
		}

		public static int ControlRpss(string sFicEntreTri, string sNomtt)
		{	
			QUATEVIA.API.PP.HAD.PAPRICA.CtrlPAPRICA oPaprica_CPP = new QUATEVIA.API.PP.HAD.PAPRICA.CtrlPAPRICA();
			int iReturn;
			try
			{
				iReturn = oPaprica_CPP.CtrlEnchRPSS(sFicEntreTri, RepAppli.Demarrage);
			}
			catch
			{	
				iReturn= 99;
			}
			// The report is copied whatever iReturn holds, including the 99 set by the catch.
			string sFicOut = RepAppli.Wks + "ctrl_ench_rpss.ctl";
			string sCopieFic = RepAppli.Rapss + sNomtt + ".ctl";
			Utilite.Util.CopieFichier(sFicOut, sCopieFic);
			return iReturn;
		}
	}
}
