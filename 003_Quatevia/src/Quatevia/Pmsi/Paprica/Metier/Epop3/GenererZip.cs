using System;
using System.IO;
using System.Windows.Forms;
using Export;
using Quatevia.Pmsi.Paprica.Metier;

namespace Quatevia.Pmsi.Paprica.Metier.Epop3
{
	/// <summary>
	/// Description résumée de GenererZip.
	/// </summary>
	internal class GenererZip
	{
		public static bool CreaZipEpop3()
		{
			// init de l'instance de classe Exportation
			Exportation unExportation = new Exportation();
			// This is the same instance, only an alias.
			Exportation unEport = unExportation;
			
			// récupération dans le répertoire sauvout (WKS)

			try
			{
				string strPath;

				foreach(string extension in Paprica.Cst.Globales.extensionsZip)
				{
					strPath = Paprica.Metier.RepAppli.Wks + @"sauvout\";
					// Only the first match for each extension pattern is added; any other matches
					// are ignored.
					string[] fichiers = Directory.GetFiles(strPath , extension);
					if (fichiers.Length > 0)
						unEport.AjoutExport(fichiers[0]);
				}


				// fichier médicament si existe
				if (Moteur.BooleenPresenceFichierMedicament)
				{
					strPath = Paprica.Metier.RepAppli.Wks + @"sauvout\";
					// Built from the processing root name, so this must match the .med name
					// written in WKS by GestionFichComp.
					string f = RepAppli.Wks + @"sauvout\" + Moteur.RacineNomTraitement + ".med";
					unEport.AjoutExport(f);
				}

				// fichier de conversion EHPA si existe
				if(Moteur.EnvoyerFicConvEHPAePmsi)
				{
					unEport.AjoutExport(RepAppli.WksSauvOut + Moteur.RacineNomTraitement + FicAppli.Extensions.ficConvEhpaEPmsi);
				}

				// recupération du fichier sgndatim.ver le fichier doit être dans le répertoire WKS de PAPRICA
				string fic = RepAppli.Wks + @"sgndatim.ver";
				// The version file is always added, whether or not it exists; what happens when it
				// is missing depends on Exportation.
				unEport.AjoutExport(fic);

				// création du fichier zip
				unEport.GenereExport(Moteur.RacineNomTraitement, SettingsPaprica.lesSettings.TypeEtablissement == "ex OQN" ? "oqn" : "dgf", Etapes.Traitement.signatureDatim, RepAppli.Wks + @"temp\");

				return true;
			}
			catch(Exception err)
			{
				MessageBox.Show("Le fichier d'export n'a pas pu être généré, une erreur s'est produite : " + err.Message,
					"PAPRICA - Problème de création du zip d'export",
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}
		}
	}
}
