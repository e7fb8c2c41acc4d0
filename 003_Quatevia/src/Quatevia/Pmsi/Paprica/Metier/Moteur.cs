using System;
using System.Data;
using System.Windows.Forms;
using QUATEVIA.API.PP.UTILS;
using Quatevia.Pmsi.Paprica.Metier.EHPA;
using Quatevia.Pmsi.Paprica.UI.EHPA;


namespace Quatevia.Pmsi.Paprica.Metier
{
	/// <summary>
	/// Description résumée de Moteur.
	/// </summary>
	public class Moteur
	{
		// params de lancement du traitement
		private static string _noFiness;
		private static string _periode;
		private static string _annee;
		private static string _racineNomTraitement;

		// props utilisées lors du traitement
		private static string _fichierBddPaprica;
		private static string _fichierRPSS;
		private static string _noFinessGeo;

		// props utilisées lors des conventions EHPA
		private static string _fichierImportConvEHPA;
		private static bool _OKpourImportConvEHPA;
		private static bool _traitementFinessEHPAEffectue;
		private static bool _PresenceFinessEHPA;
		private static bool _saisirConvEHPA;
		private static bool _saisieConvEHPAEnCours;
		private static bool _convEHPAValidees;
		private static bool _envoyerFicConvEHPAePmsi;
		private static bool _sauvegarderFicConvEHPAImport;
		private static bool _ficRpssAuBonFormat;//pour fichier RPSS import convention EHPA
		private static bool _afficherSaisieConventions;
		private static bool _finessEHPAnonValides;
		private static bool _okPourTraitement;

		// props des fichiers du traitement
		private static string _fichierRPSSTrie;
		private static string _fichierRPSSFiltreTrie;
		private static string _fichierRAPSS;
		private static string _fichierTRA;
		private static string _fichierFmtTRA;
		private static string _fichierFmtRPSSPriv;
		private static string _fichierAno;
		private static string _fichierAnoHosp;
		private static string _fichierHospPmsi;
		private static string _fichierFmt3EnFmt4;
		private static string _fichierMed;
		private static bool _booleenPresenceFichierMedicament;
		private static int _entierNbNumAnoDistincts;


		#region "Definitions"
		public static string NoFiness
		{
			get{ return _noFiness; }
			set{ _noFiness = value; }
		}
		
		public static string Periode
		{
			get{ return _periode; }
			set{ _periode = value; }
		}

		public static string Annee
		{
			get{ return _annee; }
			set{ _annee = value; }
		}

		public static string RacineNomTraitement
		{
			get{ return _racineNomTraitement; }
			set{ _racineNomTraitement = value; }
		}

		public static string FichierBddPaprica
		{
			get{ return _fichierBddPaprica; }
			set{ _fichierBddPaprica = value; }
		}

		public static string ProviderBddPaprica
		{
			// The path is appended unquoted, so a path containing a semicolon would change the
			// connection string.
			get{ return "provider = Microsoft.Jet.OLEDB.4.0;Data Source= " + _fichierBddPaprica; }
		}

		public static string FichierRPSS
		{
			get{ return _fichierRPSS; }
			set{ _fichierRPSS = value; }
		}

		public static string NoFinessGeo
		{
			get{ return _noFinessGeo; }
			set{ _noFinessGeo = value; }
		}

		public static string FichierImportConvEHPA
		{
			get{ return _fichierImportConvEHPA; }
			set{ _fichierImportConvEHPA = value; }
		}
	
		public static bool OKpourImportConvEHPA
		{
			get { return _OKpourImportConvEHPA; }
			set { _OKpourImportConvEHPA = value; }
		}
	
		// indique si on a importé les FINESS EHPA du RPSS.
		public static bool TraitementFinessEHPAEffectue
		{
			get { return _traitementFinessEHPAEffectue; }
			set { _traitementFinessEHPAEffectue = value; }
		}
	
		// indique si au moins un finess EHPA est présent
		public static bool PresenceFinessEHPA
		{
			get { return _PresenceFinessEHPA; }
			set { _PresenceFinessEHPA = value; }
		}
	
		//indique si l'utilisateur désire saisir les conventions EHPA
		public static bool SaisirConvEHPA
		{
			get { return _saisirConvEHPA; }
			set { _saisirConvEHPA = value; }
		}

		//indique si l'utilisateur est en train de saisir les conventions EHPA
		public static bool SaisieConvEHPAEnCours
		{
			get { return _saisieConvEHPAEnCours; }
			set { _saisieConvEHPAEnCours = value; }
		}

