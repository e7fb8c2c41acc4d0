/*
 * Processes the optional medication file. After checking that the file exists, it runs three
 * CFichComp steps against the Access database in sys\bd. It then copies the produced logs and the
 * export file from fichcomp\Out into the Wks and Log folders, renamed with the treatment name.
 * Success sets Moteur.BooleenPresenceFichierMedicament, which GenererZip reads to decide whether a
 * .med file joins the export.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica;
using Quatevia.Pmsi.Paprica.Libttficpat;


namespace Quatevia.Pmsi.Paprica.Metier.FichComp
{
	/// <summary>
	/// Description résumée de GestionFichComp.
	/// </summary>
	internal class GestionFichComp
	{
		public static bool TraiteFichiersComplementaires(string sNomTt, string fichierRAPSS, 
			string fichierMedicament, string finess,
			string annee, string periode)
		{
			
			// An empty path means no medication file, so nothing runs and the result is true. A
			// null path is not empty, so it fails the File.Exists test below and returns false
			// with a message.
			if (fichierMedicament != String.Empty)
			{
				if (!File.Exists(fichierMedicament))
				{
					MessageBox.Show("Le fichier médicament indiqué n'a pas pu être trouvé : veuillez renseigner le chemin complet du fichier", "Traitement FichComp", MessageBoxButtons.OK, MessageBoxIcon.Hand);

					return false;
				}
				else
					Moteur.FichierMed = fichierMedicament;


				try
				{
					string nomFichierBdAcces = System.Windows.Forms.Application.StartupPath + @"\sys\bd\" + Cst.Globales.nomBaseDonnees;
					string connectionString = "provider = Microsoft.Jet.OLEDB.4.0;Data Source= " + nomFichierBdAcces;

					//paramètres DLL
					CFichComp dllFcomp = new CFichComp(connectionString);

					// '-----------------------------------------------
					// '    paramètres CreerTabCor
					string cheminAppli = System.Windows.Forms.Application.StartupPath;
					string p_nosejnoseq = RepAppli.FichComp + "noSejourNoSeq.txt";
					string fmtnosejnoseq = cheminAppli + @"\sys\fmt\nosej_noseq.fmt";
					string p_repOut = RepAppli.FichCompOut;

					// The output folder is created first because all three library calls receive
					// it as their output folder.
					if (!Directory.Exists(p_repOut))
						Directory.CreateDirectory(p_repOut);

					dllFcomp.CreerTabCor(p_nosejnoseq, fmtnosejnoseq, p_repOut);

					// '-----------------------------------------------
					// '    paramètres  Creer_RAPSS_Admin

					string p_detSSeq = RepAppli.FichComp + "detailSSeq.txt";
					string fmtnosejsseq = RepAppli.Fmt + "rapss_nosej_sseq.fmt";

					dllFcomp.Creer_RAPSS_Admin(p_detSSeq, fmtnosejsseq, p_repOut);

					// '-----------------------------------------------
					// '    paramètres  tt_MED

					string fmtmedpat = RepAppli.Fmt + "med_pat.fmt";

					// A return of -1 ends processing with false and no message, before the
					// presence flag is set.
					int retour = dllFcomp.tt_MED(finess, annee, periode, fichierMedicament, fmtmedpat, p_repOut);

					if (retour == -1)
						return false;

					Moteur.BooleenPresenceFichierMedicament = true;

					// '-----------------------------------------------
					// ' recuperation fichiers de sortie dans répertoire WKS
					Routines.CopieFic(RepAppli.FichCompOut + "med_pat.log.txt", RepAppli.Wks + sNomTt + ".med.log.txt");
					Routines.CopieFic(RepAppli.FichCompOut + "med_pat.log.txt", RepAppli.Log + sNomTt + ".med.log.txt");

					Routines.CopieFic(RepAppli.FichCompOut + "med_ansi.log.txt", RepAppli.Wks + sNomTt + ".med.pblg.txt");
					Routines.CopieFic(RepAppli.FichCompOut + "med_ansi.log.txt", RepAppli.Log + sNomTt + ".med.pblg.txt");

					// The export file is the one output checked for; without it the user is warned
					// and false is returned.
					if (File.Exists(RepAppli.FichCompOut + "med_pat_exp.txt"))
						Routines.CopieFic(RepAppli.FichCompOut + "med_pat_exp.txt", RepAppli.Wks + sNomTt + ".med");
					else
					{
						MessageBox.Show("Le fichier d'export des médicaments n'a pas pu être généré : veuillez vérifier votre fichier des médicaments", "Traitement FichComp", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}

                   
					return true;

				}
				catch (Exception ex)
				{
					// Any exception from the library calls or the copies is shown to the user and
					// turned into false.
					MessageBox.Show("Le traitement du fichier médicament n'a pas abouti pour la raison suivante : " + Environment.NewLine + ex.Message, "Traitement FichComp", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
            return true;

        }


	}
}
