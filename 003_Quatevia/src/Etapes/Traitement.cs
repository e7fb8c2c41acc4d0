/*
 * Runs the processing chain for an RPSS input file. It checks the file's format and FINESS, runs a
 * coherence check and an external sort, and writes the ini file that the external libraries read.
 * It then calls the external DLL steps that build the RAPSS and the ANO chaining, converts and
 * sorts the intermediate files, and processes an optional medication file. Finally it copies
 * inputs and outputs into save folders, zips them with a Datim signature and builds the export
 * archive. Folder paths fixed in the constructor and the g_ file paths are shared through instance
 * fields, and most steps read what an earlier step wrote in wks (reusing fich1.ssp and fich2.ssp),
 * so order matters: iniPaprica before FinTrait, CreaAnoPmsi before CreaRhaChain,
 * TraiteFichiersComplementaires before FinTrait, FinTrait before CreaZipEpop2.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;
using Utilite;
using Ini;
using Quatevia.Pmsi.Paprica;
using QUATEVIA.API.PP.UTILS;
using QUATEVIA.API.PP.HAD.PAPRICA;

namespace Etapes
{
    /// <summary>
    /// Each instance computes its folder paths once from the application start folder and keeps the
    /// file paths of one run. The static nomFicExport and signatureDatim are shared by all
    /// instances; every other field belongs to one instance.
    /// </summary>
    public class Traitement
    {
        #region Variables
        /// <summary>
        /// Backing field of the static nomFicExport property; being static, its value is kept
        /// across Traitement instances.
        /// </summary>
        private static string _nomFicExport = string.Empty;
        private static string _signatureDatim = string.Empty;
        // Chemins des fichiers utilisés pendant les différents traitements
        string fichierLog;
        /// <summary>
        /// Chaining log and error files in wks, etape1.log and etape1.err. CreaAnoPmsi recreates
        /// them with a header, and they are then handed to FusionAnopHospp, TriAnoPmsi and AppEtap2
        /// in turn.
        /// </summary>
        string fichierErr;
        // Autres variables utiles
        string appPath;

        string wksPath;
        string exportPath = "";
        string mnfPath = "";
        string fichierManifeste = "";
        /// <summary>
        /// Suffix of the export archive name. VerificationPresenceFichierExport and
        /// CopierFichierExport both build &lt;name&gt;.ano_rapss.zip from it, the same name
        /// FinTrait adds to its output list from the export folder.
        /// </summary>
        string sZipAnoRAPSS = "ano_rapss.zip";

        string fichierZipAnoRapss = "";
        string tmpPath = "";
        string logPath = "";
        int iNbTotFicSauv = 3;
        int iNbTotFicGeneres = 7;
        string sauvPath = "";
        /// <summary>
        /// Version strings that Util.EnTeteAno writes into the header of both chaining files in
        /// CreaAnoPmsi.
        /// </summary>
        string sVerEtap1 = "1.1";
        string sVerEtap2 = "1.1";
        /// <summary>
        /// Ini file name, resolved against the application folder. EcritIniGenra writes it, and
        /// EcritGlobales, CopieTemp and AfficheLog read it back, so all of them rely on this one
        /// name.
        /// </summary>
        public string sIni = "paprica.ini";
        /// <summary>
        /// Nothing in this class sets this path. FinTrait copies it to &lt;name&gt;.rss.ini in wks;
        /// an empty or missing path makes File.Copy throw, which FinTrait reports and turns into
        /// false.
        /// </summary>
        public string FicRPSSIni = "";

        /// <summary>
        /// Run file paths. g_FicRs is never set in this class, so the caller supplies it. g_Ano is
        /// replaced by ano.fmt4 during CreaAnoPmsi, g_Hosp falls back to HOSPMSI.$$$ in
        /// TriHospPmsi, and g_Med is set by TraiteFichiersComplementaires. The file paths below are
        /// read from the ini by EcritGlobales; FinTrait copies all of them into the save folders.
        /// </summary>
        public string g_FicRs = "";
        public string g_Ano = "";
        public string g_Hosp = "";
        public string g_Med = "";
        public string g_FicLog = "";
        public string g_FicAno = "";
        public string g_FicRAPSSsor = "";
        public string g_FicDiff = "";
        public string g_FicLogAno = "";
        public string g_FicErrAno = "";

        UtilPOP.ControlIntegrite oControl;

        string ctlPath;
        string fichierSignature;
        string rapssPath;
        /// <summary>
        /// fichCompPath ends with a separator, so EcritIniGenra appends file names to it directly.
        /// </summary>
        string fichCompPath;

        /// <summary>
        /// Set to true by TraiteFichiersComplementaires once tt_MED succeeds; FinTrait and
        /// CreaZipEpop2 read it to include the medication files. Only the public setter sets it
        /// back to false.
        /// </summary>
        bool _withFichierMedicament;
        public bool withFichierMedicament
        {
            set { _withFichierMedicament = value; }
            get { return _withFichierMedicament; }
        }

        string _param;
        public string Param
        {
            set { _param = value; }
            get { return _param; }

        }

        public static string nomFicExport
        {
            set { _nomFicExport = value; }
            get { return _nomFicExport; }
        }

        public static string signatureDatim
        {
            set { _signatureDatim = value; }
            get { return _signatureDatim; }
        }
        #endregion

        /// <summary>
        /// Only builds path strings. No folder is created here; CreationRepertoiresTravail does
        /// that.
        /// </summary>
        public Traitement()
        {
            // Instanciations initiales pour l'application
            oControl = new UtilPOP.ControlIntegrite();

            appPath = Application.StartupPath;
            wksPath = appPath + "\\wks";
            sauvPath = appPath + "\\sauvegarde";
            logPath = appPath + "\\log";
            rapssPath = appPath + "\\rapss";
            fichCompPath = appPath + "\\fichComp\\";
            ctlPath = appPath + "\\ctlvertemp\\";
            mnfPath = appPath + "\\mnf";
            tmpPath = mnfPath + "\\tmp";
            exportPath = appPath + "\\export";

            fichierSignature = ctlPath + "\\sgndatim.ver";
            fichierLog = wksPath + "\\etape1.log";
            fichierErr = wksPath + "\\etape1.err";
            // The manifest name comes from Cst.Globales; both mnf paths are joined with an
            // explicit separator because mnfPath has none.
            fichierManifeste = mnfPath + "\\" + Cst.Globales.fichierManifeste;
            fichierZipAnoRapss = mnfPath + "\\" + sZipAnoRAPSS;
        }
        /// <summary>
        /// Reads only the first line and compares its first three characters with each entry of
        /// Cst.Globales.formatsAcceptes, publishing the outcome in Moteur.FicRpssAuBonFormat for
        /// the rest of the application. An empty file makes ReadLine return null, and a line
        /// shorter than three characters makes Substring throw; both go to the catch and give
        /// false.
        /// </summary>
        public bool ControleFormatFichierRPSS(string sPathFicRPSS)
        {
            try
            {
                // on vérifie que le fichier est bien un fichier de type dgf ou oqn
                StreamReader sr = new StreamReader(sPathFicRPSS, Encoding.Default);
                string ligneTemp = sr.ReadLine();
                string sReffgh = ligneTemp.Substring(0, 3);
                bool bPb = false;
                string[] sFghAuto = global::Quatevia.Pmsi.Paprica.Cst.Globales.formatsAcceptes;
                foreach (string sVal in sFghAuto)
                {
                    if (sReffgh == sVal)
                    {
                        // The shared flag is set before returning, so anything reading Moteur sees
                        // the same answer as the caller.
                        global::Quatevia.Pmsi.Paprica.Metier.Moteur.FicRpssAuBonFormat = true;
                        return true;
                    }
                }
                sr.Close();
                global::Quatevia.Pmsi.Paprica.Metier.Moteur.FicRpssAuBonFormat = false;
                return bPb;
            }
            catch
            {
                // Exception peut être provoqué si le fichier contient une seule ligne vide,
                // dans ce cas, le test sur sReffgh échoue, on provoque alors une exception
                global::Quatevia.Pmsi.Paprica.Metier.Moteur.FicRpssAuBonFormat = false;
                return false;
            }
        }
        /// <summary>
        /// Runs the external sequencing control on the sorted input and returns its code, or 99
        /// when the call throws. In both cases the report ctrl_ench_rpss.ctl from wks is then
        /// copied to rapss\&lt;sNomtt&gt;.ctl, the path FinTrait later adds to its output save
        /// list.
        /// </summary>
        public int ControlRpss(string sFicEntreTri, string sNomtt)
        {
            CtrlPAPRICA ctrlPAPRICA = new CtrlPAPRICA();
            int iRetour;
            try
            {
                iRetour = ctrlPAPRICA.CtrlEnchRPSS(sFicEntreTri, this.appPath);
            }
            catch
            {
                // 99 is the value this method reserves for a control call that threw instead of
                // returning a code.
                iRetour = 99;
            }

            string sFicCtlLogGenere = wksPath + "\\ctrl_ench_rpss.ctl";
            string sFicCtlLogCible = rapssPath + "\\" + sNomtt + ".ctl";

            Util.CopieFichier(sFicCtlLogGenere, sFicCtlLogCible);
            return iRetour;
        }
        /// <summary>
        /// Computes the period bounds and asks AppelDllExternes.AppGenrapss to generate the RAPSS,
        /// treating any non-zero code as failure. It then builds the intermediate chaining files in
        /// wks and returns false at the first failing step, without a message of its own.
        /// </summary>
        public bool AppelPAPRICA(string sFicPath, int iIndexTrim, string sAnnee)
        {
            // Renvoi des bornes indiquant la période du traitement
            String sDateDeb, sDateFin;
            // For iIndexTrim 2 the period runs from 0101 to 3103, each followed by sAnnee.
            RenvoiBornePeriod(iIndexTrim, sAnnee, out sDateDeb, out sDateFin);

            // Appel de la génération du RAPPS
            if (AppelDllExternes.AppGenrapss(appPath, sDateDeb, sDateFin) != 0)
            {
                return false;
            }

            // Création des fichiers intermédiaires permettant le chainage - le numéro de séjour est mis en sujet
            if (!CreaFicsInter(sFicPath, wksPath))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Chain of four steps. CreaFicModInter builds ficinterra.txt and hospmsi.$$$ from the
        /// input; CreaSspRapssMod writes a sort script to fich1.ssp; goTrific sorts ficinterra.txt
        /// into ficinterra.txt.srt; CreerFichierEtape2_SRPSSA numbers the sorted lines into
        /// SRPSSA.$$$.srt. Each step reads the previous one's output, so a false at any step stops
        /// the chain.
        /// </summary>
        public bool CreaFicsInter(string sNomFicEntree, string sPath)
        {
            // Fichier utilisé pour la séquence de chainage des RAPSS - avec les numéros de séjours en sujet
            if (!this.CreaFicModInter(sNomFicEntree, sPath + "\\ficinterra.txt", sPath + "\\hospmsi.$$$"))
            {
                return false;
            }

            if (!this.CreaSspRapssMod(sPath + "\\fich1.ssp", sPath + "\\ficinterra.txt", sPath + "\\ficinterra.txt.srt"))
            {
                return false;
            }

            ulong ulLue, ulEcrit;

            // The sort engine runs the script just written to fich1.ssp; a non-zero return stops
            // the chain before SRPSSA is built from a missing or stale sorted file. The read and
            // written counts are not used.
            if (AppelDllExternes.goTrific(sPath + "\\fich1.ssp", out  ulLue, out  ulEcrit) != 0)
            {
                return false;
            }

            // Fichier utile pour la séquence de chainage des RAPSS puisque chainage dans l'ordre inverse
            if (!this.CreerFichierEtape2_SRPSSA(sPath + "\\ficinterra.txt.srt", sPath + "\\SRPSSA.$$$.srt"))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads fixed-width lines from the input and writes one reduced line per record to
        /// sFicSortSRAPSS, plus a doubled stay-number line per record to sFicSortHosp. All three
        /// files are opened before the try, so an open failure throws to the caller rather than
        /// returning false.
        /// </summary>
        public bool CreaFicModInter(string sFicEnt, string sFicSortSRAPSS, string sFicSortHosp)
        {
            StreamReader rSortSol = new StreamReader(sFicEnt, Encoding.Default);
            StreamWriter wMod = new StreamWriter(sFicSortSRAPSS, false, Encoding.Default);
            StreamWriter wError = new StreamWriter(sFicSortHosp, false, Encoding.Default);
            StringBuilder szLigne = new StringBuilder();

            String sLocaleVarEnd, sLocaleVarStart;
            StringBuilder sNoSej = new StringBuilder();
            StringBuilder sEntree = new StringBuilder();
            StringBuilder sSortie = new StringBuilder();

            try
            {
                szLigne.Append(rSortSol.ReadLine());
                // The two 9-character values at offsets 3 and 12 of the first line are the
                // positions RechercheFinessFichierRPSS reads as the FINESS for DGF and OQN; they
                // are appended unchanged to every output line.
                sLocaleVarEnd = szLigne.ToString().Substring(3, 9);
                sLocaleVarStart = szLigne.ToString().Substring(12, 9);
                // StringBuilder.Append(null) adds nothing, so end of file yields an empty line and
                // ends the loop just like a blank line; any lines after a blank line are ignored.
                while (szLigne.ToString().Trim() != "")
                {
                    sNoSej.Append(szLigne.ToString().Substring(41, 20));
                    sEntree.Append(szLigne.ToString().Substring(85, 8));
                    sSortie.Append(szLigne.ToString().Substring(95, 8));
                    // Output line is 20 characters of stay number (offset 41), 8 of entry (offset
                    // 85), 8 of exit (offset 95), then the two 9-character values: 54 characters
                    // in all. CreaSspRapssMod later sorts on the first 20.
                    wMod.WriteLine(sNoSej.ToString() + sEntree.ToString() + sSortie.ToString() + sLocaleVarEnd + sLocaleVarStart);
                    // création du fichier d'erreur de rupture de la clé : 
                    // les numéros de séjours apparaissent tout le temps 2 fois ... (clé = numéro de séjour)
                    wError.WriteLine(sNoSej.ToString() + sNoSej.ToString());
                    // The builders are cleared rather than recreated, so each iteration starts
                    // from empty buffers.
                    szLigne.Remove(0, szLigne.Length);
                    sNoSej.Remove(0, sNoSej.Length);
                    sEntree.Remove(0, sEntree.Length);
                    sSortie.Remove(0, sSortie.Length);
                    szLigne.Append(rSortSol.ReadLine());
                }
                return true;
            }
            catch
            {
                // A line shorter than 103 characters, or an empty first line, makes Substring
                // throw and lands here; the finally still closes all three files, leaving whatever
                // was already written on disk.
                return false;
            }
            finally
            {
                rSortSol.Close();
                wMod.Close();
                wError.Close();
            }
        }
        /// <summary>
        /// Rewrites each sorted line with a running sequence number inserted at offset 36; stops at
        /// the first empty line or end of file, as in CreaFicModInter.
        /// </summary>
        public bool CreerFichierEtape2_SRPSSA(string sFicEnt, string sFicSort)
        {
            StreamReader rSortSol = new StreamReader(sFicEnt, Encoding.Default);
            StreamWriter wSRPSSA = new StreamWriter(sFicSort, false, Encoding.Default);
            StringBuilder szLigne = new StringBuilder();

            try
            {
                szLigne.Append(rSortSol.ReadLine());

                int iIter = 1;
                while (szLigne.ToString().Trim() != "")
                {
                    // With the 54-character lines of ficinterra.txt.srt, the first 36 (stay,
                    // entry, exit) are kept, the five-digit counter follows, then the 18
                    // characters of the two 9-character values. The third line thus becomes <36
                    // chars>00003<18 chars>, 59 characters. Beyond 99999 the "00000" format gives
                    // six digits and shifts the rest of the line.
                    wSRPSSA.WriteLine(szLigne.ToString().Substring(0, 36) + iIter.ToString("00000") + szLigne.ToString().Substring(36, 18));
                    szLigne.Remove(0, szLigne.Length);
                    szLigne.Append(rSortSol.ReadLine());
                    iIter++;
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                rSortSol.Close();
                wSRPSSA.Close();
            }
        }
        /// <summary>
        /// Builds the ANO-PMSI file in stages. The ANO and HOSP inputs are each sorted, the
        /// external step AppEtap1 merges them, and the result is converted to format 4 in ano.fmt4.
        /// Each failure shows a warning and returns false; exceptions from the final conversion are
        /// not caught here and reach the caller.
        /// </summary>
        public bool CreaAnoPmsi()
        {
            // On supprime les fichiers log et err permettant le suivi du chainage ANO-HOSP/HOSP-PMSI
            Util.Suppr(fichierLog);
            Util.Suppr(fichierErr);
            // The log and error files are deleted, then recreated with a header carrying sVerEtap1
            // and sVerEtap2, so every run starts with fresh chaining files.
            Util.EnTeteAno(fichierLog, sVerEtap1, sVerEtap2);
            Util.EnTeteAno(fichierErr, sVerEtap1, sVerEtap2);
            // TriAnoHosp sorts g_Ano, which at this point still holds the input ANO file; only
            // TraitementFormatFmt3EnFmt4 at the end switches it to ano.fmt4.
            if (!this.TriAnoHosp(wksPath))
            {
                MessageBox.Show("Problème dans le traitement du fichier ANO-HOSP", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (!this.TriHospPmsi(wksPath))
            {
                MessageBox.Show("Problème dans le traitement du fichier HOSP-PMSI", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Fusion ANO-HOSP et HOSP-PMSI
            if (!Util.ExisteFichier(FusionAnopHospp(wksPath, fichierLog, fichierErr)))
            {
                MessageBox.Show("Problème lors de la fusion ANO-HOSP / HOSP-PMSI", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Runs only after the merge has produced its file; the conversion reads
            // wks\ANO-PMSI.$$$.
            this.TraitementFormatFmt3EnFmt4();
            return true;
        }
        /// <summary>
        /// Converts wks\ANO-PMSI.$$$ line by line into wks\ano.fmt4 and points g_Ano at the result.
        /// Any exception is rethrown after both files are closed in the finally.
        /// </summary>
        private void TraitementFormatFmt3EnFmt4()
        {
            StreamReader sr = null;
            StreamWriter sw = null;

            try
            {
                // Traitement du fichier ano-pmsi
                sr = new StreamReader(wksPath + "\\ANO-PMSI.$$$", Encoding.Default);
                sw = new StreamWriter(wksPath + "\\ano.fmt4", false, Encoding.Default);
                string laLigne = "";
                while ((laLigne = sr.ReadLine()) != null)
                {
                    // Only lines of exactly 118 characters are converted; lines of any other
                    // length are copied unchanged.
                    if (laLigne.Length == 118)
                    {
                        // on passe au format 4
                        // on cherche la valeur à 0 ou pas
                        string unByte = laLigne.Substring(64, 1);
                        if (unByte == "0")
                        {
                            // The new line is characters 0–47, a '0', characters 48–64, a marker,
                            // then characters 65 onward: 120 characters in all. The marker is '$'
                            // when character 64 is '0' and '£' otherwise, so character 64 stays in
                            // place just ahead of the marker.
                            sw.WriteLine(laLigne.Substring(0, 48) + "0" + laLigne.Substring(48, 17) + "$" + laLigne.Substring(65));
                        }
                        else if (unByte != "0")
                        {
                            sw.WriteLine(laLigne.Substring(0, 48) + "0" + laLigne.Substring(48, 17) + "£" + laLigne.Substring(65));
                        }
                    }
                    else
                    {
                        sw.WriteLine(laLigne);
                    }
                }
                // From here g_Ano names the converted file, which TriAnoPmsi sorts and FinTrait
                // saves as <name>.ano.
                g_Ano = wksPath + "\\ano.fmt4";
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }

                if (sw != null)
                {
                    sw.Close();
                }

            }
        }
        /// <summary>
        /// Second chaining stage. It sorts ano.fmt4 through TriAnoPmsi, then calls
        /// AppelDllExternes.AppEtap2 with the run name and the chaining log and error files. It
        /// needs CreaAnoPmsi to have produced ano.fmt4 first; each failure shows a warning and
        /// returns false.
        /// </summary>
        public bool CreaRhaChain(string sNom)
        {
            // Tri des fichiers ANO et PMSI
            if (!this.TriAnoPmsi(wksPath, fichierLog, fichierErr))
            {
                MessageBox.Show("Problème dans le traitement du fichier ANO-PMSI", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Appel de la DLL de réalisation du Chainage RHA
            if (!AppelDllExternes.AppEtap2(appPath, sNom, (fichierLog), (fichierErr)))
            {
                MessageBox.Show("Problème dans la génération du fichier de chaînage", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// The parameters fichierLog and fichierErr hide the fields of the same name; CreaAnoPmsi
        /// passes the fields.
        /// </summary>
        public string FusionAnopHospp(string sPath, string fichierLog, string fichierErr)
        {
            string sVarEffective = "";
            // Effacement des en-tetes
            Util.FusionAnohHospp(fichierLog);
            Util.FusionAnohHospp(fichierErr);
            // The string returned by AppEtap1 is passed back unchanged. CreaAnoPmsi treats the
            // merge as failed when no file exists at that path.
            sVarEffective = AppelDllExternes.AppEtap1(appPath, sPath, fichierErr);
            return sVarEffective;
        }
        /// <summary>
        /// Optional medication step; an empty path means no medication file and succeeds at once.
        /// Otherwise the file must exist. The correspondence table and administrative RAPSS are
        /// built under fichComp\Out, then tt_MED processes the medication file for the given
        /// FINESS, year and period. On success the logs are copied to wks and log, and the export
        /// med_pat_exp.txt becomes wks\&lt;sNomTt&gt;.med, which FinTrait saves and CreaZipEpop2
        /// exports.
        /// </summary>
        public bool TraiteFichiersComplementaires(string sNomTt, string fichierRAPSS, string fichierMedicament, string finess, string annee, string periode)
        {
            // A null path is not equal to String.Empty, so it reaches File.Exists, which returns
            // false for null, and ends with the not-found message.
            if (fichierMedicament != String.Empty)
            {

                // en faisant l'hypothèse que la variable fichierMedicament correspond au chemin complet du fichier à traiter

                // Controle de l'existence du fichier (sous réserve qu'il ne soit pas verrouillé' ...)
                if (File.Exists(fichierMedicament))
                {
                    // On remplit la variable globale g_Med
                    g_Med = fichierMedicament;
                    try
                    {
                        string sBaseDonnees = Application.StartupPath + "\\sys\\bd\\" + Cst.Globales.nomBaseDonnees;
                        // OLE DB connection string to the Jet database file under sys\bd, given to
                        // the CFichComp constructor.
                        string provider = "provider = Microsoft.Jet.OLEDB.4.0;Data Source= " + sBaseDonnees;
                        global::Quatevia.Pmsi.Paprica.Libttficpat.CFichComp libFichComp = new global::Quatevia.Pmsi.Paprica.Libttficpat.CFichComp(provider);

                        string sRepAppli = Application.StartupPath;
                        string sFicNoSejNoSeq = sRepAppli + "\\fichComp\\noSejourNoSeq.txt";
                        string sFmtNoSejNoSeq = sRepAppli + "\\sys\\fmt\\nosej_noseq.fmt";
                        string sRepOutFC = sRepAppli + "\\fichComp\\Out\\";
                        // The Out folder is created first because all three library calls below
                        // write into it.
                        if (!Directory.Exists(sRepOutFC))
                        {
                            Directory.CreateDirectory(sRepOutFC);
                        }
                        libFichComp.CreerTabCor(sFicNoSejNoSeq, sFmtNoSejNoSeq, sRepOutFC);

                        string sFicDetailSSeq = sRepAppli + "\\fichComp\\detailSSeq.txt";
                        string sFmtRapss = sRepAppli + "\\sys\\fmt\\rapss_nosej_sseq.fmt";
                        libFichComp.Creer_RAPSS_Admin(sFicDetailSSeq, sFmtRapss, sRepOutFC);

                        string sFmtMed = sRepAppli + "\\sys\\fmt\\med_pat.fmt";
                        int iRetour = libFichComp.tt_MED(finess, annee, periode, fichierMedicament, sFmtMed, sRepOutFC);
                        // A tt_MED result of -1 fails without a message; any other value counts as
                        // success.
                        if (iRetour == -1)
                        {
                            return false;
                        }
                        // The flag is set only after tt_MED succeeds, so FinTrait and CreaZipEpop2
                        // include the medication files only from this point.
                        _withFichierMedicament = true;

                        // Il faut copier les fichiers des médicaments et les log dans les répertoires wks et log
                        string sRepOut = Application.StartupPath + "\\fichComp\\Out\\";
                        string sRepWks = Application.StartupPath + "\\wks\\";
                        string sRepLog = Application.StartupPath + "\\log\\";
                        // Each log is copied twice, once into wks (where FinTrait collects it for
                        // the save) and once into log.
                        global::Quatevia.Pmsi.Paprica.Routines.CopieFic(sRepOut + "med_pat.log.txt", sRepWks + sNomTt + ".med.log.txt");
                        global::Quatevia.Pmsi.Paprica.Routines.CopieFic(sRepOut + "med_pat.log.txt", sRepLog + sNomTt + ".med.log.txt");
                        global::Quatevia.Pmsi.Paprica.Routines.CopieFic(sRepOut + "med_ansi.log.txt", sRepWks + sNomTt + ".med.pblg.txt");
                        global::Quatevia.Pmsi.Paprica.Routines.CopieFic(sRepOut + "med_ansi.log.txt", sRepLog + sNomTt + ".med.pblg.txt");

                        if (File.Exists(sRepOut + "med_pat_exp.txt"))
                        {
                            global::Quatevia.Pmsi.Paprica.Routines.CopieFic(sRepOut + "med_pat_exp.txt", sRepWks + sNomTt + ".med");
                        }
                        else
                        {
                            MessageBox.Show("Le fichier d'export des médicaments n'a pas pu être généré : veuillez vérifier votre fichier des médicaments", "Traitement FichComp", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return false;
                        }
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the library calls or the copies is shown with its
                        // message and turns into false.
                        MessageBox.Show("Le traitement du fichier médicament n'a pas abouti pour la raison suivante : " + Environment.NewLine + ex.Message, "Traitement FichComp", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }
                else
                {
                    // Le path fournit à Paprica n'est pas permanent
                    MessageBox.Show("Le fichier médicament indiqué n'a pas pu être trouvé : veuillez renseigner le chemin complet du fichier", "Traitement FichComp", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Ends a run in several steps. It copies the run's inputs into wks under &lt;sNomTt&gt;
        /// names, derives the .tra summary from the RSS and RAPSS files, and collects the input and
        /// output paths. It then refreshes wks\sauvin and wks\sauvout with copies of them, adds the
        /// EHPA files when the Moteur flags ask for it, zips both folders into sauvegarde and
        /// creates the Datim signature. Any exception is caught at the end, shown, and returned as
        /// false.
        /// </summary>
        public bool FinTrait(string sNomTt, int iTt)
        {
            // Liste des fichiers d'entrée
            List<string> slFicIn = new List<string>();
            // Liste des fichiers issus de Paprica
            List<string> slFicOut = new List<string>();

            try
            {
                #region Copie des fichiers intermédiaires

                if (iTt != 2)
                {
                    iNbTotFicSauv = 2;
                }

                if (withFichierMedicament)
                {
                    iNbTotFicSauv++;
                }

                // Copie de g_RAPSSsor en .rss
                if (File.Exists(wksPath + "\\" + sNomTt + ".rss"))
                {
                    // File.Copy without overwrite throws when the target exists, hence each
                    // previous copy under the run name is deleted first; the same pattern repeats
                    // for .ano, .hosp and .rss.ini.
                    File.Delete(wksPath + "\\" + sNomTt + ".rss");
                }
                File.Copy(g_FicRs, wksPath + "\\" + sNomTt + ".rss");
                slFicIn.Add(wksPath + "\\" + sNomTt + ".rss");

                // Copie de g_ano en .ano
                if (File.Exists(wksPath + "\\" + sNomTt + ".ano"))
                {
                    File.Delete(wksPath + "\\" + sNomTt + ".ano");
                }
                File.Copy(g_Ano, wksPath + "\\" + sNomTt + ".ano");
                slFicIn.Add(wksPath + "\\" + sNomTt + ".ano");

                // Copie de g_hosp en .hosp
                if (File.Exists(wksPath + "\\" + sNomTt + ".hosp"))
                {
                    File.Delete(wksPath + "\\" + sNomTt + ".hosp");
                }
                File.Copy(g_Hosp, wksPath + "\\" + sNomTt + ".hosp");
                slFicIn.Add(wksPath + "\\" + sNomTt + ".hosp");

                // Copie du rpss.ini
                if (File.Exists(wksPath + "\\" + sNomTt + ".rss.ini"))
                {
                    File.Delete(wksPath + "\\" + sNomTt + ".rss.ini");
                }
                // An empty FicRPSSIni makes File.Copy throw, which the outer catch reports and
                // turns into false.
                File.Copy(FicRPSSIni, wksPath + "\\" + sNomTt + ".rss.ini");
                slFicIn.Add(wksPath + "\\" + sNomTt + ".rss.ini");

                // Copie du .tra
                // risque d'exception ...
                StreamReader srtest1 = new StreamReader(g_FicRs, Encoding.Default);
                StreamReader srtest2 = new StreamReader(g_FicRAPSSsor, Encoding.Default);
                StreamWriter swest = new StreamWriter(wksPath + "\\" + sNomTt + ".tra", false, Encoding.Default);
                try
                {
                    // g_FicRs and g_FicRAPSSsor are read in step, line n of one paired with line n
                    // of the other.
                    StreamReader srRG = new StreamReader(g_FicRs);
                    string chRG = string.Empty;
                    string chGhm = string.Empty;

                    // The && stops at the first file to end: when the RSS file ends first, the
                    // RAPSS file is not read further, and extra lines in either file are ignored.
                    while ((chRG = srRG.ReadLine()) != null && (chGhm = srtest2.ReadLine()) != null)
                    {
                        // RSS lines need at least 213 characters (duree at 210) and RAPSS lines at
                        // least 138 (cpp at 135), or Substring throws and FinTrait returns false.
                        // Offsets 41, 105 and 210 are the sort keys of CreaSspRPSS. Each .tra line
                        // is 20+2+8+8+8+8+3+5+2+3+1 = 68 characters.
                        string numSej = chRG.Substring(41, 20).PadLeft(20, ' ');
                        string qtemp = chRG.Substring(105, 2).PadLeft(2, ' ');
                        string entree = chRG.Substring(85, 8).PadLeft(8, ' ');
                        string sortie = chRG.Substring(95, 8).PadLeft(8, ' ');
                        string nais = chRG.Substring(107, 8).PadLeft(8, ' ');
                        string sexe = chRG.Substring(115, 8).PadLeft(8, ' ');
                        string duree = chRG.Substring(210, 3).PadLeft(3, ' ');//3
                        string ghpmax = chGhm.Substring(21, 5).PadLeft(5, ' ');//5
                        string ghppript = chGhm.Substring(55, 2).PadLeft(2, ' ');//2
                        string cpp = chGhm.Substring(135, 3).PadLeft(3, ' ');//3
                        string reffgh = chGhm.Substring(63, 1).PadLeft(1, ' ');

                        swest.WriteLine(numSej + qtemp + entree + sortie + nais + sexe + duree + ghpmax + ghppript + cpp + reffgh);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    srtest1.Close();
                    srtest2.Close();
                    swest.Close();
                }

                slFicOut.Add(wksPath + "\\" + sNomTt + ".tra");

                if (withFichierMedicament)
                {
                    slFicIn.Add(g_Med);
                }

                // These six paths come from EcritGlobales; an empty entry is skipped by the copy
                // loop below.
                slFicOut.Add(g_FicAno);
                slFicOut.Add(g_FicDiff);
                slFicOut.Add(g_FicErrAno);
                slFicOut.Add(g_FicLog);
                slFicOut.Add(g_FicLogAno);
                slFicOut.Add(g_FicRAPSSsor);
                string sNomFicZipOut = sNomTt + ".ano_rapss.zip";
                // The ano_rapss archive is expected in the export folder as
                // <sNomTt>.ano_rapss.zip, the name VerificationPresenceFichierExport checks.
                slFicOut.Add(exportPath + "\\" + sNomFicZipOut);
                slFicOut.Add(Application.StartupPath + "\\rapss\\" + sNomTt + ".ctl");
                string sRepWks = (Application.StartupPath + "\\wks");

                if (withFichierMedicament)
                {
                    // Comme le fichier des médicaments a été généré, on le copie également pour la sauvegarde
                    string sFicMed = sNomTt + ".med";
                    string sFicMedLog = sNomTt + ".med.log.txt";
                    string sFicMedPblg = sNomTt + ".med.pblg.txt";

                    slFicOut.Add(sRepWks + "\\" + sFicMed);
                    slFicOut.Add(sRepWks + "\\" + sFicMedLog);
                    slFicOut.Add(sRepWks + "\\" + sFicMedPblg);
                }
                // fin de la copie du fichier médicament


                string sRepSauvIn = sRepWks + "\\sauvin\\";
                string sRepSauvOut = sRepWks + "\\sauvout\\";

                // Existing save folders are emptied so the zips and the signature cover only this
                // run's files.
                if (!Directory.Exists(sRepSauvIn))
                {
                    Directory.CreateDirectory(sRepSauvIn);
                }
                else
                {
                    Util.SupprimeFichiers(sRepSauvIn);
                }
                if (!Directory.Exists(sRepSauvOut))
                {
                    Directory.CreateDirectory(sRepSauvOut);
                }
                else
                {
                    Util.SupprimeFichiers(sRepSauvOut);
                }

                // on copie dans chacun des répertoires wks/sauvin wks/sauvout les bons fichiers
                foreach (string fichierOrigine in slFicIn)
                {
                    if (!string.IsNullOrEmpty(fichierOrigine))
                    {
                        // Only the file name is kept, so two sources with the same name in
                        // different folders end up as one file in the save folder, the later copy
                        // replacing the earlier.
                        string sNomFichierOrigine = Path.GetFileName(fichierOrigine);

                        string fichierDest = sRepSauvIn + sNomFichierOrigine;

                        Util.CopieFichier(fichierOrigine, fichierDest);
                    }
                }
                foreach (string fichierOrigine in slFicOut)
                {
                    if (!string.IsNullOrEmpty(fichierOrigine))
                    {
                        string sNomFichierOrigine = Path.GetFileName(fichierOrigine);
                        string fichierDest = sRepSauvOut + sNomFichierOrigine;

                        Util.CopieFichier(fichierOrigine, fichierDest);
                    }
                }
                // The file to transmit goes to sauvout as <sNomTt> plus the ficConvEhpaEPmsi
                // extension. CreaZipEpop2 later builds that name from Moteur.RacineNomTraitement
                // instead, so the two agree only when that root equals sNomTt.
                if (global::Quatevia.Pmsi.Paprica.Metier.Moteur.EnvoyerFicConvEHPAePmsi == true)
                {
                    string sFichSauvIn = sRepSauvIn + global::Quatevia.Pmsi.Paprica.FicAppli.ConvEHPA.nomFicConvEhpaGenere;
                    Util.CopieFichier(global::Quatevia.Pmsi.Paprica.FicAppli.ConvEHPA.ficConvEhpaGenere, sFichSauvIn);

                    string sFicTransmetre = sNomTt + global::Quatevia.Pmsi.Paprica.FicAppli.Extensions.ficConvEhpaEPmsi;
                    sFichSauvIn = sRepSauvOut + sFicTransmetre;
                    Util.CopieFichier(global::Quatevia.Pmsi.Paprica.FicAppli.ConvEHPA.ficConvEhpaATransmettre, sFichSauvIn);
                }
                if (global::Quatevia.Pmsi.Paprica.Metier.Moteur.SauvegarderFicConvEHPAImport == true)
                {
                    string sFichSauvIn = sRepSauvIn + global::Quatevia.Pmsi.Paprica.FicAppli.ConvEHPA.nomFicConvEhpaImportGenere;
                    Util.CopieFichier(global::Quatevia.Pmsi.Paprica.FicAppli.ConvEHPA.ficConvEhpaImportGenere, sFichSauvIn);
                }
                // Il faut également stocker le fichier des journées d'EHPA supprimées lorsque ce fichier existe
                if (Util.ExisteFichier(global::Quatevia.Pmsi.Paprica.Metier.Moteur.FicEHPAJoursSuppr) == true)
                {
                    string sRootNomTt = sNomTt + global::Quatevia.Pmsi.Paprica.FicAppli.Extensions.ficLogEHPAJoursSuppr;
                    string sFichSauvOut = sRepSauvOut + sRootNomTt;
                    Util.CopieFichier(global::Quatevia.Pmsi.Paprica.Metier.Moteur.FicEHPAJoursSuppr, sFichSauvOut);
                }
                // fin Parties spécifique aux Conv_Ehpa
                // Parties pour le calcul de la signature des fichiers présents dans sauvin et dans sauvout
                // pour les homogénéiser ...
                // Si besoin de réunir les valeurs sIn et sOut pour avoir un numéro unique
                string sVar = sNomTt + "." + Util.NomRepVal();

                // Nom pour les fichiers compressés qui regroupent les fichiers d'entrée et les fichiers de sorties
                string sFichZipIn = sVar + ".in.zip";
                // With sNomTt "run", the zips are named run.<NomRepVal()>.in.zip and
                // run.<NomRepVal()>.out.zip and are written to the sauvegarde folder.
                string sFichZipOut = sVar + ".out.zip";
                string sFichSauv = Application.StartupPath + "\\sauvegarde";
                // attention c'est des chemins différenciés ...
                string CheminFichZipIn = sRepSauvIn;
                // Each zip takes its own folder. A zip failure returns false before the signature
                // is attempted; otherwise the result of CreeFichierSignatureDatim over the current
                // files of sauvin and sauvout is the method's result.
                string CheminFichZipOut = sRepSauvOut;

                // Création des fichiers zip correspondant aux fichiers de sauvegarde
                if (!Sauvegarde.CreeZipSauvegardeInOut(CheminFichZipIn, CheminFichZipOut, sFichSauv, sFichZipIn, sFichZipOut))
                {
                    return false;
                }
                // Création du fichier de signature Datim
                return (Sauvegarde.CreeFichierSignatureDatim(Directory.GetFiles(sRepSauvIn), Directory.GetFiles(sRepSauvOut)));
                #endregion
            }
            catch
            {
                // Every exception in the method, including a too-short line in the .tra step, ends
                // up here.
                MessageBox.Show("Erreur de fin de traitement : la création de la sauvegarde ou le calcul de la signature Datim n'ont pas pu être effectués. Veuillez essayer de relancer le traitement", "Fin de traitement", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }
        /// <summary>
        /// Hands the cleanup of the wks folder to Util.SuppressionFichiersTemporaires.
        /// </summary>
        public void SupprFinTrait()
        {
            // On supprime les fichiers qui ne seront plus utilises
            Util.SuppressionFichiersTemporaires(wksPath);
        }
        /// <summary>
        /// Collects the files to export from wks\sauvout plus wks\sgndatim.ver, then has
        /// Export.Exportation build the archive named nomFichier with the export type and
        /// signature, working in wks\temp. Any exception is shown and returns false.
        /// </summary>
        public bool CreaZipEpop2(string nomFichier, bool exDGF, bool exOQN, string signature)
        {
            string[] sFicTmp;
            string TypeExport = string.Empty;
            Export.Exportation exp = new Export.Exportation();

            try
            {
                // When both flags are true the later check wins and the type is "oqn"; with
                // neither, an empty type is passed to GenereExport.
                if (exDGF == true)
                {
                    TypeExport = "dgf";
                }
                if (exOQN == true)
                {
                    TypeExport = "oqn";
                }

                string sRepWks = (Application.StartupPath + "\\wks");
                string sAG_BinExport = sRepWks + "\\sauvout\\";

                // For each pattern in Cst.Globales.extensionsZip, only the first matching file in
                // sauvout is exported; a pattern with no match is skipped.
                foreach (string sExt in Cst.Globales.extensionsZip)
                {
                    sFicTmp = System.IO.Directory.GetFiles(sAG_BinExport, sExt);
                    if (sFicTmp.Length != 0)
                    {
                        exp.AjoutExport(sFicTmp[0]);
                    }
                }

                // ajout du fichier médicament 
                if (this.withFichierMedicament)
                {
                    // The medication file is taken from sauvout as nomFichier + ".med", which
                    // matches the file FinTrait saved only when nomFichier is the same name as
                    // sNomTt.
                    string sFicMedicament = Application.StartupPath + "\\wks\\sauvout\\\\";
                    sFicMedicament = sFicMedicament + nomFichier + ".med";
                    // le fichier médicament a pour nom celui du fichier des dossiers administratifs.
                    exp.AjoutExport(sFicMedicament);
                }
                if (global::Quatevia.Pmsi.Paprica.Metier.Moteur.EnvoyerFicConvEHPAePmsi == true)
                {
                    exp.AjoutExport(global::Quatevia.Pmsi.Paprica.RepAppli.SauvOut + global::Quatevia.Pmsi.Paprica.Metier.Moteur.RacineNomTraitement + global::Quatevia.Pmsi.Paprica.FicAppli.Extensions.ficConvEhpaEPmsi);
                }

                // sgndatim.ver is added from wks in every case, whatever the flags.
                string sFicVerCompl = Application.StartupPath + "\\wks";
                sFicVerCompl += "\\sgndatim.ver";
                exp.AjoutExport(sFicVerCompl);

                // Au cas où le répertoire tmp n'aurait pas été créé
                string tmpPath = this.wksPath + "\\temp\\";

                // The local tmpPath hides the field of the same name; the export works in
                // wks\temp, created here when absent.
                if (!Directory.Exists(tmpPath))
                {
                    Directory.CreateDirectory(tmpPath);
                }
                exp.GenereExport(nomFichier, TypeExport, signature, tmpPath);

                return true;
            }
            catch (Exception ex)
            {
                // Errors from the export library surface only through this message and the false
                // result.
                MessageBox.Show("Le fichier d'export n'a pas pu être généré, une erreur s'est produite : " + ex.Message, "Export E-pop - Création du zip d'export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Reads the signature attribute of the paprica element in sys\paprica.cfg and compares it
        /// with sSgnACmp using ordinal string equality. A mismatch, an unreadable file or any other
        /// exception shows an error and returns false.
        /// </summary>
        public static bool VerificationSignature(string sSgnACmp)
        {   // Vérification de la signature lors du lancement de l'application

            try
            {
                // Recherche de la signature dans le fichier paprica.cfg
                string sPstnSgnI = "";
                string sDipSgnI = Application.StartupPath + "\\sys\\paprica.cfg";
                XmlTextReader relRapss = new XmlTextReader(sDipSgnI);
                // Setting XmlResolver to null stops the reader from fetching external entities or
                // DTDs that the file might reference.
                relRapss.XmlResolver = null;
                while (relRapss.Read())
                {
                    // With several paprica elements, the last one's attribute wins. With none, the
                    // value stays an empty string; an element without the attribute gives null.
                    if (relRapss.Name == "paprica" && relRapss.NodeType == XmlNodeType.Element)
                    {
                        sPstnSgnI = relRapss.GetAttribute("signature");

                    }
                }
                relRapss.Close();
                // comparaison des signatures

                if (sPstnSgnI != sSgnACmp)
                {
                    MessageBox.Show("Signature de l'application incorrecte, veuillez réeffectuer la mise à jour. L'application va fermer." + sSgnACmp, "Vérification de la signature de Paprica", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Une erreur est survenue lors du contrôle de la signature de l'application, veuillez réeffectuer la mise à jour. Le message d'erreur est le suivant : " + ex.Message, "Vérification de la signature de Paprica", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// Builds the fixed list of 31 application files (libraries, executable, format,
        /// sort-script and table files under cheminApplication) and checks that every one exists.
        /// Only when all are present does it compute the signature over the whole list with
        /// ControlIntegrite.CalculVersion. Missing files are reported in one warning and give an
        /// empty string, as does an exception inside the try.
        /// </summary>
        public static string CalculSignature(string cheminApplication)
        {
            bool _bFicPresent = true;
            string _messageErreur = string.Empty;

            #region Tableau générique de fichiers constituant la signature de Paprica
            // The array length must equal the number of entries: 17 + 7 + 1 + 6 = 31. The filling
            // happens before the try, so adding an entry without growing the array throws
            // IndexOutOfRangeException straight to the caller.
            string[] sVerComplFic = new string[31];
            int iCpt = 0;
            sVerComplFic[iCpt++] = cheminApplication + @"\any2csv.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\Quatevia.Commun.ParametrageRepertoire.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\atihutils.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\QuateviaZipNetLib.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\ControlIntegrite.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\crcmagic.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\ctrlPAPRICA.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\Etape1Cs.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\etape2.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\GestionArchivePOP.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\libCtlRPSS.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\librapss.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\libttficpat.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\paprica.exe";
            sVerComplFic[iCpt++] = cheminApplication + @"\sortsol.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\trific.dll";
            sVerComplFic[iCpt++] = cheminApplication + @"\ZipForge2003.dll";

            sVerComplFic[iCpt++] = cheminApplication + @"\sys\paprica.xml";
            sVerComplFic[iCpt++] = cheminApplication + @"\sys\fmt\conv_ehpa.fmt";
            sVerComplFic[iCpt++] = cheminApplication + @"\sys\fmt\info_rpss.fmt";
            sVerComplFic[iCpt++] = cheminApplication + @"\sys\fmt\med_pat.fmt";
            sVerComplFic[iCpt++] = cheminApplication + @"\sys\fmt\nosej_noseq.fmt";
            sVerComplFic[iCpt++] = cheminApplication + @"\sys\fmt\rapss_nosej_sseq.fmt";
            sVerComplFic[iCpt++] = cheminApplication + @"\sys\fmt\rpss_ehpa.fmt";

            sVerComplFic[iCpt++] = cheminApplication + @"\sys\ssp\r1.skl";

            sVerComplFic[iCpt++] = cheminApplication + @"\tables\codegeog.tab";
            sVerComplFic[iCpt++] = cheminApplication + @"\tables\diagctrl.tab";
            sVerComplFic[iCpt++] = cheminApplication + @"\tables\hadghpec.tab";
            sVerComplFic[iCpt++] = cheminApplication + @"\tables\reffghad.tab";
            sVerComplFic[iCpt++] = cheminApplication + @"\tables\transint.tab";
            sVerComplFic[iCpt++] = cheminApplication + @"\tables\transstd.tab";
            #endregion

            // Si les fichiers présents permettent le calcul on calcul la signature 
            string sTraitementSignature;
            try
            {
                foreach (string s in sVerComplFic)
                {
                    // Every file is checked, not just up to the first missing one, so the warning
                    // lists all missing paths, each preceded by a space.
                    if (!Util.ExisteFichier(s))
                    {
                        _messageErreur += " " + s;
                        _bFicPresent = false;
                    }
                }
                if (_bFicPresent)
                {
                    sTraitementSignature = UtilPOP.ControlIntegrite.CalculVersion(sVerComplFic);
                }

                else
                {
                    MessageBox.Show("Il manque le(s) fichier(s) indispensable(s) : " + _messageErreur, "Avertissement", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    sTraitementSignature = string.Empty;
                }
            }
            catch
            {
                MessageBox.Show("Il manque un fichier pour le calcul de la signature de l'application, veuillez ré-installer le logiciel.", "Calcul de la signature applicative", MessageBoxButtons.OK, MessageBoxIcon.Error);
                sTraitementSignature = string.Empty;
            }
            return sTraitementSignature;
        }

        /// <summary>
        /// Extracts the FINESS from the first line of the RPSS file, 9 characters at offset 3 for
        /// DGF or offset 12 for OQN, and returns whether it has the expected shape. An empty file
        /// makes ReadLine return null, and the resulting exception gives false.
        /// </summary>
        public bool RechercheFinessFichierRPSS(string sPathFicRPSS, bool bDGF, bool bOQN)
        {

            try
            {
                // on vérifie que le fichier est bien un fichier de type dgf ou oqn
                StreamReader sr = new StreamReader(sPathFicRPSS, Encoding.Default);
                string ligneTemp = sr.ReadLine();
                string sFiness = "";
                // Nine characters: two digits or 2A/2B, then seven digits. "2A1234567" and
                // "123456789" match; "2C1234567" and "12345678" do not.
                Regex checkFiness = new Regex("^(\\d{2}|[2][AB])\\d{7}$");

                try
                {
                    // If both flags are set the OQN offset wins; if neither is, sFiness stays
                    // empty and fails the check.
                    if (bDGF)
                    {
                        sFiness = ligneTemp.Substring(3, 9);
                    }
                    if (bOQN)
                    {
                        sFiness = ligneTemp.Substring(12, 9);
                    }
                }
                catch
                {
                    // A first line too short for the chosen offset returns here, before anything
                    // is stored.
                    return false;
                }
                // Déclaration dans le singleton Moteur du numéro FINESS de l'établissement
                // transmis par le RPSS sélectionné dans Paprica
                global::Quatevia.Pmsi.Paprica.Metier.Moteur.NoFiness = sFiness;
                global::Quatevia.Pmsi.Paprica.Metier.SettingsPaprica.lesSettings.FINESS = sFiness;
                global::Quatevia.Pmsi.Paprica.Metier.SettingsPaprica.lesSettings.Save();

                sr.Close();
                return checkFiness.IsMatch(sFiness);
            }
            catch
            {
                return false;
            }
        }

        // Copie du fichier de conrôle ANO-RAPSS (contenu dans wks) dans le répertoire racine
        public void CopieTemp(string sPath, string sIni)
        {
            // The destinations come from the ini keys written by EcritIniGenra (FicanoLog,
            // FicanoErr, Ficano), so iniPaprica must already have run for this run's name. Each
            // source is copied only when present in sPath; for *.ano, the first file returned by
            // Directory.GetFiles is used.
            IniFile rIni = new IniFile(appPath + "\\" + sIni);
            string[] tPath = Directory.GetFiles(sPath, "etape1.log");
            if (tPath.Length != 0)
            {
                Util.CopieFichier(tPath[0].ToString(), rIni.IniReadValue("PAPRICA", "FicanoLog"));
            }
            tPath = Directory.GetFiles(sPath, "etape1.err");
            if (tPath.Length != 0)
            {
                Util.CopieFichier(tPath[0].ToString(), rIni.IniReadValue("PAPRICA", "FicanoErr"));
            }
            tPath = Directory.GetFiles(sPath, "*.ano");
            if (tPath.Length != 0)
            {
                Util.CopieFichier(tPath[0].ToString(), rIni.IniReadValue("PAPRICA", "Ficano"));
            }
        }

        /// <summary>
        /// Runs CtlRPSS.ctlCoherRPSS on the input file for the given FINESS, type flags, period and
        /// year. The control writes wks\fic_sortie.txt and the line error log
        /// LignefichierErr.log.txt, then any2ansi converts fic_sortie.txt to fic_entree.bis.txt,
        /// the input of CreaFicTriEntree. Returns the total record count, or -1 when a call throws
        /// or the control reports pb as 0.
        /// </summary>
        public long CreaFicEpur(string sFicEntree, string finess, bool exDGF, bool exOQN, int periode, int annee)
        {
            FileInfo fichTemp = new FileInfo(sFicEntree);
            // All three counters start at 0 before the out parameters overwrite them.
            long pb = 0, debutFich, nbTotalEnr = debutFich = pb;
            Any2ansi any = new Any2ansi();
            CtlRPSS ctl = new CtlRPSS();
            string ficSort = wksPath + @"\fic_sortie.txt";
            string ficSortBis = wksPath + @"\fic_entree.bis.txt";
            // Lancement du contrôle secondaire : typesetp,date de Naissance, ... num_seq 
            // Il faut communiquer un chemin de fichier d'écriture pour les erreurs bloquantes 
            try
            {
                ctl.ctlCoherRPSS(fichTemp.FullName
                                 , ficSort
                                 , wksPath + "\\LignefichierErr.log.txt"
                                 , finess
                                 , exDGF, exOQN
                                 , periode
                                 , annee
                                 , out  pb
                                 , out debutFich
                                 , out nbTotalEnr);

                any.any2ansi(ficSort, ficSortBis);
            }
            catch (Exception)
            {
                return -1;
            }
            // pb of 0 is the one value treated as failure here; any other value lets the record
            // count through.
            if (pb == 0) return -1;

            return nbTotalEnr;
        }

        /// <summary>
        /// Shows the file named by the ini value under key sVarLg, such as FicLog written by
        /// EcritIniGenra. Nothing is shown when the ini file is absent.
        /// </summary>
        public void AfficheLog(string sVarLg)
        {
            if (Util.ExisteFichier(appPath + "\\" + sIni))
            {
                IniFile rIni = new IniFile(appPath + "\\" + sIni);
                // On passe par la variable "private" appPath
                Util.Affiche(rIni.IniReadValue("PAPRICA", sVarLg));
            }
        }
        /// <summary>
        /// Order matters: EcritGlobales reads back into the g_ fields the values that EcritIniGenra
        /// has just written.
        /// </summary>
        public void iniPaprica(string sFicOrig, string sFicEntree, int iTt, string sNomtt)
        {
            // Ecriture du fichier .ini
            EcritIniGenra(sIni, iTt, sNomtt, sFicEntree, sFicOrig);
            EcritGlobales(sIni);

        }
        /// <summary>
        /// Writes every key of section PAPRICA in the ini file in the application folder, with
        /// output names built from sParam. For sParam "run" this gives rapss\run.rapss,
        /// rapss\run.ano, log\run.log.txt and log\run.chainage.err.txt. Returns the ini path.
        /// </summary>
        private string EcritIniGenra(string sIni, int iChain, string sParam, string sFicEntree, string sFicOrig)
        {
            // Le fichier ini doit se trouver dans le repertoire paprica
            IniFile rIni = new IniFile(appPath + "\\" + sIni);

            // Chainage and Export both receive the same iChain value.
            rIni.IniWriteValue("PAPRICA", "Chainage", iChain.ToString());
            rIni.IniWriteValue("PAPRICA", "RepTab", appPath + "\\tables\\");
            rIni.IniWriteValue("PAPRICA", "FicRPSSorig", sFicOrig);
            rIni.IniWriteValue("PAPRICA", "FicRAPSSent", sFicEntree);
            rIni.IniWriteValue("PAPRICA", "FicRAPSSsor", rapssPath + "\\" + sParam + ".rapss");
            rIni.IniWriteValue("PAPRICA", "FicNumSejNumSeq", fichCompPath + "noSejourNoSeq.txt");
            rIni.IniWriteValue("PAPRICA", "FicDetailSeq", fichCompPath + "detailSSeq.txt");
            rIni.IniWriteValue("PAPRICA", "FicErrBloq", logPath + "\\" + sParam + ".err.bloq.txt");
            rIni.IniWriteValue("PAPRICA", "FicErrNonBloq", logPath + "\\" + sParam + ".err.non.bloq.txt");
            rIni.IniWriteValue("PAPRICA", "FicDiff", logPath + "\\" + sParam + ".dif.txt");
            rIni.IniWriteValue("PAPRICA", "FicLog", logPath + "\\" + sParam + ".log.txt");
            rIni.IniWriteValue("PAPRICA", "Ficano", rapssPath + "\\" + sParam + ".ano");
            rIni.IniWriteValue("PAPRICA", "FicanoLog", logPath + "\\" + sParam + ".chainage.log.txt");
            rIni.IniWriteValue("PAPRICA", "FicanoErr", logPath + "\\" + sParam + ".chainage.err.txt");
            rIni.IniWriteValue("PAPRICA", "FicCtlLog", wksPath + "\\ctrl_ench_rpss.log.html");
            rIni.IniWriteValue("PAPRICA", "FicLigErrLog", wksPath + "\\LignefichierErr.log.txt");
            rIni.IniWriteValue("PAPRICA", "Export", iChain.ToString());

            // pourrait être activé via une PROPERTIES, un bouton dans l'interface, ...
            if (global::Quatevia.Pmsi.Paprica.Metier.Moteur.ConvEHPAValidees)
            {
                // Il faut passer ce fichier en parametre de chainage
                rIni.IniWriteValue("PAPRICA", // On est dans la catégorie PAPRICA
                                   "FicConvEHPA", // On nomme le fichier, on a besoin ensuite de cette chaine dans l'appel de la librairie
                                   global::Quatevia.Pmsi.Paprica.FicAppli.ConvEHPA.ficConvEhpaGenere); // On met la valeur à la chaine
            }
            else
            {
                // écriture d'une valeur vide dans le cas ou le fichier Conv_Ehpa n'est pas validé
                rIni.IniWriteValue("PAPRICA", // On est dans la catégorie PAPRICA
                                   "FicConvEHPA", // On nomme le fichier, on a besoin ensuite de cette chaine dans l'appel de la librairie
                                   ""); // On met la valeur à la chaine    

            }

            // Deleted-EHPA-days log path: RepAppli.Log, then Moteur.RacineNomTraitement, then the
            // ficLogEHPAJoursSuppr extension. Like FicConvEHPA, the key is written on every call
            // so it always reflects this run.
            string sFicJourSupEHPA = global::Quatevia.Pmsi.Paprica.RepAppli.Log + global::Quatevia.Pmsi.Paprica.Metier.Moteur.RacineNomTraitement + global::Quatevia.Pmsi.Paprica.FicAppli.Extensions.ficLogEHPAJoursSuppr;
            rIni.IniWriteValue("PAPRICA", // On est dans la catégorie PAPRICA
                                "FicJEHPADefalquees", // On nomme le fichier, on a besoin ensuite de cette chaine dans l'appel de la librairie
                                sFicJourSupEHPA); // On met la valeur à la chaine
            return rIni.path;
        }

        /// <summary>
        /// Copies six paths from the ini into the g_ fields that FinTrait lists; it must follow
        /// EcritIniGenra on the same sIni.
        /// </summary>
        public void EcritGlobales(string sIni)
        {
            IniFile rIni3 = new IniFile(appPath + "\\" + sIni);
            g_FicRAPSSsor = rIni3.IniReadValue("PAPRICA", "FicRAPSSsor");
            g_FicDiff = rIni3.IniReadValue("PAPRICA", "FicDiff");
            g_FicLog = rIni3.IniReadValue("PAPRICA", "FicLog");
            g_FicAno = rIni3.IniReadValue("PAPRICA", "Ficano");
            g_FicLogAno = rIni3.IniReadValue("PAPRICA", "FicanoLog");
            g_FicErrAno = rIni3.IniReadValue("PAPRICA", "FicanoErr");
        }
        public void AfficheLogWks(string sNomFic)
        {
            Util.Affiche(wksPath + "\\" + sNomFic);
        }
        /// <summary>
        /// Creates each working folder that does not exist yet; existing folders and their contents
        /// are left as they are.
        /// </summary>
        public void CreationRepertoiresTravail()
        {
            string sDirTemp = appPath + "\\export";
            if (!Directory.Exists(sDirTemp))
            {
                Directory.CreateDirectory(sDirTemp);
            }
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }
            if (!Directory.Exists(sauvPath))
            {
                Directory.CreateDirectory(sauvPath);
            }
            if (!Directory.Exists(wksPath))
            {
                Directory.CreateDirectory(wksPath);
            }
            if (!Directory.Exists(rapssPath))
            {
                Directory.CreateDirectory(rapssPath);
            }
            if (!Directory.Exists(fichCompPath))
            {
                Directory.CreateDirectory(fichCompPath);
            }
            if (!Directory.Exists(global::Quatevia.Pmsi.Paprica.RepAppli.Ehpa))
            {
                Directory.CreateDirectory(global::Quatevia.Pmsi.Paprica.RepAppli.Ehpa);
            }
        }
        /// <summary>
        /// True when &lt;nomfic&gt;.ano_rapss.zip exists in repertoireExport, as reported by
        /// Util.ExisteFichier.
        /// </summary>
        public bool VerificationPresenceFichierExport(string repertoireExport, string nomfic)
        {
            return Util.ExisteFichier(repertoireExport + "\\" + nomfic + "." + sZipAnoRAPSS);
        }
        /// <summary>
        /// Copies the chaining log, error and ANO files from wks to the paths named in the ini.
        /// </summary>
        public void AppelSauvegarde()
        {
            // Copie des fichiers log dans le wks
            CopieTemp(wksPath, sIni);
        }
        public void SuppressionFichiersTraitementPrecedent()
        {
            // Suppression des fichiers de traitements precedents
            Util.SuppressionFichiersPrecedents(appPath);
        }
        /// <summary>
        /// Copies &lt;nomFic&gt;.ano_rapss.zip from the export folder to sDirOut under the same
        /// name; the result is the one Util.CopieFichier returns.
        /// </summary>
        public bool CopierFichierExport(string sDirOut, string nomFic)
        {

            string sFic = nomFic + "." + sZipAnoRAPSS;
            return Util.CopieFichier(exportPath + "\\" + sFic, sDirOut + "\\" + sFic);
        }

        #region Méthodes utilisées dans le processus de création

        // Sert à générer le trimestre
        private void RenvoiBornePeriod(int iIndexTrim, string sAnnee, out string sDateDeb, out string sDateFin)
        {
            string[] sTabFin = null;
            // Indices above 11 are clamped to December; a negative index throws, from the table
            // lookup or from DateTime.DaysInMonth.
            if (iIndexTrim > 11)
            {
                iIndexTrim = 11;
            }

            // For "2009" the end days come from a fixed table; other years go through
            // Convert.ToInt32, so sAnnee must parse as an integer year.
            if (sAnnee == "2009")
            {
                string[] sTabFin2009 = { "3101", "2802", "3103", "3004", "3105", "3006", "3107", "3108", "3009", "3110", "3011", "3112" };
                sTabFin = sTabFin2009;
            }
            // The start is always "0101" + year. The end is a two-digit day, then a two-digit
            // month, then the year, so index 3 gives "3004" + year.
            sDateDeb = "0101" + sAnnee;
            // Other years take the last day of the month from the calendar, 29 February included.
            sDateFin = (sTabFin != null ? sTabFin[iIndexTrim] : DateTime.DaysInMonth(Convert.ToInt32(sAnnee), iIndexTrim + 1).ToString("00") + (iIndexTrim + 1).ToString("00")) + sAnnee;
        }
        /// <summary>
        /// Sorts fic_entree.bis.txt, produced by CreaFicEpur, into fic_entree.srt with the keys
        /// from CreaSspRPSS. Returns the sorted path, or an empty string on failure.
        /// </summary>
        public string CreaFicTriEntree()
        {
            string sTempFile = wksPath + "\\fic_entree.bis.txt";
            string sOutput = wksPath + "\\fic_entree.srt";
            if (!CreaSspRPSS(wksPath + "\\fich1.ssp", sTempFile, sOutput))
            {
                return "";
            }

            ulong ulLue, ulEcrit;

            if (AppelDllExternes.goTrific(wksPath + "\\fich1.ssp", out  ulLue, out  ulEcrit) != 0)
            {
                return "";
            }
            return sOutput;
        }
        /// <summary>
        /// Sorts g_Ano twice on the 20 characters at offset 37 through fich1.ssp. The first pass
        /// uses FILTER(DUPLICATES,RECORD) into anohosp1b.srt; the second sorts that result with
        /// FILTER(DUPLICATES,KEYS) into anohosp1.srt. The script file is overwritten between
        /// passes, so each goTrific must run before the next script is written.
        /// </summary>
        public bool TriAnoHosp(string sPath)
        {

            if (!this.CreaSspAno1(sPath + "\\fich1.ssp", g_Ano, sPath + "\\anohosp1b.srt"))
            {
                return false;
            }

            ulong ulLue, ulEcrit, ulDupl;

            if (AppelDllExternes.goTrific(sPath + "\\fich1.ssp", out  ulLue, out ulDupl) != 0)
            {
                return false;
            }

            if (!this.CreaSspAno2(sPath + "\\fich1.ssp", sPath + "\\anohosp1b.srt", sPath + "\\anohosp1.srt"))
            {
                return false;
            }

            ulong ulLue1;

            if (AppelDllExternes.goTrific(sPath + "\\fich1.ssp", out ulLue1, out ulEcrit) != 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// An empty g_Hosp falls back to wks\HOSPMSI.$$$. CreaFicModInter writes hospmsi.$$$ in
        /// wks, the same file since Windows file names ignore case, and FinTrait then saves
        /// whatever g_Hosp names.
        /// </summary>
        public bool TriHospPmsi(string sPath)
        {
            if (this.g_Hosp == "")
            {
                this.g_Hosp = this.wksPath + "\\HOSPMSI.$$$";
            }

            // Key at offset 20, length 20: in the 40-character lines of hospmsi.$$$, this is the
            // second copy of the stay number.
            if (!this.CreaSspHosp(sPath + "\\fich1.ssp", this.g_Hosp, sPath + "\\hospmsi1.srt"))
            {
                return false;
            }

            ulong ulLue, ulEcrit;

            if (AppelDllExternes.goTrific(sPath + "\\fich1.ssp", out ulLue, out ulEcrit) != 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Prepares the log and error files with Util.TriAnoPmsi, then sorts ano.fmt4 in two passes
        /// through fich2.ssp. Counts from both passes are written to the log, and the error file
        /// gets special handling when the second pass writes nothing.
        /// </summary>
        public bool TriAnoPmsi(string sPath, string fichierLog, string fichierErr)
        {
            // On traite le fichier de log
            Util.TriAnoPmsi(fichierLog);
            Util.TriAnoPmsi(fichierErr);

            // First pass: ano.fmt4 into ANO-PMSI.$$$.srt1, keyed at offset 22 for 20 characters.
            // That offset lies before the characters inserted at 48 by TraitementFormatFmt3EnFmt4,
            // so the conversion does not move it.
            if (!CreaSspPmsi1(sPath + "\\fich2.ssp", sPath + "\\ano.fmt4", sPath + "\\ANO-PMSI.$$$.srt1"))
            {
                return false;
            }

            ulong ulLue, ulEcrit1, ulEcrit;

            if (AppelDllExternes.goTrific(sPath + "\\fich2.ssp", out ulLue, out ulEcrit1) != 0)
            {
                return false;
            }

            // On enlève la double clé
            Util.EcriDoubCleRss(fichierErr);

            // Second pass: srt1 into ANO-PMSI.$$$.srt. Its script also names fichierErr as the
            // sort log, so Util.EcriDoubCleRss must prepare that file before the sort runs.
            if (!CreaSspPmsi2(sPath + "\\fich2.ssp", sPath + "\\ANO-PMSI.$$$.srt1", sPath + "\\ANO-PMSI.$$$.srt", fichierErr))
            {
                return false;
            }

            // Modification du fichier de log
            ulong ulDupl;

            if (AppelDllExternes.goTrific(sPath + "\\fich2.ssp", out ulDupl, out ulEcrit) != 0)
            {
                return false;
            }

            // The counts are passed in this order: records read and written by the first pass,
            // then the two counts of the second pass as goTrific returns them.
            Util.NbEnrTtAnoPmsi(fichierLog, ulLue, ulEcrit1, ulDupl, ulEcrit);

            // When the second pass writes nothing, Util.ResPafichierErreur is applied to the error
            // file.
            if (ulEcrit == 0)
            {
                Util.ResPafichierErreur(fichierErr);
            }
            return true;
        }
        /// <summary>
        /// Writes the sort script for the checked input: CR LF delimited records sorted ascending
        /// on three string keys (offset 41 length 20, offset 105 length 2, offset 210 length 3),
        /// the positions FinTrait reads as stay number, qtemp and duree. FileMode.Create truncates
        /// any earlier script, and the previous output path is passed to Util.Suppr first. Returns
        /// false only when the script file cannot be opened.
        /// </summary>
        public bool CreaSspRPSS(string sFicSsp, string sInput, string sOutput)
        {

            try
            {
                FileStream fsRW = new FileStream(sFicSsp, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter SwSsp = new StreamWriter(fsRW, Encoding.Default);

                try
                {
                    Util.Suppr(sOutput);
                    SwSsp.WriteLine("INPUTFILE(" + sInput + ")");
                    SwSsp.WriteLine("OUTPUTFILE(" + sOutput + ")");
                    SwSsp.WriteLine("FILETYPE(DELIMITED," + '"' + "0x00" + '"' + " ," + '"' + "0x0D,0x0A" + '"' + ")");
                    SwSsp.WriteLine("KEY(String,ASC,0,41,20)");
                    SwSsp.WriteLine("KEY(String,ASC,0,105,2)");
                    SwSsp.WriteLine("KEY(String,ASC,0,210,3)");
                }
                catch
                {
                    MessageBox.Show("Erreur dans la création d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    SwSsp.Close();
                    fsRW.Close();
                }

            }
            catch
            {
                MessageBox.Show("Erreur dans l'ouverture d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same script layout with one key, offset 37 length 20, and FILTER(DUPLICATES,RECORD);
        /// used for the first TriAnoHosp pass.
        /// </summary>
        private bool CreaSspAno1(string sFicSsp, string sInput, string sOutput)
        {

            try
            {
                FileStream fsRw = new FileStream(sFicSsp, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter SwSsp = new StreamWriter(fsRw, Encoding.Default);
                try
                {
                    Util.Suppr(sOutput);
                    SwSsp.WriteLine("INPUTFILE(" + sInput + ")");
                    SwSsp.WriteLine("OUTPUTFILE(" + sOutput + ")");
                    SwSsp.WriteLine("FILETYPE(DELIMITED," + '"' + "0x00" + '"' + " ," + '"' + "0x0D,0x0A" + '"' + ")");
                    SwSsp.WriteLine("KEY(String,ASC,0,37,20)");
                    SwSsp.WriteLine("FILTER(DUPLICATES,RECORD)");
                }
                catch
                {
                    MessageBox.Show("Erreur dans la création d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    SwSsp.Close();
                    fsRw.Close();
                }

            }
            catch
            {
                MessageBox.Show("Erreur dans l'ouverture d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same key as CreaSspAno1 but with FILTER(DUPLICATES,KEYS); used for the second TriAnoHosp
        /// pass on its output.
        /// </summary>
        private bool CreaSspAno2(string sFicSsp, string sInput, string sOutput)
        {

            try
            {
                FileStream fsRw = new FileStream(sFicSsp, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter SwSsp = new StreamWriter(fsRw, Encoding.Default);

                try
                {
                    Util.Suppr(sOutput);
                    SwSsp.WriteLine("INPUTFILE(" + sInput + ")");
                    SwSsp.WriteLine("OUTPUTFILE(" + sOutput + ")");
                    SwSsp.WriteLine("FILETYPE(DELIMITED," + '"' + "0x00" + '"' + " ," + '"' + "0x0D,0x0A" + '"' + ")");
                    SwSsp.WriteLine("KEY(String,ASC,0,37,20)");
                    SwSsp.WriteLine("FILTER(DUPLICATES,KEYS)");
                }
                catch
                {
                    MessageBox.Show("Erreur dans la création d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    SwSsp.Close();
                    fsRw.Close();
                }

            }
            catch
            {
                MessageBox.Show("Erreur dans l'ouverture d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;

        }
        /// <summary>
        /// Same layout, keyed on offset 20 length 20 with FILTER(DUPLICATES,RECORD); used by
        /// TriHospPmsi.
        /// </summary>
        private bool CreaSspHosp(string sFicSsp, string sInput, string sOutput)
        {

            try
            {
                FileStream fsRw = new FileStream(sFicSsp, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter SwSsp = new StreamWriter(fsRw, Encoding.Default);

                try
                {
                    Util.Suppr(sOutput);
                    SwSsp.WriteLine("INPUTFILE(" + sInput + ")");
                    SwSsp.WriteLine("OUTPUTFILE(" + sOutput + ")");
                    SwSsp.WriteLine("FILETYPE(DELIMITED," + '"' + "0x00" + '"' + " ," + '"' + "0x0D,0x0A" + '"' + ")");
                    SwSsp.WriteLine("KEY(String,ASC,0,20,20)");
                    SwSsp.WriteLine("FILTER(DUPLICATES,RECORD)");
                }
                catch
                {
                    MessageBox.Show("Erreur dans la création d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    SwSsp.Close();
                    fsRw.Close();
                }



            }
            catch
            {
                MessageBox.Show("Erreur dans l'ouverture d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same layout, keyed on offset 22 length 20 with FILTER(DUPLICATES,RECORD); used for the
        /// first TriAnoPmsi pass on ano.fmt4.
        /// </summary>
        public bool CreaSspPmsi1(string sFicSsp, string sInput, string sOutput)
        {

            try
            {
                FileStream fsRw = new FileStream(sFicSsp, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter SwSsp = new StreamWriter(fsRw, Encoding.Default);

                try
                {
                    Util.Suppr(sOutput);
                    SwSsp.WriteLine("INPUTFILE(" + sInput + ")");
                    SwSsp.WriteLine("OUTPUTFILE(" + sOutput + ")");
                    SwSsp.WriteLine("FILETYPE(DELIMITED," + '"' + "0x00" + '"' + " ," + '"' + "0x0D,0x0A" + '"' + ")");
                    SwSsp.WriteLine("KEY(String,ASC,0,22,20)");
                    SwSsp.WriteLine("FILTER(DUPLICATES,RECORD)");
                }
                catch
                {
                    MessageBox.Show("Erreur dans la création d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    SwSsp.Close();
                    fsRw.Close();
                }



            }
            catch
            {
                MessageBox.Show("Erreur dans l'ouverture d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Like CreaSspPmsi1 but with FILTER(DUPLICATES,KEYS) and an extra LOGFILE line naming
        /// fichierErr with TRUE, so the sort writes into the chaining error file.
        /// </summary>
        public bool CreaSspPmsi2(string sFicSsp, string sInput, string sOutput, string fichierErr)
        {

            try
            {
                FileStream fsRw = new FileStream(sFicSsp, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter SwSsp = new StreamWriter(fsRw, Encoding.Default);

                try
                {
                    Util.Suppr(sOutput);
                    SwSsp.WriteLine("INPUTFILE(" + sInput + ")");
                    SwSsp.WriteLine("OUTPUTFILE(" + sOutput + ")");
                    SwSsp.WriteLine("FILETYPE(DELIMITED," + '"' + "0x00" + '"' + " ," + '"' + "0x0D,0x0A" + '"' + ")");
                    SwSsp.WriteLine("LOGFILE(" + fichierErr + ",TRUE)");
                    SwSsp.WriteLine("KEY(String,ASC,0,22,20)");
                    SwSsp.WriteLine("FILTER(DUPLICATES,KEYS)");
                }
                catch
                {
                    MessageBox.Show("Erreur dans la création d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    SwSsp.Close();
                    fsRw.Close();
                }



            }
            catch
            {
                MessageBox.Show("Erreur dans l'ouverture d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same layout, keyed on the first 20 characters, the stay number of the ficinterra.txt
        /// lines built by CreaFicModInter, with FILTER(DUPLICATES,KEYS).
        /// </summary>
        public bool CreaSspRapssMod(string sFicSsp, string sInput, string sOutput)
        {

            try
            {
                FileStream fsRW = new FileStream(sFicSsp, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter SwSsp = new StreamWriter(fsRW, Encoding.Default);

                try
                {
                    Util.Suppr(sOutput);
                    SwSsp.WriteLine("INPUTFILE(" + sInput + ")");
                    SwSsp.WriteLine("OUTPUTFILE(" + sOutput + ")");
                    SwSsp.WriteLine("FILETYPE(DELIMITED," + '"' + "0x00" + '"' + " ," + '"' + "0x0D,0x0A" + '"' + ")");
                    SwSsp.WriteLine("KEY(String,ASC,0,0,20)");
                    SwSsp.WriteLine("FILTER(DUPLICATES,KEYS)");
                }
                catch
                {
                    MessageBox.Show("Erreur dans la création d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    SwSsp.Close();
                    fsRW.Close();
                }

            }
            catch
            {
                MessageBox.Show("Erreur dans l'ouverture d'un fichier temporaire", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        #endregion
    }
}