		//indique si l'utilisateur désire envoyer le fichier résultats des convEHPA à ePMSI
		public static bool EnvoyerFicConvEHPAePmsi
		{
			get { return _envoyerFicConvEHPAePmsi; }
			set { _envoyerFicConvEHPAePmsi = value; }
		}

		//indique si l'utilisateur désire sauvegarder un fichier convEHPA pour 
		//utilisation ultérieure
		public static bool SauvegarderFicConvEHPAImport
		{
			get { return _sauvegarderFicConvEHPAImport; }
			set { _sauvegarderFicConvEHPAImport = value; }
		}

		//indique si l'utilisateur a validé l'ensemble des conventions des
		//établissements EHPA du finess RPSS
		public static bool ConvEHPAValidees
		{
			get { return _convEHPAValidees; }
			set { _convEHPAValidees = value; }
		}

		// indique si le fichier RPSS est au bon format
		public static bool FicRpssAuBonFormat
		{
			get { return _ficRpssAuBonFormat; }
			set { _ficRpssAuBonFormat = value; }
		}

		//indique qu'il faut afficher l'onglet de saisie des conventions des
		//établissements EHPA ou qu'il ne faut pas l'afficher au lancement
		public static bool AfficherSaisieConventions
		{
			get { return _afficherSaisieConventions; }
			set { _afficherSaisieConventions = value; }
		}
	
		// indique TRUE si le traitement des conventions des établissements EHPA du finess RPSS se passe jusqu'à la fin sans 
		// interruption utilisateur.
		// ou si le traitement est bloqué parce que un des établissements EHPA n'a pas de convention 
		public static bool FinessEHPAnonValides
		{
			get { return _finessEHPAnonValides; }
			set { _finessEHPAnonValides = value; }
		}

		public static bool OKPourTraitement
		{
			get { return _okPourTraitement; }
			set { _okPourTraitement = value; }
		}

		public static string FichierRPSSTrie
		{
			get{ return _fichierRPSSTrie; }
			set{ _fichierRPSSTrie = value; }
		}

		public static string FichierRPSSFiltreTrie
		{
			get{ return _fichierRPSSFiltreTrie; }
			set{ _fichierRPSSFiltreTrie = value; }
		}

		public static string FichierRAPSS
		{
			get{ return _fichierRAPSS; }
			set{ _fichierRAPSS = value; }
		}

		public static string FichierTRA
		{
			get{ return _fichierTRA; }
			set{ _fichierTRA = value; }
		}

		public static string FichierFmtTRA
		{
			get{ return _fichierFmtTRA; }
			set{ _fichierFmtTRA = value; }
		}

		public static string FichierFmtRPSSPriv
		{
			get{ return _fichierFmtRPSSPriv; }
			set{ _fichierFmtRPSSPriv = value; }
		}

		public static string FichierAno
		{
			get{ return _fichierAno; }
			set{ _fichierAno = value; }
		}

		public static string FichierAnoHosp
		{
			get{ return _fichierAnoHosp; }
			set{ _fichierAnoHosp = value; }
		}

		public static string FichierHospPmsi
		{
			get{ return _fichierHospPmsi; }
			set{ _fichierHospPmsi = value; }
		}

		public static string FichierFmt3EnFmt4
		{
			get{ return _fichierFmt3EnFmt4; }
			set{ _fichierFmt3EnFmt4 = value; }
		}

		public static string FichierMed
		{
			get{ return _fichierMed; }
			set{ _fichierMed = value; }
		}

		// indique si un fichier des médicaments a été traité
		public static bool BooleenPresenceFichierMedicament
		{
			get{ return _booleenPresenceFichierMedicament; }
			set{ _booleenPresenceFichierMedicament = value; }
		}

		// nombre de numéros anonymes distincts du fichier ANO
		public static int EntierNbNumAnoDistincts
		{
			get{ return _entierNbNumAnoDistincts; }
			set{ _entierNbNumAnoDistincts = value; }
		}

		#endregion

		public static string FicEHPAJoursSuppr
		{
			get 
			{
				// The path is plain concatenation of the log folder, the processing root name and
				// the extension, so RacineNomTraitement must be set before this is read or the
				// name starts with the extension alone.
				string chemin = RepAppli.Log + RacineNomTraitement + FicAppli.Extensions.ficLogEHPAJoursSuppr;
				
				return chemin;
			}
		}


		public Moteur()
		{

		}

