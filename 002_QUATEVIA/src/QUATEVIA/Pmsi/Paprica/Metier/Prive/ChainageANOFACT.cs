// Code métier de création ANO-FACT

using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

using Quatevia.Pmsi.Paprica.DAL;
using Quatevia.Pmsi.Paprica.Metier.Utilite;
using System.Data.OleDb;

namespace Quatevia.Pmsi.Paprica.Metier.Prive
{
    /// <summary>
    /// Builds the ANO file and the anonymised RSF file. Both walk the sorted RSF file alongside
    /// table TRA, so their order must match.
    /// </summary>
    internal class ChainageANOFACT
    {
        // Variables internes 
        public static string ligAnoH = string.Empty;

        /// <summary>
        /// Permet de créer un fichier RSF ANONYME, avec lien mais sans dates du RSF.
        /// </summary>
        /// <returns>Vrai si aucun problème rencontré, faux sinon</returns>
        
        /* 
         * L'anonymisation des RSF s'effectue selon la procédure suivante :
         * 
         * - Création d'un fichier Type A avec un seul enregistrement par type par NE (fichier RSFTypeA.txt).
         * - Tri de ce fichier selon les NEs et NFs. (fichier FichierTypeATrie.txt)
         * - Création d'un fichier ANO avec les informations issues des enregistrements de type A.
         * 
         * - Génération du fichier final RSF anonymisé avec les divers lien.
         * 
         */

