/*
 * Imports the CCAM act table into the database table CCAM once, then checks whether an act code
 * may be billed on a given date. ChargerCCAM decodes a binary table into a semicolon-separated
 * text file and writes a schema.ini describing its three columns. It then imports the file and
 * records success in the shared flag MoteurPrive.BoolImportCCAM. TestCompatibilite reads the CCAM
 * table that this import fills. It turns the date into a day count with nombre_jour_1980 and
 * compares that count with the row's DATEMIN and DATEMAX values.
 */
using System;
using System.Text;
using QUATEVIA.API.PP.PROG; // CapPsyChir
using QUATEVIA.API.PP.UTILS.BD; // AccesBD
using System.Windows.Forms; // MessageBox
using System.Data.OleDb; // OleDbDataAdapter
using System.Data; // CommandType

namespace Quatevia.Pmsi.Paprica.Metier.Prive
{
    class CCAM
    {
        #region ChargerCCAM
        /// <summary>
        /// Returns true when the table was already imported or the import has just succeeded, and
        /// false after showing a warning when the import fails.
        /// </summary>
        public static bool ChargerCCAM()
        {
            // The static flag is shared process state: once it is true, later calls skip both the
            // decoding and the import and simply return true.
            if (MoteurPrive.BoolImportCCAM == false)
            {
                // Decoder le fichier CCAM

                QUATEVIA.API.PP.LGC.CcamBin2Txt bin2txt = new QUATEVIA.API.PP.LGC.CcamBin2Txt();
                // The decoded text file and schema.ini are both written to the Wks folder, because
                // a text driver looks for schema.ini in the same folder as the text file it reads.
                string fichierCCAM = RepAppli.Wks + "ccamhad.txt";

                // The binary source table is read from the TablesApres1erMars folder and decoded
                // into the text file, which becomes the input of the import below.
                bin2txt.DecodTableCCAM(RepAppli.TablesApres1erMars+"ccamchad.tab", fichierCCAM);

                QUATEVIA.API.PP.UTILS.BD.AccesBD accesBD = new QUATEVIA.API.PP.UTILS.BD.AccesBD(Moteur.ChaineProviderBddPaprica);

                // creation du fichier schema.ini
                string schema = RepAppli.Wks + "\\schema.ini";
                // schema.ini is overwritten on each import and describes the file as having no
                // header row, semicolon delimiters and ANSI characters. CODE is 8 characters wide,
                // and DATEMIN and DATEMAX are integers; these are the column names
                // TestCompatibilite reads.
                using (System.IO.StreamWriter strWSchema = new System.IO.StreamWriter(schema, false, System.Text.Encoding.Default))
                {
                    strWSchema.WriteLine("[ccamhad.txt]");
                    strWSchema.WriteLine("ColNameHeader=False");
                    strWSchema.WriteLine("Format=Delimited(;)");
                    strWSchema.WriteLine("MaxScanRows=10");
                    strWSchema.WriteLine("CharacterSet=ANSI");
                    strWSchema.WriteLine("col1=CODE Char Width 8");
                    strWSchema.WriteLine("col2=DATEMIN Integer");
                    strWSchema.WriteLine("col3=DATEMAX Integer");
                }

                // Importer le fichier ccamhad.txt dans la table CCAM
                if (accesBD.ImporterFichier(fichierCCAM, "CCAM", 1) == true) MoteurPrive.BoolImportCCAM = true;
                else
                {
                    // The flag stays false after a failure, so the next call repeats the whole
                    // decode and import.
                    MoteurPrive.BoolImportCCAM = false;
                    string texte;
                    texte = "La table CCAM n'a pas pu être importée en base.";
                    MessageBox.Show(texte, "PAPRICA - Chargement de la table CCAM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region TestCompatibilite
        /// <summary>
        /// Procedure qui teste la compatibilite du code CCAM avec sa date potentielle de facturation
        /// </summary>
        /// <param name="acte"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public static bool TestCompatibilite(string acte, string date)
        {
            OleDbConnection cnn = null;
            OleDbCommand cmd = null;
            OleDbDataReader dtr = null;

            // Any failure inside this block returns false rather than throwing. This covers a
            // malformed date, a database error and a non-numeric DATEMIN or DATEMAX.
            try
            {
                // Convertir la date de sortie du sejour au format entier jour 1980
                int entierJour = nombre_jour_1980(date);

                // Connexion a la base de donnees
                cnn = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                cnn.Open();

                // Construction et exécution de la requête
                string requete = "SELECT * FROM CCAM WHERE CODE = ?";

                cmd = new OleDbCommand(requete, cnn);
                // A null code is sent as DBNull, and "CODE = NULL" matches no row, so Read fails
                // and the method returns false.
                cmd.Parameters.AddWithValue("@ACTE", (object)acte ?? DBNull.Value);
                dtr = cmd.ExecuteReader();

                // Test de compatibilité
                if (dtr.Read() && System.Convert.ToInt32(dtr["DATEMIN"].ToString()) < entierJour && System.Convert.ToInt32(dtr["DATEMAX"].ToString()) > entierJour)
                    return true;
                return false;
            }
            catch { return false; }
            finally
            {
                // The reader is closed before its connection; both may still be null if the
                // failure happened before they were assigned.
                if (dtr != null) dtr.Close();
                if (cnn != null) cnn.Close();
            }
        }
        #endregion

        #region nombre_jour_1980
        // Procedure de conversion d'une date format ddmmyyyy en entier relatif a 1980
        private static int nombre_jour_1980(string date)
        {
	        // Longueurs cumulées des mois (année normale, année bissextile)
	        short [,] LongueurMoisCumul = {{0, 31,59,90,120,151,181,212,243,273,304,334},{0, 31,60,91,121,152,182,213,244,274,305,335}};
	        
            // The date must be ddmmyyyy. A string shorter than 8 characters, a non-numeric part or
            // a month outside 1 to 12 throws, which TestCompatibilite turns into false.
            short LesJours;
            short LeMois;
            short LesAnnees;
            short AnneeBissextile;

            LesJours = System.Convert.ToInt16(date.Substring(0, 2));
            LeMois = System.Convert.ToInt16(date.Substring(2, 2));
            LesAnnees = System.Convert.ToInt16(date.Substring(4, 4));

            int LeTotal = 0;

	        // Adds 365 or 366 for each whole year from 1980 up to the year before the date. For a
	        // year before 1980 the loop does not run, so only the month and day offsets remain.
	        for (int i=1980; i < LesAnnees; i++ )
	        {
		        if ((i % 4 == 0 && i % 100 != 0) || (i % 400 == 0)) LeTotal += 366;
		        else LeTotal += 365;
	        }

	        // AnneeBissextile selects the row of LongueurMoisCumul, so from March onward a leap
	        // year adds one extra day.
	        if ((LesAnnees % 4 == 0 && LesAnnees % 100 != 0) || (LesAnnees % 400 == 0)) AnneeBissextile = 1;
	        else AnneeBissextile = 0;

	        // Worked example for 15032000: the years 1980 to 1999 give 20×365 plus 5 leap days,
	        // which is 7305. The year 2000 is a leap year, so the March offset in row 1 is 60.
	        // Adding the day gives 7305+60+15 = 7380. With this scheme 01011980 gives 1.
	        LeTotal += LongueurMoisCumul[AnneeBissextile, LeMois-1];
	        LeTotal += LesJours;

	        return LeTotal;
        }
        #endregion
    }
}
