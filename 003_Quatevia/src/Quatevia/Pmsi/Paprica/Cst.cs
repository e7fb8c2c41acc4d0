using System.Windows.Forms;

namespace Quatevia.Pmsi.Paprica
{
    /// <summary>
    /// Classe des constantes partagées par l'ensemble des classes.
    /// </summary>
    public class Cst
    {
        /// <summary>
        /// Constructeur de la classe.
        /// </summary>
        public Cst()
        {
        }

        /// <summary>
        /// Valeurs variables en cours d'utilisation.
        /// </summary>
        public class Globales
        {
            /// <summary>
            /// Constructeur de la classe.
            /// </summary>
            public Globales()
            {
            }

            /// <summary>
            /// Le nom du fichier avec lequel on calcule la signature.
            /// </summary>
            public static string fichierManifeste = "manifeste.mnf";
            
            /// <summary>
            /// Les extensions des fichiers pour la génération du manifeste.
            /// </summary>
            public static string extensionManifeste = "mnf";

            /// <summary>
            /// Tableau des extensions des fichiers à sauvegarder de la table wks.
            /// </summary>
            public static string[] extensionsZip = { "*.rapss", "*.ano", "*.ctl" };

            /// <summary>
            /// Formats ACCEPTES dans le cadre de l'anonymisation de sauvegarde.
            /// </summary>
            /// <remarks></remarks>
            public static string[] formatsAcceptes = { "H02", "H12", "HA2", "HB2" };

            /// <summary>
            /// Tableau des mois pour la sauvegarde des fichiers dans le répertoire MMAAAA.
            /// </summary>
            /// <remarks></remarks>
            public static string[] mois = { "Janvier", "Février", "Mars", "Avril", "Mai", "Juin", "Juillet", "Aout", "Septembre", "Octobre", "Novembre", "Décembre" };

            //Base de données Paprica
            /// <summary>
            /// Le nom de la base de données.
            /// </summary>
            public static string nomBaseDonnees = "paprica.mdb";

            /// <summary>
            /// Répertoires e-POP par défaut.
            /// </summary>
            public static string repertoireEpopParDefaut = @"C:\Program Files\e-POP";

            /// <summary>
            /// Nom de l'executable e-POP.
            /// </summary>
            public static string fichierEpopExecutable = @"\e-POP.exe";

            /// <summary>
            /// Nom de la période de test.
            /// </summary>
            public static string periodeTest = "12";

            //Base de données
            /// <summary>
            /// Connexion ADO Access
            /// </summary>
            public static int baseAccess = 1;

            //FICHIER EHPA

            public static string typeFicEHPA = "D01";


        }

        /// <summary>
        /// Tests et debogage pour les tests unitaires.
        /// </summary>
        /// <remarks></remarks>
        public class Test
        {
            // Fichier RPSS
            /// <summary>
            /// Chemin public du fichier RPSS.
            /// </summary>
            /// <remarks></remarks>
            public const string cheminFicRPSSPublic = @"C:\Dev\30. HAD\CH Exemple\RPSS M12 2008.txt";

            /// <summary>
            /// Chemin public du fichier ANO-HOSP.
            /// </summary>
            /// <remarks></remarks>
            public const string cheminFicAnoPublic = @"C:\Tests\Paprica\RPSS 2007\Client 1_Etablissement Public ex-BGH\RPSS_ANO-HOSP20070424184035_20071.txt";

            /// <summary>
            /// Chemin public du fichier MEDICAMENT.
            /// </summary>
            /// <remarks></remarks>
            public const string cheminFicMedPublic = @"C:\Tests\Paprica\RPSS 2007\Client 1_Etablissement Public ex-BGH\med_t12007.txt";

            /// <summary>
            /// Chemin public du fichier HOSP-PMSI.
            /// </summary>
            /// <remarks></remarks>
            public const string cheminFicHosp = @"C:\Tests\Paprica\hosppmsi_test130_ghpc.txt";

            // Fichier
            /// <summary>
            /// Chemin privé du fichier RPSS.
            /// </summary>
            /// <remarks></remarks>
            public const string cheminFicRPSSPrive = @"C:\Tests\Paprica\RPSS 2007\Client 2_Etablissement privee ex-OQN\RPSS_20070424190813_2007T1.txt";

            /// <summary>
            /// Chemin privé du fichier ANO-HOSP.
            /// </summary>
            /// <remarks></remarks>
            public const string cheminFicAnoPrive = @"C:\Tests\Paprica\RPSS 2007\Client 2_Etablissement privee ex-OQN\RPSS_ANO-HOSP20070424190813_20071.txt";
        }

