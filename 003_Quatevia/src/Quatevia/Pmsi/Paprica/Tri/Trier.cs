/*
 * Sorts and deduplicates the working files with the external Trific engine. Each public method
 * writes a text spec (.ssp) naming input, output, record format, key and filter, then calls
 * AppelDllExternes.goTrific on that spec and treats any non-zero status as failure. The two-pass
 * methods chain through an intermediate file, so the second spec is only written after the first
 * sort has succeeded. Paths come from RepAppli and FicAppli, some inputs come from shared Moteur
 * fields, and TriHospPmsi can write a default back into one of them.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Quatevia.Pmsi.Paprica;
using Utilite;
using Quatevia.Pmsi.Paprica.Metier;
namespace Quatevia.Pmsi.Paprica.Tri
{
	/// <summary>
	/// Description résumée de Trier.
	/// </summary>
	public class Trier
	{
		#region Tri du fichier Rpss - etape 1
		#region Appel de la Dll pour la réalisation de l'opération
		/// <summary>
		/// This is the Cdecl entry point of Trific.dll: it takes a spec file path, returns a
		/// status, and gives back two counts through out parameters.
		/// </summary>
		[DllImport("Trific.dll", EntryPoint="trific",CallingConvention=CallingConvention.Cdecl)]
		private static extern int trific(
			String nomFicSSP,
			out ulong nbLigTraitees, //unsigned long
			out ulong nbLigFiltrees); //unsigned long
		#endregion

		#region Création du fichier d'entrée au tri (correspondant au fichier FICHIER.RPSSP)
		/// <returns> nom du fichier trié dans le répertoire WKS </returns>
		public static string CreaFicTriEntree()
		{
			// Both files are in Wks; the input has the same file name as
			// FicAppli.RPSS.ficRPSSEpure.
			string fichierAtrier = Paprica.Metier.RepAppli.Wks +  @"\fic_entree.bis.txt";
			string fichierTrie = Paprica.Metier.RepAppli.Wks +  @"\fic_entree.srt";

			try
			{
				// This reuses the name fich1.ssp, which TriAnoHosp also writes, so the file holds
				// whichever spec was written last. A failure to write it is reported inside
				// CreaSspRPSS, rethrown, and becomes an empty string here.
				CreaSspRPSS(RepAppli.Wks + @"\fich1.ssp", fichierAtrier, fichierTrie);
			}
			catch
			{
				return "";
			}

			ulong nbLigTraitees, nbLigFiltrees;

			// Callers must test for an empty string, because both a spec failure and any non-zero
			// status return "" instead of a path.
			int resultat = Quatevia.Pmsi.Paprica.AppelDllExternes.goTrific(RepAppli.Wks + @"\fich1.ssp", out nbLigTraitees, out nbLigFiltrees);

			
			#region 
			/* valeurs possibles de resultat 
			* 0=pas d'erreur
			* 1=impossible d'ouvrir le fichier de spec (.ssp)
			* 2=impossible d'interpreter le fichier de spec (.ssp)
			* 3=erreur rencontrée a l'ouverture d'un fichier d'entrée
			* 4=erreur rencontrée a l'ouverture d'un fichier de sortie
			* 5=erreur rencontrée lors de la création d'un fichier log (normalement jamais à 5)
			* 6=type de fichier de sortie incohérent avec les options passées en param ou dans le .ssp
			* 7=option inconnue dans le .ssp
			* 8=longueur de clé trop longue (>32k)
			* 9=paramètre -j manquant en ligne de comm
			* 10=nombre max d'input est atteint (9 input max)
			* 12=erreur d'ouverture d'un fichier pour le fichier de sortie (élément T)
			* 23=syntaxe incorrecte pour le paramètre -j
			* 99= fichier en entrée non accessible
			*/
			#endregion

			if (resultat != 0)
			{
				return "";
			}
			else
			{
				return fichierTrie;
			}


		}
		#endregion

		#region // écriture du fichier temporaire nécessaire au tri d'un fichier de type "RPSS" ("NO_SEJ_FINESS", "NO_SEJ_GHM", "NO_SEJ_GHM")
		/// <summary>
		/// écriture du fichier temporaire nécessaire au tri d'un fichier de type "RPSS" ("NO_SEJ_FINESS", "NO_SEJ_GHM", "NO_SEJ_GHM")
		/// </summary>
		/// <param name="sFicSsp"></param>
		/// <param name="sInput"></param>
		/// <param name="sOutput"></param>
		private static void CreaSspRPSS(string sFicSsp, string sInput, string sOutput)
		{

			FileStream oFs = null;
			StreamWriter oFicTriSSp = null;

			try
			{
				oFs = new FileStream(sFicSsp, FileMode.Create, FileAccess.ReadWrite);
				oFicTriSSp = new StreamWriter(oFs, Encoding.Default);

				Util.Suppr(sOutput);
				oFicTriSSp.WriteLine("INPUTFILE(" + sInput + ")");
				oFicTriSSp.WriteLine("OUTPUTFILE(" + sOutput + ")");
                oFicTriSSp.WriteLine("FILETYPE(DELIMITED," + '\u0022' + "0x00" + '\u0022'+ " ," + '\u0022' + "0x0D,0x0A" + '\u0022'  + ")");
				// Three keys are written, and their number pairs 41,20, 105,2 and 210,3 are the
				// start and length pairs that FichierTra passes to Substring.
				oFicTriSSp.WriteLine("KEY(String,ASC,0,41,20)");
				oFicTriSSp.WriteLine("KEY(String,ASC,0,105,2)");
				oFicTriSSp.WriteLine("KEY(String,ASC,0,210,3)");

			}

			catch
			{
				// The message is shown and the exception is rethrown so CreaFicTriEntree can
				// return an empty string; finally still closes the writer before its stream.
				MessageBox.Show("Erreur lors de la création du fichier temporaire de tri du fichier rpss",
					"Paprica - Tri du fichier RPSS",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				throw;
			}
			finally 
			{
				if(oFicTriSSp != null)
				{
					oFicTriSSp.Close();
				}
				if(oFs != null)
				{
					oFs.Close();
				}
			}

		}
		#endregion
		#endregion

		#region Tri du fichier des anomalies hospitalisations - étape 1
		/// <summary>
		/// Runs two chained sorts on the hospital anomaly file: pass one reads
		/// Moteur.FichierAnoHosp into FicAnoHospTrieIntermediaire, and pass two reads that file
		/// into FicAnoHospTrie with a different filter. The first failure, either a spec exception
		/// or a non-zero status, returns false and skips the rest.
		/// </summary>
		public static bool TriAnoHosp()
		{

		#region tri 1

		try
		{
			CreaSspAno1(Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoHosp.FicSspTriAnoHospNoAdmin , 
				Moteur.FichierAnoHosp, 
				Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoHosp.FicAnoHospTrieIntermediaire);
		}
		catch
		{
			return false;
		}

		ulong nbLigTraitees1, nbLigFiltrees1; 
		int resultat1 = AppelDllExternes.goTrific(Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoHosp.FicSspTriAnoHospNoAdmin , out nbLigTraitees1, out nbLigFiltrees1);

		if (resultat1 != 0)
			return false;
		
		#endregion

		#region tri 2

		try
		{
			// This runs only after pass one has succeeded, because its input is pass one's output.
			CreaSspAno2(
				Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoHosp.FicSspTriAnoHospDoublons , 
				Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoHosp.FicAnoHospTrieIntermediaire,
				Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoHosp.FicAnoHospTrie);
		}
		catch
		{
			return false;
		}

		ulong nbLigTraitees2, nbLigFiltrees2; 
		int resultat2 = AppelDllExternes.goTrific(Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoHosp.FicSspTriAnoHospDoublons, out nbLigTraitees2, out nbLigFiltrees2);

		if (resultat2 != 0)
			return false;
		#endregion

			return true;

		}

		#region création du fichier temporaire de tri pour les fichiers d'anomalies hospitalisation
		//création du fichier temporaire de tri pour les fichiers d'anomalies hospitalisation
		private static void CreaSspAno1(
			string sFicSsp,
			string sInput,
			string sOutput
			)
		{
			FileStream oFs = null;
			StreamWriter oFicTriSSp = null;
			try
			{
				oFs = new FileStream(sFicSsp, FileMode.Create, FileAccess.ReadWrite);
				oFicTriSSp = new StreamWriter(oFs, Encoding.Default);

				// Errors while writing the spec lines are shown but not rethrown, so TriAnoHosp
				// still runs the sort on whatever was written. Only an exception from opening the
				// spec file, or from the closes in finally, reaches the outer catch and is
				// rethrown.
				try
				{
					Util.Suppr(sOutput);
					oFicTriSSp.WriteLine("INPUTFILE(" + sInput + ")");
					oFicTriSSp.WriteLine("OUTPUTFILE(" + sOutput + ")");
                    oFicTriSSp.WriteLine("FILETYPE(DELIMITED," + '\u0022' + "0x00" + '\u0022' + " ," + '\u0022' + "0x0D,0x0A" + '\u0022' + ")");
                    // Both anomaly passes use the key pair 37,20; this pass filters with
                    // DUPLICATES,RECORD and CreaSspAno2 filters with DUPLICATES,KEYS.
                    oFicTriSSp.WriteLine("KEY(String,ASC,0,37,20)");
					oFicTriSSp.WriteLine("FILTER(DUPLICATES,RECORD)");
				}
				catch
				{
					MessageBox.Show("Erreur dans la création d'un fichier temporaire",
						"Avertissement", 
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				finally
				{
					if (oFs != null)
						oFicTriSSp.Close();

					if (oFicTriSSp != null)
						oFs.Close();

				}
			}
			catch
			{
				MessageBox.Show("Erreur dans l'ouverture d'un fichier temporaire",
					"Avertissement", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				throw;

			}	
		
		}
		//création du fichier temporaire de tri pour les fichiers d'anomalies hospitalisation
		private static void CreaSspAno2(
			string sFicSsp,
			string sInput,
			string sOutput
			)
		{
			try 
			{
				// Both streams exist before the inner try, so its finally closes them without null
				// checks. An open failure goes straight to the outer catch and is rethrown.
				FileStream oFs = new FileStream(sFicSsp, FileMode.Create, FileAccess.ReadWrite);
				StreamWriter oFicTriSSp = new StreamWriter(oFs, Encoding.Default);

				try
				{
					Util.Suppr(sOutput);

					oFicTriSSp.WriteLine("INPUTFILE(" + sInput + ")");
					oFicTriSSp.WriteLine("OUTPUTFILE(" + sOutput + ")");
                    oFicTriSSp.WriteLine("FILETYPE(DELIMITED," + '\u0022' + "0x00" + '\u0022' + " ," + '\u0022' + "0x0D,0x0A" + '\u0022' + ")");
                    oFicTriSSp.WriteLine("KEY(String,ASC,0,37,20)");
					oFicTriSSp.WriteLine("FILTER(DUPLICATES,KEYS)");
				}
				catch
				{
					MessageBox.Show("Erreur dans la création d'un fichier temporaire",
						"Avertissement",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				finally
				{
					oFicTriSSp.Close();
					oFs.Close();
				}
			}
			catch
			{
				MessageBox.Show("Erreur dans l'ouverture d'un fichier temporaire",
					"Avertissement", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				throw;
			}	
		}
		#endregion

		#endregion

		#region TRI DU FICHIER DES HOSPITALISATIONS (HOSP-PMSI) - 2eme étape
		public static bool TriHospPmsi()
		{
			// An empty Moteur.FichierHospPmsi is replaced in the shared Moteur field itself, so
			// later readers also see HOSPMSI.$$$ in Wks.
			if (Moteur.FichierHospPmsi == string.Empty)
			{
				Moteur.FichierHospPmsi = RepAppli.Wks + @"HOSPMSI.$$$";
			}
			try
			{
				CreaSspHospPmsi(Quatevia.Pmsi.Paprica.Metier.FicAppli.HospPmsi.FicSspTriHospPmsi, 
					Moteur.FichierHospPmsi , 
					Quatevia.Pmsi.Paprica.Metier.FicAppli.HospPmsi.FicHospPmsiTrie );
			}
			catch
			{
				return false;
			}

			ulong nbLigTraitees, nbLigFiltrees; 
			// Only a status of 0 counts as success; the two line counts are not looked at.
			int resultat = Quatevia.Pmsi.Paprica.AppelDllExternes.goTrific(Quatevia.Pmsi.Paprica.Metier.FicAppli.HospPmsi.FicSspTriHospPmsi, out nbLigTraitees, out nbLigFiltrees);

			if (resultat != 0)
				return false;

			return true;

		}

		#region création du fichier temporaire de tri pour les fichiers des hospitalisations
		//création du fichier temporaire de tri pour les fichiers des hospitalisations
		private static void CreaSspHospPmsi(
			string ficSsp,
			string ficATrier,
			string ficTrie)
		{
			FileStream fichierDescriptionDestineATrific = null;
			StreamWriter descriptionDestineATrific=null;
			try
			{
				string messageErreur;

				try
				{
					fichierDescriptionDestineATrific = new FileStream(ficSsp, FileMode.Create, FileAccess.ReadWrite);
					descriptionDestineATrific = new StreamWriter(fichierDescriptionDestineATrific, Encoding.Default);
					// File.Delete does not throw when the file is missing, so a first run works.
					// If the folder is missing it throws, and that exception is reported and
					// rethrown.
					File.Delete(ficTrie);
					descriptionDestineATrific.WriteLine("INPUTFILE(" + ficATrier + ")");
					descriptionDestineATrific.WriteLine("OUTPUTFILE(" + ficTrie + ")");
                    descriptionDestineATrific.WriteLine("FILETYPE(DELIMITED," + '\u0022' + "0x00" + '\u0022' + " ," + '\u0022' + "0x0D,0x0A" + '\u0022' + ")");
                    // This is a single pass with key pair 20,20 and a DUPLICATES,RECORD filter.
                    descriptionDestineATrific.WriteLine("KEY(String,ASC,0,20,20)");
					descriptionDestineATrific.WriteLine("FILTER(DUPLICATES,RECORD)");
				}
				catch (Exception ex)
				{
					messageErreur = "Problème lors de la création du fichier intermédiaire de tri du fichier HOSP-PMSI : " + ex.Message;
					MessageBox.Show(messageErreur,						
						"PAPRICA - Tri du fichier HOSP-PMSI",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					throw;
				}
			}
			finally
			{
				if(descriptionDestineATrific != null)
				{
					descriptionDestineATrific.Close();
				}
				if(fichierDescriptionDestineATrific != null)
				{
					fichierDescriptionDestineATrific.Close();
				}
			}		
		}
		#endregion

		#endregion

		#region TRI DU FICHIER D'ANOMALIES POUR EPMSI - 2eme étape

		/// <summary>
		/// Steps run in this order: the log and error files go through Util.TriAnoPmsi, and pass
		/// one sorts Moteur.FichierFmt3EnFmt4 into the .srt1 file. Util.EcriDoubCleRss then writes
		/// to the error file, and finally pass two deduplicates into the .srt file and logs into
		/// that same error file.
		/// </summary>
		public static bool TriAnoPmsi(string fichierLog, string fichierErr)
		{
			Util.TriAnoPmsi(fichierLog);
			Util.TriAnoPmsi(fichierErr);
			// CreaSspPmsi1 does not catch an exception from opening the spec file, and this method
			// has no handler either, so such an exception leaves TriAnoPmsi instead of returning
			// false.
			CreaSspPmsi1(
				Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoPmsi.FicSspTriHospPmsi1,
                Quatevia.Pmsi.Paprica.Metier.Moteur.FichierFmt3EnFmt4,
				Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoPmsi.FicAnoPmsiTrieIntermediaire
				);

			ulong nbLigTraitees1, nbLigFiltrees1; 
			int resultat1 = AppelDllExternes.goTrific(
				Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoPmsi.FicSspTriHospPmsi1,
				out nbLigTraitees1, out nbLigFiltrees1);

			if (resultat1 != 0)
				return false;

			Util.EcriDoubCleRss(fichierErr);
			// Both passes use the FicSspTriHospPmsi1 path, and FileMode.Create truncates it, so
			// pass two's spec replaces pass one's.
			CreaSspPmsi2(
				Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoPmsi.FicSspTriHospPmsi1, 
				Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoPmsi.FicAnoPmsiTrieIntermediaire, 
				Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoPmsi.FicAnoPmsiTrie,
				fichierErr
				);

			ulong nbLigTraitees2, nbLigFiltrees2; 
			int resultat2 = AppelDllExternes.goTrific(Quatevia.Pmsi.Paprica.Metier.FicAppli.AnoPmsi.FicSspTriHospPmsi1, out nbLigTraitees2, out nbLigFiltrees2);

			if (resultat2 != 0)
				return false ;

			// The counts from both goTrific calls are handed to Util.NbEnrTtAnoPmsi together with
			// the log file.
			Util.NbEnrTtAnoPmsi(fichierLog, nbLigTraitees1, nbLigFiltrees1,nbLigTraitees2, nbLigFiltrees2);


			// The error file is handed to Util.ResPafichierErreur only when pass two reports zero
			// filtered lines.
			if (nbLigFiltrees2 == 0)
				Util.ResPafichierErreur(fichierErr);
			
			
			
			return true;

		}

		private static void CreaSspPmsi1(
			string ficSsp,
			string ficATrier,
			string ficTrie
			)
		{
			FileStream fichierDescriptionDestineATrific = null;
			StreamWriter descriptionDestineATrific=null;

			fichierDescriptionDestineATrific = new FileStream(ficSsp, FileMode.Create, FileAccess.ReadWrite);
			descriptionDestineATrific = new StreamWriter(fichierDescriptionDestineATrific, Encoding.Default);
			string messageErreur;
			try
			{
				File.Delete(ficTrie);
				descriptionDestineATrific.WriteLine("INPUTFILE(" + ficATrier + ")");
				descriptionDestineATrific.WriteLine("OUTPUTFILE(" + ficTrie + ")");
                descriptionDestineATrific.WriteLine("FILETYPE(DELIMITED," + '\u0022' + "0x00" + '\u0022' + " ," + '\u0022' + "0x0D,0x0A" + '\u0022' + ")");
                // Pass one keys on the pair 22,20 with DUPLICATES,RECORD; pass two keeps that key
                // and switches to DUPLICATES,KEYS.
                descriptionDestineATrific.WriteLine("KEY(String,ASC,0,22,20)");
				descriptionDestineATrific.WriteLine("FILTER(DUPLICATES,RECORD)");

			}
			catch (Exception ex)
			{
				// Write errors are reported but not rethrown, so TriAnoPmsi goes on to run the
				// sort.
				messageErreur = "Problème lors de la création du fichier intermédiaire pour le tri du fichier ANO-PMSI : " + ex.Message;
				MessageBox.Show(messageErreur,						
					"PAPRICA - Tri du fichier ANO-PMSI",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				if(descriptionDestineATrific != null)
				{
					descriptionDestineATrific.Close();
				}
				if(fichierDescriptionDestineATrific != null)
				{
					fichierDescriptionDestineATrific.Close();
				}
			}		
		}

		//create du fichier temporaire de tri du fichier d'anomalies PMSI
		private static void CreaSspPmsi2(
			string sFicSsp,
			string sInput,
			string sOutput,
			string fichierErr
			)
		{
			FileStream fichierDescriptionDestineATrific = null;
			StreamWriter descriptionDestineATrific=null;

			fichierDescriptionDestineATrific = new FileStream(sFicSsp, FileMode.Create, FileAccess.ReadWrite);
			descriptionDestineATrific = new StreamWriter(fichierDescriptionDestineATrific, Encoding.Default);
			string messageErreur;
			try
			{
				Util.Suppr(sOutput);

				descriptionDestineATrific.WriteLine("INPUTFILE(" + sInput + ")");
				descriptionDestineATrific.WriteLine("OUTPUTFILE(" + sOutput + ")");
                descriptionDestineATrific.WriteLine("FILETYPE(DELIMITED," + '\u0022' + "0x00" + '\u0022' + " ," + '\u0022' + "0x0D,0x0A" + '\u0022' + ")");
                // LOGFILE names the caller's error file with TRUE; this is the only spec in the
                // class that has a LOGFILE line.
                descriptionDestineATrific.WriteLine("LOGFILE(" + fichierErr + ",TRUE)");
				descriptionDestineATrific.WriteLine("KEY(String,ASC,0,22,20)");
				descriptionDestineATrific.WriteLine("FILTER(DUPLICATES,KEYS)");
			}
			catch
			{
				// As in CreaSspPmsi1, the error is shown and not rethrown, so pass two still runs.
				messageErreur = "Problème lors de la création du fichier intermédiaire pour la suppression des doublons du fichier ANO-PMSI";
				MessageBox.Show(messageErreur,						
					"PAPRICA - Tri du fichier ANO-PMSI",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				if(descriptionDestineATrific != null)
				{
					descriptionDestineATrific.Close();
				}
				if(fichierDescriptionDestineATrific != null)
				{
					fichierDescriptionDestineATrific.Close();
				}
			}		
		}
		#endregion

	}
}
