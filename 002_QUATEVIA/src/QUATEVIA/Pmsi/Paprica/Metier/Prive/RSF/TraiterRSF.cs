#region Using Directives

using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using QUATEVIA.API.PP.UTILS.BD;
#endregion

namespace Quatevia.Pmsi.Paprica.Metier.Prive.RSF
{
    class TraiterRSF
    {
        #region Déclaration champs privés
        private string strConn = string.Empty;
        private static AccesBD accesBD;
        #endregion

        #region Dll externes
        /// <summary>
        /// The any2csv native library is loaded with the Cdecl convention and must be present at
        /// run time for the call to succeed.
        /// </summary>
        [DllImport("any2csv", CallingConvention = CallingConvention.Cdecl)]
        static extern int any2csvcpt(string sNomFicEnt, string sFicOut,
          string sNomRepOut, string sFic_Fmt);
        #endregion

        /// <summary>
        /// Methode Charger fichier RSF pour contrôle de production
        /// </summary>
        public static bool ChargerFicRSF()
        {
            string mess;
            try
            {
                //Filtrer le fichier RSF
                if (!FiltrerRSF())
                    return false;

                // Récupérer la liste des numéros d'entrées actifs et leur liste des NDA/NFA/SEJOURDATESINCOHERENTES
                RecupDonneesRSF();

                //Importer le fichier filtré de RSF en base de données
                if (!ChargerDonneesRSF())
                    return false;

                // The steps depend on each other in this order. RecupDonneesRSF reads the filtered
                // file that FiltrerRSF writes, and ChargerDonneesRSF converts the file that
                // RecupDonneesRSF writes.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the three steps ends here. The user sees the message and the
                // method returns false.
                mess = "Problème lors du chargement des données de RSF en base : ";
                mess += Environment.NewLine + Environment.NewLine;
                mess += ex.Message;

                //Message d'erreur
                MessageBox.Show(mess,
                    "PAPRICA - Charger le fichier RSF", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// méthode Filtrer le fichier RSF
        /// si une des lignes A du fichier a la mauvaise longueur, alors on traite s
        /// le fichier sans prendre en compte les factures du séjour (les heures ou les 
        /// prestations).
        /// si une ligne détaillée de facture est de longueur incorrecte ainsi que le rsf-
        /// a qui est en préfixe, c'est la longueur incorrecte qui est indiquée
        /// si une ligne détaillée de facture (B, C, H,I,M,P) est de longueur incorrecte 
        /// et est en ERREUR, c'est la longuer incorrecte qui est entrée dans le fichier
        /// des enregistrements en erreur
        /// </summary>
        public static bool FiltrerRSF()
        {
            //Variables locales
            string is_Enreg = string.Empty;
            string is_Erreur = string.Empty;
            // The tally writer is opened outside the using blocks and closed in finally. The early
            // returns and the catch path still release the log file.
            StreamWriter fichierOutste = null;

            //Initialiser variables globales
            MoteurPrive.FichierRSFFiltre = RepAppli.Wks + "RSFFiltre.txt";
            // All three output files live in the Wks folder and are overwritten on each run.
            MoteurPrive.FichierRSFFiltreLog = RepAppli.Wks + "RSFFiltre.log.txt";
            MoteurPrive.FichierRSFFiltreErr = RepAppli.Wks + "RSFFiltre.err.txt";

            //Variables locales
            String ls_Mess = String.Empty;

            // These counters are doubles formatted with "########0", so zero prints as "0" and no
            // decimals appear.
            Double nbEnrReads = 0;
            Double nbEnrRSFA = 0;
            Double nbEnrOutEntErr = 0;
            Double nbEnrOutTypErr = 0;
            Double nbEnrErrLngInc = 0;
            Boolean bFactOK = true;

            // The input is read and the three outputs are written with Encoding.Default, the ANSI
            // code page of the machine.
            try
            {
                //Créer le fichier de sortie _FILTRE.log
                fichierOutste = new StreamWriter(MoteurPrive.FichierRSFFiltreLog, false, System.Text.Encoding.Default);

                //Ouvrir le fichier RSF en lecture
                using (StreamReader fichierIn = new StreamReader(MoteurPrive.FichierRSFIni, System.Text.Encoding.Default))
                {
                    //Créer le fichier de sortie _FILTRE.txt
                    using (StreamWriter fichierOut = new StreamWriter(MoteurPrive.FichierRSFFiltre, false, System.Text.Encoding.Default))
                    {
                        //Créer le fichier de sortie _FILTRE.err.txt
                        using (StreamWriter fichierErr = new StreamWriter(MoteurPrive.FichierRSFFiltreErr, false, System.Text.Encoding.Default))
                        {
                            //Créer le fichier des entrées en erreur
                            fichierErr.WriteLine("[N°LIGNE];[TYPE D'ERREUR];[LIGNE EN ERREUR]");

                            //Lire le fichier d'entrée RSF
                            while ((is_Enreg = fichierIn.ReadLine()) != null)
                            {
                                //Récupérer le type d'enregistrement RSF
                                is_Erreur = is_Enreg.Substring(0, 1);

                                //Incrémenter le compteur d'enregistrements RSF
                                nbEnrReads = nbEnrReads + 1;

                                // A blank or whitespace-only line stops filtering at any position,
                                // not only the first line, and returns false.
                                if (is_Enreg.Trim() == String.Empty)
                                {
                                    ls_Mess = "La première ligne de votre fichier RSF est vide. Le traitement ne peut pas continuer.";
                                    MessageBox.Show(ls_Mess, "PAPRICA - Filtrage du fichier RSF", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return false;
                                }

                                //Le fichier doit débuter par un enregistrement de type A
                                if (nbEnrReads == 1 && is_Erreur != "A")
                                {
                                    ls_Mess = "Le fichier RSF doit forcément débuter par un enregistrement RSF A. Voir la description de ce fichier dans la documentation. Le traitement ne peut pas continuer.";
                                    MessageBox.Show(ls_Mess, "PAPRICA - Filtrage du fichier RSF", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return false;
                                }

                                //Traiter les enregistrements RSF-A
                                if (is_Erreur == "A")
                                {
                                    //Incrémenter le compteur d'enregistrements RSF-A
                                    nbEnrRSFA = nbEnrRSFA + 1;

                                    //Controler la longueur de l'enregistrement RSF-A
                                    if (is_Enreg.Length != 156)
                                    {
                                        //Ecrire un message dans le fichier d'entrées en erreur
                                        fichierErr.WriteLine("{0};[LONGUEUR INCORRECTE];{1}", nbEnrReads.ToString("########0"), is_Enreg);

                                        //Incrémenter le compteur d'erreurs sur longueur incorrecte du fichier RSF-A
                                        nbEnrErrLngInc = nbEnrErrLngInc + 1;

                                        //Mettre à jour le boulean bFactOK à false
                                        bFactOK = false;
                                    }
                                    else
                                    {
                                        //Ecrire l'enregistrement dans le fichier de sortie _FILTRE.txt
                                        fichierOut.WriteLine(is_Enreg);

                                        //Réinitialiser le boulean bFactOK à true
                                        bFactOK = true;
                                    }
                                }
                                #region Factures dans le fichier RSF
                                //Traiter les enregistrements des factures
                                else if (is_Erreur == "B")
                                { TraiterLigneFacture(is_Enreg, 152, nbEnrReads, ref nbEnrOutEntErr, bFactOK, fichierOut, fichierErr); }
                                else if (is_Erreur == "C")
                                { TraiterLigneFacture(is_Enreg, 132, nbEnrReads, ref nbEnrOutEntErr, bFactOK, fichierOut, fichierErr); }
                                else if (is_Erreur == "H")
                                { TraiterLigneFacture(is_Enreg, 106, nbEnrReads, ref nbEnrOutEntErr, bFactOK, fichierOut, fichierErr); }
                                else if (is_Erreur == "I")
                                { TraiterLigneFacture(is_Enreg, 86, nbEnrReads, ref nbEnrOutEntErr, bFactOK, fichierOut, fichierErr); }
                                else if (is_Erreur == "M")
                                { TraiterLigneFacture(is_Enreg, 122, nbEnrReads, ref nbEnrOutEntErr, bFactOK, fichierOut, fichierErr); }
                                else if (is_Erreur == "P")
                                { TraiterLigneFacture(is_Enreg, 113, nbEnrReads, ref nbEnrOutEntErr, bFactOK, fichierOut, fichierErr); }
                                #endregion
                                else
                                {
                                    //Ajouter une erreur sur le type d'enregistrement inconnu
                                    nbEnrOutTypErr = nbEnrOutTypErr + 1;
                                }
                            }
                        }
                    }
                }

                //Ecrire le bilan des traitements
                fichierOutste.WriteLine("NB ENREGISTREMENTS LUS           :{0}", nbEnrReads.ToString("########0"));
                // Exploitable = read minus all three error counters. For example, 100 read with 2
                // length errors, 3 A errors and 1 unknown type gives 94.
                fichierOutste.WriteLine("NB ENREGISTREMENTS EXPLOITABLES  :{0}", (nbEnrReads - nbEnrErrLngInc - nbEnrOutEntErr - nbEnrOutTypErr).ToString("########0"));
                fichierOutste.WriteLine("NB ENREGISTREMENTS DE FACTURES   :{0}", nbEnrRSFA.ToString("########0"));
                fichierOutste.WriteLine();
                // The same three counters are summed here. Filtering fails only when this total
                // equals the number of lines read.
                fichierOutste.WriteLine("NB ENREGISTREMENTS EN ERREUR     :{0}", (nbEnrErrLngInc + nbEnrOutEntErr + nbEnrOutTypErr).ToString("########0"));
                fichierOutste.WriteLine("DONT : ");
                fichierOutste.WriteLine("   - [RSF-A EN ERREUR]       :{0}", nbEnrOutEntErr.ToString("########0"));
                fichierOutste.WriteLine("   - [LONGUEUR INCORRECTE]       :{0}", nbEnrErrLngInc.ToString("########0"));
                fichierOutste.WriteLine("   - [TYPE INCONNU]              :{0}", nbEnrOutTypErr.ToString("########0"));

                //Traitement non valable si tous les enregistrements sont incorrects
                if (nbEnrErrLngInc + nbEnrOutEntErr + nbEnrOutTypErr == nbEnrReads)
                    return false;

                //Retourner que le traitement global s'est bien déroulé
                return true;
            }
            catch (Exception ex)
            {
                //Message d'erreur
                ls_Mess = "Une erreur non prévue s'est produite lors du filtrage du fichier RSF.";
                ls_Mess += "Le traitement ne peut pas se poursuivre. L'erreur est la suivante : ";
                ls_Mess += Environment.NewLine + Environment.NewLine;
                ls_Mess += ex.Message;
                MessageBox.Show(ls_Mess, "PAPRICA - Fitrage du fichier RSF", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                //Fermer les fichiers log
                if (fichierOutste != null) fichierOutste.Close();
            }
        }

        /// <summary>
        /// Methode TraiterLigneFacture
        /// Traiter les différentes lignes d'une facture
        /// </summary>
        public static void TraiterLigneFacture(string ligne, int taille, double cpt, ref double cptErr, bool factOK, StreamWriter sw, StreamWriter swErr)
        {
            // The length check runs before the factOK test. A detail line that has both a wrong
            // length and a rejected parent A is therefore reported once, as [LONGUEUR INCORRECTE].
            if (ligne.Length != taille)
            {
                cptErr++;
                swErr.WriteLine("{0};[LONGUEUR INCORRECTE];{1}", cpt.ToString("########0"), ligne);
                return;
            }
            // A detail line is copied only while bFactOK is true. That flag reflects the length
            // check of the most recent A line, so every B/C/H/I/M/P line under a rejected A goes
            // to the error file, even when its own length is right.
            if (factOK)
            {
                //Inscrire la ligne de facture dans le fichier de sortie
                sw.WriteLine(ligne);
                return;
            }
            else
            {
                cptErr++;
                swErr.WriteLine("{0};[RSF-A EN ERREUR];{1}", cpt.ToString("########0"), ligne);
                return;
            }
        }

        /// <summary>
        /// Methode RecupDonneesRSF
        /// </summary>
        public static void RecupDonneesRSF()
        {
            string ls_ligne = string.Empty;
            string ls_TypEnr = string.Empty;
            bool lb_Vide = false;
            // ld_NoEnrOrg counts lines of the filtered file, not of the original RSF file, because
            // rejected lines are absent. Padded to 10 characters, 3 gives "         3".
            double ld_NoEnrOrg = 0;
            double ld_NoEnr = 0;
            string ls_NDA = string.Empty;
            string ls_DATEENT = string.Empty;
            string ls_DATESOR = string.Empty;
            string ls_DATESEJCOHER = string.Empty;
            string ls_Enrsortie = string.Empty;
            string Enrsortie;

            //Déterminer le fichier des données de RSF
            MoteurPrive.FichierDonneesRSF = RepAppli.Wks + "DonneesRSF.txt";

            //Ouverture des fichiers RSF filtré en lecture et en écriture
            using (StreamReader lsr_Rsf = new StreamReader(MoteurPrive.FichierRSFFiltre, System.Text.Encoding.Default))
            {
                // Each output record is 10+9+9+8+8+1 = 45 characters: counter, NDA, entry date,
                // exit date, coherence date, and the P/H flag.
                using (StreamWriter lsw_Rsf = new StreamWriter(MoteurPrive.FichierDonneesRSF, false, System.Text.Encoding.Default))
                {
                    //Lire le fichier RSF
                    while ((ls_ligne = lsr_Rsf.ReadLine()) != null)
                    {
                        //Incrémenter compteur d'enregistrements du fichier RSF
                        ld_NoEnr++;

                        //Récupérer le type d'enregistrement RSF
                        ls_TypEnr = ls_ligne.Substring(0, 1);

                        //Si enregistrement type A
                        if (ls_TypEnr == "A")
                        {
                            //Si ce n'est pas le premier enregistrement RSF
                            if (ld_NoEnr != 1)
                            {
                                //Mettre à jour la variable d'attente d'écriture
                                if (lb_Vide)
                                    Enrsortie = "1";
                                else
                                    Enrsortie = "0";

                                //Construire l'enregistrement de sortie
                                ls_Enrsortie = Convert.ToString(ld_NoEnrOrg).PadLeft(10, ' ') +
                                    ls_NDA +
                                    ls_DATEENT +
                                    ls_DATESOR +
                                    ls_DATESEJCOHER +
                                    Enrsortie;

                                //Ecrire l'enregistrement dans le fichier de sortie
                                lsw_Rsf.WriteLine(ls_Enrsortie);
                            }

                            //Réinitialiser les variables
                            ld_NoEnrOrg = ld_NoEnr;
                            // These are fixed positions in an A line. Only 156-character A lines
                            // reach the filtered file, so offsets up to 83+8=91 are in range. The
                            // field widths are 9, 9, 8 and 8.
                            ls_NDA = ls_ligne.Substring(20, 9);    //NDA
                            // The entry date is taken as 9 characters while the exit and coherence
                            // dates take 8, which changes the widths of the fields that follow.
                            ls_DATEENT = ls_ligne.Substring(48, 9);    //Date d'entrée
                            ls_DATESOR = ls_ligne.Substring(75, 8);    //Date de sortie
                            // The coherence date is copied unchanged into the output record just
                            // before the P/H flag.
                            ls_DATESEJCOHER = ls_ligne.Substring(83, 8);    //Date de séjour de cohérence

                            // This is reset for each A, so the flag only covers the detail lines
                            // of that one invoice.
                            lb_Vide = false;
                        }
                            //Traiter les enregistrements type P (prestation) et H (heure)
                        else if (ls_TypEnr == "P" || ls_TypEnr == "H")
                        {
                            // Any P or H line after the current A sets the flag. It stays set
                            // until the next A, where it is written as "1", or "0" if none was
                            // seen.
                            lb_Vide = true;
                        }

                    }

                    //Ecrire le dernier enregistrement A dans le fichier de sortie. La dernière facture
                    if (lb_Vide)
                        Enrsortie = "1";
                    else
                        Enrsortie = "0";

                    //Construire l'enregistrement de sortie
                    ls_Enrsortie = Convert.ToString(ld_NoEnrOrg).PadLeft(10, ' ') +
                        ls_NDA +
                        ls_DATEENT +
                        ls_DATESOR +
                        ls_DATESEJCOHER +
                        Enrsortie;

                    //Ecrire l'enregistrement dans le fichier de sortie
                    lsw_Rsf.WriteLine(ls_Enrsortie);
                }
            }
        }

        /// <summary>
        /// Methode ChargerDonneesRSF
        /// </summary>
        public static bool ChargerDonneesRSF()
        {
            string ls_Requete;
            string ls_Mess;
            string ls_FichierRSFImport;
            try
            {
                // accesBD is a static field and is replaced on every call, so the last connection
                // created is the one kept.
                accesBD = new AccesBD(Moteur.ChaineProviderBddPaprica);
                //Constituer le chemin du fichier des données de correspondance
                Moteur.FichierFmtRSF = RepAppli.Fmt + "info_rsf.fmt";
                // This name must match the output name passed to any2csvcpt, because
                // ImporterFichier reads the file the converter produced.
                ls_FichierRSFImport = RepAppli.Wks + "rsf_import.txt";

                //Si le fichier des données de correspondance existe
                if (File.Exists(Moteur.FichierFmtRSF))
                {
                    int liRetour;

                    //Convertir le fichier des données de RSF au format d'import
                    liRetour = any2csvcpt(MoteurPrive.FichierDonneesRSF, "rsf_import.txt", RepAppli.Wks, Moteur.FichierFmtRSF);

                    //Si la conversion c'est bien déroulée
                    if (liRetour == 0)
                    {
                        //Supprimer les tables si elles existent
                        accesBD.doREQ_ACT("DROP TABLE RSF_IMP");
                        // Both tables are dropped before RSF is recreated, so each load starts
                        // from an empty table. Every RSF column is TEXT, and dates stay strings.
                        accesBD.doREQ_ACT("DROP TABLE RSF");

                        //Créer la table access temporaire d'import des données de RSF 
                        accesBD.doREQ_ACT("CREATE TABLE RSF (CPTENR TEXT(10), NOLIGNE TEXT(10), NUMENT TEXT(9), NUMFACT TEXT(9), DATEENT TEXT(10), DATESOR TEXT(10), NATPREST TEXT(1))");

                        //lancer l'insertion du fichier dans la table Access
                        if (accesBD.ImporterFichier(ls_FichierRSFImport, "RSF_IMP", 1))
                        {
                            //Insérer les données de RSF en base Access
                            ls_Requete = "INSERT INTO RSF ";
                            ls_Requete += "(CPTENR, NOLIGNE, NUMENT, NUMFACT, DATEENT, DATESOR, NATPREST) ";
                            ls_Requete += "SELECT CPTENR, NOLIGNE, NUMENT, NUMFACT, ";
                            // This turns an eight-digit DDMMYYYY text into DD/MM/YYYY. "15032020"
                            // becomes "15/03/2020".
                            ls_Requete += "LEFT$(DATEENT,2)+'/'+MID$(DATEENT,3,2)+'/'+RIGHT$(DATEENT,4), ";
                            ls_Requete += "LEFT$(DATESOR,2)+'/'+MID$(DATESOR,3,2)+'/'+RIGHT$(DATESOR,4), ";
                            ls_Requete += "NATPREST ";

                            ls_Requete += "FROM RSF_IMP";
                            accesBD.doREQ_ACT(ls_Requete);

                            //Tangeantage date entrée
                            accesBD.doREQ_ACT("UPDATE RSF SET DATEENT='01/01/2053' WHERE NOT ISDATE(DATEENT)");

                            //Tangeantage date sortie
                            accesBD.doREQ_ACT("UPDATE RSF SET DATESOR='01/01/2053' WHERE NOT ISDATE(DATESOR)");

                            //Créer les index des tables après avoir inséré les données
                            accesBD.doREQ_ACT("CREATE INDEX idxNumEntRsf ON RSF(NUMENT) WITH IGNORE NULL");
                            // The indexes are created after the bulk insert, so rows are not
                            // indexed one by one. WITH IGNORE NULL leaves null values out of each
                            // index.
                            accesBD.doREQ_ACT("CREATE INDEX idxNoFactRsf ON RSF(NUMFACT) WITH IGNORE NULL");
                            accesBD.doREQ_ACT("CREATE INDEX idxDateEntRsf ON RSF(DATEENT) WITH IGNORE NULL");
                            accesBD.doREQ_ACT("CREATE INDEX idxDateSorRsf ON RSF(DATESOR) WITH IGNORE NULL");

                            //Retourner que le traitement global s'est bien déroulé
                            return true;
                        }
                        else
                        {
                            //Message d'erreur
                            ls_Mess = "Le fichier d'import des données de RSF n'a pas pu être chargé en base de données.";
                            ls_Mess += Environment.NewLine;
                            ls_Mess += "Le traitement ne peut pas se poursuivre. Veuillez contrôler votre fichier de RSF.";
                            MessageBox.Show(ls_Mess, "PAPRICA - Fichier d'import des RSF", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                    //Message d'erreur
                    ls_Mess = "La conversion du fichier des données de RSF au format d'import a échoué.";
                    MessageBox.Show(ls_Mess, "PAPRICA - Fichier d'import des RSF", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                    return false;
                }
                MessageBox.Show("Le fichier de format des RSF est introuvable : " + Moteur.FichierFmtRSF, "PAPRICA - Fichier d'import des RSF", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            catch (Exception ex)
            {
                ls_Mess = "Une erreur s'est produite lors du chargement des données de correspondance, pour le contrôle des RPSS/RSF.";
                ls_Mess += "L'erreur est la suivante : ";
                ls_Mess += Environment.NewLine + Environment.NewLine + ex.Message;

                //Message d'erreur
                MessageBox.Show(ls_Mess,
                    "PAPRICA - Contrôle de production RPSS et RSF", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return false;
            }
        }
    }//class
}//namespace