        /// <summary>
        /// Les répertoires de travail.
        /// </summary>
        public class Repertoires
        {
            /// <summary>
            /// wks.
            /// </summary>
            public const string wks = @"\wks";

            /// <summary>
            /// fmt.
            /// </summary>
            public const string fmt = @"\sys\fmt\";

            /// <summary>
            /// tables.
            /// </summary>
            public const string tables = @"\tables\";

            // Répertoires de sauvegardes.
            /// <summary>
            /// sauvin.
            /// </summary> 
            public const string sauvin = @"\sauvin\";

            /// <summary>
            /// sauvout.
            /// </summary>
            public const string sauvout = @"\sauvout\";

            // Répertoire de log
            /// <summary>
            /// log.
            /// </summary>
            public const string log = @"\log";

            /// <summary>
            /// sauvegarde.
            /// </summary>
            public const string sauvegarde = @"\sauvegarde";

            /// <summary>
            /// rapss.
            /// </summary>
            /// <remarks></remarks>
            public const string rapss = @"\rapss";

            // Répertoire des fichiers médicaments
            /// <summary>
            /// fichComp.
            /// </summary>
            public const string fichComp = @"\fichComp\";

            // Répertoire fichier de controle des CTL
            /// <summary>
            /// ctlvertemp.
            /// </summary>
            /// <remarks></remarks>
            public const string ctlvertemp = @"\ctlvertemp\";

            // Repertoire zip des fichiers MANIFESTE.MNF
            /// <summary>
            /// mnf.
            /// </summary>
            /// <remarks></remarks>
            public const string mnf = @"\mnf";

            // Repertoires des fichiers temporaires (MED)
            /// <summary>
            /// tmp.
            /// </summary>
            /// <remarks></remarks>
            public const string tmp = @"\tmp";

            // Repertoires des fichiers d'export (RAPSS, ANO)
            /// <summary>
            /// export.
            /// </summary>
            /// <remarks></remarks>
            public const string export = @"\export";

            // Repertoire des fichiers de la base de données
            /// <summary>
            /// bd.
            /// </summary>
            public const string bd = @"\sys\bd\";

            /// <summary>
            /// fichCompOut
            /// </summary>
            public const string fichCompOut = @"\fichComp\Out\";

        }

        /// <summary>
        /// Les fichiers de travail.
        /// </summary>
        public class Fichiers
        {
            // Fichier XML des versions des fichiers signés
            /// <summary>
            /// ctlVersionSignature.
            /// </summary>
            /// <remarks></remarks>
            public const string ctlVersionSignature = @"\sgndatim.ver";

            // Fichier de configuration de l'application
            /// <summary>
            /// fichierConfig.
            /// </summary>
            /// <remarks></remarks>
            public const string fichierConfig = @"\sys\paprica.cfg";

            // Fichier de log de l'étape 1
            /// <summary>
            /// Etape1Log.
            /// </summary>
            /// <remarks></remarks>
            public const string etape1Log = @"\etape1.log";

            // Fichiers d'erreurs de l'étape 1
            /// <summary>
            /// etape1Err.
            /// </summary>
            public const string etape1Err = @"\etape1.err";

            // Extension des fichiers d'export (RAPSS, ANO-HOSP).
            /// <summary>
            /// extensionFichierExport.
            /// </summary>
            public const string extensionFichierExport = ".ano_rapss.zip";

            // Extension des fichiers médicaments (.MED)
            /// <summary>
            /// extensionFichierMedicament.
            /// </summary>
            public const string extensionFichierMedicament = ".med";

            /// <summary>
            /// extensionFichierLogMedicament.
            /// </summary>
            public const string extensionFichierLogMedicament = ".med.log.txt";

            /// <summary>
            /// extensionFichierLogPblgMedicament.
            /// </summary>
            public const string extensionFichierLogPblgMedicament = ".med.pblg.txt";

            /// <summary>
            /// Formats ANSI LIB TT pour les erreurs du fichier médicaments.
            /// </summary>
            /// <remarks></remarks>
            public const string nomFichierAnsiLibttFicPat = "med_ansi.log.txt";

            /// <summary>
            /// Extension des fichiers de contrôle (CTL).
            /// </summary>
            public const string extensionFichierControl = ".ctl";