		/// <summary>
		/// Réinitialise les indicateurs de traitement des conventions EHPA à false  
		/// </summary>
		public static void ReinitIndicateursConvEHPA()
		{
			TraitementFinessEHPAEffectue = false;
			PresenceFinessEHPA = false;
			ConvEHPAValidees = false;
			SaisirConvEHPA = false;
			SaisieConvEHPAEnCours = false;
			EnvoyerFicConvEHPAePmsi = false;
			SauvegarderFicConvEHPAImport = false;
			FinessEHPAnonValides = false;
			// par défaut, on peut faire le traitement
			OKPourTraitement = true;
			AfficherSaisieConventions = true;
		}

		public static bool TraiterFinessEHPA()
		{
			// Cleared on every call so a blocked state from an earlier run cannot survive into
			// this one.
			FinessEHPAnonValides = false;

			if (ImportFinessEHPA())
			{
				TraitementFinessEHPAEffectue = true;
				return true;
			}
			else
			{
				TraitementFinessEHPAEffectue = false;
				return false;
			}
		}


		/// <summary>
		/// Import des conventions EHPA
		/// </summary>
		/// <returns></returns>
		public static bool ImportFichierConvEHPA()
		{
			// 1. Epurer les fichiers CONV_EHPA et RPSS 
			if ( !EpureFichier.CreerFichier() ) return false;

			// Each step returns false on failure and stops the import, so later steps only run on
			// files that were cleaned and logged.
			if ( !EpureFichier.GenerationFicLogErr() ) return false;
			
			// 2. Eliminer les conventions fictives du fichier à importer
			//    Importer le fichier dans la table TEMP_CONV_EHPA.
			if (!OKpourImportConvEHPA) return false;

			ImportConvention monImportConvention = new ImportConvention();

			if ( !monImportConvention.ImporterFichierConvEHPA() ) return false;

			// 3. Traiter les conventions de la table TEMP_CONV_EHPA
			// boucle sur tous les FINESS de la table pour vérifier que chacun d'entre eux appartient bien
			// au fichier RPSS et que leur catégorie est bien EHPA.
			if ( monImportConvention.GenererTableCONV_EHPA() )
			{
				frEHPA monFrEHPA = new frEHPA();
				monFrEHPA.AfficherRapportImport = true;
				monFrEHPA.ShowDialog();
			}
			else return false;

			return true;
		}


		/// <summary>
		/// Import des FINESS EHPA du RPSS
		/// </summary>
		/// <returns></returns>
		public static bool ImportFinessEHPA()
		{
			// The import into RPSS_FINESS must succeed before FINESS_EHPA is extracted from it; a
			// failed import returns false without a message from here.
			ImportFinessRPSS monImportFinessRPSS = new ImportFinessRPSS();

			// 1. Importer le fichier dans la table RPSS_FINESS
			if ( !monImportFinessRPSS.ImporterFichierFINESSEHPA() ) return false;
			
			// 2. Extraire du fichier les FINESS EHPA
			if ( !monImportFinessRPSS.GenererTableFINESS_EHPA() )
			{
				string message = "Problème lors de l'import des N° FINESS EHPA du fichier RPSS. Veuillez vérifier votre fichier.";
				MessageBox.Show(message, "Paprica - Import des FINESS EHPA", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}

			return true;
		}

	}


	public class UtilBDD
	{
		private QUATEVIA.API.PP.UTILS.BD.AccesBD monAccesBD;

		public UtilBDD()
		{
			// The connection string is read once here, so FichierBddPaprica must already be set
			// before an instance is created.
			monAccesBD = new QUATEVIA.API.PP.UTILS.BD.AccesBD(Moteur.ProviderBddPaprica);
		}

		public bool VerifierTableNonVide(string nomTable)
		{
			DataTable dtAControler = null;
			try
			{
				try
				{
					// Closing brackets in the name are doubled so the name cannot end the
					// bracketed identifier early.
					dtAControler = monAccesBD.doREQ_SEL_DT("SELECT * FROM [" + nomTable.Replace("]", "]]") + "]", "TEMP");

					// An existing but empty table and a missing table both give false; only a
					// missing table or another failure shows a message.
					if (dtAControler.Rows.Count > 0) return true;
					return false;
				}
				catch (System.Exception err)
				{
					// si erreur, la table nomTable n'existe pas => Non
					string message = "Problème lors du test de la table : " + nomTable;
					message += System.Environment.NewLine + System.Environment.NewLine + err.Message;
					MessageBox.Show(message, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
			finally
			{
				// The table is disposed on every path, including the early returns inside the
				// inner try.
				if (dtAControler != null) dtAControler.Dispose();
			}
		}

	}
}
