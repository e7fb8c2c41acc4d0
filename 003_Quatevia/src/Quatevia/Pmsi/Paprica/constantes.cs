/*
 * Computes every directory and file path from Application.StartupPath when each class's static
 * fields are first initialized. FicAppli and its nested classes build their paths by joining
 * RepAppli fields with file names, so they read RepAppli's values at that point. Later changes to
 * a RepAppli field do not reach paths FicAppli has already built. Fields whose names start with
 * nomFic hold a bare file name; the fic fields hold full paths.
 */
using System.Windows.Forms;

namespace Quatevia.Pmsi.Paprica
{
	public class RepAppli
	{
		public RepAppli(){}

		// Variables du repertoire d'installation de l'application
		//--------------------------------------------------------
		public static string Demarrage  = Application.StartupPath+@"\";
		/// <summary>
		/// Each directory ends with a backslash so a file name can be appended directly; sys, bd
		/// and fmt nest under the startup directory.
		/// </summary>
		public static string Sys        = Application.StartupPath+@"\sys\";
		public static string Bd         = Application.StartupPath+@"\sys\bd\";
		public static string Wks        = Application.StartupPath+@"\wks\";
		public static string Fmt        = Application.StartupPath+@"\sys\fmt\";
		public static string Log        = Application.StartupPath+@"\log\";
		public static string Ehpa       = Application.StartupPath+@"\ehpa\";

		public static string SauvOut    = Application.StartupPath+@"\wks\sauvout\";
	}

    public class FicAppli
    {
        public FicAppli() { }
        
        /// <summary>
        /// For example, with a startup path of C:\App, RepAppli.Bd is C:\App\sys\bd\ and this field
        /// is C:\App\sys\bd\paprica.mdb.
        /// </summary>
        public static string bddPaprica = RepAppli.Bd + "paprica.mdb";


        //-- Infos RPSS
        //---------------
        public class RPSS
        {
            public static string ficRPSSEpure = RepAppli.Wks + "fic_entree.bis.txt";
            
			// Info supplementaire pour le fichier HAD et hors HAD HORS prestation
			// --------------------
            public static string ficFmtRPSSEHPA         = RepAppli.Fmt + "rpss_ehpa.fmt";
            public static string ficCsvImportRPSSEHPA   = RepAppli.Fmt + "ficImportRPSSEHPA.txt";
            /// <summary>
            /// Same name as the file at the end of ficCsvImportRPSSEHPA, so both must be changed
            /// together.
            /// </summary>
            public static string nomFicCsvImportRPSSEHPA = "ficImportRPSSEHPA.txt";
			public static string ficLogErrFinessEHPA	= RepAppli.Log + "finess.ehpa.import.err.txt"; 
        }

        //-- Infos EHPA
        //---------------
        public class ConvEHPA
        {
            public static string ficLogEpure            = RepAppli.Wks + "LignesErrConvEHPA.log.txt";
            public static string ficImportEpure         = RepAppli.Wks + "conv.ehpa.import.txt";
			public static string ficLogErr				= RepAppli.Log + "conv.ehpa.import.err.txt";

            public static string ficFmtConvEHPA         = RepAppli.Fmt + "conv_ehpa.fmt";
            public static string ficCsvImportConvEHPA   = RepAppli.Fmt + "ficImportConvEHPA.txt";
            /// <summary>
            /// Bare name of the file in ficCsvImportConvEHPA; keep the two in step.
            /// </summary>
            public static string nomFicCsvImportConvEHPA = "ficImportConvEHPA.txt";
			
			public static string ficCsvRenseigneConvEHPA   = RepAppli.Wks + "ficRenseigneConvEHPA.txt";
			/// <summary>
			/// Bare name matching ficCsvRenseigneConvEHPA, which lives under wks rather than fmt.
			/// </summary>
			public static string nomFicCsvRenseigneConvEHPA = "ficRenseigneConvEHPA.txt";
            
            public static string ficFinessEHPARPSS = RepAppli.Log + "finess.ehpa.rpss.txt";

            public static string ficFinessErreurEHPARPSS    = RepAppli.Log + "finess.ehpa.rpss.err.txt";

            public static string ficConvEhpaGenere = RepAppli.Ehpa + "conv.ehpa.txt";
            public static string ficConvEhpaImportGenere = RepAppli.Ehpa + "conv.ehpa.import.txt";
            /// <summary>
            /// Bare names of the two generated files in the ehpa directory; they must match
            /// ficConvEhpaImportGenere and ficConvEhpaGenere.
            /// </summary>
            public static string nomFicConvEhpaImportGenere = "conv.ehpa.import.txt";
            public static string nomFicConvEhpaGenere = "conv.ehpa.txt";

			// Fichier qui sera transmis via le bouton...
			public static string ficConvEhpaATransmettre = RepAppli.Ehpa + "conv.ehpa.epmsi.txt";
        }

        //-- Extensions pour fichiers de log EHPA
        //-----------------------------------------
        public class Extensions 
		{
            /// <summary>
            /// These hold suffixes, not paths: each starts with a dot and is added to the end of
            /// another name.
            /// </summary>
            public static string ficConvEHPASauvOut = ".conv.ehpa";
            public static string ficConvEhpaEPmsi = ".ehpa";
			public static string ficLogEHPAJoursSuppr = ".ehpa.jours.suppr.csv";
        }

        //-- Informations sur logs
        //--------------------------
		public class Log
		{
			/// <summary>
			/// Full path under log, unlike the Extensions value with the same ending, which is only
			/// a suffix.
			/// </summary>
			public static string ficLogJourneesEHPAErreur = RepAppli.Log + "ehpa.jours.suppr.csv";
		}
    }
}