            /// <summary>
            /// Le nom du fichier NO_SEJ_NO_SEQ.
            /// </summary>
            public const string nomFichierNoSejNoSeq = "noSejourNoSeq.txt";

            /// <summary>
            /// Le nom du fichier DETAIL SEQ.
            /// </summary>
            public const string nomFichierDetailSSeq = "detailSSeq.txt";

            // formats des fichiers nécessaires à WinBDPOp
            /// <summary>
            /// Le format du fichier NO_SEJ_NO_SEQ.
            /// </summary>
            /// <remarks></remarks>
            public const string formatNoSejNoSeq = "nosej_noseq.fmt";

            /// <summary>
            /// Le format du fichier SSEQ.
            /// </summary>
            /// <remarks></remarks>
            public const string formatDetailSSeq = "rapss_nosej_sseq.fmt";

            /// <summary>
            /// Le format du fichier médicaments.
            /// </summary>
            public const string formatMedicament = "med_pat.fmt";
        }

        /// <summary>
        /// Les étapes du traitement.
        /// </summary>
        public class NomMessage
        {
            // Message pour la récupération de la sauvegarde en télémaintenance
            /// <summary>
            /// export.
            /// </summary>
            public const string export = "Export";

            /// <summary>
            /// fichComp.
            /// </summary>
            public const string fichComp = "Traitement FichComp";

            /// <summary>
            /// finTraitement.
            /// </summary>
            public const string finTraitement = "Fin de traitement";

            /// <summary>
            /// verificationSignatureApplication.
            /// </summary>
            public const string verificationSignatureApplication = "Vérification de la signature de Paprica";

        }

        /// <summary>
        /// Les messages dédiées à l'utilisateur.
        /// </summary>
        public class Msg
        {
            /// <summary>
            /// Constructeur de la classe.
            /// </summary>
            public Msg()
            {
            }

            /// <summary>
            /// Messages figurant dans le fichier *.status,
            /// visualisés dans la barre d'avancement.
            /// </summary>
            public class Etapes
            {
                // Message pour la première étape (Anonymisation)

                /// <summary>
                /// Message pour le renseignement des fichiers.
                /// </summary>
                public const string renseignerFichiers = "Renseignement des fichiers en entrée de traitement";

                // alertes pour les fichiers non renseignés
                /// <summary>
                /// renseignerFichierRPSS.
                /// </summary>
                public const string renseignerFichierRPSS = "Veuillez renseigner votre fichier RPSS";

                /// <summary>
                /// renseignerFichierAnoHosp.
                /// </summary>
                public const string renseignerFichierAnoHosp = "Veuillez renseigner votre fichier ANO-HOSP";

            }

            /// <summary>
            /// Les alertes sur pop-ups utilisateurs.
            /// </summary>
            public class Alertes
            {
                // Alerte si le fichier base de donnée n'est pas présent.
                /// <summary>
                /// fichierBaseNonPresent.
                /// </summary>
                public const string fichierBaseNonPresent = @"La base de données nécessaire à l'application n'a pas été trouvée. L'installation est incomplète : l'application va fermer.";

                // Alerte si il y a eu un pb à la suppression du répertoire wks et fichier sur le LOCAL
                /// <summary>
                /// pbSuppressionLoadAppli.
                /// </summary>
                /// <remarks></remarks>
                public const string pbSuppressionLoadAppli = "Une erreur s'est produite lors de la suppression des répertoires temporaires wks et fichComp : veuillez ne pas tenir compte de cette erreur. L'erreur est la suivante : ";

                // Alerte si il le contrôle de l'intégrité à détecté la signature incorrecte
                /// <summary>
                /// signatureApplicationIncorrecte.
                /// </summary>
                /// <remarks></remarks>
                public const string signatureApplicationIncorrecte = "Signature de l'application incorrecte, veuillez réeffectuer la mise à jour. L'application va fermer.";

                // Alerte si qlq chose s'est mal passé lors du contrôle de la signature
                /// <summary>
                /// controleSignature.
                /// </summary>
                /// <remarks></remarks>
                public const string controleSignature = "Une erreur est survenue lors du contrôle de la signature de l'application, veuillez réeffectuer la mise à jour. Le message d'erreur est le suivant : ";

                // Alerte si il a été choisi d'enregistrer un fichier dans le répertoire d'installation
                /// <summary>
                /// notInInstallDirectory.
                /// </summary>
                /// <remarks></remarks>
                public const string notInInstallDirectory = "Chemin incorrect, vous ne pouvez enregistrer des fichiers dans le répertoire d'installation";

