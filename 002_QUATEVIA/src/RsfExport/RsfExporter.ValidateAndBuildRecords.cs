/*
 * Validates each RSF record held in MoteurPrive.ColListRSF and writes it as one text line to the
 * intermediate file MoteurPrive.FicRSFIntermediaire. ExportRsf walks the list in order and sends
 * each record, by its TypeEnreg letter, to the matching ValidateAndBuildRecord method. That method
 * runs a series of format and consistency checks and reports every failed check through ErreurRsf
 * into the shared list MoteurPrive.ColListErrRSF. It then builds the line whatever the checks
 * found. Failed checks never stop a line from being written; only a thrown exception stops the
 * export, which ExportRsf shows in message boxes and signals by returning false.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Quatevia.Pmsi.Paprica.Metier;
using Prive = Quatevia.Pmsi.Paprica.Metier.Prive;

namespace RsfExport
{
    /// <summary>
    /// Every member is static. The only state the class keeps is fSelectVal; the record list, the
    /// output path and the error list it uses all live in MoteurPrive.
    /// </summary>
    class RsfExporter
    {
        /// <summary>
        /// One Function instance, created with the class and reused for every record of every
        /// export. ValidateAndBuildRecordB, C and M use it to look codes up in reference files
        /// under RepAppli.Ref.
        /// </summary>
        static Function fSelectVal = new Function();

        /// <summary>
        /// ********************************************************
        /// FONCTION : ExportRsf
        /// Ecrit enregisrement dans fichier d'intermediaire typé
        /// => Gestion des anomalies sur le RSF
        /// ********************************************************
        /// </summary>
        /// <returns></returns>
        public static bool ExportRsf()
        {
            // Declared outside the try so the finally block can reach it. It stays null if the
            // StreamWriter constructor throws, which is why finally tests it before closing.
            StreamWriter sw = null;
            string info_buf = string.Empty;
            // Holds the record being processed so the catch block can name it in the first message
            // box. It starts as a new TypeRSF, so the message still has an object to read when the
            // failure comes before the first record, for example when the file cannot be opened.
            var Rsf = new TypeRSF();

            try
            {
                // The second argument, append = false, makes each export replace any earlier
                // content of the intermediate file. Text is encoded with Encoding.Default rather
                // than an explicit encoding.
                sw = new StreamWriter(Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.FicRSFIntermediaire, false, Encoding.Default);
                // Lines come out in the order of ColListRSF; nothing here sorts or groups them.
                // Each record is fully checked before its line is written, so errors and lines
                // appear in the same record order.
                foreach (TypeRSF rsf in Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.ColListRSF)     //on parcourt list sequentielle => On ecrit systematiquement on file
                {
                    // Set before the dispatch so that if the cast or the validator throws, the
                    // catch reports this record's entry number, insured number and type letter.
                    Rsf = rsf;
                    // Reset for each record, so a letter with no case below cannot reuse the
                    // previous record's line.
                    info_buf = string.Empty;

                    // Each cast assumes the object's runtime class matches its letter. A mismatch
                    // raises InvalidCastException, which ends the whole export through the catch.
                    // A letter with no case leaves info_buf empty.
                    switch (rsf.TypeEnreg)
                    {
                        case "A":
                            info_buf = RsfExporter.ValidateAndBuildRecordA((TypeRSFA)rsf);
                            break;
                        case "B":
                            info_buf = RsfExporter.ValidateAndBuildRecordB((TypeRSFB)rsf);
                            break;
                        case "C":
                            info_buf = RsfExporter.ValidateAndBuildRecordC((TypeRSFC)rsf);
                            break;
                        case "H":
                            info_buf = RsfExporter.ValidateAndBuildRecordH((TypeRSFH)rsf);
                            break;
                        case "I":
                            info_buf = RsfExporter.ValidateAndBuildRecordI((TypeRSFI)rsf);
                            break;
                        case "M":
                            info_buf = RsfExporter.ValidateAndBuildRecordM((TypeRSFM)rsf);
                            break;
                        case "P":
                            info_buf = RsfExporter.ValidateAndBuildRecordP((TypeRSFP)rsf);
                            break;
                    }

                    // Each builder appends its type letter, so a recognised record never returns
                    // an empty string and is written even when its checks reported errors. This
                    // test therefore only skips records whose letter had no case above.
                    if (info_buf != string.Empty)
                        sw.WriteLine(info_buf);     //Ecriture de la ligne
                }
                // Reached only after every record was handled. True means the file was fully
                // written, not that the records were error-free; their errors are in
                // ColListErrRSF.
                return true;
            }
            catch (Exception e)
            {
                // The first box names the record that was current when the exception was thrown,
                // as entry number, insured number and type letter.
                MessageBox.Show(Rsf.NumEntree + " - " + Rsf.NumImmat + " - " + Rsf.TypeEnreg);
                string msg = "Erreur critique lors de l'appel à la fonction BC_FicRSF. CreateRsfInter";
                msg += "\n\nLa fonction CreateRsfInter a échouée, les résultats du contrôle seront erronés.\nVérifiez que tout est correctement paramétré i.e. Chemin canal interne PMSI (clic droit sur l'icon de l'application -> Propriétés), nom des fichiers de paramétrages...";
                msg += Environment.NewLine + Environment.NewLine + e.Message;
                
                // The second box adds the exception message to the generic text. The loop is not
                // resumed, so records after the failing one get no line in this run.
                MessageBox.Show(msg, "Quatevia.Pmsi.Paprica.Metier.BC_FicRSF.cs",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Lines written before the failure stay in the file, because the Close call in
                // finally flushes the writer's buffer.
                return false;
            }
            finally
            {
                // Runs on both the success and the failure path. Closing flushes the buffered
                // lines and releases the file for the next step.
                if (sw != null)
                    sw.Close();
            }
        }

        /// <summary>
        /// ********************************************************
        /// FONCTION : ValidateAndBuildRecordA
        /// ********************************************************
        /// </summary>
        /// <param name="oTypeRsfA"></param>
        /// <returns></returns>
        public static string ValidateAndBuildRecordA(TypeRSFA oTypeRsfA)
        {
            // Each check below reports its failure and carries on, so one A record can add many
            // errors. bErr holds true when the check passed. Most checks use ^[0-9], which tests
            // only the first character: "12X" passes and an empty string fails. A null field makes
            // Regex.IsMatch throw ArgumentNullException, which ExportRsf catches.
            bool bErr = false;

            // The two FINESS numbers use the same first-digit test but report separate codes,
            // ERR_FMT_NUM_FINESS_JUR and ERR_FMT_NUM_FINESS_GEO.
            bErr = Regex.IsMatch(oTypeRsfA.NumFINESSJur, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_JUR);
            bErr = Regex.IsMatch(oTypeRsfA.NumFINESSEtab, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_GEO);

            // Only the first character is compared with the class, so a value such as "1X" is
            // accepted.
            bErr = Regex.IsMatch(oTypeRsfA.Sexe, @"^[1|2|3]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_SEXE);

            // The entry-number format comes from RegexPatterns.NumEntreePattern, the pattern used
            // by all seven record types in this class.
            bErr = Regex.IsMatch(oTypeRsfA.NumEntree, RegexPatterns.NumEntreePattern);
            if (bErr == false)
                ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_NUM_ENT);
            bErr = Regex.IsMatch(oTypeRsfA.CodCivilite, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_COD_CIV);

            // The insured number is format-checked here, and its key is checked on the next step
            // whatever this result was.
            bErr = Regex.IsMatch(oTypeRsfA.NumImmat, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_IMMAT);
            // Routines.CltNirKey tests CleImmat against NumImmat. It runs even after a failed
            // format check, so a malformed number can add both ERR_FMT_IMMAT and
            // ERR_VAL_CLE_IMMAT.
            bErr = Routines.CltNirKey(oTypeRsfA.NumImmat, oTypeRsfA.CleImmat);
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_CLE_IMMAT);

            // The beneficiary rank only needs a leading digit; no range is checked.
            bErr = Regex.IsMatch(oTypeRsfA.RangBeneficiaire, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_RANG);

            bErr = Regex.IsMatch(oTypeRsfA.NumFacture, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FAC);
            else // On teste le numéro de facture si le champ respecte le format 
            {
                if (oTypeRsfA.NumFacture == "AAAA00") // Cas où le numéro de facture vaut AAAA00 (Hors AT)
                {
                     ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_NUM_FAC);
                }
            }

            // The nature-of-operation failure is reported as a value error, ERR_VAL_NATURE_OP,
            // although the test is the same first-digit pattern.
            bErr = Regex.IsMatch(oTypeRsfA.NatOperation, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_NATURE_OP);

            // Unlike most fields, the whole value must be digits (^[0-9]+$), and a failure is
            // ignored when CodPCH is exactly "2". Example: NatAssurance "1A" with CodPCH "1" adds
            // ERR_VAL_NAT_ASS; with CodPCH "2" it adds nothing.
            bErr = Regex.IsMatch(oTypeRsfA.NatAssurance, @"^[0-9]+$");
            if ((bErr == false) && (oTypeRsfA.CodPCH != "2"))
                ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_NAT_ASS);

            // This rule is independent of the format check. With CodPCH "1", NatAssurance must
            // equal "0" or "1" exactly, so "01" or "10" raise ERR_VAL_COD_PCH_NAT_ASS even though
            // they are all digits.
            if (oTypeRsfA.CodPCH == "1" && oTypeRsfA.NatAssurance != "0" && oTypeRsfA.NatAssurance != "1")
            {
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_COD_PCH_NAT_ASS);
            }

            // The first character may be a digit or an uppercase letter. A lowercase letter or a
            // space fails.
            bErr = Regex.IsMatch(oTypeRsfA.TypContratAMC, @"^[0-9|A-Z]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_TYP_CONTRAT_AMC);

            bErr = Regex.IsMatch(oTypeRsfA.JustifExoTM, @"^[0-9|A-Z]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_JUSTIF_EXO_TM);

            // A CodPCH that does not start with a digit is reported as ERR_VAL_FILLER1. The CodPCH
            // comparisons before and after this check still run on whatever value is there.
            bErr = Regex.IsMatch(oTypeRsfA.CodPCH, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_FILLER1);

            // This uses the same exemption as NatAssurance: a regime code that does not start with
            // a digit is an error only when CodPCH is not exactly "2".
            bErr = Regex.IsMatch(oTypeRsfA.CodGdregime, @"^[0-9]");
            if ((bErr == false) && (oTypeRsfA.CodPCH != "2"))
            {
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_GD_REG);
            }

            // With CodPCH "1", the regime code must be exactly "50" or "90". This runs even when
            // the format check above failed, so a bad value can add two errors.
            if (oTypeRsfA.CodPCH == "1" && oTypeRsfA.CodGdregime != "50" && oTypeRsfA.CodGdregime != "90")
            {
                ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_COD_PCH_GR_REG);
            }

            //On vérifie la date de naissance
            bool bIsValidDateNaiss = Routines.VerifFormatDate(oTypeRsfA.DateNaiss);
            // The flag is kept because the age tests further down compare dates only when both
            // birth and entry dates passed VerifFormatDate. That way ParserLaDate is only given
            // accepted strings.
            if (bIsValidDateNaiss == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_DATNAISS);

            // The birth rank only needs a leading digit.
            bErr = Regex.IsMatch(oTypeRsfA.RangNaiss, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_RANG_NAISS);

            //On vérifie la date d'entrée
            bool bIsValidDateEntree = Routines.VerifFormatDate(oTypeRsfA.DateEntree);
            // An invalid entry date is reported here, and the age tests are then skipped, since
            // they need both dates parsed.
            if (bIsValidDateEntree == false)
            {
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_DATENT);
            }
            else if (bIsValidDateNaiss == true)
            {
                //On converti au format datetime
                DateTime dateNaiss = Routines.ParserLaDate(oTypeRsfA.DateNaiss);
                DateTime dateEntree = Routines.ParserLaDate(oTypeRsfA.DateEntree);
                // A birth date strictly after the entry date is an age error; equal dates pass.
                if (dateNaiss > dateEntree)
                {
                     ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_AGE_ERRONE);
                }

                // Only calendar years are compared. Birth year Y and entry year Y+120 raise
                // ERR_VAL_DATENT whatever the months, while Y+119 never does.
                if ((dateNaiss.Year < dateEntree.Year) && (dateEntree.Year - dateNaiss.Year >= 120))
                {
                     ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_DATENT);
                }
            }

            //On vérifie la date de Sortie
            bool bIsValidDateSortie = Routines.VerifFormatDate(oTypeRsfA.DateSortie);
            // True only when both the entry and exit dates pass VerifFormatDate. It gates the
            // entry/exit order check below.
            bool bIsValidDateRsfa = false;
            if ((bIsValidDateEntree == false) || (bIsValidDateSortie == false))
                bIsValidDateRsfa = false;
            else
                bIsValidDateRsfa = true;

            // The literal "00000000" exit date is never reported as malformed. Whether it is then
            // compared depends on VerifFormatDate, because the comparison needs bIsValidDateRsfa.
            if ((oTypeRsfA.DateSortie != "00000000") && (bIsValidDateSortie == false))
            {
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_DATSOR);
            }
            else if (bIsValidDateEntree == true)
            {
                if (bIsValidDateRsfa == true)
                {
                    //On converti au format datetime
                    DateTime dateEntree = Routines.ParserLaDate(oTypeRsfA.DateEntree);
                    DateTime dateSortie = Routines.ParserLaDate(oTypeRsfA.DateSortie);

                    // An entry after the exit raises ERR_VAL_DATENT_DATSOR; entry and exit on the
                    // same day pass.
                    if (dateEntree > dateSortie)
                    {
                        bIsValidDateRsfa = false;
                         ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_DATENT_DATSOR);
                    }
                }
            }

            // The format is checked first. If it passes and CodPCH starts with anything but '2',
            // the amount must convert to zero. Example: CodPCH "1" with "000150" converts to 150
            // and adds ERR_VAL_TOT_BASE_REMB_PH. CodPCH "2" skips the value test, and so does an
            // empty CodPCH, because ^[^2] needs one character. Convert.ToInt32 throws on a value
            // that starts with a digit but is not a whole integer, which ends the export.
            bErr = Regex.IsMatch(oTypeRsfA.TotBaseRembPH, @"^[0-9]");
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_TOT_BASE_REMB_PH);
            }
            //2.8.10.2 PEC à 0 €, 100 % ou à 15% (COD_PEC_13_OU_100 différent de 2)
            else if ((Regex.IsMatch(oTypeRsfA.CodPCH, @"^[^2]")) && (Convert.ToInt32(oTypeRsfA.TotBaseRembPH) != 0))
            {
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_TOT_BASE_REMB_PH);
            }

            // Same two steps as the base amount: a leading-digit check, then a zero requirement
            // unless CodPCH starts with '2'.
            bErr = Regex.IsMatch(oTypeRsfA.TotRembAMOPH, @"^[0-9]");
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_TOT_REMB_PH);
            }
            else if ((Regex.IsMatch(oTypeRsfA.CodPCH, @"^[^2]")) && (Convert.ToInt32(oTypeRsfA.TotRembAMOPH) != 0))
            {
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_TOT_REMB_PH);
            }

            // The fee total follows the same rule: format first, then zero required when CodPCH
            // does not start with '2'.
            bErr = Regex.IsMatch(oTypeRsfA.TotHonFact, @"^[0-9]");
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_TOT_HON_FACT);
            }
            else if ((Regex.IsMatch(oTypeRsfA.CodPCH, @"^[^2]")) && (Convert.ToInt32(oTypeRsfA.TotHonFact) != 0))
            {
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_TOT_HON_FACT);
            }

            // The reimbursed fee total follows the same rule as the amounts above.
            bErr = Regex.IsMatch(oTypeRsfA.TotHonRembAM, @"^[0-9]");
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_TOT_HON_REMB);
            }
            else if ((Regex.IsMatch(oTypeRsfA.CodPCH, @"^[^2]")) && (Convert.ToInt32(oTypeRsfA.TotHonRembAM) != 0))
            {
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_TOT_HON_REMB);
            }

            // This total and the next two have only a leading-digit check; no CodPCH rule applies
            // to them.
            bErr = Regex.IsMatch(oTypeRsfA.TotPartAssOC, @"^[0-9]");
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_TOT_PART_ASS);
            }

            bErr = Regex.IsMatch(oTypeRsfA.TotRembOCpourPH, @"^[0-9]");
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_TOT_REMB_OC_PH);
            }

            bErr = Regex.IsMatch(oTypeRsfA.TotRembOCpourHon, @"^[0-9]");
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_TOT_REMB_OC_HONO);
            }

            // The invoice total is tied to CodPCH in the same way as the first four totals; its
            // value test uses the ERR_VAL_TOT_FACT_PH code.
            bErr = Regex.IsMatch(oTypeRsfA.MontTotFact, @"^[0-9]");
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_FMT_TOT_FACT_PH);
            }
            //2.8.10.2 PEC à 0 €, 100 % ou à 15% (COD_PEC_13_OU_100 différent de 2)
            else if ((Regex.IsMatch(oTypeRsfA.CodPCH, @"^[^2]")) && (Convert.ToInt32(oTypeRsfA.MontTotFact) != 0))
            {
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_TOT_FACT_PH);
            }

            // Only the first character is tested, and it must be 0 or 1.
            bErr = Regex.IsMatch(oTypeRsfA.EtatLiqFact, @"^[0-1]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfA, Prive.RSF.ErreurFormat.ERR_VAL_ETAT_LIQUID);

            // The line is built even when errors were reported above. It starts with NumEntree,
            // NumFacture and the letter A as a prefix, then lists the fields, with both numbers
            // repeated at their field positions.
            StringBuilder sbRsf = new StringBuilder();
            //Pour  le fichier intermédiaire
            sbRsf.Append(oTypeRsfA.NumEntree);
            sbRsf.Append(oTypeRsfA.NumFacture);
            sbRsf.Append("A");
            sbRsf.Append(oTypeRsfA.NumFINESSJur);
            sbRsf.Append(oTypeRsfA.NumFINESSEtab);
            sbRsf.Append(oTypeRsfA.Sexe);
            sbRsf.Append(oTypeRsfA.NumEntree);
            sbRsf.Append(oTypeRsfA.CodCivilite);
            sbRsf.Append(oTypeRsfA.NumImmat);
            sbRsf.Append(oTypeRsfA.CleImmat);
            sbRsf.Append(oTypeRsfA.RangBeneficiaire);
            sbRsf.Append(oTypeRsfA.NumFacture);
            sbRsf.Append(oTypeRsfA.NatOperation);
            sbRsf.Append(oTypeRsfA.NatAssurance);
            sbRsf.Append(oTypeRsfA.TypContratAMC);
            sbRsf.Append(oTypeRsfA.JustifExoTM);
            sbRsf.Append(oTypeRsfA.CodPCH);
            sbRsf.Append(oTypeRsfA.CodGdregime);
            sbRsf.Append(oTypeRsfA.DateNaiss);
            sbRsf.Append(oTypeRsfA.RangNaiss);
            // Each date is written as its first two characters followed by
            // Routines.MoisAnDateAno's rendering of the same date. Substring(0, 2) throws on a
            // value shorter than two characters, whatever the date checks found.
            sbRsf.Append(oTypeRsfA.DateEntree.Substring(0, 2));
            sbRsf.Append(Routines.MoisAnDateAno(oTypeRsfA.DateEntree));
            sbRsf.Append(oTypeRsfA.DateSortie.Substring(0, 2));
            sbRsf.Append(Routines.MoisAnDateAno(oTypeRsfA.DateSortie));
            // Amounts go through Routines.SafeConvertToNum, while codes, identifiers and the
            // liquidation state are appended as they are.
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfA.TotBaseRembPH));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfA.TotRembAMOPH));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfA.TotHonFact));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfA.TotHonRembAM));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfA.TotPartAssOC));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfA.TotRembOCpourPH));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfA.TotRembOCpourHon));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfA.MontTotFact));
            sbRsf.Append(oTypeRsfA.EtatLiqFact);

            return sbRsf.ToString();
        }

        /// <summary>
        /// ********************************************************
        /// FONCTION : ValidateAndBuildRecordB
        /// ********************************************************
        /// </summary>
        /// <param name="oTypeRsfB"></param>
        /// <returns></returns>
        public static string ValidateAndBuildRecordB(TypeRSFB oTypeRsfB)
        {
            // B records go through the same identity checks as A: FINESS numbers, entry number,
            // insured number and key, rank and invoice number. They then have their own treatment,
            // stay and act fields. As in A, each failure is reported and the checks continue.
            bool bErr = false;

            bErr = Regex.IsMatch(oTypeRsfB.NumFINESSJur, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_JUR);
            }

            bErr = Regex.IsMatch(oTypeRsfB.NumFINESSEtab, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_GEO);
            }

            bErr = Regex.IsMatch(oTypeRsfB.NumEntree, RegexPatterns.NumEntreePattern);
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_NUM_ENT);
            }

            bErr = Regex.IsMatch(oTypeRsfB.NumImmat, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_IMMAT);
            }

            // The key check runs even when NumImmat failed its format test, as in every record
            // type here.
            bErr = Routines.CltNirKey(oTypeRsfB.NumImmat, oTypeRsfB.CleImmat);
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_VAL_CLE_IMMAT);
            }

            bErr = Regex.IsMatch(oTypeRsfB.RangBeneficiaire, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_RANG);
            }

            bErr = Regex.IsMatch(oTypeRsfB.NumFacture, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FAC);
            }
            else // On teste le numéro de facture si le champ respecte le format 
            {
                if (oTypeRsfB.NumFacture == "AAAA00") // Cas où le numéro de facture vaut AAAA00 (Hors AT)
                {
                     ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_VAL_NUM_FAC);
                }
            }

            // The treatment mode and the discipline each only need a leading digit; they report
            // ERR_VAL_MT and ERR_FMT_DMT respectively.
            bErr = Regex.IsMatch(oTypeRsfB.ModTraitement, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_VAL_MT);

            bErr = Regex.IsMatch(oTypeRsfB.DiscipPrestat, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_DMT);

            //On vérifie la date de debut de sejour
            bool bIsValidDateDebSejour = Routines.VerifFormatDate(oTypeRsfB.DateDebSejour);
            // The start date must pass VerifFormatDate. Its flag is reused below to decide whether
            // the start and end dates can be compared.
            if (bIsValidDateDebSejour == false)
            {
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_VAL_DATDEB_SEJOUR);
            }

            //On vérifie la date de fin de sejour
            bool bIsValidDateFinSejour = Routines.VerifFormatDate(oTypeRsfB.DateFinSejour);
            // True only when both stay dates are accepted, in the same way as the entry/exit logic
            // of record A.
            bool bIsValidDateDebDateFinSejour = false;
            if ((bIsValidDateDebSejour == false) || (bIsValidDateFinSejour == false))
                bIsValidDateDebDateFinSejour = false;
            else
                bIsValidDateDebDateFinSejour = true;

            // An end date of "00000000" is not reported as malformed. The start/end order is
            // checked only when both dates were accepted.
            if ((oTypeRsfB.DateFinSejour != "00000000") && (bIsValidDateFinSejour == false))
            {
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_VAL_DATFIN_SEJOUR);
            }
            else if (bIsValidDateDebSejour == true)
            {
                if (bIsValidDateDebDateFinSejour == true)
                {
                    //On converti au format datetime
                    DateTime dateDebSejour = Routines.ParserLaDate(oTypeRsfB.DateDebSejour);
                    DateTime dateFinSejour = Routines.ParserLaDate(oTypeRsfB.DateFinSejour);

                    // A start after the end raises ERR_VAL_DATDEB_DATFIN_SEJOUR; a start and end
                    // on the same day pass.
                    if (dateDebSejour > dateFinSejour)
                    {
                        bIsValidDateDebDateFinSejour = false;
                         ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_VAL_DATDEB_DATFIN_SEJOUR);
                    }
                }
            }

            // Looks the act code up in COD_ACT_NGAP.ref under RepAppli.Ref through the shared
            // fSelectVal. A false result adds ERR_VAL_COD_ACTE.
            bErr = fSelectVal.ExistCodeActe(oTypeRsfB.CodActe, RepAppli.Ref + "COD_ACT_NGAP.ref");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_VAL_COD_ACTE);

            // A quantity that starts with a digit is then compared with the literal "0000". Only
            // that exact string counts as zero, so "0" or "00000" pass.
            bErr = Regex.IsMatch(oTypeRsfB.Quantite, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_QTE);
            }
            else if (oTypeRsfB.Quantite == "0000")
            {
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_VAL_QTE);
            }

            // Unlike record A, the exemption justification here must start with a digit; a leading
            // letter fails.
            bErr = Regex.IsMatch(oTypeRsfB.JustifExoTM, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_VAL_JUSTI_EXO_TM);

            // The coefficients, prices, rate and amounts that follow each only need a leading
            // digit. Each failure maps to its own code, so several can be reported for one record.
            bErr = Regex.IsMatch(oTypeRsfB.Coefficient, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_COEF);

            bErr = Regex.IsMatch(oTypeRsfB.CodPCHFJ, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_VAL_CPC);

            bErr = Regex.IsMatch(oTypeRsfB.CoefMCOHAD, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_COEF_MCO);

            bErr = Regex.IsMatch(oTypeRsfB.PrixUnit, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_PRIX_UNI);

            bErr = Regex.IsMatch(oTypeRsfB.MontBaseRemb, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_MBR);

            bErr = Regex.IsMatch(oTypeRsfB.TxPresta, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_TX_REMB);

            bErr = Regex.IsMatch(oTypeRsfB.MontRembAMO, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_MONT_REMB);

            bErr = Regex.IsMatch(oTypeRsfB.MontTotDepense, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_MONT_TOT_DEP);

            bErr = Regex.IsMatch(oTypeRsfB.MontRembAMC, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_MONT_REMB_AMC);

            bErr = Regex.IsMatch(oTypeRsfB.MontRembNOEMIERet, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_FMT_MONT_REMB_NOEMIE);

            bErr = Regex.IsMatch(oTypeRsfB.NatOpNOEMIERet, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfB, Prive.RSF.ErreurFormat.ERR_VAL_NAT_OP_REC_NOEMIE);

            // B line: the prefix NumEntree, NumFacture and "B", then the fields. NumGHSGHT is
            // appended even though no check above looks at it.
            StringBuilder sbRsf = new StringBuilder();

            sbRsf.Append(oTypeRsfB.NumEntree);
            sbRsf.Append(oTypeRsfB.NumFacture);
            sbRsf.Append("B");
            sbRsf.Append(oTypeRsfB.NumFINESSJur);
            sbRsf.Append(oTypeRsfB.NumFINESSEtab);
            sbRsf.Append(oTypeRsfB.NumEntree);
            sbRsf.Append(oTypeRsfB.NumImmat);
            sbRsf.Append(oTypeRsfB.CleImmat);
            sbRsf.Append(oTypeRsfB.RangBeneficiaire);
            sbRsf.Append(oTypeRsfB.NumFacture);
            sbRsf.Append(oTypeRsfB.ModTraitement);
            sbRsf.Append(oTypeRsfB.DiscipPrestat);
            // Stay dates are written in the same two-part form as in record A, and Substring(0, 2)
            // likewise throws on a value shorter than two characters.
            sbRsf.Append(oTypeRsfB.DateDebSejour.Substring(0, 2));
            sbRsf.Append(Routines.MoisAnDateAno(oTypeRsfB.DateDebSejour));
            sbRsf.Append(oTypeRsfB.DateFinSejour.Substring(0, 2));
            sbRsf.Append(Routines.MoisAnDateAno(oTypeRsfB.DateFinSejour));
            sbRsf.Append(oTypeRsfB.CodActe);
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfB.Quantite));
            sbRsf.Append(oTypeRsfB.JustifExoTM);
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfB.Coefficient));
            sbRsf.Append(oTypeRsfB.CodPCHFJ);
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfB.CoefMCOHAD));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfB.PrixUnit));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfB.MontBaseRemb));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfB.TxPresta));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfB.MontRembAMO));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfB.MontTotDepense));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfB.MontRembAMC));
            sbRsf.Append(oTypeRsfB.NumGHSGHT);
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfB.MontRembNOEMIERet));
            sbRsf.Append(oTypeRsfB.NatOpNOEMIERet);

            return sbRsf.ToString();
        }

        /// <summary>
        /// ********************************************************
        /// FONCTION : ValidateAndBuildRecordC
        /// ********************************************************
        /// </summary>
        /// <param name="oTypeRsfC"></param>
        /// <returns></returns>
        public static string ValidateAndBuildRecordC(TypeRSFC oTypeRsfC)
        {
            // C records carry an act date instead of stay dates, and they look codes up in
            // COD_ACT_CCAM.ref rather than the file used by B. The identity checks are the same as
            // in A and B.
            bool bErr = false;

            bErr = Regex.IsMatch(oTypeRsfC.NumFINESSJur, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_JUR);
            }

            bErr = Regex.IsMatch(oTypeRsfC.NumFINESSEtab, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_GEO);
            }

            bErr = Regex.IsMatch(oTypeRsfC.NumEntree, RegexPatterns.NumEntreePattern);
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_NUM_ENT);
            }

            bErr = Regex.IsMatch(oTypeRsfC.NumImmat, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_IMMAT);
            }

            bErr = Routines.CltNirKey(oTypeRsfC.NumImmat, oTypeRsfC.CleImmat);
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_VAL_CLE_IMMAT);
            }

            bErr = Regex.IsMatch(oTypeRsfC.RangBeneficiaire, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_RANG);
            }

            bErr = Regex.IsMatch(oTypeRsfC.NumFacture, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FAC);
            }
            else // On teste le numéro de facture si le champ respecte le format 
            {
                if (oTypeRsfC.NumFacture == "AAAA00") // Cas où le numéro de facture vaut AAAA00 (Hors AT)
                {
                     ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_VAL_NUM_FAC);
                }
            }

            bErr = Regex.IsMatch(oTypeRsfC.ModTraitement, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_VAL_MT);

            bErr = Regex.IsMatch(oTypeRsfC.DiscipPrestat, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_DMT);

            // In C the exemption justification is checked before the act date, and it must start
            // with a digit.
            bErr = Regex.IsMatch(oTypeRsfC.JustifExoTM, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_VAL_JUSTI_EXO_TM);

            //On vérifie la date de l'acte
            bool bIsValidDateActe = Routines.VerifFormatDate(oTypeRsfC.DateActe);
            // An invalid act date is reported, but nothing else depends on this flag; the date is
            // still written to the line.
            if (bIsValidDateActe == false)
            {
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_VAL_DAT_ACTE);
            }

            // Same lookup as in B, but against COD_ACT_CCAM.ref.
            bErr = fSelectVal.ExistCodeActe(oTypeRsfC.CodActe, RepAppli.Ref + "COD_ACT_CCAM.ref");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_VAL_COD_ACTE);
            }

            // A quantity that does not start with a digit is reported here as ERR_VAL_QTE, not
            // ERR_FMT_QTE as in B, and there is no zero test.
            bErr = Regex.IsMatch(oTypeRsfC.Quantite, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_VAL_QTE);
            }

            bErr = Regex.IsMatch(oTypeRsfC.Coefficient, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_COEF);

            // The count field only needs a leading digit. Like the other amounts, it is passed
            // through SafeConvertToNum when the line is built.
            bErr = Regex.IsMatch(oTypeRsfC.Denombrement, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_DNBR);

            bErr = Regex.IsMatch(oTypeRsfC.PrixUnit, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_PRIX_UNI);

            bErr = Regex.IsMatch(oTypeRsfC.MontBaseRemb, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_MBR);

            bErr = Regex.IsMatch(oTypeRsfC.TxRemboursement, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_TX_REMB);

            bErr = Regex.IsMatch(oTypeRsfC.MontRembAMO, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_MONT_REMB);

            bErr = Regex.IsMatch(oTypeRsfC.MontHonoraire, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_MONT_HON);

            bErr = Regex.IsMatch(oTypeRsfC.MontRembAMC, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_MONT_REMB_AMC);

            bErr = Regex.IsMatch(oTypeRsfC.MontRembNOEMIERet, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_FMT_MONT_REMB_NOEMIE);

            bErr = Regex.IsMatch(oTypeRsfC.NatOpNOEMIERet, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfC, Prive.RSF.ErreurFormat.ERR_VAL_NAT_OP_REC_NOEMIE);

       
            // C line: the prefix NumEntree, NumFacture and "C", then the fields. JustifExoTM is
            // written before the act date, in the same order as it was checked.
            StringBuilder sbRsf = new StringBuilder();
            sbRsf.Append(oTypeRsfC.NumEntree);
            sbRsf.Append(oTypeRsfC.NumFacture);
            sbRsf.Append("C");
            sbRsf.Append(oTypeRsfC.NumFINESSJur);
            sbRsf.Append(oTypeRsfC.NumFINESSEtab);
            sbRsf.Append(oTypeRsfC.NumEntree);
            sbRsf.Append(oTypeRsfC.NumImmat);
            sbRsf.Append(oTypeRsfC.CleImmat);
            sbRsf.Append(oTypeRsfC.RangBeneficiaire);
            sbRsf.Append(oTypeRsfC.NumFacture);
            sbRsf.Append(oTypeRsfC.ModTraitement);
            sbRsf.Append(oTypeRsfC.DiscipPrestat);
            sbRsf.Append(oTypeRsfC.JustifExoTM);
            sbRsf.Append(oTypeRsfC.DateActe.Substring(0, 2));
            sbRsf.Append(Routines.MoisAnDateAno(oTypeRsfC.DateActe));
            sbRsf.Append(oTypeRsfC.CodActe);
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfC.Quantite));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfC.Coefficient));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfC.Denombrement));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfC.PrixUnit));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfC.MontBaseRemb));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfC.TxRemboursement));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfC.MontRembAMO));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfC.MontHonoraire));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfC.MontRembAMC));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfC.MontRembNOEMIERet));
            sbRsf.Append(oTypeRsfC.NatOpNOEMIERet);
            return sbRsf.ToString();
        }

        /// <summary>
        /// ********************************************************
        /// FONCTION : ValidateAndBuildRecordP
        /// ********************************************************
        /// </summary>
        /// <param name="oTypeRsfP"></param>
        /// <returns></returns>
        public static string ValidateAndBuildRecordP(TypeRSFP oTypeRsfP)
        {
            // P records have a single date, the stay start, and no end date or order check. Their
            // own fields are the LPP code, the quantity and the amounts.
            bool bErr = false;

            bErr = Regex.IsMatch(oTypeRsfP.NumFINESSJur, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_JUR);
            }

            bErr = Regex.IsMatch(oTypeRsfP.NumFINESSEtab, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_GEO);
            }

            bErr = Regex.IsMatch(oTypeRsfP.NumEntree, RegexPatterns.NumEntreePattern);
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_NUM_ENT);
            }

            bErr = Regex.IsMatch(oTypeRsfP.NumImmat, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_IMMAT);
            }

            bErr = Routines.CltNirKey(oTypeRsfP.NumImmat, oTypeRsfP.CleImmat);
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_VAL_CLE_IMMAT);
            }

            bErr = Regex.IsMatch(oTypeRsfP.RangBeneficiaire, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_RANG);
            }

            bErr = Regex.IsMatch(oTypeRsfP.NumFacture, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FAC);
            }
            else // On teste le numéro de facture si le champ respecte le format 
            {
                if (oTypeRsfP.NumFacture == "AAAA00") // Cas où le numéro de facture vaut AAAA00 (Hors AT)
                {
                     ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_VAL_NUM_FAC);
                }
            }

            //On vérifie la date de debut de sejour
            bool bIsValidDateDebSejour = Routines.VerifFormatDate(oTypeRsfP.DateDebSejour);
            // Only the stay start is validated; a failure adds ERR_VAL_DATDEB_SEJOUR, and the date
            // is still written to the line.
            if (bIsValidDateDebSejour == false)
            {
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_VAL_DATDEB_SEJOUR);
            }

            // The LPP code only needs a leading digit; no reference-file lookup is made for it,
            // unlike the act codes of B, C and M.
            bErr = Regex.IsMatch(oTypeRsfP.CodRefLPP, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_COD_LPP);

            bErr = Regex.IsMatch(oTypeRsfP.Quantite, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_QTE);
            }

            bErr = Regex.IsMatch(oTypeRsfP.TarRefLPP, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_TAR_REF_LPP);

            bErr = Regex.IsMatch(oTypeRsfP.MontTotFact, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_TOT_FACT);

            // The unit purchase price is reported with ERR_FMT_PRIX_ACHAT_UNIT, the code record H
            // also uses for its price.
            bErr = Regex.IsMatch(oTypeRsfP.PrixUnit, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_PRIX_ACHAT_UNIT);

            bErr = Regex.IsMatch(oTypeRsfP.MontUnitEcartIndemn, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_MONT_UNIT_ECART_INDEM);

            bErr = Regex.IsMatch(oTypeRsfP.MontTotEcartIndemn, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfP, Prive.RSF.ErreurFormat.ERR_FMT_MONT_TOT_ECART_INDEM);

            // P line: the prefix NumEntree, NumFacture and "P", the identity fields and the start
            // date, then the LPP code and the amounts through SafeConvertToNum.
            StringBuilder sbRsf = new StringBuilder();
            sbRsf.Append(oTypeRsfP.NumEntree);
            sbRsf.Append(oTypeRsfP.NumFacture);
            sbRsf.Append("P");
            sbRsf.Append(oTypeRsfP.NumFINESSJur);
            sbRsf.Append(oTypeRsfP.NumFINESSEtab);
            sbRsf.Append(oTypeRsfP.NumEntree);
            sbRsf.Append(oTypeRsfP.NumImmat);
            sbRsf.Append(oTypeRsfP.CleImmat);
            sbRsf.Append(oTypeRsfP.RangBeneficiaire);
            sbRsf.Append(oTypeRsfP.NumFacture);
            sbRsf.Append(oTypeRsfP.DateDebSejour.Substring(0, 2));
            sbRsf.Append(Routines.MoisAnDateAno(oTypeRsfP.DateDebSejour));
            sbRsf.Append(oTypeRsfP.CodRefLPP);
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfP.Quantite));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfP.TarRefLPP));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfP.MontTotFact));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfP.PrixUnit));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfP.MontUnitEcartIndemn));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfP.MontTotEcartIndemn));
            return sbRsf.ToString();
        }

        /// <summary>
        /// ********************************************************
        /// FONCTION : ValidateAndBuildRecordH
        /// ********************************************************
        /// </summary>
        /// <param name="oTypeRsfH"></param>
        /// <returns></returns>
        public static string ValidateAndBuildRecordH(TypeRSFH oTypeRsfH)
        {
            // H records follow the same shape as P: identity checks, one stay-start date, then the
            // UCD code, coefficient, price, gap amounts, quantity and total.
            bool bErr = false;

            bErr = Regex.IsMatch(oTypeRsfH.NumFINESSJur, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_JUR);
            }

            bErr = Regex.IsMatch(oTypeRsfH.NumFINESSEtab, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_GEO);
            }

            bErr = Regex.IsMatch(oTypeRsfH.NumEntree, RegexPatterns.NumEntreePattern);
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_FMT_NUM_ENT);
            }

            bErr = Regex.IsMatch(oTypeRsfH.NumImmat, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_FMT_IMMAT);
            }

            bErr = Routines.CltNirKey(oTypeRsfH.NumImmat, oTypeRsfH.CleImmat);
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_VAL_CLE_IMMAT);
            }

            bErr = Regex.IsMatch(oTypeRsfH.RangBeneficiaire, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_FMT_RANG);
            }

            bErr = Regex.IsMatch(oTypeRsfH.NumFacture, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FAC);
            }
            else // On teste le numéro de facture si le champ respecte le format 
            {
                if (oTypeRsfH.NumFacture == "AAAA00") // Cas où le numéro de facture vaut AAAA00 (Hors AT)
                {
                     ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_VAL_NUM_FAC);
                }
            }

            //On vérifie la date de debut de sejour
            bool bIsValidDateDebSejour = Routines.VerifFormatDate(oTypeRsfH.DateDebSejour);
            if (bIsValidDateDebSejour == false)
            {
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_VAL_DATDEB_SEJOUR);
            }

            // The UCD code only needs a leading digit; it is not looked up in any reference file.
            bErr = Regex.IsMatch(oTypeRsfH.CodUCD, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_FMT_COD_UCD);

            // The coefficient failure uses ERR_FMT_COEF_FRACT here, not the ERR_FMT_COEF code used
            // by B and C.
            bErr = Regex.IsMatch(oTypeRsfH.Coefficient, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_FMT_COEF_FRACT);

            bErr = Regex.IsMatch(oTypeRsfH.PrixUnit, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_FMT_PRIX_ACHAT_UNIT);

            bErr = Regex.IsMatch(oTypeRsfH.MontUnitEcartIndemn, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_FMT_MONT_UNIT_ECART_INDEM);

            bErr = Regex.IsMatch(oTypeRsfH.MontTotEcartIndemn, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_FMT_MONT_TOT_ECART_INDEM);

            // A quantity failure is reported as ERR_VAL_QTE, as in record C.
            bErr = Regex.IsMatch(oTypeRsfH.Quantite, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_VAL_QTE);
            }

            bErr = Regex.IsMatch(oTypeRsfH.MontTotFact, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfH, Prive.RSF.ErreurFormat.ERR_FMT_TOT_FACT);

            // The H line keeps the prefix layout, but its field order differs from the check
            // order: Coefficient, unit price, the two gap amounts, then Quantite and MontTotFact.
            StringBuilder sbRsf = new StringBuilder();
            sbRsf.Append(oTypeRsfH.NumEntree);
            sbRsf.Append(oTypeRsfH.NumFacture);
            sbRsf.Append("H");
            sbRsf.Append(oTypeRsfH.NumFINESSJur);
            sbRsf.Append(oTypeRsfH.NumFINESSEtab);
            sbRsf.Append(oTypeRsfH.NumEntree);
            sbRsf.Append(oTypeRsfH.NumImmat);
            sbRsf.Append(oTypeRsfH.CleImmat);
            sbRsf.Append(oTypeRsfH.RangBeneficiaire);
            sbRsf.Append(oTypeRsfH.NumFacture);
            sbRsf.Append(oTypeRsfH.DateDebSejour.Substring(0, 2));
            sbRsf.Append(Routines.MoisAnDateAno(oTypeRsfH.DateDebSejour));
            sbRsf.Append(oTypeRsfH.CodUCD);
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfH.Coefficient));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfH.PrixUnit));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfH.MontUnitEcartIndemn));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfH.MontTotEcartIndemn));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfH.Quantite));
            sbRsf.Append(Routines.SafeConvertToNum(oTypeRsfH.MontTotFact));
            return sbRsf.ToString();
        }

        /// <summary>
        /// ********************************************************
        /// FONCTION : ValidateAndBuildRecordM
        /// ********************************************************
        /// </summary>
        /// <param name="oTypeRsfM"></param>
        /// <returns></returns>
        public static string ValidateAndBuildRecordM(TypeRSFM oTypeRsfM)
        {
            // M records carry an act date and a CCAM code with its descriptors: documentary
            // extension, activity, phase, four modifiers, association, exceptional reimbursement
            // code and sixteen tooth numbers.
            bool bErr = false;

            bErr = Regex.IsMatch(oTypeRsfM.NumFINESSJur, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_JUR);
            }

            bErr = Regex.IsMatch(oTypeRsfM.NumFINESSEtab, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_GEO);
            }

            bErr = Regex.IsMatch(oTypeRsfM.NumEntree, RegexPatterns.NumEntreePattern);
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_FMT_NUM_ENT);
            }

            bErr = Regex.IsMatch(oTypeRsfM.NumImmat, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_FMT_IMMAT);
            }

            bErr = Routines.CltNirKey(oTypeRsfM.NumImmat, oTypeRsfM.CleImmat);
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_CLE_IMMAT);
            }

            bErr = Regex.IsMatch(oTypeRsfM.RangBeneficiaire, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_FMT_RANG);
            }

            bErr = Regex.IsMatch(oTypeRsfM.NumFacture, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FAC);
            }
            else // On teste le numéro de facture si le champ respecte le format 
            {
                if (oTypeRsfM.NumFacture == "AAAA00") // Cas où le numéro de facture vaut AAAA00 (Hors AT)
                {
                     ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_NUM_FAC);
                }
            }

            bErr = Regex.IsMatch(oTypeRsfM.ModTraitement, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_MT);

            bErr = Regex.IsMatch(oTypeRsfM.DiscipPrestat, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_FMT_DMT);

            //On vérifie la date de l'acte
            bool bIsValidDateActe = Routines.VerifFormatDate(oTypeRsfM.DateActe);
            if (bIsValidDateActe == false)
            {
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DAT_ACTE);
            }

            // Only the first seven characters of CodCCAM are looked up in ACT_CCAM.ref through
            // ExistCodeCCAM, while the full CodCCAM is written to the line. Substring(0, 7) throws
            // on a code shorter than seven characters, which ends the export through ExportRsf's
            // catch.
            bErr = fSelectVal.ExistCodeCCAM(oTypeRsfM.CodCCAM.Substring(0, 7), RepAppli.Ref + "ACT_CCAM.ref");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_CCAM);
            }

            bErr = Regex.IsMatch(oTypeRsfM.ExtDocumentaire, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_EXT_DOC);

            // The activity must start with a digit from 0 to 4; 5 to 9 fail.
            bErr = Regex.IsMatch(oTypeRsfM.Activite, @"^[0-4]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_ACTIVITE);

            // The phase only needs a leading digit, with no narrower range.
            bErr = Regex.IsMatch(oTypeRsfM.Phase, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_FMT_PHASE);
            }

            // Each of the four modifiers must start with an uppercase letter. An empty value, a
            // space or a leading digit adds that modifier's own ERR_FMT_MOD code.
            bErr = Regex.IsMatch(oTypeRsfM.Modificateur1, @"^[A-Z]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_FMT_MOD1);

            bErr = Regex.IsMatch(oTypeRsfM.Modificateur2, @"^[A-Z]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_FMT_MOD2);

            bErr = Regex.IsMatch(oTypeRsfM.Modificateur3, @"^[A-Z]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_FMT_MOD3);

            bErr = Regex.IsMatch(oTypeRsfM.Modificateur4, @"^[A-Z]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_FMT_MOD4);

            // The association code also needs a leading uppercase letter, and its failure is a
            // value error, ERR_VAL_ASSOC.
            bErr = Regex.IsMatch(oTypeRsfM.AssocNonPrev, @"^[A-Z]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_ASSOC);

            // The exceptional reimbursement code accepts a leading digit or uppercase letter.
            bErr = Regex.IsMatch(oTypeRsfM.CodRembExcep, @"^[0-9|A-Z]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_COD_REMB_EXC);

            // The sixteen tooth numbers are checked one by one. Each needs a leading digit and has
            // its own ERR_VAL_DENT code, so the error list shows which position failed.
            bErr = Regex.IsMatch(oTypeRsfM.NumDent1, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT1);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent2, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT2);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent3, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT3);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent4, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT4);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent5, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT5);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent6, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT6);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent7, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT7);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent8, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT8);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent9, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT9);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent10, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT10);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent11, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT11);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent12, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT12);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent13, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT13);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent14, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT14);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent15, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT15);

            bErr = Regex.IsMatch(oTypeRsfM.NumDent16, @"^[0-9]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfM, Prive.RSF.ErreurFormat.ERR_VAL_DENT16);

            // M line: the prefix NumEntree, NumFacture and "M", the identity fields, the act date
            // and the full CCAM code, then the descriptors and the sixteen tooth numbers in order.
            // All of these are appended as text, without SafeConvertToNum.
            StringBuilder sbRsf = new StringBuilder();
            sbRsf.Append(oTypeRsfM.NumEntree);
            sbRsf.Append(oTypeRsfM.NumFacture);
            sbRsf.Append("M");
            sbRsf.Append(oTypeRsfM.NumFINESSJur);
            sbRsf.Append(oTypeRsfM.NumFINESSEtab);
            sbRsf.Append(oTypeRsfM.NumEntree);
            sbRsf.Append(oTypeRsfM.NumImmat);
            sbRsf.Append(oTypeRsfM.CleImmat);
            sbRsf.Append(oTypeRsfM.RangBeneficiaire);
            sbRsf.Append(oTypeRsfM.NumFacture);
            sbRsf.Append(oTypeRsfM.ModTraitement);
            sbRsf.Append(oTypeRsfM.DiscipPrestat);
            sbRsf.Append(oTypeRsfM.DateActe.Substring(0, 2));
            sbRsf.Append(Routines.MoisAnDateAno(oTypeRsfM.DateActe));
            sbRsf.Append(oTypeRsfM.CodCCAM);
            sbRsf.Append(oTypeRsfM.ExtDocumentaire);
            sbRsf.Append(oTypeRsfM.Activite);
            sbRsf.Append(oTypeRsfM.Phase);
            sbRsf.Append(oTypeRsfM.Modificateur1);
            sbRsf.Append(oTypeRsfM.Modificateur2);
            sbRsf.Append(oTypeRsfM.Modificateur3);
            sbRsf.Append(oTypeRsfM.Modificateur4);
            sbRsf.Append(oTypeRsfM.AssocNonPrev);
            sbRsf.Append(oTypeRsfM.CodRembExcep);
            sbRsf.Append(oTypeRsfM.NumDent1);
            sbRsf.Append(oTypeRsfM.NumDent2);
            sbRsf.Append(oTypeRsfM.NumDent3);
            sbRsf.Append(oTypeRsfM.NumDent4);
            sbRsf.Append(oTypeRsfM.NumDent5);
            sbRsf.Append(oTypeRsfM.NumDent6);
            sbRsf.Append(oTypeRsfM.NumDent7);
            sbRsf.Append(oTypeRsfM.NumDent8);
            sbRsf.Append(oTypeRsfM.NumDent9);
            sbRsf.Append(oTypeRsfM.NumDent10);
            sbRsf.Append(oTypeRsfM.NumDent11);
            sbRsf.Append(oTypeRsfM.NumDent12);
            sbRsf.Append(oTypeRsfM.NumDent13);
            sbRsf.Append(oTypeRsfM.NumDent14);
            sbRsf.Append(oTypeRsfM.NumDent15);
            sbRsf.Append(oTypeRsfM.NumDent16);

            return sbRsf.ToString();
        }

        /// <summary>
        /// ********************************************************
        /// FONCTION : ValidateAndBuildRecordI
        /// ********************************************************
        /// </summary>
        /// <param name="oTypeRsfI"></param>
        /// <returns></returns>
        public static string ValidateAndBuildRecordI(TypeRSFI oTypeRsfI)
        {
            bool bErr = false;

            bErr = Regex.IsMatch(oTypeRsfI.NumFINESSJur, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_JUR);
            }

            bErr = Regex.IsMatch(oTypeRsfI.NumFINESSEtab, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FINESS_GEO);
            }

            bErr = Regex.IsMatch(oTypeRsfI.NumEntree, RegexPatterns.NumEntreePattern);
            if (bErr == false)
            {
                ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_FMT_NUM_ENT);
            }

            bErr = Regex.IsMatch(oTypeRsfI.NumImmat, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_FMT_IMMAT);
            }

            bErr = Routines.CltNirKey(oTypeRsfI.NumImmat, oTypeRsfI.CleImmat);
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_VAL_CLE_IMMAT);
            }

            bErr = Regex.IsMatch(oTypeRsfI.RangBeneficiaire, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_FMT_RANG);
            }

            bErr = Regex.IsMatch(oTypeRsfI.NumFacture, @"^[0-9]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_FMT_NUM_FAC);
            }
            else // On teste le numéro de facture si le champ respecte le format 
            {
                if (oTypeRsfI.NumFacture == "AAAA00") // Cas où le numéro de facture vaut AAAA00 (Hors AT)
                {
                     ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_VAL_NUM_FAC);
                }
            }

            //On vérifie la date de debut de sejour
            bool bIsValidDateDebSejour = Routines.VerifFormatDate(oTypeRsfI.DateDebSejour);
            if (bIsValidDateDebSejour == false)
            {
                 ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_VAL_DATDEB_SEJOUR);
            }

            //On vérifie la date de fin de sejour
            bool bIsValidDateFinSejour = Routines.VerifFormatDate(oTypeRsfI.DateFinSejour);
            // As in B, true only when both stay dates are accepted, and only then is their order
            // compared.
            bool bIsValidDateDebDateFinSejour = false;
            if ((bIsValidDateDebSejour == false) || (bIsValidDateFinSejour == false))
                bIsValidDateDebDateFinSejour = false;
            else
                bIsValidDateDebDateFinSejour = true;

            // An end date of "00000000" is not reported as malformed; a start after the end adds
            // ERR_VAL_DATDEB_DATFIN_SEJOUR.
            if ((oTypeRsfI.DateFinSejour != "00000000") && (bIsValidDateFinSejour == false))
            {
                 ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_VAL_DATFIN_SEJOUR);
            }
            else if (bIsValidDateDebSejour == true)
            {
                if (bIsValidDateDebDateFinSejour == true)
                {
                    //On converti au format datetime
                    DateTime dateDebSejour = Routines.ParserLaDate(oTypeRsfI.DateDebSejour);
                    DateTime dateFinSejour = Routines.ParserLaDate(oTypeRsfI.DateFinSejour);

                    if (dateDebSejour > dateFinSejour)
                    {
                        bIsValidDateDebDateFinSejour = false;
                        ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_VAL_DATDEB_DATFIN_SEJOUR);
                    }
                }
            }

            // The interruption nature and the establishment must each start with a digit or an
            // uppercase letter.
            bErr = Regex.IsMatch(oTypeRsfI.NatInterruption, @"^[0-9|A-Z]");
            if (bErr == false)
                 ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_VAL_NAT_INTER);

            bErr = Regex.IsMatch(oTypeRsfI.Etablissement, @"^[0-9|A-Z]");
            if (bErr == false)
            {
                 ErreurRsf(oTypeRsfI, Prive.RSF.ErreurFormat.ERR_FMT_ETAB);
            }

            StringBuilder sbRsf = new StringBuilder();
            sbRsf.Append(oTypeRsfI.NumEntree);
            sbRsf.Append(oTypeRsfI.NumFacture);
            sbRsf.Append("I");
            sbRsf.Append(oTypeRsfI.NumFINESSJur);
            sbRsf.Append(oTypeRsfI.NumFINESSEtab);
            sbRsf.Append(oTypeRsfI.NumEntree);
            sbRsf.Append(oTypeRsfI.NumImmat);
            sbRsf.Append(oTypeRsfI.CleImmat);
            sbRsf.Append(oTypeRsfI.RangBeneficiaire);
            sbRsf.Append(oTypeRsfI.NumFacture);
            sbRsf.Append(oTypeRsfI.DateDebSejour.Substring(0, 2));
            sbRsf.Append(Routines.MoisAnDateAno(oTypeRsfI.DateDebSejour));
            sbRsf.Append(oTypeRsfI.DateFinSejour.Substring(0, 2));
            sbRsf.Append(Routines.MoisAnDateAno(oTypeRsfI.DateFinSejour));
            sbRsf.Append(oTypeRsfI.NatInterruption);
            sbRsf.Append(oTypeRsfI.Etablissement);
            return sbRsf.ToString();
        }

        /// <summary>
        /// ********************************************************
        /// FONCTION : ErreurRsf
        /// enregistre l'erreur dans la liste des erreurs
        /// ********************************************************
        /// </summary>
        /// <param name="typeRsf"></param>
        /// <param name="codeerreur"></param>
        private static void ErreurRsf(TypeRSF typeRsf, string codeerreur)
        {
            //On creer une erreur RSF pour la liste des erreurs RSF
            var errRsf = new ErrRSF();
            // The record type, entry number and invoice number, together with the code, are what
            // identify the failing record in the error list. One record can add many entries, and
            // nothing checks for duplicates.
            errRsf.TYPE = typeRsf.TypeEnreg;
            errRsf.NO_ENT = typeRsf.NumEntree;
            errRsf.NO_FAC = typeRsf.NumFacture;
            errRsf.CODE_ERR = codeerreur; 

            // Appends to the list shared through MoteurPrive. ExportRsf neither clears nor reads
            // it, so entries from this export are added after whatever the list already held.
            Quatevia.Pmsi.Paprica.Metier.Prive.MoteurPrive.ColListErrRSF.Add(errRsf);
        }
    }
}
