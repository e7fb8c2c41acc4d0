/*
 * Builds an export zip archive through one ePOPArchive instance that lives as long as this object.
 * AjoutExport adds files to that instance, and GenereExport fills in its metadata from a
 * dot-separated name and builds it under the application's export folder. Build failures and
 * exceptions inside GenereExport are shown in message boxes instead of being rethrown.
 */
using System;
using System.Windows.Forms;
using System.IO;
using GestionArchivePop;


namespace Export
{
	/// <summary>
	/// Description résumée de Exportation.
	/// </summary>
	public class Exportation
	{
		private ePOPArchive archive;
		private string SgnApp = string.Empty;
		private string SgnDAT = string.Empty;
		/// <summary>
		/// Three empty strings by default, so sFiness, sAnnee and sPeriode read as empty until
		/// MajParam splits real parameters.
		/// </summary>
		private	string[] Param={string.Empty,
							   string.Empty,
							   string.Empty};
		private string NomExp= string.Empty;
		
		public Exportation()
		{
			archive = new ePOPArchive();
		}

		#region paramètres passés à la méthode "MajParam"
		private string sFiness
		{
			get {return Param[0];}
		}
		
		private string sAnnee
		{
			get {return Param[1];}
		}
		private string sPeriode
		{
			get {return Param[2];}
		}
		#endregion

		#region nom du fichier de sortie "NomExp"
		public string sNomExp
		{
			get {return "toto"; }
		}
		#endregion

		#region SignatureApplicationGeneratrice
		public string sSgnAppli
		{
			get {return SgnApp;}
			set {SgnApp=value;}
		}
		#endregion

		#region SignatureDateHeureCreationArchive
		public string sSgnDATIM
		{
			get {return SgnDAT;}
			set {SgnDAT=value;}
		}
		#endregion

		public void MajParam(string sParametres)
		{
			if (sParametres != string.Empty && sParametres != null)
			{
				// For example, "123.2020.4" gives Param {"123","2020","4"} and NomExp
				// "123.2020.4"; null or empty input leaves both unchanged.
				Param = sParametres.Split('.');
				NomExp = sFiness + "." + sAnnee + "." + sPeriode;
			}
		}

		public void GenereExport(string nomFichier, string statut, string signature, string wkspath)
		{
			//Fichier Archive final
			string sExport = System.Windows.Forms.Application.StartupPath + "\\export\\";
			// For example, nomFichier "123.2020.4" gives
			// StartupPath\export\123.2020.4.ano_rapss.zip.
			sExport += nomFichier + ".ano_rapss.zip";
			// Any archive left at this path is removed first, so the build starts without a file
			// there.
			if (File.Exists(sExport)) File.Delete(sExport);
			
			try
			{
				// A name with fewer than three dot-separated parts throws here, and the catch
				// below shows it.
				string[] champs = nomFichier.Split('.');
				archive.Finess					=  champs[0];
				archive.Annee					= champs[1];
				archive.Periode					= champs[2];
				archive.ArchiveFilePath			= sExport;
				archive.ApplicationCible		= "mat2a";
				archive.ChampPMSI				= "had";
				archive.Statut					= statut;
				archive.TypeArchive				= "ano-rapss";

				string versionConfigDB;
				Quatevia.Pmsi.Paprica.Routines.RecupVersionCfg(out versionConfigDB);

				archive.ApplicationGeneratrice = "PAPRICA " + Application.ProductVersion;

				archive.SignatureApplicationGeneratrice = Etapes.Traitement.CalculSignature(Application.StartupPath);
				archive.NbPartiesArchive = "1";
				archive.NumeroArchive = "0";
				archive.DatafileName = "data.zip";
				archive.RepertoireTemporaire = wkspath;
				
				archive.ArchiveID				= signature;
				
				if (!archive.construitArchive()) MessageBox.Show("La création de l'archive d'export n'a pas abouti","Export - Génération du fichier",MessageBoxButtons.OK,MessageBoxIcon.Stop);
			}
			catch (Exception ex)
			{
				MessageBox.Show("La création de l'archive d'export n'a pas abouti : " + System.Environment.NewLine + ex.Message,"Export - Génération du fichier",MessageBoxButtons.OK,MessageBoxIcon.Stop);
			}
		}

		public void AjoutExport(string sFichier)
		{
			// Adds to the same archive instance that GenereExport later builds.
			archive.ajoutFichier(sFichier);
		}
	}
}