                // Alerte si il manque un fichier pour le calcul de la signature
                /// <summary>
                /// manqueFichierPourSignature.
                /// </summary>
                public const string manqueFichierPourSignature = "Il manque un fichier pour le calcul de la signature de l'application, veuillez ré-installer le logiciel.";

                /// <summary>
                /// Message d'alerte si le fichier médicament est introuvable.
                /// </summary>
                /// <remarks></remarks>
                public const string fichierMedicamentAbsent = "Le fichier médicament indiqué n'a pas pu être trouvé : veuillez renseigner le chemin complet du fichier";

                /// <summary>
                /// Message d'alerte sur erreur Traitement FichComp.
                /// </summary>
                /// <remarks></remarks>
                public const string erreurTraitementFichComp = "Le traitement du fichier médicament n'a pas abouti pour la raison suivante : ";

                /// <summary>
                /// Message d'alerte sur erreur Crétion sauvegarde.
                /// </summary>
                /// <remarks></remarks>
                public const string creationSauvegarde = "La sauvegarde n'a pas pu être effectuée : le traitement ne peut pas se poursuivre. Veuillez relancer le traitement. L'erreur est la suivante : ";

                // Alerte si il y a eu un erreur lors de la fin de traitement :
                // création de la sauvegarde ou calcul de signature Datim
                /// <summary>
                /// finTraitement.
                /// </summary>
                /// <remarks></remarks>
                public const string finTraitement = "Erreur de fin de traitement : la création de la sauvegarde ou le calcul de la signature Datim n'ont pas pu être effectués. Veuillez essayer de relancer le traitement";

                /// <summary>
                /// fichierMedicamentNonGenere.
                /// </summary>
                /// <remarks></remarks>
                public const string fichierMedicamentNonGenere = "Le fichier d'export des médicaments n'a pas pu être généré : veuillez vérifier votre fichier des médicaments";

                /// <summary>
                /// fichierExportNonGenere.
                /// </summary>
                /// <remarks></remarks>
                public const string fichierExportNonGenere = "Le fichier d'export n'a pas pu être généré, une erreur s'est produite : ";

                /// <summary>
                /// fichier export non existant.
                /// </summary>
                /// <remarks></remarks>
                public const string FichierExportNonExistant = "Vous ne pouvez pas faire d'export, le fichier d'export n'existe pas. Veuillez relancer le traitement.";


            }


            /// <summary>
            /// User prompts shown before processing when the RPSS file mentions care-home (EHPA)
            /// addresses.
            /// </summary>
            public class EHPA
            {
                /// <summary>
                /// This question asks whether to go on anyway when type-3 stays exist without
                /// validated agreements.
                /// </summary>
                public const string saisieConvEHPA = "Il a été détecté des RPSS avec un type domicile renseigné à 3. Il est recommandé d'importer ou de saisir et surtout de valider les conventions EHPA correspondantes. Voulez-vous tout de même lancer le traitement ?";
                /// <summary>
                /// This question asks whether to go on anyway when FINESS numbers in the RPSS file
                /// failed the check.
                /// </summary>
                public const string finessConvEHPAErrones = "Il a été détecté des RPSS avec des N° FINESS EHPA erronés. Il est recommandé de rectifier votre fichier RPSS et d'importer ou de saisir et surtout de valider les conventions EHPA correspondantes. Voulez-vous tout de même lancer le traitement ?";

            }

        }

        /// <summary>
        /// Les constantes pour l'export en ePOP.
        /// </summary>
        /// <remarks></remarks>
        public class ExportEpop
        {
            /// <summary>
            /// Statut DGF pour les champs du xml META.DOCUMENT.
            /// </summary>
            /// <remarks></remarks>
            public const string statutDGF = "dgf";

            /// <summary>
            /// Statut OQN pour les champs du xml META.DOCUMENT.
            /// </summary>
            /// <remarks></remarks>
            public const string statutOQN = "oqn";

            /// <summary>
            /// Application pour les champs du xml META.DOCUMENT.
            /// </summary>
            /// <remarks></remarks>
            public const string applicationCible = "mat2a";

            /// <summary>
            /// Champ Pmsi pour les champs du xml META.DOCUMENT.
            /// </summary>
            /// <remarks></remarks>
            public const string champPMSI = "had";

            /// <summary>
            /// type d'archive pour ePop.
            /// </summary>
            /// <remarks></remarks>
            public const string typArchive = "ano-rapss";

        }

