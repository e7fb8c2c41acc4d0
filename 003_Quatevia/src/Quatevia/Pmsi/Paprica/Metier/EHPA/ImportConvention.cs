using System;
using System.IO;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Utilite;
using QUATEVIA.API.PP.UTILS.BD;
using Cst = Quatevia.Pmsi.Paprica.Cst;
namespace Quatevia.Pmsi.Paprica.Metier.EHPA
{
	/// <summary>
	/// Import du fichier de convention EHPA
	/// </summary>
	public class ImportConvention
	{

		//Déclaration du composant d'accès à la bdd
		private AccesBD monAccesBD;

		//Constructeur de la classe
		public ImportConvention()
		{
			//Création du composant d'accès à la BDD
			monAccesBD=new AccesBD(Moteur.ProviderBddPaprica);

		}

		/// <summary>
		/// Procédure de création de la table des conventions EHPA.
		/// </summary>
		/// <returns></returns>
        public bool ImporterFichierConvEHPA()
        {
            // import du fichier de convention EHPA
            if (!CreerFicCsvConvEHPA())
            {
                return false;
            }
            // Création de la table d'import avec le fichier CSV généré de la convention EHPA
            if (!CreerTableImportConvEHPA())
            {
                return false;
            }
            return true;
        }

		/// <summary>
		/// Procédure de création du fichier d'import CSV de la convention EHPA
		/// </summary>
		/// <returns></returns>
        public static bool CreerFicCsvConvEHPA()
        {
            // The import file is converted to CSV using the format description found in the format
            // folder.
            any2cvs.AnyToCsv converti = new any2cvs.AnyToCsv();
            string msg;

            try
            {
                converti.lance_any2csv(FicAppli.ConvEHPA.ficImportEpure, FicAppli.ConvEHPA.nomFicCsvImportConvEHPA, RepAppli.Fmt, FicAppli.ConvEHPA.ficFmtConvEHPA);
                return true;
            }
            catch (Exception e)
            {
                msg = "Problème lors de la génération du fichier d'import CSV des conventions EHPA.";
                msg = msg + Environment.NewLine + Environment.NewLine + e.Message;
                MessageBox.Show(msg, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

		/// <summary>
		/// Procédure de création de la table d'import de la convention EHPA.
		/// </summary>
		/// <returns></returns>
		public bool CreerTableImportConvEHPA()
		{
			//Suppression de la table des conventions EHPA
			monAccesBD.doREQ_ACT("DROP TABLE CONV_EHPA_IMPORT");
			string msg;

			try
			{
				//import de la table avec les données brutes
				if(monAccesBD.ImporterFichier(FicAppli.ConvEHPA.ficCsvImportConvEHPA,"CONV_EHPA_IMPORT",Cst.Globales.baseAccess))
				{
					return true;
				}
				else
				{
					msg="Le fichier des conventions EHPA ne peut pas être importé en base de données !";
					MessageBox.Show(msg,"Paprica - Import des conventions EHPA",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return false;
				}
			}
			catch(Exception e)
			{
				msg="Problème lors du chargement des données brutes d'import des conventions EHPA.";
				msg=msg+Environment.NewLine+Environment.NewLine+e.Message;
				MessageBox.Show(msg,"Paprica - Import des conventions EHPA",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}
		}

		/// <summary>
		/// Procédure de génération de la table des conventions uniquement à partir de 
		/// las table d'import non vide.
		/// </summary>
		/// <returns></returns>
        public bool GenererTableCONV_EHPA()
        {
            UtilBDD monUtilBDD = new UtilBDD();

            // renseigne la table de travail des conventions EHPA
            if (!RenseignerTableConvEhpaWks())
            {
                return false;
            }

            // vérifier les n° FINESS
            if (!VerifierFiness())
            {
                return false;
            }

            // controle de la non vacuit de la table de reception des conventions EHPA
            if( ! monUtilBDD.VerifierTableNonVide("CONV_EHPA_WKS"))
            {
                string msg="La vérification des FINESS ";
                msg+="de votre fichier d'import des conventions EHPA a rejeté tous les enregistrements. ";
                msg+="Veuillez vérifier votre fichier !";
                MessageBox.Show(msg,"Paprica - Import des conventions EHPA",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                return false;
            }

            // verifier les forfaits soins
            if (!VerifierForfaitSoins())
            {
                return false;
            }

            // vérifier les dates
            if (!VerifierDatesImport())
            {
                return false;
            }

            // controle de la non vacuit de la table d'import des conventions EHPA
            if (monUtilBDD.VerifierTableNonVide("CONV_EHPA_IMPORT"))
            {
                // chargée de la table des conventions à partir des données de la table d'import
                if (RenseignerTableCONV_EHPA())
                {
                    // si la convention EHPA a bien ete importée, les dates de fin par défaut sont remises à blanc
                    monAccesBD.doREQ_ACT("UPDATE CONV_EHPA SET DATEFIN='' WHERE DATEFIN='01012030'");
                }
            }
            else
            {
                // le fichier PAPRICA ne contient pas de convention, il faut déclencher la saisie directe de convention
                Moteur.SaisirConvEHPA = true;
            }

            return true;
        }

		/// <summary>
		/// Renseigne la table de travail des conventions EHPA
		/// </summary>
		/// <returns></returns>
		public bool RenseignerTableConvEhpaWks()
		{
			string msg;
			try
			{
				// If the table does not exist yet, this DROP fails, and that failure also goes to
				// the catch below. This depends on how doREQ_ACT handles errors.
				monAccesBD.doREQ_ACT("DROP TABLE CONV_EHPA_WKS");
				monAccesBD.doREQ_ACT("CREATE TABLE CONV_EHPA_WKS(FINESS TEXT(9), FORFAITSOINS TEXT(1), DATEDEB TEXT(8), DATEFIN TEXT(8))");
				monAccesBD.doREQ_ACT("INSERT INTO CONV_EHPA_WKS(FINESS, FORFAITSOINS, DATEDEB,DATEFIN) SELECT FINESS, FORFAITSOINS, DATEDEB, DATEFIN FROM CONV_EHPA_IMPORT");

				return true;
			}
			catch(Exception e)
			{
				msg="Problème lors de la génération de la table de travail pour l'import des conventions.";
				msg=msg+Environment.NewLine+Environment.NewLine+e.Message;
				MessageBox.Show(msg,"Paprica - Import des conventions EHPA",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}		
		}

        /// <summary>
		/// Procédure de création de la table des conventions EHPA à partir de
		/// la table CONV_EHPA_IMPORT.
		/// </summary>
		/// <returns></returns>
		public bool RenseignerTableCONV_EHPA()
		{
			string msg, req;

			try
			{
				//effacer le contenu de la table des conventions EHPA
				req="DELETE * from CONV_EHPA";
				monAccesBD.doREQ_ACT(req);
		
				//alimentation de la table des conventions EHPA à partir de la table d'import
				monAccesBD.doREQ_ACT("INSERT INTO CONV_EHPA(FINESS, FORFAITSOINS, DATEDEB, DATEFIN) SELECT FINESS, FORFAITSOINS, DATEDEB, DATEFIN FROM CONV_EHPA_IMPORT");
				return true;
			}
			catch(Exception e)
			{
				msg="Problème lors du renseignement de la table des conventions EHPA.";
				msg=msg+Environment.NewLine+Environment.NewLine+e.Message;
				MessageBox.Show(msg,"Paprica - Import des conventions EHPA",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}		
		}

		/// <summary>
		/// Procédure de création de la table CONV_EHPA.
		/// </summary>
		/// <returns></returns>
		public bool CreerTableConvEHPA()
		{
			//création de la table des conventions EHPA
            string msg;
			try
			{
				//Suppression du contenu de la table des conventions EHPA
				monAccesBD.doREQ_ACT("DELETE * FROM CONV_EHPA");

				//ajout du fichier d'import à la table des conventions EHPA
				if(monAccesBD.ImporterFichier(FicAppli.ConvEHPA.ficCsvRenseigneConvEHPA,"CONV_EHPA",Cst.Globales.baseAccess))
				{
					return true;
				}
				else
				{
					msg="Le fichier des conventions EHPA ne peut pas être recopié à partir de la table d'import !";
					MessageBox.Show(msg,"Paprica - Import des conventions EHPA",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return false;
				}
			}
			catch(Exception e)
			{
				msg="Problème lors du chargement de la table des conventions EHPA.";
				msg=msg+Environment.NewLine+Environment.NewLine+e.Message;
				MessageBox.Show(msg,"Paprica - Import des conventions EHPA",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}
		}

		/// <summary>
		/// Double les apostrophes d'une valeur insérée dans une requête
		/// </summary>
		private static string EchapperSql(string valeur)
		{
			// A null value becomes an empty string, so the comparison in the query matches empty
			// text, not NULL.
			return valeur == null ? string.Empty : valeur.Replace("'", "''");
		}

		/// <summary>
		/// Vérification des FINESS dont le n° n'est pas cohérent
		/// </summary>
		public bool VerifierFiness()
		{
			//Déclaration des variables
			StreamWriter fFicERR=null;
			DataTable uneTable=null;
			DataTable uneTable2=null;  
			DataRow enrEcr2;
			DataRow enrEcr;
			string finess=null;
			string req;
			int i,x;
			string msg;

			try
			{
				//préparation du fichier de sauvegarde des erreurs d'import
				fFicERR=new StreamWriter(FicAppli.ConvEHPA.ficLogErr, true, Encoding.Default);
				fFicERR.WriteLine("---------------------------------------------");
				fFicERR.WriteLine("Enregistrements dont le n° FINESS est erroné "); 
				fFicERR.WriteLine("---------------------------------------------");
				fFicERR.WriteLine("n° FINESS; Code forfait soins; Date de début de convention; Date de fin de convention");

				//pour vérifier le finess, un enregistrement pour chaque finess est chargée de la table CONV_EHPA_WKS dans une table DATATABLE().
				uneTable=monAccesBD.doREQ_SEL_DT("SELECT DISTINCT(FINESS) FROM CONV_EHPA_WKS","CONV_EHPA_FINESS");

				for(i=0;i<uneTable.Rows.Count;i++)
				{
					enrEcr=uneTable.Rows[i];
					finess=enrEcr[0].ToString();
					//vérification de la validité du numéro FINESS
					if (!Finess.VerifierFiness(finess))
					{
						//Mise à jour de la table d'import en supprimant les enregistrements des FINESS incorrectes
						req="DELETE * FROM CONV_EHPA_IMPORT WHERE FINESS ='"+EchapperSql(finess)+"'";
						monAccesBD.doREQ_ACT(req);

						//création d'une table des erreurs pour les numéro de finess erronnées
						req="SELECT FINESS, FORFAITSOINS, DATEDEB ,DATEFIN FROM CONV_EHPA_WKS ";
						req=req+"WHERE FINESS ='"+EchapperSql(finess)+"'";
						uneTable2=monAccesBD.doREQ_SEL_DT(req,"CONV_EHPA_FINESS_ERRONE");

						//Préparation du fichier de sauvegarde des erreurs d'import pour les numéro FINESS
						for(x=0;x<uneTable2.Rows.Count;x++)
						{
							enrEcr2=uneTable2.Rows[x];
							fFicERR.WriteLine("{0};{1};{2};{3}",
								enrEcr2[0].ToString(), 
								enrEcr2[1].ToString(), 
								enrEcr2[2].ToString(),
								enrEcr2[3].ToString());
						}
					}
				}
				//puis de la table de travail, pour que les contrôles suivants ne les voient plus
				monAccesBD.doREQ_ACT("DELETE * FROM CONV_EHPA_WKS WHERE FINESS NOT IN (SELECT FINESS FROM CONV_EHPA_IMPORT WHERE FINESS IS NOT NULL)");
				return true;
			}
			catch(Exception e)
			{
				msg="Problème lors de la vérification des N° FINESS des conventions EHPA.";
				msg=msg+Environment.NewLine+Environment.NewLine+e.Message;
				MessageBox.Show(msg,"Paprica - Import des conventions EHPA",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}
			finally 
			{
				if (fFicERR!=null) fFicERR.Close();
				if (uneTable2!=null) uneTable2.Dispose();
				if (uneTable!=null) uneTable.Dispose();
			}		
		}

        /// <summary>
        /// Vérification des codes forfait de soins dont la valeur n'est pas conforme
        /// </summary>
        public bool VerifierForfaitSoins()
        {
            //Déclaration des variables
            StreamWriter fFicERR = null;
            DataTable uneTable = null;
            DataRow enrEcr;
            string msg;
            int i;

            try
            {
                //préparation du fichier de sauvegarde des erreurs d'import
                fFicERR = new StreamWriter(FicAppli.ConvEHPA.ficLogErr, true, Encoding.Default);
                fFicERR.WriteLine("--------------------------------------------------------------------");
                fFicERR.WriteLine("Enregistrements dont le code de forfait de soins n'est pas conforme ");
                fFicERR.WriteLine("--------------------------------------------------------------------");
                fFicERR.WriteLine("n° FINESS; Code forfait soins; Date de début de convention; Date de fin de convention");

                //pour vérifier le forfait de soins, on supprimer les forfaits de soins incorrects de la table d'import des conventions des EHPA
                monAccesBD.doREQ_ACT("DELETE * FROM CONV_EHPA_IMPORT WHERE FORFAITSOINS NOT IN ('0','1') OR FORFAITSOINS IS NULL");

                //pour vérifier le forfait de soins, un enregistrement pour chaque enregistrement erroné est chargée de la table CONV_EHPA_WKS dans une table DATATABLE().
                uneTable = monAccesBD.doREQ_SEL_DT("SELECT FINESS, FORFAITSOINS, DATEDEB ,DATEFIN FROM CONV_EHPA_WKS WHERE " +
                    "FORFAITSOINS NOT IN ('0','1') OR FORFAITSOINS IS NULL", "CONV_EHPA_IMPORT_TEMP");

                //Préparation du fichier de sauvegarde des forfaits de soins erronés
                for (i = 0; i < uneTable.Rows.Count; i++)
                {
                    enrEcr = uneTable.Rows[i];
                    fFicERR.WriteLine("{0};{1};{2};{3}",
                    enrEcr[0].ToString(),
                    enrEcr[1].ToString(),
                    enrEcr[2].ToString(), 
                    enrEcr[3].ToString());
                }

                //puis de la table de travail, pour que les contrôles des dates ne les voient plus
                monAccesBD.doREQ_ACT("DELETE * FROM CONV_EHPA_WKS WHERE FORFAITSOINS NOT IN ('0','1') OR FORFAITSOINS IS NULL");

                return true;
            }
            catch (Exception e)
            {
                msg = "Problème lors de la vérification des forfaits de soins des conventions EHPA.";
                msg = msg + Environment.NewLine + Environment.NewLine + e.Message;
                MessageBox.Show(msg, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            finally
            {
                if (fFicERR != null) fFicERR.Close();
                if (uneTable != null) uneTable.Dispose();
            }
        }

        /// <summary>
		/// Vérification des dates des conventions des EHPA
		/// </summary>
		/// <returns></returns>
		public bool VerifierDatesImport()
        {
            //Déclaration des variables
            StreamWriter fFicERR= null;//fichier texte pour le rejet des erreurs des dates de conventions EHPA
            DataTable monTable = null;  
            DataTable monTableFiness = null;  
            DataRow enrEcr, enrEcrFiness;
            string date1, finess, req;
            int i, deb, fin, deb2, fin2, j, x;
            string msg;
            bool errFormatDate;

            try
            {
                //préparation du fichier de sauvegarde des erreurs d'import des dates
                fFicERR = new StreamWriter(FicAppli.ConvEHPA.ficLogErr, true, Encoding.Default);
                fFicERR.WriteLine("------------------------------------------------------------------------");
                fFicERR.WriteLine("Enregistrements dont la date de début de convention n'est pas renseignée");
                fFicERR.WriteLine("------------------------------------------------------------------------");
                fFicERR.WriteLine("n° FINESS; Code forfait soins; Date de début de convention; Date de fin de convention");
                //1. Vérification des dates (deb et fin) non renseignées
                //1.1 Vérifier / Suppression des enregistrements dont les dates de début ne sont pas renseignées
                req = "DELETE * FROM CONV_EHPA_IMPORT WHERE DATEDEB IS NULL";
                monAccesBD.doREQ_ACT(req);

                monTable = monAccesBD.doREQ_SEL_DT("SELECT FINESS, FORFAITSOINS, DATEDEB ,DATEFIN FROM CONV_EHPA_WKS WHERE " +
                    "DATEDEB IS NULL", "CONV_EHPA_IMPORT_TEMP");

                for (i = 0; i < monTable.Rows.Count; i++)
                {
                    enrEcr = monTable.Rows[i];
                    fFicERR.WriteLine("{0};{1};{2};{3}",
                        enrEcr[0].ToString(),
                        enrEcr[1].ToString(),
                        enrEcr[2].ToString(),
                        enrEcr[3].ToString());
                }

                // Rows removed here are not checked again for format, order or overlap, and do not
                // appear twice in the log.
                req = "DELETE * FROM CONV_EHPA_WKS WHERE DATEDEB IS NULL";
                monAccesBD.doREQ_ACT(req);

                //1.3 Renseigner la date de fin avec 01/01/2030
                req = "UPDATE CONV_EHPA_IMPORT SET DATEFIN='01012030' WHERE DATEFIN IS NULL";
                monAccesBD.doREQ_ACT(req);
                // The same default is applied to the work table, so both tables compare end dates
                // the same way.
                req = "UPDATE CONV_EHPA_WKS SET DATEFIN='01012030' WHERE DATEFIN IS NULL";
                monAccesBD.doREQ_ACT(req);

                //2 Vérifier que les dates sont des dates valides
                //2.1 On prépare un fichier d'erreur pour les dates erronées
                fFicERR.WriteLine();
                fFicERR.WriteLine("-------------------------------------------------------------------------");
                fFicERR.WriteLine("Enregistrements dont la date de début ou la date de fin n'est pas valide ");
                fFicERR.WriteLine("-------------------------------------------------------------------------");
                fFicERR.WriteLine("n° FINESS; Code forfait soins; Date de début de convention; Date de fin de convention");

                monTable = monAccesBD.doREQ_SEL_DT("SELECT FINESS, FORFAITSOINS, DATEDEB ,DATEFIN FROM CONV_EHPA_WKS", "CONV_EHPA_IMPORT_TEMP");
                //2.2 Pour chaque enregistrement de la table CONV_EHPA_WKS, on vérifie que la date est valide
                for (i = 0; i < monTable.Rows.Count; i++)
                {
                    enrEcr = monTable.Rows[i];
                    errFormatDate = false;
                    // Both dates are tested before the row is rejected, so a row with two bad
                    // dates is deleted and logged only once.
                    if (!Utilite.Util.IsDate(enrEcr["DATEDEB"].ToString()))
                    {
                        errFormatDate = true;
                    }
                    if (!Utilite.Util.IsDate(enrEcr["DATEFIN"].ToString()))
                    {
                        errFormatDate = true;
                    }
                    if (errFormatDate == true)
                    {
                        // Rows with a bad format are removed from the work table here, then from the
                        // import table after the loop, so they never reach CONV_EHPA.
                        req = "DELETE * FROM CONV_EHPA_WKS WHERE ";
                        req = req + "FINESS = '" + EchapperSql(enrEcr[0].ToString()) + "' and ";
                        req = req + "FORFAITSOINS = '" + EchapperSql(enrEcr[1].ToString()) + "' and ";
                        req = req + "DATEDEB = '" + EchapperSql(enrEcr[2].ToString()) + "' and ";
                        req = req + "DATEFIN = '" + EchapperSql(enrEcr[3].ToString()) + "'";
                        monAccesBD.doREQ_ACT(req);
                        fFicERR.WriteLine("{0};{1};{2};{3}",
                            enrEcr[0].ToString(),
                            enrEcr[1].ToString(),
                            enrEcr[2].ToString(),
                            enrEcr[3].ToString());
                    }
                }


                // Les deux tables ont subi les mêmes contrôles : ce qui manque à la table de
                // travail est une ligne aux dates non valides
                monAccesBD.doREQ_ACT("DELETE * FROM CONV_EHPA_IMPORT WHERE NOT EXISTS (SELECT * FROM CONV_EHPA_WKS WHERE CONV_EHPA_WKS.FINESS = CONV_EHPA_IMPORT.FINESS AND CONV_EHPA_WKS.FORFAITSOINS = CONV_EHPA_IMPORT.FORFAITSOINS AND CONV_EHPA_WKS.DATEDEB = CONV_EHPA_IMPORT.DATEDEB AND CONV_EHPA_WKS.DATEFIN = CONV_EHPA_IMPORT.DATEFIN)");

                fFicERR.WriteLine();
                //3.1 Vérifier les dates de début > dates de fin et suppression des enregistrements corrrespondatns
                fFicERR.WriteLine("-------------------------------------------------------------------------");
                fFicERR.WriteLine("Enregistrements dont la date de début est renseignée après la date de fin");
                fFicERR.WriteLine("-------------------------------------------------------------------------");
                fFicERR.WriteLine("n° FINESS; Code forfait soins; Date de début de convention; Date de fin de convention");
                // suppression dans la table de travail
                req = "DELETE * FROM CONV_EHPA_IMPORT WHERE ";
                // Rearranging DDMMYYYY into YYYYMMDD makes the numbers sort in date order. For
                // example, 15032021 becomes 20210315, which can be compared as a plain integer.
                // This step relies on the format check above having removed, from both tables,
                // rows whose dates do not convert.
                date1 ="(CLNG(RIGHT(DATEDEB,4) + MID(DATEDEB,3,2) + LEFT(DATEDEB,2))) >";
                date1 += "(CLNG(RIGHT(DATEFIN,4) + MID(DATEFIN,3,2) + LEFT(DATEFIN,2)))";
                req += date1;
                monAccesBD.doREQ_ACT(req);

                req = "SELECT FINESS, FORFAITSOINS, DATEDEB ,DATEFIN FROM CONV_EHPA_WKS WHERE ";
                req += date1;
                monTable = monAccesBD.doREQ_SEL_DT(req, "CONV_EHPA_IMPORT_TEMP");
                //Préparation du fichier de sauvegarde des erreurs d'import d'importsi la date de début est supérieure à la date de fin
                for (i = 0; i < monTable.Rows.Count; i++)
                {
                    enrEcr = monTable.Rows[i];
                    fFicERR.WriteLine("{0};{1};{2};{3}",
                        enrEcr[0].ToString(),
                        enrEcr[1].ToString(),
                        enrEcr[2].ToString(),
                        enrEcr[3].ToString());
                }

                // The rows that start after they end are removed from the work table only after
                // they have been logged, so the overlap pass no longer sees them.
                req = "DELETE FINESS, FORFAITSOINS, DATEDEB, DATEFIN FROM CONV_EHPA_WKS WHERE ";
                req += date1;
                monAccesBD.doREQ_ACT(req);

                fFicERR.WriteLine();
                //3.2 Vérifier les fichiers des conventions EHPA pour les doublons sur les dates
                //etablir une table des Finess 
                fFicERR.WriteLine("---------------------------------------------------------");
                fFicERR.WriteLine("Enregistrements dont les dates de début et de fin        ");
                fFicERR.WriteLine("chevauchent des dates comprises dans une autre convention");
                fFicERR.WriteLine("---------------------------------------------------------");
                fFicERR.WriteLine("n° FINESS; Code forfait soins; Date de début de convention; Date de fin de convention");

                // The FINESS list comes from the import table, but the periods are read from the
                // work table below. Rows are compared only for establishments that are still
                // present in the import table.
                monTableFiness = monAccesBD.doREQ_SEL_DT("SELECT DISTINCT FINESS FROM CONV_EHPA_IMPORT ORDER BY FINESS", "CONV_EHPA_FINESS");

                // puis pour chaque finess, verifier chaque date de convention entre elles
                for (i = 0; i < monTableFiness.Rows.Count; i++)
                {
                    enrEcrFiness = monTableFiness.Rows[i];
                    finess = enrEcrFiness[0].ToString();
                    req = "SELECT FINESS, FORFAITSOINS, ";
                    req += "DATEDEB, DATEFIN, ";
                    req += "(CLNG(RIGHT(DATEDEB,4) + MID(DATEDEB,3,2) + LEFT(DATEDEB,2))) as datedebutcomp, ";
                    req += "(CLNG(RIGHT(DATEFIN,4) + MID(DATEFIN,3,2) + LEFT(DATEFIN,2))) as datefincomp ";
                    req = req + "FROM CONV_EHPA_WKS WHERE FINESS = '" + EchapperSql(finess) + "'";
                    monTable = monAccesBD.doREQ_SEL_DT(req, "CONV_EHPA_IMPORT_TEMP");
                    // vérifier chaque convention pour les n° FINESS
                    if (monTable.Rows.Count > 1)
                    {
                        for (j = 0; j < monTable.Rows.Count; j++)
                        {
                            enrEcr = monTable.Rows[j];
                            // These conversions throw if a date in the work table cannot be
                            // converted to a number. The catch then reports a failure for the
                            // whole date check.
                            deb = System.Convert.ToInt32(enrEcr["datedebutcomp"].ToString());
                            fin = System.Convert.ToInt32(enrEcr["datefincomp"].ToString());
                            // à partir de la date suivante, chercher les dates comprises entre les autres dates de la convention
                            for (x = j + 1; x < monTable.Rows.Count; x++)
                            {
                                // From here enrEcr holds the later row x, so the delete and the
                                // log line below act on the second period of each overlapping
                                // pair. The first period is kept.
                                enrEcr = monTable.Rows[x];
                                deb2 = System.Convert.ToInt32(enrEcr["datedebutcomp"].ToString());
                                fin2 = System.Convert.ToInt32(enrEcr["datefincomp"].ToString());
                                // Two periods overlap when each one ends on or after the day the
                                // other begins, so periods that share a single day count as
                                // overlapping. Example: 01012020–31122020 and 31122020–30062021
                                // overlap because 20201231 >= 20201231 and 20210630 >= 20200101.
                                if (fin >= deb2 && fin2 >= deb)
                                {
                                    // The delete matches on FINESS and both dates but not on
                                    // FORFAITSOINS, so every import row with the same
                                    // establishment and dates is removed, whatever its care code.
                                    req = "DELETE * FROM CONV_EHPA_IMPORT WHERE ";
                                    req = req + "FINESS = '" + EchapperSql(finess) + "' and ";
                                    req = req + "DATEDEB = '" + EchapperSql(enrEcr["DATEDEB"].ToString()) + "' and ";
                                    req = req + "DATEFIN = '" + EchapperSql(enrEcr["DATEFIN"].ToString()) + "'";
                                    monAccesBD.doREQ_ACT(req);
                                    fFicERR.WriteLine("{0};{1};{2};{3}",
                                        enrEcr[0].ToString(),
                                        enrEcr[1].ToString(),
                                        enrEcr[2].ToString(),
                                        enrEcr[3].ToString());
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                msg = "Problème lors de la vérification des dates des conventions EHPA.";
                msg = msg + Environment.NewLine + Environment.NewLine + e.Message;
                MessageBox.Show(msg, "Paprica - Import des conventions EHPA", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            finally
            {
                if (fFicERR != null) fFicERR.Close();
                if (monTable != null) monTable.Dispose();
                if (monTableFiness != null) monTableFiness.Dispose();
            }
        }
	}
}
