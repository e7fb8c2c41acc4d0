/*
 * Checks the format of every RSF record held in MoteurPrive.ColListRSF and writes one rebuilt line
 * per record to the file named by MoteurPrive.FicRSFIntermediaire. VerificationFormat walks the
 * list in order and dispatches on TypeEnreg to one ControlerFormatRSF method per record kind (A,
 * B, C, H, I, M, P, L). Each of those runs all of its field checks without stopping at the first
 * failure. Every failure goes to EnregistrerFormatErreur, which appends an ErrRSF to the shared
 * MoteurPrive.ColListErrRSF, and the method then returns the record rebuilt as a string. A failed
 * check never stops the line from being written; only an exception aborts the pass, in which case
 * the user sees a message box and false is returned.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace Quatevia.Pmsi.Paprica.Metier.Prive.RSF
{
	/// <summary>
	/// Static-only holder for the checks; apart from the shared lookup helper below it keeps no
	/// state, and all results go to MoteurPrive collections or the intermediate file.
	/// </summary>
	class CtlFormatRSF
	{
		/// <summary>
		/// Single Function instance shared by every call; the B, C, M and L checks use it to look
		/// up act codes, CCAM codes and NABM codes in reference files under RepAppli.Ref.
		/// </summary>
		static Function cf = new Function();

        /// <summary>
        /// Returns true when every record in ColListRSF has been dispatched and its line written,
        /// and false when any exception is thrown along the way. Format errors in the data do not
        /// make it return false; they are only collected in MoteurPrive.ColListErrRSF, so callers
        /// must inspect that list to learn whether records failed. ColListErrRSF is not cleared
        /// here, so a second call adds to whatever is already there.
        /// </summary>
        public static bool VerificationFormat()
        {
            // Declared outside the try so the finally block can close it even when a later write
            // throws; it stays null if opening the file fails, which the finally block tests for.
            StreamWriter swFicRSFErr = null;
            string strLigErr = string.Empty;
            // Holds the record being processed so the catch block can name it; it starts as a
            // fresh TypeRSF so the message has an object to read even if the failure happens
            // before the loop assigns one.
            TypeRSF rsf = new TypeRSF();

            try
            {
                // append is false, so any existing intermediate file is overwritten at each run;
                // Encoding.Default selects the platform default encoding rather than an explicit
                // one.
                swFicRSFErr = new StreamWriter(MoteurPrive.FicRSFIntermediaire, false, System.Text.Encoding.Default);
                foreach (TypeRSF rsFs in MoteurPrive.ColListRSF)
                {
                    // Assigned before dispatch so that, if a check or a cast throws, the catch
                    // block reports this record rather than the previous one.
                    rsf = rsFs;
                    // Reset for each record so that a record whose TypeEnreg matches no case
                    // leaves it empty and is skipped by the write below, instead of repeating the
                    // previous line.
                    strLigErr = string.Empty;
                    // Each case casts to the concrete subtype; if a record's TypeEnreg letter does
                    // not match its actual class, the cast throws InvalidCastException and the
                    // whole pass ends in the catch block. Letters other than these eight are
                    // neither checked nor written.
                    switch (rsFs.TypeEnreg)
                    {
                        case "A":
                            strLigErr = ControlerFormatRSFA((TypeRSFA)rsFs);
                            break;
                        case "B":
                            strLigErr = ControlerFormatRSFB((TypeRSFB)rsFs);
                            break;
                        case "C":
                            strLigErr = ControlerFormatRSFC((TypeRSFC)rsFs);
                            break;
                        case "H":
                            strLigErr = ControlerFormatRSFH((TypeRSFH)rsFs);
                            break;
                        case "I":
                            strLigErr = ControlerFormatRSFI((TypeRSFI)rsFs);
                            break;
                        case "M":
                            strLigErr = ControlerFormatRSFM((TypeRSFM)rsFs);
                            break;
                        case "P":
                            strLigErr = ControlerFormatRSFP((TypeRSFP)rsFs);
                            break;
                        case "L":
                            strLigErr = ControlerFormatRSFL((TypeRSFL)rsFs);
                            break;
                    }
                    // Every handled type returns a line containing at least its type letter, so
                    // this test only drops records of unhandled types; lines are written even for
                    // records that failed checks.
                    if (strLigErr != string.Empty)
                        swFicRSFErr.WriteLine(strLigErr);
                }

                // The finally block still runs and closes the writer before this value reaches the
                // caller.
                return (true);
            }
            catch (Exception error)
            {
                // First message identifies the record that was being processed when the exception
                // was thrown, by entry number, insurance number and type letter.
                MessageBox.Show(rsf.NumEntree + " " + rsf.NumImmat + " " + rsf.TypeEnreg);
                string err = "Une erreur s'est produite lors du contrôle des formats de RSF. ";
                err += "L'erreur est la suivante : ";
                // Two line breaks separate the fixed explanation from the exception text in the
                // second message box.
                err += Environment.NewLine + Environment.NewLine + error.Message;
                MessageBox.Show(err, "PIVOINE - Contrôle des RSF ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Any exception ends the pass: records after the failing one are neither checked
                // nor written, while lines already written and errors already collected are kept.
                return (false);
            }
            finally
            {
                // Closing flushes the buffered lines; it runs on both the success and the failure
                // path.
                if (swFicRSFErr != null) swFicRSFErr.Close();
            }
        }

        /// <summary>
        /// Checks a type A record field by field and returns its rebuilt line. Every check runs
        /// regardless of earlier failures, and each failure records one error code against the
        /// record's entry and invoice numbers. Several checks depend on CodPCH, which waives or
        /// tightens the rules for insurance nature and major scheme and forces some totals to zero.
        /// </summary>
        public static string ControlerFormatRSFA(TypeRSFA rsfa)
        {
            bool resExp;

            // FINESS numbers are nine characters: either two digits or 2A/2B, followed by seven
            // digits. Example: 2A1234567 and 131234567 pass, while 2C1234567 and the
            // eight-character 12345678 fail.
            resExp = Regex.IsMatch(rsfa.NumFINESSJur, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_NUM_FINESS_JUR);

            resExp = Regex.IsMatch(rsfa.NumFINESSEtab, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_NUM_FINESS_GEO);

            // Only the single characters 1 and 2 are accepted; a blank or a two-character value
            // fails.
            resExp = Regex.IsMatch(rsfa.Sexe, "^[12]$");
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_SEXE);

            // The entry number pattern is defined once in CstFormatRSF.numEnt and shared by every
            // record type.
            resExp = Regex.IsMatch(rsfa.NumEntree, CstFormatRSF.numEnt);
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_NUM_ENT);

            resExp = Regex.IsMatch(rsfa.CodCivilite, "^[123]$");
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_COD_CIV);

            // Thirteen characters: five digits, then two digits or 2A/2B, then six digits; for
            // example 1234512123456 and 123452A123456 both pass.
            resExp = Regex.IsMatch(rsfa.NumImmat, "^\\d{5}(\\d{2}|[2][AB])\\d{6}$");
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_IMMAT);

            // Runs even when NumImmat failed its pattern just above, so one bad number can raise
            // both ERR_FMT_IMMAT and ERR_VAL_CLE_IMMAT; whether CleImmat matches is decided
            // entirely by Routines.CltNirKey.
            resExp = Routines.CltNirKey(rsfa.NumImmat, rsfa.CleImmat);
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_CLE_IMMAT);

            resExp = Regex.IsMatch(rsfa.RangBeneficiaire, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_RANG);

            // Two separate codes: ERR_FMT_NUM_FAC when the value is not exactly nine digits, and
            // ERR_VAL_NUM_FAC when it is well formed but all zeros. The zero test is only reached
            // after the pattern passes, so one value cannot get both.
            resExp = Regex.IsMatch(rsfa.NumFacture, "^\\d{9}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_NUM_FAC);
            else
                if (rsfa.NumFacture == "000000000")
                    EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_NUM_FAC);

            // Accepts one character among 1, 3, 4, 5 and 9; 2 and a blank are rejected.
            resExp = Regex.IsMatch(rsfa.NatOperation, "^[13459]$");
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_NATURE_OP);

            // When CodPCH is 3 the list rule is waived and replaced by the nested test below,
            // which accepts only a single space or 00. With CodPCH 3 a value of 10 therefore
            // records ERR_VAL_COD_PCH_NAT_ASS, while with any other CodPCH it passes.
            resExp = Regex.IsMatch(rsfa.NatAssurance, "^(10|13|30|41|90)$");
            if (!resExp && rsfa.CodPCH != "3") EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_NAT_ASS);
            if (rsfa.CodPCH == "3")
                if (rsfa.NatAssurance != " ")
                    if (rsfa.NatAssurance != "00")
                        EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_COD_PCH_NAT_ASS);

            // Either 00, 85, 87, 88, 89 or exactly two spaces; a single space fails because the
            // blank branch also has a fixed width of two.
            resExp = Regex.IsMatch(rsfa.TypContratAMC, "^(00|85|87|88|89|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_TYP_CONTRAT_AMC);

            // A digit or the letter C; unlike the B and C records, a space is not accepted here.
            resExp = Regex.IsMatch(rsfa.JustifExoTM, "^[0-9C]$");
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_JUSTIF_EXO_TM);

            // Passes only when CodPCH is exactly one space, otherwise ERR_VAL_FILLER1 is recorded;
            // the other CodPCH tests in this method run separately and are not skipped by this
            // result.
            resExp = Regex.IsMatch(rsfa.CodPCH, "^[ ]$");
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_FILLER1);

            // Same shape as the insurance nature rule: the list applies unless CodPCH is 3, in
            // which case only a single space or 00 is accepted and anything else records
            // ERR_VAL_COD_PCH_GR_REG.
            resExp = Regex.IsMatch(rsfa.CodGdregime, "^(01|02|03|04|05|06|07|08|09|10|12|14|15|16|17|80|90|91|92|93|94|95|96|99)$");
            if (!resExp && rsfa.CodPCH != "3")
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_GD_REG);
            if (rsfa.CodPCH == "3")
                if (rsfa.CodGdregime != " ")
                    if (rsfa.CodGdregime != "00")
                        EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_COD_PCH_GR_REG);

            // The result is kept because the date comparisons below must only parse dates that
            // passed this check.
            bool blnVerifFmtDNaiss = Routines.VerifFormatDate(rsfa.DateNaiss);
            if (!blnVerifFmtDNaiss) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_DATNAISS);

            // A single digit, so 0 is allowed and a blank fails.
            resExp = Regex.IsMatch(rsfa.RangNaiss, "^[0-9]$");
            if (!resExp) EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_RANG_NAISS);

            // The entry date error is recorded here; comparisons with the birth date run only when
            // both dates are well formed, so ParserLaDate never receives a date that failed
            // VerifFormatDate.
            bool blnVerifFmtDEnt = Routines.VerifFormatDate(rsfa.DateEntree);            
            if (!blnVerifFmtDEnt)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_DATENT);
            else
                if (blnVerifFmtDNaiss)
                {
                    DateTime dt1 = Routines.ParserLaDate(rsfa.DateNaiss);
                    DateTime dt2 = Routines.ParserLaDate(rsfa.DateEntree);

                    // A birth date after the entry date gives a negative age and is reported as
                    // such.
                    if (dt1 > dt2)
                        EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_AGE_ERRONE);

                    // Age ceiling based on calendar years only: with birth year Y and entry year
                    // Y+120 the difference is 120 and ERR_VAL_DATENT is recorded even if the
                    // birthday has not yet been reached that year; Y+119 passes. It reuses the
                    // entry date code rather than a separate one.
                    if (dt1.Year < dt2.Year && dt2.Year - dt1.Year >= 120)                        
                        EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_DATENT);
                }

            // An exit date of eight spaces is treated as absent: it raises no error even if
            // VerifFormatDate rejects it, and no comparison is made with the entry date.
            bool blnVerifFmtDSortie = Routines.VerifFormatDate(rsfa.DateSortie);
            // True only when both entry and exit dates are well formed; it gates the entry/exit
            // comparison below.
            bool resFonct = (blnVerifFmtDEnt ? blnVerifFmtDSortie : false);
            // The else branch is also taken for a blank exit date; then resFonct is false and
            // nothing is compared.
            if (rsfa.DateSortie != "        " && !blnVerifFmtDSortie)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_DATSOR);
            else
                if (blnVerifFmtDEnt)
                    if (resFonct)
                    {
                        DateTime dt1 = Routines.ParserLaDate(rsfa.DateEntree);
                        DateTime dt2 = Routines.ParserLaDate(rsfa.DateSortie);

                        // Exit before entry is rejected; equal dates pass, so a stay that starts
                        // and ends on the same day is valid.
                        if (dt1 > dt2)
                        {
                            resFonct = false;
                            EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_DATENT_DATSOR);
                        }
                    }
  
            // Each total must be exactly eight digits. When it is, and CodPCH is 2, 3 or 5, the
            // total must also be zero: 00000000 passes and 00001250 records the matching ERR_VAL
            // code. Eight digits are at most 99999999, which always fits in Int32, so
            // Convert.ToInt32 cannot overflow here.
            resExp = Regex.IsMatch(rsfa.TotBaseRembPH, "^\\d{8}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_TOT_BASE_REMB_PH);
            else
                if (Regex.IsMatch(rsfa.CodPCH, "^[235]$"))
                    if (Convert.ToInt32(rsfa.TotBaseRembPH) != 0)
                        EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_TOT_BASE_REMB_PH);

            // Same eight-digit format rule and CodPCH 2/3/5 zero rule as the previous total, with
            // its own pair of codes.
            resExp = Regex.IsMatch(rsfa.TotRembAMOPH, "^\\d{8}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_TOT_REMB_PH);
            else
                if (Regex.IsMatch(rsfa.CodPCH, "^[235]$"))
                    if (Convert.ToInt32(rsfa.TotRembAMOPH) != 0)
                        EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_TOT_REMB_PH);

            // Same format and zero rule again, for the billed fees total.
            resExp = Regex.IsMatch(rsfa.TotHonFact, "^\\d{8}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_TOT_HON_FACT);
            else
                if (Regex.IsMatch(rsfa.CodPCH, "^[235]$"))
                    if (Convert.ToInt32(rsfa.TotHonFact) != 0)
                        EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_TOT_HON_FACT);

            // Same format and zero rule again, for the fees reimbursed total.
            resExp = Regex.IsMatch(rsfa.TotHonRembAM, "^\\d{8}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_TOT_HON_REMB);
            else
                if (Regex.IsMatch(rsfa.CodPCH, "^[235]$"))
                    if (Convert.ToInt32(rsfa.TotHonRembAM) != 0)
                        EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_TOT_HON_REMB);

            // This total and the two that follow get only the eight-digit format check; CodPCH has
            // no effect on them.
            resExp = Regex.IsMatch(rsfa.TotPartAssOC, "^\\d{8}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_TOT_PART_ASS);

            resExp = Regex.IsMatch(rsfa.TotRembOCpourPH, "^\\d{8}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_TOT_REMB_OC_PH);

            resExp = Regex.IsMatch(rsfa.TotRembOCpourHon, "^\\d{8}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_TOT_REMB_OC_HONO);

            // The invoice total follows the same format and CodPCH 2/3/5 zero rule as the first
            // four totals.
            resExp = Regex.IsMatch(rsfa.MontTotFact, "^\\d{8}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_FMT_TOT_FACT_PH);
            else
                if (Regex.IsMatch(rsfa.CodPCH, "^[235]$"))
                    if (Convert.ToInt32(rsfa.MontTotFact) != 0)
                        EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_TOT_FACT_PH);

            // One of 1, 2, 3 or 9; 0 and a blank fail.
            resExp = Regex.IsMatch(rsfa.EtatLiqFact, "^[1239]$");
            if (!resExp)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_VAL_ETAT_LIQUID);

            // 0, 1 or exactly one space.
            resExp = Regex.IsMatch(rsfa.BeneficiaireCMU, "^(0|1|[ ]{1})$");
            if (!resExp)
                EnregistrerFormatErreur("RSFA", rsfa, ErreurFormat.ERR_BENEFICIARE_CMU);

            // Rebuilds the record as one line whatever the check results: entry number, invoice
            // number and the letter A come first as a key, followed by every field in record
            // order, so the entry and invoice numbers appear twice on the line.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(rsfa.NumEntree);
            sb.Append(rsfa.NumFacture);
            sb.Append("A");
            sb.Append(rsfa.NumFINESSJur);
            sb.Append(rsfa.NumFINESSEtab);
            sb.Append(rsfa.Sexe);
            sb.Append(rsfa.NumEntree);
            sb.Append(rsfa.CodCivilite);
            sb.Append(rsfa.NumImmat);
            sb.Append(rsfa.CleImmat);
            sb.Append(rsfa.RangBeneficiaire);
            sb.Append(rsfa.NumFacture);
            sb.Append(rsfa.NatOperation);
            sb.Append(rsfa.NatAssurance);
            sb.Append(rsfa.TypContratAMC);
            sb.Append(rsfa.JustifExoTM);
            sb.Append(rsfa.CodPCH);
            sb.Append(rsfa.CodGdregime);
            sb.Append(rsfa.DateNaiss);
            sb.Append(rsfa.RangNaiss);
            // Dates are split: the first two characters are copied unchanged and the rest of the
            // date is replaced by whatever Routines.MoisAnDateAno returns for the full date.
            // Substring needs at least two characters; a shorter value throws and ends the whole
            // pass through the catch in VerificationFormat. A blank exit date goes through the
            // same path.
            sb.Append(rsfa.DateEntree.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfa.DateEntree));
            sb.Append(rsfa.DateSortie.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfa.DateSortie));
            // Amounts pass through Routines.SafeConvertToNum rather than being copied, so the
            // written text is that method's output and not necessarily the original digits.
            sb.Append(Routines.SafeConvertToNum(rsfa.TotBaseRembPH));
            sb.Append(Routines.SafeConvertToNum(rsfa.TotRembAMOPH));
            sb.Append(Routines.SafeConvertToNum(rsfa.TotHonFact));
            sb.Append(Routines.SafeConvertToNum(rsfa.TotHonRembAM));
            sb.Append(Routines.SafeConvertToNum(rsfa.TotPartAssOC));
            sb.Append(Routines.SafeConvertToNum(rsfa.TotRembOCpourPH));
            sb.Append(Routines.SafeConvertToNum(rsfa.TotRembOCpourHon));
            sb.Append(Routines.SafeConvertToNum(rsfa.MontTotFact));
            sb.Append(rsfa.EtatLiqFact);
            sb.Append(rsfa.BeneficiaireCMU);
            // Nine trailing spaces close the A line.
            sb.Append("".PadLeft(9));

            return sb.ToString();
        } //fin fonction

        /// <summary>
        /// Checks a type B record and returns its rebuilt line. It shares the identity checks of
        /// type A (FINESS numbers, entry number, insurance number and key, rank, invoice) but has
        /// no sex, birth or CodPCH rules, and adds treatment mode, discipline, stay dates, an act
        /// code and amount widths of its own.
        /// </summary>
        public static string ControlerFormatRSFB(TypeRSFB rsfb)
        {
            bool resExp;

            resExp = Regex.IsMatch(rsfb.NumFINESSJur, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_NUM_FINESS_JUR);

            resExp = Regex.IsMatch(rsfb.NumFINESSEtab, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_NUM_FINESS_GEO);

            resExp = Regex.IsMatch(rsfb.NumEntree, CstFormatRSF.numEnt);
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_NUM_ENT);

            resExp = Regex.IsMatch(rsfb.NumImmat, "^\\d{5}(\\d{2}|[2][AB])\\d{6}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_IMMAT);

            resExp = Routines.CltNirKey(rsfb.NumImmat, rsfb.CleImmat);
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_VAL_CLE_IMMAT);

            resExp = Regex.IsMatch(rsfb.RangBeneficiaire, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_RANG);

            resExp = Regex.IsMatch(rsfb.NumFacture, "^\\d{9}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_NUM_FAC);
            else
                if (rsfb.NumFacture == "000000000")
                    EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_VAL_NUM_FAC);

            // Treatment mode must be one of the listed two-digit codes; the same list is used for
            // the C, M and L records.
            resExp = Regex.IsMatch(rsfb.ModTraitement, "^(00|03|04|05|06|07|10|11|12|13|14|15|16|17|19|20|21|22|23|24|35|37|38|39)$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_VAL_MT);

            resExp = Regex.IsMatch(rsfb.DiscipPrestat, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_DMT);

            // The start-of-stay result is kept to gate the stay comparison below.
            bool blnVerifFmtDDSej = Routines.VerifFormatDate(rsfb.DateDebSejour);
            if (!blnVerifFmtDDSej) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_VAL_DATDEB_SEJOUR);

            // The end date mirrors the exit date rule of type A: eight spaces raise no error and
            // skip the comparison; otherwise it must be well formed, and when both dates are well
            // formed the start may not be after the end.
            bool blnVerifFmtDFSej = Routines.VerifFormatDate(rsfb.DateFinSejour);
            bool resFonct = (blnVerifFmtDDSej ? blnVerifFmtDFSej : false);
            if (rsfb.DateFinSejour != "        " && !blnVerifFmtDFSej)
                EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_VAL_DATFIN_SEJOUR);
            else
                if (blnVerifFmtDDSej)
                    if (resFonct)
                    {
                        DateTime dt1 = Routines.ParserLaDate(rsfb.DateDebSejour);
                        DateTime dt2 = Routines.ParserLaDate(rsfb.DateFinSejour);

                        if (dt1 > dt2)
                        {
                            resFonct = false;
                            EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_VAL_DATDEB_DATFIN_SEJOUR);
                        }
                    }

            // The act code must appear in codeactersf.ref in the RepAppli.Ref directory; the
            // lookup is delegated to the shared Function instance, and the path is joined with a
            // backslash.
            resExp = cf.ExistCodeActe(rsfb.CodActe, RepAppli.Ref + "\\codeactersf.ref");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_VAL_COD_ACTE);

            // Three digits and not 000: 001 passes, 000 records ERR_VAL_QTE and a one-character 1
            // records ERR_FMT_QTE.
            resExp = Regex.IsMatch(rsfb.Quantite, "^\\d{3}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_QTE);
            else
                if (rsfb.Quantite == "000")
                    EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_VAL_QTE);

            // Unlike type A, a single space is accepted here.
            resExp = Regex.IsMatch(rsfb.JustifExoTM, "^[0-9C ]$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_VAL_JUSTI_EXO_TM);

            resExp = Regex.IsMatch(rsfb.Coefficient, "^\\d{5}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_COEF);

            // One of A, R, L or a single space.
            resExp = Regex.IsMatch(rsfb.CodPCHFJ, "^[ARL ]$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_VAL_CPC);

            resExp = Regex.IsMatch(rsfb.CoefMCOHAD, "^\\d{5}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_COEF_MCO);

            // Widths differ per field: unit price and the complementary reimbursement are seven
            // digits, the rate three, the other amounts eight. A value of the wrong width fails
            // even when it is a valid number, for example 0001250 in an eight-digit field.
            resExp = Regex.IsMatch(rsfb.PrixUnit, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_PRIX_UNI);

            resExp = Regex.IsMatch(rsfb.MontBaseRemb, "^\\d{8}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_MBR);

            resExp = Regex.IsMatch(rsfb.TxPresta, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_TX_REMB);

            resExp = Regex.IsMatch(rsfb.MontRembAMO, "^\\d{8}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_MONT_REMB);

            resExp = Regex.IsMatch(rsfb.MontTotDepense, "^\\d{8}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_MONT_TOT_DEP);

            resExp = Regex.IsMatch(rsfb.MontRembAMC, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_MONT_REMB_AMC);

            resExp = Regex.IsMatch(rsfb.MontRembNOEMIERet, "^\\d{8}$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_FMT_MONT_REMB_NOEMIE);

            // A three-character code from the fixed list, 000, or three spaces; two letters or a
            // lowercase code fail.
            resExp = Regex.IsMatch(rsfb.NatOpNOEMIERet, "^(000|ANT|CIN|LOP|LOT|NVP|NVT|PAI|PPR|RAS|RDP|RDS|RDT|REL|RMO|RPR|[ ]{3})$");
            if (!resExp) EnregistrerFormatErreur("RSFB", rsfb, ErreurFormat.ERR_VAL_NAT_OP_REC_NOEMIE);

            // Same layout rule as type A: key prefix with the letter B, then fields in record
            // order with dates split and amounts passed through SafeConvertToNum.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(rsfb.NumEntree);
            sb.Append(rsfb.NumFacture);
            sb.Append("B");
            sb.Append(rsfb.NumFINESSJur);
            sb.Append(rsfb.NumFINESSEtab);
            sb.Append(rsfb.NumEntree);
            sb.Append(rsfb.NumImmat);
            sb.Append(rsfb.CleImmat);
            sb.Append(rsfb.RangBeneficiaire);
            sb.Append(rsfb.NumFacture);
            sb.Append(rsfb.ModTraitement);
            sb.Append(rsfb.DiscipPrestat);
            sb.Append(rsfb.DateDebSejour.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfb.DateDebSejour));
            sb.Append(rsfb.DateFinSejour.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfb.DateFinSejour));
            sb.Append(rsfb.CodActe);
            sb.Append(Routines.SafeConvertToNum(rsfb.Quantite));
            sb.Append(rsfb.JustifExoTM);
            sb.Append(Routines.SafeConvertToNum(rsfb.Coefficient));
            sb.Append(rsfb.CodPCHFJ);
            sb.Append(Routines.SafeConvertToNum(rsfb.CoefMCOHAD));
            sb.Append(Routines.SafeConvertToNum(rsfb.PrixUnit));
            sb.Append(Routines.SafeConvertToNum(rsfb.MontBaseRemb));
            sb.Append(Routines.SafeConvertToNum(rsfb.TxPresta));
            sb.Append(Routines.SafeConvertToNum(rsfb.MontRembAMO));
            sb.Append(Routines.SafeConvertToNum(rsfb.MontTotDepense));
            sb.Append(Routines.SafeConvertToNum(rsfb.MontRembAMC));
            // NumGHSGHT is appended as it stands; no check on it runs in this method.
            sb.Append(rsfb.NumGHSGHT);
            sb.Append(Routines.SafeConvertToNum(rsfb.MontRembNOEMIERet));
            sb.Append(rsfb.NatOpNOEMIERet);

            return sb.ToString();
        }

        /// <summary>
        /// Checks a type C record: same identity and treatment checks as type B, a single act date
        /// instead of stay dates, and different widths for several amounts. Returns the rebuilt
        /// line.
        /// </summary>
        public static string ControlerFormatRSFC(TypeRSFC rsfc)
        {
            bool resExp;

            resExp = Regex.IsMatch(rsfc.NumFINESSJur, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_NUM_FINESS_JUR);

            resExp = Regex.IsMatch(rsfc.NumFINESSEtab, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_NUM_FINESS_GEO);

            resExp = Regex.IsMatch(rsfc.NumEntree, CstFormatRSF.numEnt);
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_NUM_ENT);

            resExp = Regex.IsMatch(rsfc.NumImmat, "^\\d{5}(\\d{2}|[2][AB])\\d{6}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_IMMAT);

            resExp = Routines.CltNirKey(rsfc.NumImmat, rsfc.CleImmat);
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_VAL_CLE_IMMAT);

            resExp = Regex.IsMatch(rsfc.RangBeneficiaire, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_RANG);

            resExp = Regex.IsMatch(rsfc.NumFacture, "^\\d{9}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_NUM_FAC);
            else
                if (rsfc.NumFacture == "000000000")
                    EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_VAL_NUM_FAC);


            resExp = Regex.IsMatch(rsfc.ModTraitement, "^(00|03|04|05|06|07|10|11|12|13|14|15|16|17|19|20|21|22|23|24|35|37|38|39)$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_VAL_MT);

            resExp = Regex.IsMatch(rsfc.DiscipPrestat, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_DMT);

            resExp = Regex.IsMatch(rsfc.JustifExoTM, "^[0-9C ]$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_VAL_JUSTI_EXO_TM);

            // Only a format check; the act date is not compared with any other date.
            bool blnVerifFmtDActe = Routines.VerifFormatDate(rsfc.DateActe);
            if (!blnVerifFmtDActe) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_VAL_DAT_ACTE);

            resExp = cf.ExistCodeActe(rsfc.CodActe, RepAppli.Ref + "\\codeactersf.ref");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_VAL_COD_ACTE);

            // Two digits here, with no zero test, and a failure records ERR_VAL_QTE rather than
            // the ERR_FMT_QTE used for type B.
            resExp = Regex.IsMatch(rsfc.Quantite, "^\\d{2}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_VAL_QTE);

            // The coefficient is six digits for C against five for B; the count below is two
            // digits.
            resExp = Regex.IsMatch(rsfc.Coefficient, "^\\d{6}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_COEF);

            resExp = Regex.IsMatch(rsfc.Denombrement, "^\\d{2}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_DNBR);

            resExp = Regex.IsMatch(rsfc.PrixUnit, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_PRIX_UNI);

            // Base and AMO reimbursements are seven digits here, the complementary reimbursement
            // six, and the NOEMIE return amount eight.
            resExp = Regex.IsMatch(rsfc.MontBaseRemb, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_MBR);

            resExp = Regex.IsMatch(rsfc.TxRemboursement, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_TX_REMB);

            resExp = Regex.IsMatch(rsfc.MontRembAMO, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_MONT_REMB);

            resExp = Regex.IsMatch(rsfc.MontHonoraire, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_MONT_HON);

            resExp = Regex.IsMatch(rsfc.MontRembAMC, "^\\d{6}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_MONT_REMB_AMC);

            resExp = Regex.IsMatch(rsfc.MontRembNOEMIERet, "^\\d{8}$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_FMT_MONT_REMB_NOEMIE);

            resExp = Regex.IsMatch(rsfc.NatOpNOEMIERet, "^(000|ANT|CIN|LOP|LOT|NVP|NVT|PAI|PPR|RAS|RDP|RDS|RDT|REL|RMO|RPR|[ ]{3})$");
            if (!resExp) EnregistrerFormatErreur("RSFC", rsfc, ErreurFormat.ERR_VAL_NAT_OP_REC_NOEMIE);

            // Key prefix with the letter C, then fields in record order; JustifExoTM sits before
            // the act date in this layout.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(rsfc.NumEntree);
            sb.Append(rsfc.NumFacture);
            sb.Append("C");
            sb.Append(rsfc.NumFINESSJur);
            sb.Append(rsfc.NumFINESSEtab);
            sb.Append(rsfc.NumEntree);
            sb.Append(rsfc.NumImmat);
            sb.Append(rsfc.CleImmat);
            sb.Append(rsfc.RangBeneficiaire);
            sb.Append(rsfc.NumFacture);
            sb.Append(rsfc.ModTraitement);
            sb.Append(rsfc.DiscipPrestat);
            sb.Append(rsfc.JustifExoTM);
            sb.Append(rsfc.DateActe.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfc.DateActe));
            sb.Append(rsfc.CodActe);
            sb.Append(Routines.SafeConvertToNum(rsfc.Quantite));
            sb.Append(Routines.SafeConvertToNum(rsfc.Coefficient));
            sb.Append(Routines.SafeConvertToNum(rsfc.Denombrement));
            sb.Append(Routines.SafeConvertToNum(rsfc.PrixUnit));
            sb.Append(Routines.SafeConvertToNum(rsfc.MontBaseRemb));
            sb.Append(Routines.SafeConvertToNum(rsfc.TxRemboursement));
            sb.Append(Routines.SafeConvertToNum(rsfc.MontRembAMO));
            sb.Append(Routines.SafeConvertToNum(rsfc.MontHonoraire));
            sb.Append(Routines.SafeConvertToNum(rsfc.MontRembAMC));
            sb.Append(Routines.SafeConvertToNum(rsfc.MontRembNOEMIERet));
            sb.Append(rsfc.NatOpNOEMIERet);

            return sb.ToString();
        }

        /// <summary>
        /// Checks a type P record: the usual identity checks, a start date with no end date, an LPP
        /// reference code and seven-digit amounts. Returns the rebuilt line.
        /// </summary>
        public static string ControlerFormatRSFP(TypeRSFP rsfp)
        {
            bool resExp;

            resExp = Regex.IsMatch(rsfp.NumFINESSJur, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_NUM_FINESS_JUR);

            resExp = Regex.IsMatch(rsfp.NumFINESSEtab, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_NUM_FINESS_GEO);

            resExp = Regex.IsMatch(rsfp.NumEntree, CstFormatRSF.numEnt);
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_NUM_ENT);

            resExp = Regex.IsMatch(rsfp.NumImmat, "^\\d{5}(\\d{2}|[2][AB])\\d{6}$");
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_IMMAT);

            resExp = Routines.CltNirKey(rsfp.NumImmat, rsfp.CleImmat);
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_VAL_CLE_IMMAT);

            resExp = Regex.IsMatch(rsfp.RangBeneficiaire, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_RANG);

            resExp = Regex.IsMatch(rsfp.NumFacture, "^\\d{9}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_NUM_FAC);
            else
                if (rsfp.NumFacture == "000000000")
                    EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_VAL_NUM_FAC);

            // Only a format check; there is no end date to compare with.
            bool blnVerifFmtDDSej = Routines.VerifFormatDate(rsfp.DateDebSejour);
            if (!blnVerifFmtDDSej) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_VAL_DATDEB_SEJOUR);

            // Thirteen characters: seven digits followed by exactly six spaces, so seven digits
            // alone or with other trailing characters fail.
            resExp = Regex.IsMatch(rsfp.CodRefLPP, "^\\d{7}[ ]{6}$");
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_COD_LPP);

            // Two digits, and 00 is allowed.
            resExp = Regex.IsMatch(rsfp.Quantite, "^\\d{2}$");
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_QTE);

            // Every amount of this record type is exactly seven digits.
            resExp = Regex.IsMatch(rsfp.TarRefLPP, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_TAR_REF_LPP);

            resExp = Regex.IsMatch(rsfp.MontTotFact, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_TOT_FACT);

            resExp = Regex.IsMatch(rsfp.PrixUnit, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_PRIX_ACHAT_UNIT);

            resExp = Regex.IsMatch(rsfp.MontUnitEcartIndemn, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_MONT_UNIT_ECART_INDEM);

            resExp = Regex.IsMatch(rsfp.MontTotEcartIndemn, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFP", rsfp, ErreurFormat.ERR_FMT_MONT_TOT_ECART_INDEM);

            // Key prefix with the letter P; CodRefLPP is appended with its six trailing spaces.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(rsfp.NumEntree);
            sb.Append(rsfp.NumFacture);
            sb.Append("P");
            sb.Append(rsfp.NumFINESSJur);
            sb.Append(rsfp.NumFINESSEtab);
            sb.Append(rsfp.NumEntree);
            sb.Append(rsfp.NumImmat);
            sb.Append(rsfp.CleImmat);
            sb.Append(rsfp.RangBeneficiaire);
            sb.Append(rsfp.NumFacture);
            sb.Append(rsfp.DateDebSejour.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfp.DateDebSejour));
            sb.Append(rsfp.CodRefLPP);
            sb.Append(Routines.SafeConvertToNum(rsfp.Quantite));
            sb.Append(Routines.SafeConvertToNum(rsfp.TarRefLPP));
            sb.Append(Routines.SafeConvertToNum(rsfp.MontTotFact));
            sb.Append(Routines.SafeConvertToNum(rsfp.PrixUnit));
            sb.Append(Routines.SafeConvertToNum(rsfp.MontUnitEcartIndemn));
            sb.Append(Routines.SafeConvertToNum(rsfp.MontTotEcartIndemn));

            return sb.ToString();
        }

        /// <summary>
        /// Checks a type H record, built like type P but with a UCD code, a five-digit coefficient
        /// and a three-digit quantity. Returns the rebuilt line.
        /// </summary>
        public static string ControlerFormatRSFH(TypeRSFH rsfh)
        {
            bool resExp;

            resExp = Regex.IsMatch(rsfh.NumFINESSJur, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_FMT_NUM_FINESS_JUR);

            resExp = Regex.IsMatch(rsfh.NumFINESSEtab, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_FMT_NUM_FINESS_GEO);

            resExp = Regex.IsMatch(rsfh.NumEntree, CstFormatRSF.numEnt);
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_FMT_NUM_ENT);

            resExp = Regex.IsMatch(rsfh.NumImmat, "^\\d{5}(\\d{2}|[2][AB])\\d{6}$");
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_FMT_IMMAT);

            resExp = Routines.CltNirKey(rsfh.NumImmat, rsfh.CleImmat);
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_VAL_CLE_IMMAT);

            resExp = Regex.IsMatch(rsfh.RangBeneficiaire, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_FMT_RANG);

            resExp = Regex.IsMatch(rsfh.NumFacture, "^\\d{9}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_FMT_NUM_FAC);
            else
                if (rsfh.NumFacture == "000000000")
                    EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_VAL_NUM_FAC);

            bool blnVerifFmtDDSej = Routines.VerifFormatDate(rsfh.DateDebSejour);
            if (!blnVerifFmtDDSej) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_VAL_DATDEB_SEJOUR);

            // Exactly seven digits.
            resExp = Regex.IsMatch(rsfh.CodUCD, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_FMT_COD_UCD);

            // A coefficient failure records ERR_FMT_COEF_FRACT, not the ERR_FMT_COEF used for
            // types B and C.
            resExp = Regex.IsMatch(rsfh.Coefficient, "^\\d{5}$");
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_FMT_COEF_FRACT);

            resExp = Regex.IsMatch(rsfh.PrixUnit, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_FMT_PRIX_ACHAT_UNIT);

            resExp = Regex.IsMatch(rsfh.MontUnitEcartIndemn, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_FMT_MONT_UNIT_ECART_INDEM);

            resExp = Regex.IsMatch(rsfh.MontTotEcartIndemn, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_FMT_MONT_TOT_ECART_INDEM);

            // Three digits, 000 allowed, and a failure records ERR_VAL_QTE.
            resExp = Regex.IsMatch(rsfh.Quantite, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_VAL_QTE);

            resExp = Regex.IsMatch(rsfh.MontTotFact, "^\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFH", rsfh, ErreurFormat.ERR_FMT_TOT_FACT);

            // Key prefix with the letter H, then fields in the same order as the checks above.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(rsfh.NumEntree);
            sb.Append(rsfh.NumFacture);
            sb.Append("H");
            sb.Append(rsfh.NumFINESSJur);
            sb.Append(rsfh.NumFINESSEtab);
            sb.Append(rsfh.NumEntree);
            sb.Append(rsfh.NumImmat);
            sb.Append(rsfh.CleImmat);
            sb.Append(rsfh.RangBeneficiaire);
            sb.Append(rsfh.NumFacture);
            sb.Append(rsfh.DateDebSejour.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfh.DateDebSejour));
            sb.Append(rsfh.CodUCD);
            sb.Append(Routines.SafeConvertToNum(rsfh.Coefficient));
            sb.Append(Routines.SafeConvertToNum(rsfh.PrixUnit));
            sb.Append(Routines.SafeConvertToNum(rsfh.MontUnitEcartIndemn));
            sb.Append(Routines.SafeConvertToNum(rsfh.MontTotEcartIndemn));
            sb.Append(Routines.SafeConvertToNum(rsfh.Quantite));
            sb.Append(Routines.SafeConvertToNum(rsfh.MontTotFact));

            return sb.ToString();
        }

        /// <summary>
        /// Checks a type M record: identity and treatment checks as in type B, an act date, a CCAM
        /// code looked up in a reference file, single-character coding fields and sixteen tooth
        /// numbers. Returns the rebuilt line.
        /// </summary>
        public static string ControlerFormatRSFM(TypeRSFM rsfm)
        {
            bool resExp;

            resExp = Regex.IsMatch(rsfm.NumFINESSJur, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_FMT_NUM_FINESS_JUR);

            resExp = Regex.IsMatch(rsfm.NumFINESSEtab, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_FMT_NUM_FINESS_GEO);

            resExp = Regex.IsMatch(rsfm.NumEntree, CstFormatRSF.numEnt);
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_FMT_NUM_ENT);

            resExp = Regex.IsMatch(rsfm.NumImmat, "^\\d{5}(\\d{2}|[2][AB])\\d{6}$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_FMT_IMMAT);

            resExp = Routines.CltNirKey(rsfm.NumImmat, rsfm.CleImmat);
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_CLE_IMMAT);

            resExp = Regex.IsMatch(rsfm.RangBeneficiaire, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_FMT_RANG);

            resExp = Regex.IsMatch(rsfm.NumFacture, "^\\d{9}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_FMT_NUM_FAC);
            else
                if (rsfm.NumFacture == "000000000")
                    EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_NUM_FAC);

            resExp = Regex.IsMatch(rsfm.ModTraitement, "^(00|03|04|05|06|07|10|11|12|13|14|15|16|17|19|20|21|22|23|24|35|37|38|39)$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_MT);

            resExp = Regex.IsMatch(rsfm.DiscipPrestat, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_FMT_DMT);

            bool blnVerifFmtDActe = Routines.VerifFormatDate(rsfm.DateActe);
            if (!blnVerifFmtDActe) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DAT_ACTE);

            // Only the first seven characters of CodCCAM are looked up in ccam.ref; the rest of
            // the field is not checked here but is still written in full below. Substring needs at
            // least seven characters, otherwise it throws and the catch in VerificationFormat ends
            // the pass.
            string strCodActeAvecMod = rsfm.CodCCAM.Substring(0, 7);
            resExp = cf.ExistCodeCCAM(strCodActeAvecMod, RepAppli.Ref + "\\ccam.ref");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_CCAM);

            // A digit, an uppercase letter or a space; lowercase letters fail.
            resExp = Regex.IsMatch(rsfm.ExtDocumentaire, "^[0-9A-Z ]$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_EXT_DOC);

            // A digit or an uppercase letter; unlike the documentary extension, a space fails
            // here.
            resExp = Regex.IsMatch(rsfm.Activite, "^[0-9A-Z]$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_ACTIVITE);

            // A single digit.
            resExp = Regex.IsMatch(rsfm.Phase, "^[0-9]$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_FMT_PHASE);

            // The four modifiers share one rule: a digit, an uppercase letter or a space, each
            // with its own error code.
            resExp = Regex.IsMatch(rsfm.Modificateur1, "^[0-9A-Z ]$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_FMT_MOD1);

            resExp = Regex.IsMatch(rsfm.Modificateur2, "^[0-9A-Z ]$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_FMT_MOD2);

            resExp = Regex.IsMatch(rsfm.Modificateur3, "^[0-9A-Z ]$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_FMT_MOD3);

            resExp = Regex.IsMatch(rsfm.Modificateur4, "^[0-9A-Z ]$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_FMT_MOD4);

            // 1 to 5 or a space.
            resExp = Regex.IsMatch(rsfm.AssocNonPrev, "^[1-5 ]$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_ASSOC);

            // O, N or a space.
            resExp = Regex.IsMatch(rsfm.CodRembExcep, "^[ON ]$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_COD_REMB_EXC);

            // Each tooth number is two characters, first 0 to 8 and second 1 to 8, or two spaces
            // when unused. Example: 11 and 48 pass, while 10, 19, 90 and a single space fail.
            resExp = Regex.IsMatch(rsfm.NumDent1, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT1);

            // The same rule is repeated for teeth 2 to 16, each with its own error code so the
            // failing position can be told apart.
            resExp = Regex.IsMatch(rsfm.NumDent2, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT2);

            resExp = Regex.IsMatch(rsfm.NumDent3, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT3);

            resExp = Regex.IsMatch(rsfm.NumDent4, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT4);

            resExp = Regex.IsMatch(rsfm.NumDent5, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT5);

            resExp = Regex.IsMatch(rsfm.NumDent6, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT6);

            resExp = Regex.IsMatch(rsfm.NumDent7, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT7);

            resExp = Regex.IsMatch(rsfm.NumDent8, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT8);

            resExp = Regex.IsMatch(rsfm.NumDent9, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT9);

            resExp = Regex.IsMatch(rsfm.NumDent10, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT10);

            resExp = Regex.IsMatch(rsfm.NumDent11, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT11);

            resExp = Regex.IsMatch(rsfm.NumDent12, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT12);

            resExp = Regex.IsMatch(rsfm.NumDent13, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT13);

            resExp = Regex.IsMatch(rsfm.NumDent14, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT14);

            resExp = Regex.IsMatch(rsfm.NumDent15, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT15);

            resExp = Regex.IsMatch(rsfm.NumDent16, "^([0-8][1-8]|[ ]{2})$");
            if (!resExp) EnregistrerFormatErreur("RSFM", rsfm, ErreurFormat.ERR_VAL_DENT16);

            // Key prefix with the letter M, then fields in record order; tooth numbers are copied
            // unchanged.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(rsfm.NumEntree);
            sb.Append(rsfm.NumFacture);
            sb.Append("M");
            sb.Append(rsfm.NumFINESSJur);
            sb.Append(rsfm.NumFINESSEtab);
            sb.Append(rsfm.NumEntree);
            sb.Append(rsfm.NumImmat);
            sb.Append(rsfm.CleImmat);
            sb.Append(rsfm.RangBeneficiaire);
            sb.Append(rsfm.NumFacture);
            sb.Append(rsfm.ModTraitement);
            sb.Append(rsfm.DiscipPrestat);
            sb.Append(rsfm.DateActe.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfm.DateActe));
            sb.Append(rsfm.CodCCAM);
            sb.Append(rsfm.ExtDocumentaire);
            sb.Append(rsfm.Activite);
            sb.Append(rsfm.Phase);
            sb.Append(rsfm.Modificateur1);
            sb.Append(rsfm.Modificateur2);
            sb.Append(rsfm.Modificateur3);
            sb.Append(rsfm.Modificateur4);
            sb.Append(rsfm.AssocNonPrev);
            sb.Append(rsfm.CodRembExcep);
            sb.Append(rsfm.NumDent1);
            sb.Append(rsfm.NumDent2);
            sb.Append(rsfm.NumDent3);
            sb.Append(rsfm.NumDent4);
            sb.Append(rsfm.NumDent5);
            sb.Append(rsfm.NumDent6);
            sb.Append(rsfm.NumDent7);
            sb.Append(rsfm.NumDent8);
            sb.Append(rsfm.NumDent9);
            sb.Append(rsfm.NumDent10);
            sb.Append(rsfm.NumDent11);
            sb.Append(rsfm.NumDent12);
            sb.Append(rsfm.NumDent13);
            sb.Append(rsfm.NumDent14);
            sb.Append(rsfm.NumDent15);
            sb.Append(rsfm.NumDent16);

            return sb.ToString();
        }

        public static string ControlerFormatRSFI(TypeRSFI rsfi)
        {
            bool resExp;

            resExp = Regex.IsMatch(rsfi.NumFINESSJur, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_FMT_NUM_FINESS_JUR);

            resExp = Regex.IsMatch(rsfi.NumFINESSEtab, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_FMT_NUM_FINESS_GEO);

            resExp = Regex.IsMatch(rsfi.NumEntree, CstFormatRSF.numEnt);
            if (!resExp) EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_FMT_NUM_ENT);

            resExp = Regex.IsMatch(rsfi.NumImmat, "^\\d{5}(\\d{2}|[2][AB])\\d{6}$");
            if (!resExp) EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_FMT_IMMAT);

            resExp = Routines.CltNirKey(rsfi.NumImmat, rsfi.CleImmat);
            if (!resExp) EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_VAL_CLE_IMMAT);

            resExp = Regex.IsMatch(rsfi.RangBeneficiaire, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_FMT_RANG);

            resExp = Regex.IsMatch(rsfi.NumFacture, "^\\d{9}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_FMT_NUM_FAC);
            else
                if (rsfi.NumFacture == "000000000")
                    EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_VAL_NUM_FAC);

            bool blnVerifFmtDDSej = Routines.VerifFormatDate(rsfi.DateDebSejour);
            if (!blnVerifFmtDDSej) EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_VAL_DATDEB_SEJOUR);

            // Same end-date rule as type B: eight spaces skip both the error and the comparison.
            bool blnVerifFmtDFSej = Routines.VerifFormatDate(rsfi.DateFinSejour);
            bool resFonct = (blnVerifFmtDDSej ? blnVerifFmtDFSej : false);
            if (rsfi.DateFinSejour != "        " && !blnVerifFmtDFSej)
                EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_VAL_DATFIN_SEJOUR);
            else
                if (blnVerifFmtDDSej)
                    if (resFonct)
                    {
                        DateTime dt1 = Routines.ParserLaDate(rsfi.DateDebSejour);
                        DateTime dt2 = Routines.ParserLaDate(rsfi.DateFinSejour);

                        if (dt1 > dt2)
                        {
                            resFonct = false;
                            EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_VAL_DATDEB_DATFIN_SEJOUR);
                        }
                    }

            // One of T, R, E, P, S, D, B or a space.
            resExp = Regex.IsMatch(rsfi.NatInterruption, "^[TREPSDB ]$");
            if (!resExp) EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_VAL_NAT_INTER);

            // Exactly fourteen digits; a blank field fails.
            resExp = Regex.IsMatch(rsfi.Etablissement, "^\\d{14}$");
            if (!resExp) EnregistrerFormatErreur("RSFI", rsfi, ErreurFormat.ERR_FMT_ETAB);

            // Key prefix with the letter I, both stay dates split, then the nature and the
            // establishment.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(rsfi.NumEntree);
            sb.Append(rsfi.NumFacture);
            sb.Append("I");
            sb.Append(rsfi.NumFINESSJur);
            sb.Append(rsfi.NumFINESSEtab);
            sb.Append(rsfi.NumEntree);
            sb.Append(rsfi.NumImmat);
            sb.Append(rsfi.CleImmat);
            sb.Append(rsfi.RangBeneficiaire);
            sb.Append(rsfi.NumFacture);
            sb.Append(rsfi.DateDebSejour.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfi.DateDebSejour));
            sb.Append(rsfi.DateFinSejour.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfi.DateFinSejour));
            sb.Append(rsfi.NatInterruption);
            sb.Append(rsfi.Etablissement);

            return sb.ToString();
        }

        /// <summary>
        /// Checks a type L record: identity and treatment checks as in type B, then up to five
        /// acts, each made of a date, a quantity and a code. Each act field is checked only when it
        /// is not blank, so empty slots raise no error. Returns the rebuilt line with all five
        /// slots, filled or not.
        /// </summary>
        public static string ControlerFormatRSFL(TypeRSFL rsfl)
        {
            bool resExp;

            resExp = Regex.IsMatch(rsfl.NumFINESSJur, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_FMT_NUM_FINESS_JUR);

            resExp = Regex.IsMatch(rsfl.NumFINESSEtab, "^(\\d{2}|[2][AB])\\d{7}$");
            if (!resExp) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_FMT_NUM_FINESS_GEO);

            resExp = Regex.IsMatch(rsfl.NumEntree, CstFormatRSF.numEnt);
            if (!resExp) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_FMT_NUM_ENT);

            resExp = Regex.IsMatch(rsfl.NumImmat, "^\\d{5}(\\d{2}|[2][AB])\\d{6}$");
            if (!resExp) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_FMT_IMMAT);

            resExp = Routines.CltNirKey(rsfl.NumImmat, rsfl.CleImmat);
            if (!resExp) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_VAL_CLE_IMMAT);

            resExp = Regex.IsMatch(rsfl.RangBeneficiaire, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_FMT_RANG);

            resExp = Regex.IsMatch(rsfl.NumFacture, "^\\d{9}$");
            if (!resExp)
                EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_FMT_NUM_FAC);
            else
                if (rsfl.NumFacture == "000000000")
                    EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_VAL_NUM_FAC);

            resExp = Regex.IsMatch(rsfl.ModTraitement, "^(00|03|04|05|06|07|10|11|12|13|14|15|16|17|19|20|21|22|23|24|35|37|38|39)$");
            if (!resExp) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_VAL_MT);

            resExp = Regex.IsMatch(rsfl.DiscipPrestat, "^\\d{3}$");
            if (!resExp) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_FMT_DMT);

            bool blnVerifFmtDate;
            bool resExp2;
            bool resExp3;
            bool resExp4;
            bool resExp5;

            // Trim makes a field of only spaces count as empty and skips its check; Trim on a null
            // field would throw and end the pass through the catch in VerificationFormat.
            if (rsfl.DateActe1.Trim() != string.Empty)
            {
                blnVerifFmtDate = Routines.VerifFormatDate(rsfl.DateActe1);
                if (!blnVerifFmtDate) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_DATE_ACTE1);
            }
            // Two digits when present, and 00 is allowed.
            if (rsfl.QuantitéActe1.Trim() != string.Empty)
            {
                resExp = Regex.IsMatch(rsfl.QuantitéActe1, "^\\d{2}$");
                if (!resExp) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_QUANTITE_ACTE1);
            }
            // Codes are looked up in nabm.ref under RepAppli.Ref through the shared Function
            // instance.
            if (rsfl.CodeActe1.Trim() != string.Empty)
            {
                resExp = cf.ExistCodeActeNABM(rsfl.CodeActe1, RepAppli.Ref + "\\nabm.ref");
                if (!resExp) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_CODE_ACTE1);
            }

            // Acts 2 to 5 repeat the same three conditional checks with their own error codes;
            // slots are independent, so act 3 can be filled while act 2 is empty.
            if (rsfl.DateActe2.Trim() != string.Empty)
            {
                blnVerifFmtDate = Routines.VerifFormatDate(rsfl.DateActe2);
                if (!blnVerifFmtDate) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_DATE_ACTE2);
            }
            if (rsfl.QuantitéActe2.Trim() != string.Empty)
            {
                resExp2 = Regex.IsMatch(rsfl.QuantitéActe2, "^\\d{2}$");
                if (!resExp2) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_QUANTITE_ACTE2);
            }
            if (rsfl.CodeActe2.Trim() != string.Empty)
            {
                resExp2 = cf.ExistCodeActeNABM(rsfl.CodeActe2, RepAppli.Ref + "\\nabm.ref");
                if (!resExp2) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_CODE_ACTE2);
            }

            if (rsfl.DateActe3.Trim() != string.Empty)
            {
                blnVerifFmtDate = Routines.VerifFormatDate(rsfl.DateActe3);
                if (!blnVerifFmtDate) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_DATE_ACTE3);
            }
            if (rsfl.QuantitéActe3.Trim() != string.Empty)
            {
                resExp3 = Regex.IsMatch(rsfl.QuantitéActe3, "^\\d{2}$");
                if (!resExp3) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_QUANTITE_ACTE3);
            }
            if (rsfl.CodeActe3.Trim() != string.Empty)
            {
                resExp3 = cf.ExistCodeActeNABM(rsfl.CodeActe3, RepAppli.Ref + "\\nabm.ref");
                if (!resExp3) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_CODE_ACTE3);
            }

            if (rsfl.DateActe4.Trim() != string.Empty)
            {
                blnVerifFmtDate = Routines.VerifFormatDate(rsfl.DateActe4);
                if (!blnVerifFmtDate) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_DATE_ACTE4);
            }
            if (rsfl.QuantitéActe4.Trim() != string.Empty)
            {
                resExp4 = Regex.IsMatch(rsfl.QuantitéActe4, "^\\d{2}$");
                if (!resExp4) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_QUANTITE_ACTE4);
            }
            if (rsfl.CodeActe4.Trim() != string.Empty)
            {
                resExp4 = cf.ExistCodeActeNABM(rsfl.CodeActe4, RepAppli.Ref + "\\nabm.ref");
                if (!resExp4) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_CODE_ACTE4);
            }

            if (rsfl.DateActe5.Trim() != string.Empty)
            {
                blnVerifFmtDate = Routines.VerifFormatDate(rsfl.DateActe5);
                if (!blnVerifFmtDate) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_DATE_ACTE5);
            }
            if (rsfl.QuantitéActe5.Trim() != string.Empty)
            {
                resExp5 = Regex.IsMatch(rsfl.QuantitéActe5, "^\\d{2}$");
                if (!resExp5) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_QUANTITE_ACTE5);
            }
            if (rsfl.CodeActe5.Trim() != string.Empty)
            {
                resExp5 = cf.ExistCodeActeNABM(rsfl.CodeActe5, RepAppli.Ref + "\\nabm.ref");
                if (!resExp5) EnregistrerFormatErreur("RSFL", rsfl, ErreurFormat.ERR_CODE_ACTE5);
            }

            // All five act slots are written whatever their content; a blank act date still goes
            // through Substring and MoisAnDateAno, so each date field must hold at least two
            // characters. Quantities and codes are copied unchanged, not passed through
            // SafeConvertToNum.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(rsfl.NumEntree);
            sb.Append(rsfl.NumFacture);
            sb.Append("L");
            sb.Append(rsfl.NumFINESSJur);
            sb.Append(rsfl.NumFINESSEtab);
            sb.Append(rsfl.NumEntree);
            sb.Append(rsfl.NumImmat);
            sb.Append(rsfl.CleImmat);
            sb.Append(rsfl.RangBeneficiaire);
            sb.Append(rsfl.NumFacture);
            sb.Append(rsfl.ModTraitement);
            sb.Append(rsfl.DiscipPrestat);
            sb.Append(rsfl.DateActe1.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfl.DateActe1));
            sb.Append(rsfl.QuantitéActe1);
            sb.Append(rsfl.CodeActe1);
            sb.Append(rsfl.DateActe2.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfl.DateActe2));
            sb.Append(rsfl.QuantitéActe2);
            sb.Append(rsfl.CodeActe2);
            sb.Append(rsfl.DateActe3.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfl.DateActe3));
            sb.Append(rsfl.QuantitéActe3);
            sb.Append(rsfl.CodeActe3);
            sb.Append(rsfl.DateActe4.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfl.DateActe4));
            sb.Append(rsfl.QuantitéActe4);
            sb.Append(rsfl.CodeActe4);
            sb.Append(rsfl.DateActe5.Substring(0, 2));
            sb.Append(Routines.MoisAnDateAno(rsfl.DateActe5));
            sb.Append(rsfl.QuantitéActe5);
            sb.Append(rsfl.CodeActe5);

            return sb.ToString();
        }

        /// <summary>
        /// Adds one ErrRSF to the shared MoteurPrive.ColListErrRSF for a failed check. The record
        /// is identified by its own TypeEnreg, entry number and invoice number, so several failures
        /// on one record produce several entries with the same identity and different codes;
        /// duplicates are not merged.
        /// </summary>
        private static void EnregistrerFormatErreur(string p, TypeRSF rsf, string codErr)
        {
            ErrRSF er = new ErrRSF();
            er.TYPE = rsf.TypeEnreg;
            er.NO_ENT = rsf.NumEntree;
            er.NO_FAC = rsf.NumFacture;
            er.CODE_ERR = codErr;
            // Nothing is written to the intermediate file here; errors live only in this list for
            // whatever reads it afterwards.
            MoteurPrive.ColListErrRSF.Add(er);
        } //fin fonction
	}
}