        /// <summary>
        /// Les Formats des fichiers.
        /// </summary>
        public class FormatRPSS
        {
            /// <summary>
            /// Le numéro FINESS.
            /// </summary>
            /// <remarks></remarks>
            public const int numeroFinessPos = 3;

            /// <summary>
            /// longueur du numéro FINESS.
            /// </summary>
            /// <remarks></remarks>
            public const int numeroFinessLng = 9;

            /// <summary>
            /// La position du numéro FINESS géographique.
            /// </summary>
            /// <remarks></remarks>
            public const int numeroFinessGeoPos = 12;

            /// <summary>
            /// La longueur du numéro FINESS géographique.
            /// </summary>
            /// <remarks></remarks>
            public const int numeroFinessGeoLng = 9;

            // Longueurs et positions des champs du RPSS a exporter

            /// <summary>
            /// Le numéro du séjour.
            /// </summary>
            public const int numeroSejourPos = 41;

            /// <summary>
            /// La longueur du numéro du séjour.
            /// </summary>
            public const int numeroSejourLng = 20;

            /// <summary>
            /// La date d'entrée.
            /// </summary>
            public const int dateEntreePos = 85;

            /// <summary>
            /// La date de sortie.
            /// </summary>
            public const int dateSortiePos = 95;

            /// <summary>
            /// La longueur des dates d'entrée et de sortie.
            /// </summary>
            public const int dateEntreeLng = 8;

        }

        /// <summary>
        /// Les Positions des différents champs.
        /// </summary>
        public class Positions
        {

            //FICHIER RPSS

            // Champs utilisés par l'EHPA

            public const int typeLieuDomicile = 75;
            /// <summary>
            /// It comes right after the 1-character home location type at 75, so the 9-character
            /// number takes positions 76 to 84.
            /// </summary>
            public const int finessEHPA = 76;

            /// <summary>
            /// Classe pour les Anos-Hosp.
            /// </summary>
            public class AnoHosp
            {
                /// <summary>
                /// Position du champ concernant le séjour dans les ano-hosp.
                /// </summary>
                /// <remarks></remarks>
                public const int numIdentAdmSejour = 37;
            }

        }

        /// <summary>
        /// Les tailles des différents champs.
        /// </summary>
        public class Tailles
        {
            /// <summary>
            /// Le fichier d'import des conventions EHPA.
            /// </summary>
            public class ConvEHPA
            {
                /// <summary>
                /// Each line of the agreements import file is 26 characters long; this value is
                /// used as both the input and the output length of the epure step.
                /// </summary>
                public const int ligneFicEntree = 26;
            }

            // FICHIER RPSS

            // Champs utilisés par l'EHPA

            public class RPSS
            {
                /// <summary>
                /// These match the column widths of FINESS_EHPA_TEMP: TEXT(1) and TEXT(9).
                /// </summary>
                public const int typeLieuDomicile = 1;
                public const int finessEHPA = 9;
            }

            /// <summary>
            /// Les anos-hosp.
            /// </summary>
            public class AnoHosp
            {
                /// <summary>
                /// Taille du champ concernant le séjour dans les ano-hosp.
                /// </summary>
                /// <remarks></remarks>
                public const int numIdentAdmSejour = 20;
            }

        }

        /// <summary>
        /// Noms des tables dans la BDD Paprica
        /// </summary>
        public class Tables
        {
	    /// <summary>
	    /// These names must stay the same as the literals written into the SQL in ImportFinessRPSS,
	    /// which does not use these constants.
	    /// </summary>
	    public const string conv_ehpa_wks = "CONV_EHPA_WKS";
	    public const string conv_ehpa_import = "CONV_EHPA_IMPORT";
	    public const string finess_ehpa_temp = "FINESS_EHPA_TEMP";
	    public const string finess_ehpa = "FINESS_EHPA";
	    public const string conv_ehpa = "CONV_EHPA";
        }
        /// <summary>
        /// Options attendues par le fichier RPSS.ini de librapss.dll
        /// </summary>
        public class IniLibRapss
        {
            /// <summary>
            /// Fichier contenant les statuts des établissements EHPA
            /// </summary>
            public const string ficConvEHPA = "FicConvEHPA";

            /// <summary>
            /// Fichier contenant les défalqués d'obligation de SP Journée de l'EHPA
            /// </summary>
            public const string FicJEHPADefalquees = "FicJEHPADefalquees";
        }
    }
}