        /// <summary>
        /// Procédure générale de génération du fichier ANO
        /// </summary>
        /// <returns></returns>
        public static bool CreerANO()
        {
            // Declared outside the try so the finally block can close them whatever path is taken.
            OleDbConnection Connexion = null; // Connexion sur la base des contrôles
            OleDbCommand Requete = null; // Requête qui va s'exécuter sur la base
            OleDbDataReader DataReader = null; // Parcours de la base 

            try // CREATION DU FICHIER ANO
            {
                ////////////////////////////////////////
                // CONSTRUCTION DU FICHIER RSF TYPE A //
                ////////////////////////////////////////

                if (!GenererRSFTypeATrie())
                {
                    string Message = "Une erreur s'est produite lors de la récupération des enregistrements de type A du fichier RSF. ";
                    Message = Message + "Le traitement ne peut pas continuer.";
                    MessageBox.Show(Message, "PAPRICA - Récupération du fichier ANO", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    Suivi.Renseigne("Problème lors de la création du fichier ANO", Cursors.Default);

                    return false;
                }

                /////////////////////////////////////////////////////////////////
                // CONSTRUCTION DU FICHIER ANO A PARTIR DU FICHIER RSF TYPE A  //
                /////////////////////////////////////////////////////////////////

                // Récupération du numéro d'entrée, du numéro de facture, du numéro de séquence entrée et facture.

                // Création d'une connexion sur la base des contrôles
                Connexion = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                Connexion.Open();

                // Définition de la requête
                String Query;
                // This sort must match the sort keys written in TrierFichierRSFTypeA, NE at offset
                // 20 and NF at offset 48, each 9 characters. Each type A line is paired with the
                // next row.
                Query = "SELECT CPTENR, NUMENT, NUMFACT, NUMSEQENT, NUMSEQFACT FROM TRA ORDER BY NUMENT, NUMFACT";

                // Création de la requête qui va être exécutée sur la connexion définie auparavant
                Requete = new OleDbCommand(Query, Connexion);
                // Exécution de la requête qui permet de constuire un DataReader
                DataReader = Requete.ExecuteReader();

                // Créer deux fichiers 
                // - lecture du fichier RSF type A "trié"
                // - écriture du fichier ANO
                using (var sr = new StreamReader(MoteurPrive.FichierRSFTypeATrie, System.Text.Encoding.Default))
                {
                    using (var sw = new StreamWriter(Moteur.FichierAno, false, System.Text.Encoding.Default))
                    {
                        string ligne; 
                        string ligneAno, vidHosp;
                        string NumEnt, idSej;
                        // Offsets into ligAnoH, the result of the native anonymisation.
                        // ID_SEJ_EPMSI starts the 17-character hashed key.
                        const int INITJ_EPMSI = 4, INITJM_EPMSI = 5, PETITJ_EPMSI = 6, SDA_EPMSI = 7, ID_SEJ_EPMSI = 8;
                        // Holds the last NE written, so repeated NE values produce only one ANO
                        // line. The reader still advances once for every type A line.
                        string NumEntError = string.Empty;

                        // Lecture du fichier séquentiellement
                        while ((ligne = sr.ReadLine()) != null)
                        {
                            // On ne considère que les type A qu'on enregistre dans le fichier ANO
                            if (ligne.Substring(0, 1) == "A")
                            {
                                // Lecture sur la base 
                                DataReader.Read();

                                // Vérification que c'est bien la ligne du fichier de la "bonne" ligne de la base
                                if (ligne.Substring(20, 9) == DataReader["NUMENT"].ToString() && ligne.Substring(48, 9) == DataReader["NUMFACT"].ToString())
                                {
                                    // A type A line whose NE and NF match the current row. NUMENT
                                    // is compared against the previous written NE.
                                    NumEnt = DataReader["NUMENT"].ToString();
                                    // Un seul enregistrement ANO par numéro d'entrée : les doublons sont éliminés
                                    if (NumEntError != NumEnt)
                                    {
                                        // Construction de la chaîne à anonymiser
                                        vidHosp = ligne.Substring(30, 13);
                                        // Key to anonymise: 13 characters from offset 30, 8 from
                                        // offset 66 and 1 from offset 19, then 20 zeros, 42
                                        // characters in all.
                                        vidHosp = vidHosp + ligne.Substring(66, 8);
                                        vidHosp = vidHosp + ligne.Substring(19, 1);
                                        vidHosp = vidHosp + "00000000000000000000";
                                        // Sets the static ligAnoH. It rethrows on a native error,
                                        // which ends in the catch of this method.
                                        AnonymiserVID(vidHosp);

                                        // Calcul de l'identifiant du séjour
                                        idSej = CalcIdSej(ligAnoH.Substring(ID_SEJ_EPMSI, 17), ligne.Substring(75, 8));

                                        // An empty ligAnoH means no anonymised key was obtained,
                                        // so no ANO line is written for this entry.
                                        if (!string.IsNullOrEmpty(ligAnoH))
                                        {
                                            // Création de la ligne du fichier ANO
                                            ligneAno = ligne.Substring(1, 9);
                                            ligneAno = ligneAno + ligne.Substring(10, 9);
                                            // Fixed text, 3 digits and 3 spaces.
                                            ligneAno = ligneAno + "002   ";
                                            ligneAno = ligneAno + ligne.Substring(77, 2) + ligne.Substring(79, 4);
                                            ligneAno = ligneAno + ligAnoH.Substring(INITJ_EPMSI, 1);
                                            ligneAno = ligneAno + ligAnoH.Substring(INITJM_EPMSI, 1);
                                            ligneAno = ligneAno + ligAnoH.Substring(PETITJ_EPMSI, 1);
                                            ligneAno = ligneAno + ligAnoH.Substring(SDA_EPMSI, 1);
                                            ligneAno = ligneAno + "  ";
                                            // The sixth character of idSej is its status: "0" when
                                            // computed, "1" or "2" for the generic values.
                                            ligneAno = ligneAno + idSej.Substring(5, 1);
                                            // The 17-character hashed key goes between the status
                                            // flag and the 5-digit stay offset.
                                            ligneAno = ligneAno + ligAnoH.Substring(ID_SEJ_EPMSI, 17);
                                            ligneAno = ligneAno + idSej.Substring(0, 5);
                                            // NUMSEQENT is padded to 5 digits, e.g. 12 becomes
                                            // 00012.
                                            ligneAno = ligneAno + DataReader["NUMSEQENT"].ToString().PadLeft(5, '0');
                                            ligneAno = ligneAno + ligne.Substring(75, 8);
                                            ligneAno = ligneAno + ligne.Substring(83, 8);
                                            // Trailing blanks keep the record at a fixed width.
                                            ligneAno = ligneAno + "".PadLeft(78, ' ');

                                            // Ecriture dans le fichier ANO
                                            sw.WriteLine(ligneAno);
                                        }

                                        // Updated only after a new NE has been handled, so later
                                        // lines with the same NE are skipped.
                                        NumEntError = DataReader["NUMENT"].ToString();
                                    } // if(NumEntError !=NumEnt)
                                }
                                else
                                {
                                    // Reached when the file and the table have drifted apart.
                                    // Processing stops, because every later line would pair with
                                    // the wrong row.
                                    string Message = "Une erreur de couplage RPSS - RSF s'est produite lors de la création du fichier ANO. Cette erreur ne devrait pas se produire. Veuillez vérifier vos fichiers. ";
                                    Message = Message + "Le traitement ne peut pas continuer. L'enregistrement concerné est : N° d'entrée - " + ligne.Substring(20, 9) + " N° de facture - " + ligne.Substring(48, 9);
                                    MessageBox.Show(Message, "PAPRICA - Récupération du fichier ANO", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    return false;
                                }
                            } // if(ligne.Substring(0,1) == "A")
                        }// while
                    } //using (var sw = new StreamWriter(Moteur.FichierAno, false, System.Text.Encoding.Default))
                } //using (var sr = new StreamReader(MoteurPrive.FichierRSFTypeATrie, System.Text.Encoding.Default))

                // Tout s'est bien passé
                return true;
            }

            catch (Exception e)
            {
                string Message = "Problème lors de la création du fichier ANO. ";
                Message = Message + "Le traitement ne peut pas continuer. L'erreur est la suivante : ";
                Message = Message + System.Environment.NewLine + System.Environment.NewLine + e.Message;
                MessageBox.Show(Message, "PAPRICA - Création du fichier ANO", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            finally
            {
                if (DataReader != null)
                    DataReader.Close();
                // Both files are closed by their using blocks. The reader and the connection are
                // closed here.
                if (Connexion != null)
                    Connexion.Close();
            }
        }

        /// <summary>
        /// Procédure qui permet la génèration du fichier RSF type A non contrôlé à partir du fichier RSF final non controlé.
        /// </summary>
        /// <returns></returns>
        public static bool GenererRSFTypeATrie()
        {
            // The sort reads the file that the first step writes, so these must run in this order.
            if (!CreerFichierRSFTypeA())
                return false;
            if (!TrierFichierRSFTypeA())
                return false;
            return true;
        }

        /// <summary>
        /// Procédure de création du fichier RSF de type A dans le fichier final.
        /// </summary>
        /// <returns>booléen indiquant si aucun pb rencontré</returns>
        private static bool CreerFichierRSFTypeA()
        {
            //Initialisation
            string ligne = string.Empty;
            string typeEnr = string.Empty;

            // Nom du fichier définitif RSF de type A
            MoteurPrive.FichierRSFTypeA = RepAppli.Wks + "RsfTypeA.txt";

            // On passe en revue le fichier RSF final
            using (var sr = new StreamReader(MoteurPrive.FichierRSFFinal, System.Text.Encoding.Default))
            {
                // On crée un fichier de sortie vierge si le fichier existait déjà
                using (var sw = new StreamWriter(MoteurPrive.FichierRSFTypeA, false, System.Text.Encoding.Default))
                {
                    while ((ligne = sr.ReadLine()) != null)
                    {
                        // Assumes every line has at least one character. An empty line would
                        // throw.
                        typeEnr = ligne.Substring(0, 1);
                        // On ne garde que les enregistrements de type A
                        if (typeEnr == "A")
                            sw.WriteLine(ligne);
                    }
                }
            }
            // Any I/O error propagates to the caller, because there is no false return path here.
            return true;
        }

        /// <summary>
        /// Procédure de tri du fichier RSF type A non contrôlé selon les NEs et NFs. (par utilisation de la DLL TriFic)
        /// </summary>
        /// <returns></returns>
        public static bool TrierFichierRSFTypeA()
        {
            FileStream fileStream = null;
            StreamWriter sw = null;
            ulong retourTri1, retourTri2;

            try
            {
                // Le fichier RSF trié est déjà déclaré.
                MoteurPrive.FichierRSFTypeATrie = RepAppli.Wks + "FichierTypeATrie.txt";
                // Le fichier de paramètres de tri est créé au même endroit que les autres tables d'attrayage.
                string Tri = RepAppli.Wks + "triTypeA.txt";

                // Création du fichier de paramètres de tri (créé en local)
                fileStream = new FileStream(Tri, FileMode.Create, FileAccess.ReadWrite);
                sw = new StreamWriter(fileStream, System.Text.Encoding.Default);

                // Suppression du fichier de sortie s'il préexistait.
                if (File.Exists(MoteurPrive.FichierRSFTypeATrie))
                    File.Delete(MoteurPrive.FichierRSFTypeATrie);

                sw.WriteLine("INPUTFILE(" + MoteurPrive.FichierRSFTypeA + ")");
                sw.WriteLine("OUTPUTFILE(" + MoteurPrive.FichierRSFTypeATrie + ")");
                // On affecte des ", entre les 0x../0x..
                sw.WriteLine("FILETYPE(DELIMITED," + '"' + "0x00" + '"' + " ," + '"' + "0x0D,0x0A" + '"' + ")");

                // On trie en fonction du NE (HOSPY1), positions absolues variables dans le RSF
                sw.WriteLine("KEY(String,ASC,0," + 20 + ",9)");
                // On trie en fonction du NF (HOSPY2), positions absolues variables dans le RSF
                sw.WriteLine("KEY(String,ASC,0," + 48 + ",9)");
                // Must be flushed and closed before the native sort reads the parameter file.
                sw.Close();

                // On appelle la procédure GOTRIFIC
                if (AppelDllExternes.goTrific(Tri, out retourTri1, out retourTri2) != 0)
                    return false;

                return true;
            }
            catch (Exception e)
            {
                string Message = "Erreur lors de la création du fichier temporaire de tri du fichier RSF type A final. ";
                Message = Message + "L'erreur est la suivante : ";
                Message = Message + System.Environment.NewLine + System.Environment.NewLine + e.Message;
                MessageBox.Show(Message, "PAPRICA - Tri du fichier RAPSS modifié", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            finally
            {
                if (sw != null)
                    sw.Close();
                if (fileStream != null)
                    fileStream.Close();
            }
        }

        /// <summary>
        /// Permet d'anonymiser l'identifiant permanent du patient (VIDH), on récupère le résultat dans variable ligAnoH.
        /// </summary>
        /// <param name="vidh"></param>
        [DllImport("magic.dll")]
        static extern private void fabanohosp(string vidhosp, StringBuilder anohosp, System.IntPtr inbCar, System.IntPtr CodeRetour);
        /// <summary>
        /// Result is set only through the static ligAnoH, so calls are not reentrant.
        /// </summary>
        static private void AnonymiserVID(string vidh)
        {
            System.IntPtr pAno = System.IntPtr.Zero;
            System.IntPtr pRetour = System.IntPtr.Zero;
            // Capacity 255 for the native output. The length actually used is read back from pAno.
            StringBuilder Result = new StringBuilder(255);

            try
            {
                // Two unmanaged buffers receive the integer outputs, the result length and the
                // return code.
                pAno = Marshal.AllocHGlobal(1024);
                pRetour = Marshal.AllocHGlobal(1024);

                // Appel de la DLL
                fabanohosp(vidh, Result, pAno, pRetour);

                // Any non-zero code clears ligAnoH and throws.
                if (Marshal.ReadInt32(pRetour) != 0)
                {
                    ligAnoH = string.Empty;
                    throw new Exception("Problème de lecture du fichier image (fichier non trouvé ou détérioré)");
                }
                else
                    ligAnoH = Result.ToString().Substring(0, Marshal.ReadInt32(pAno));
            }
            catch
            {
                string Message = "Problème de lecture du fichier image (fichier non trouvé ou détérioré)";
                MessageBox.Show(Message, "Anonymisation du fichier RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                ligAnoH = string.Empty;
                // The message is shown and the exception goes back to the caller.
                throw;
            }
            finally
            {
                // On libère la mémoire
                if (pAno != System.IntPtr.Zero)
                    Marshal.FreeHGlobal(pAno);

                // Freed in the finally block, so nothing leaks when the native call fails.
                if (pRetour != System.IntPtr.Zero)
                    Marshal.FreeHGlobal(pRetour);
            }
        }

        /// <summary>
        /// Permet de calculer l'identifiant "précis" du séjour patient. On vérifiera bien que la date de référence 
        /// est valable par des appels à des procédures internes.
        /// </summary>
        /// <param name="IPP">IPP du patient pour lequel on recherche l'identifiant du séjour précis.</param>
        /// <param name="DateRef">Date de référence qui servira à calculer l'identifiant du séjour précis.</param>
        /// <returns></returns>
        public static string CalcIdSej(string IPP, string DateRef)
        {
            // Returns 5 digits of day difference plus a status character. "XXXXX1" means the date
            // could not be read and "XXXXX2" means a date before 1940.
            string SDA;
            DateTime DateRSF;
            int Som = 0;
            int DDM = 0;
            int MMM = 0;
            int AAAAM = 0;
            int dec;
            DateTime DateMin;
            TimeSpan DifTime;

            try // On calcule l'identifiant du séjour
            {
                // Conversion de la date de référence en valeur lisible sous le système Windows
                SDA = DateRef.Substring(0, 2) + "/" + DateRef.Substring(2, 2) + "/" + DateRef.Substring(4, 4);

                // Construction de la date sous forme AAAA/MM/JJ
                DateRSF = DateTime.Parse(SDA);

                // Si la date est inférieure à 1940 on retourne l'identifiant générique
                if (DateRSF.Year < 1940)
                    return "XXXXX2";

                // Affectation d'une valeur à IPP
                for (dec = 0; dec < 17; dec++)
                {
                    // Adds the character codes of the first 17 characters of IPP. Fewer than 17
                    // characters throws, which gives "XXXXX1".
                    Som = Som + IPP[dec];
                }

                // Calcul du jour de la date de recalage
                DDM = Som % 27 + 1;
                // Calcul du mois de la date de recalage
                MMM = Som % 11 + 1;
                // Calcul de l'année de la date de recalage
                AAAAM = 1940 + Som % 11;

                // Transformation de la date
                DateMin = DateTime.Parse(DDM.ToString().PadLeft(2, '0') + "/" + MMM.ToString().PadLeft(2, '0') + "/" + AAAAM.ToString().PadLeft(4, '0'));

                // Différence de date
                DifTime = DateRSF.Subtract(DateMin);

                // Construction de l'identifiant du séjour précis.
                return DifTime.Duration().TotalDays.ToString().PadLeft(5, '0') + "0";
            }
            catch // Problème lors du calcul de la date... Il y a un problème dans la ligne RSF.
            {
                // Any parse or index failure ends here. No exception reaches the caller.
                return "XXXXX1"; // Identifiant de séjour précis générique
            }
        }

        /// <summary>
        /// Procédure qui permet de créer le deuxième fichier RSF sans dates ni IPP patient à partir du fichier RSF final et du fichier ANO. 
        /// </summary>
        /// <returns>booléen indiquant si aucun pb rencontré</returns>
        
        /* 
         * Les dates a supprimer sont :
         * - Sur l'enregistrement B : Date d'entrée et date de sortie de l'unité médicale.
         * - Sur l'enregistrement H : Date de déclaration de la fausse couche.
         * - Sur l'enregistrement I : Date d'entrée et date de sortie dans l'autorisation.
         * - Sur les enregistrements L et M : dates des actes.
         * - Sur l'enregistrement P : Date de l'élément d'information.
         * - Sur l'enregistrement C : Date d'ouverture/fermeture de la couverture.
         */
        public static bool CreerRSFAnonymise()
        {
            OleDbConnection Connexion = null; // Connexion sur la base 
            OleDbCommand Requete = null; // Requête qui va s'exécuter sur la connexion
            OleDbDataReader DataReader = null; // Parcours de la base 
            StreamReader FichierFinal = null;
            StreamWriter FichierAnonyme = null;
            string Ligne = null;
            string Resultat = null;
            // Used only to show the failing line in the error message.
            double NumLigne = 0;
            string Type;

            try
            {
                Connexion = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
                Connexion.Open();

                // Construction de la requête
                string Query;
                // Same order as in CreerANO, with the stay dates added. Type A lines pair with
                // rows in file order.
                Query = "SELECT CPTENR, NUMENT, NUMFACT, NUMSEQENT, NUMSEQFACT, DATEENT, DATESOR FROM TRA ORDER BY NUMENT, NUMFACT";
                Requete = new OleDbCommand(Query, Connexion);
                DataReader = Requete.ExecuteReader();

                // Ouverture du fichier RSF d'origine
                FichierFinal = new StreamReader(MoteurPrive.FichierRSFFinal, System.Text.Encoding.Default);
                // Création du fichier RSF anonyme
                FichierAnonyme = new StreamWriter(Moteur.FichierRSFA, false, System.Text.Encoding.Default);

                // Lecture du fichier RSF original séquentiellement
                while ((Ligne = FichierFinal.ReadLine()) != null)
                {
                    // Incrémentation du compteur de lignes
                    NumLigne++;
                    // Variable qui permet de déterminer le type de l'enregistrement dans le fichier RSF
                    Type = Ligne.Substring(0, 1);

                    // Only type A lines advance the reader. The lines that follow reuse the row of
                    // their A line, so each group must stay directly after its A record.
                    if (Type == "A") // On travaille sur un enregistrement de type A
                    {
                        // Lecture sur la base
                        DataReader.Read();

                        // Vérification que c'est bien la ligne du fichier de la "bonne" ligne de la base
                        if (Ligne.Substring(20, 9) == DataReader["NUMENT"].ToString() && Ligne.Substring(48, 9) == DataReader["NUMFACT"].ToString())
                        {
                            // Prise en compte de la ligne "intermédiaire"
                            Resultat = Ligne.Substring(0, 19);
                            // Ajout du numéro de séquence d'entrée et de facture (calculs faits dans C++)
                            Resultat = Resultat + DataReader["NUMSEQENT"].ToString() + DataReader["NUMSEQFACT"].ToString();
                            // Date d'entrée (pour le gg, le mm, l'aa : 0)
                            if (DataReader["DATESOR"].ToString() != string.Empty)
                                Resultat = Resultat + DataReader["DATEENT"].ToString().Substring(2, 6) + DataReader["DATESOR"].ToString().Substring(2, 6);
                            else
                                Resultat = Resultat + DataReader["DATEENT"].ToString().Substring(2, 6) + "      ";

                            // Code de retour pour dire si le traitement SATO s'est bien passé
                            Resultat = Resultat + Ligne.Substring(19, 1) + Ligne.Substring(29, 1);
                            // Ajout du code du diagnostic principal sorti et/ou relié
                            Resultat = Resultat + Ligne.Substring(57, 6) + Ligne.Substring(64, 2);
                            // Partie T2A du fichier RSF
                            Resultat = Resultat + Ligne.Substring(91);

                            // Ecriture dans le fichier anonyme
                            FichierAnonyme.WriteLine(Resultat);
                        }
                        else // La ligne du fichier RSF trié ne concorde pas avec la base...
                        {
                            string Message = "Une erreur de couplage RPSS - RSF s'est produite lors de la création des RSF anonymisés. Cette erreur ne devrait pas se produire. Veuillez vérifier vos fichiers.";
                            Message = Message + "Le traitement ne peut pas continuer. L'enregistrement concerné est : N° d'entrée - " + Ligne.Substring(20, 9) + " N° de facture - " + Ligne.Substring(48, 9);
                            MessageBox.Show(Message, "PAPRICA - Anonymisation des RSF", MessageBoxButtons.OK, MessageBoxIcon.Stop);

                            return false;
                        } // if(Ligne.Substring(20,9)==DataReader["NUMENT"].ToString() && Ligne.Substring(48,9)==DataReader["NUMFACT"].ToString())
                    }
                    else
                    {
                        // Prise en compte de la ligne "intermédiaire"
                        Resultat = Ligne.Substring(0, 19);
                        // Ajout du numéro de séquence d'entrée et de facture (calculs faits dans C++)
                        Resultat = Resultat + DataReader["NUMSEQENT"].ToString() + DataReader["NUMSEQFACT"].ToString();

                        // Types other than those listed are not written to the anonymised file.
                        switch (Type) // Sélection du type d'enregistrement dans le fichier RSF
                        {
                            case "B":
                                // Type B keeps two 6-character fields from offsets 62 and 70. The
                                // characters between them and the ones before offset 55 are
                                // dropped.
                                Resultat = Resultat + Ligne.Substring(62, 6) + Ligne.Substring(70, 6);
                                Resultat = Resultat + Ligne.Substring(55, 5);
                                Resultat = Resultat + Ligne.Substring(76);

                                // Ecriture dans le fichier anonyme
                                FichierAnonyme.WriteLine(Resultat);
                                break;
                            case "I":
                                Resultat = Resultat + Ligne.Substring(57, 6) + Ligne.Substring(65, 6);
                                // Bloc "vide" du RSF
                                Resultat = Resultat + Ligne.Substring(71);

                                // Ecriture dans le fichier anonyme
                                FichierAnonyme.WriteLine(Resultat);
                                break;
                            case "P":
                                Resultat = Resultat + Ligne.Substring(57, 6);
                                // Valeur (1, 2 ou 3 caractères) + CPTUMS
                                Resultat = Resultat + Ligne.Substring(63);

                                // Ecriture dans le fichier anonyme
                                FichierAnonyme.WriteLine(Resultat);
                                break;
                            case "H":
                                Resultat = Resultat + Ligne.Substring(55, 6);
                                // Valeur (13 caractères) + CPTUMS
                                Resultat = Resultat + Ligne.Substring(63);
                                // Ecriture dans le fichier anonyme
                                FichierAnonyme.WriteLine(Resultat);
                                break;
                            case "C":
                                // Type C writes the field at offset 63 before the field at offset
                                // 55, swapping their order.
                                Resultat = Resultat + Ligne.Substring(63, 6);
                                Resultat = Resultat + Ligne.Substring(55, 6);
                                Resultat = Resultat + Ligne.Substring(69);
                                // Ecriture dans le fichier anonyme
                                FichierAnonyme.WriteLine(Resultat);
                                break;
                            case "M":
                                // Type M inserts a blank and keeps the 6 characters from offset
                                // 62, which overlap the field taken at offset 63.
                                Resultat = Resultat + Ligne.Substring(63, 6);
                                Resultat = Resultat + " ";
                                Resultat = Resultat + Ligne.Substring(62, 6);
                                Resultat = Resultat + Ligne.Substring(55, 5);
                                Resultat = Resultat + Ligne.Substring(68);
                                // Ecriture dans le fichier anonyme
                                FichierAnonyme.WriteLine(Resultat);
                                break;
                            case "L":
                                // Type L keeps the five act slots without the day of each act
                                // date.
                                Resultat = Resultat + Ligne.Substring(43, 3);
                                Resultat = Resultat + Ligne.Substring(55, 5);
                                Resultat = Resultat + Ligne.Substring(62, 16);
                                Resultat = Resultat + Ligne.Substring(80, 16);
                                Resultat = Resultat + Ligne.Substring(98, 16);
                                Resultat = Resultat + Ligne.Substring(116, 16);
                                Resultat = Resultat + Ligne.Substring(134, 16);
                                // Ecriture dans le fichier anonyme
                                FichierAnonyme.WriteLine(Resultat);
                                break;
                        } // Fin du switch(Type)
                    } // Fin du if(Type=="A")
                } // Fin du while

                // Si tout s'est bien passé
                return true;
            } // Fin du try
            catch (Exception e)
            {
                string Message = "Une erreur s'est produite lors de la création des RSF anonymisés. ";
                Message = Message + "N° ligne : " + NumLigne + System.Environment.NewLine;
                Message = Message + "Le traitement ne peut pas continuer. L'erreur est la suivante : ";
                Message = Message + System.Environment.NewLine + System.Environment.NewLine;
                Message = Message + e.Message;
                MessageBox.Show(Message, "PAPRICA - Anonymisation des RSF", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            } // Fin du catch
            finally
            {
                if (DataReader != null)
                    DataReader.Close();
                if (Connexion != null)
                    Connexion.Close();
                if (FichierFinal != null)
                    FichierFinal.Close();
                // The writer is closed last in the finally block, so output written before an
                // error is still flushed to disk.
                if (FichierAnonyme != null)
                    FichierAnonyme.Close();
            }
        }
    }
}
