/*
 * Validates the fields of one RSFM record and then turns it into text. BuildReport reads each
 * field through its getter and tests it with RegexMatches, CheckNirKey, VerifyDateFormat or
 * CheckCodeCcamExists. Each failed test calls SaveRsfValue with a shared record key, the record
 * and a value from a fetcher, so one record can produce several entries. No check stops the
 * method. After all of them run, the same getters feed AppendText in a fixed order and the joined
 * text is returned.
 */
using System.Runtime.CompilerServices;
using System.Text;
using Quatevia.Pmsi.Paprica.Metier;
using CcamImport.Resources;

namespace RecordExport
{
    internal partial class FieldBindings
    {
        /// <summary>
        /// The JIT never inlines this method into its callers, so it always keeps its own stack
        /// frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BuildReport(TypeRSFM a)
        {
            // recordKey goes to every SaveRsfValue call below. The two patterns are decoded once
            // and reused: dentPattern for all sixteen tooth number checks, and modifierPattern for
            // the extended document and the four modifiers.
            var recordKey = StringDecoder.ac("UgBTAEYATQA=");
            var dentPattern = StringDecoder.ac("XgAoAFsAMAAtADgAXQBbADEALQA4AF0AfABbACAAXQB7ADIAfQApACQA");
            var modifierPattern = StringDecoder.ac("XgBbADAALQA5AEEALQBaACAAXQAkAA==");

            // Each check stands alone. A failure only records a value and execution moves on to
            // the next field.
            if (!RegexMatches(GetNumFinessJur(a), StringDecoder.ac("")))
                SaveRsfValue(recordKey, a, GetSourceDefault());

            if (!RegexMatches(GetNumFinessEtab(a), StringDecoder.ac("")))
                SaveRsfValue(recordKey, a, GetSourceDefaultB());

            if (!RegexMatches(GetNumEntree(a), TemplateStore.EncodedTemplate))
                SaveRsfValue(recordKey, a, FetchNumEntree());

            if (!RegexMatches(GetNumImmat(a), StringDecoder.ac("")))
                SaveRsfValue(recordKey, a, GetSourceDelta());

            // This test runs even if the format check above failed, so the same record can log two
            // entries for this number.
            if (!CheckNirKey(GetNumImmat(a), GetCleImmat(a)))
                SaveRsfValue(recordKey, a, GetSourcePi());

            if (!RegexMatches(GetRangBeneficiaire(a), StringDecoder.ac("XgBcAGQAewAzAH0AJAA=")))
                SaveRsfValue(recordKey, a, GetSourceMh());

            // The else branch is reached only when the number matched the pattern. A malformed
            // value therefore never reaches the equality test, and at most one of the two values
            // is saved for this field.
            if (!RegexMatches(GetNumFacture(a), StringDecoder.ac("XgBcAGQAewA5AH0AJAA=")))
                SaveRsfValue(recordKey, a, FetchRangBeneficiaire());
            else if (StringEquals(GetNumFacture(a), StringDecoder.ac("MAAwADAAMAAwADAAMAAwADAA")))
                SaveRsfValue(recordKey, a, GetSourceRspn());

            if (!RegexMatches(GetMedTreatmentMode(a), StringDecoder.ac("XgAoADAAMAB8ADAAMwB8ADAANAB8ADAANQB8ADAANgB8ADAANwB8ADEAMAB8ADEAMQB8ADEAMgB8ADEAMwB8ADEANAB8ADEANQB8ADEANgB8ADEANwB8ADEAOQB8ADIAMAB8ADIAMQB8ADIAMgB8ADIAMwB8ADIANAB8ADMANQB8ADMANwB8ADMAOAB8ADMAOQApACQA")))
                SaveRsfValue(recordKey, a, GetSourceMm());

            if (!RegexMatches(GetMedServiceDiscipline(a), StringDecoder.ac("XgBcAGQAewAzAH0AJAA=")))
                SaveRsfValue(recordKey, a, GetSourceKl());

            if (!VerifyDateFormat(GetMedDate(a)))
                SaveRsfValue(recordKey, a, FetchActRefundRate());

            // Only the first seven characters of the CCAM code are looked up. The lookup uses
            // cachedFunction and a reference path made by joining RepAppli.Ref with a decoded
            // suffix.
            if (!CheckCodeCcamExists(cachedFunction, SubstringOf(GetMedCcamCode(a), 0, 7),
                    ConcatPair(RepAppli.Ref, StringDecoder.ac("XABjAGMAYQBtAC4AcgBlAGYA"))))
                SaveRsfValue(recordKey, a, FetchMedCcamSource());

            if (!RegexMatches(GetMedExtDocument(a), modifierPattern))
                SaveRsfValue(recordKey, a, FetchMedExtDocument());

            if (!RegexMatches(GetMedActivity(a), StringDecoder.ac("XgBbADAALQA5AEEALQBaAF0AJAA=")))
                SaveRsfValue(recordKey, a, FetchMedActivity());

            if (!RegexMatches(GetMedPhase(a), StringDecoder.ac("XgBbADAALQA5AF0AJAA=")))
                SaveRsfValue(recordKey, a, FetchMedModifier1());

            // Modifiers one to four are tested separately, so a bad second modifier is recorded
            // even when the first one is valid.
            if (!RegexMatches(GetMedModifier1(a), modifierPattern))
                SaveRsfValue(recordKey, a, FetchBillingRembAmc());

            if (!RegexMatches(GetMedModifier2(a), modifierPattern))
                SaveRsfValue(recordKey, a, FetchBillingRembNoemiRet());

            if (!RegexMatches(GetMedModifier3(a), modifierPattern))
                SaveRsfValue(recordKey, a, FetchBillingNatOpNoemiRet());

            if (!RegexMatches(GetMedModifier4(a), modifierPattern))
                SaveRsfValue(recordKey, a, FetchBillingGhsNumber());

            if (!RegexMatches(GetMedAssocNonPrev(a), StringDecoder.ac("XgBbADEALQA1ACAAXQAkAA==")))
                SaveRsfValue(recordKey, a, FetchMedCcamCode());

            if (!RegexMatches(GetMedRembExceptionCode(a), StringDecoder.ac("")))
                SaveRsfValue(recordKey, a, FetchMedRembExceptionCode());

            // The tooth number checks run in order from 1 to 16, and each failure records its own
            // entry.
            if (!RegexMatches(GetMedDentNumber1(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchCachedValue());
            if (!RegexMatches(GetMedDentNumber2(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber1());
            if (!RegexMatches(GetMedDentNumber3(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber4());
            if (!RegexMatches(GetMedDentNumber4(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber5());
            if (!RegexMatches(GetMedDentNumber5(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber6());
            if (!RegexMatches(GetMedDentNumber6(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber7());
            if (!RegexMatches(GetMedDentNumber7(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber8());
            if (!RegexMatches(GetMedDentNumber8(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber9());
            if (!RegexMatches(GetMedDentNumber9(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber10());
            if (!RegexMatches(GetMedDentNumber10(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber11());
            if (!RegexMatches(GetMedDentNumber11(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber12());
            if (!RegexMatches(GetMedDentNumber12(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber13());
            if (!RegexMatches(GetMedDentNumber13(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber14());
            if (!RegexMatches(GetMedDentNumber14(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber15());
            if (!RegexMatches(GetMedDentNumber15(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber16());
            if (!RegexMatches(GetMedDentNumber16(a), dentPattern))
                SaveRsfValue(recordKey, a, FetchMedDentNumber17());

            // The text is rebuilt by reading the fields again through the same getters. This
            // method adds no separators of its own, so the order of these calls fixes the layout
            // of the returned string.
            var builder = new StringBuilder();
            AppendText(builder, GetNumEntree(a));
            AppendText(builder, GetNumFacture(a));
            // A fixed literal sits between the GetNumFacture value and the GetNumFinessJur value.
            // It must keep this position if the sequence is changed.
            AppendText(builder, StringDecoder.ac("TQA="));
            AppendText(builder, GetNumFinessJur(a));
            AppendText(builder, GetNumFinessEtab(a));
            AppendText(builder, GetNumEntree(a));
            AppendText(builder, GetNumImmat(a));
            AppendText(builder, GetCleImmat(a));
            AppendText(builder, GetRangBeneficiaire(a));
            AppendText(builder, GetNumFacture(a));
            AppendText(builder, GetMedTreatmentMode(a));
            AppendText(builder, GetMedServiceDiscipline(a));
            // The date contributes two pieces here: its first two characters, then the
            // GetMoisAnDate result for the whole date.
            AppendText(builder, SubstringOf(GetMedDate(a), 0, 2));
            AppendText(builder, GetMoisAnDate(GetMedDate(a)));
            // The full CCAM code is appended, even though only its first seven characters were
            // checked above.
            AppendText(builder, GetMedCcamCode(a));
            AppendText(builder, GetMedExtDocument(a));
            AppendText(builder, GetMedActivity(a));
            AppendText(builder, GetMedPhase(a));
            AppendText(builder, GetMedModifier1(a));
            AppendText(builder, GetMedModifier2(a));
            AppendText(builder, GetMedModifier3(a));
            AppendText(builder, GetMedModifier4(a));
            AppendText(builder, GetMedAssocNonPrev(a));
            AppendText(builder, GetMedRembExceptionCode(a));
            AppendText(builder, GetMedDentNumber1(a));
            AppendText(builder, GetMedDentNumber2(a));
            AppendText(builder, GetMedDentNumber3(a));
            AppendText(builder, GetMedDentNumber4(a));
            AppendText(builder, GetMedDentNumber5(a));
            AppendText(builder, GetMedDentNumber6(a));
            AppendText(builder, GetMedDentNumber7(a));
            AppendText(builder, GetMedDentNumber8(a));
            AppendText(builder, GetMedDentNumber9(a));
            AppendText(builder, GetMedDentNumber10(a));
            AppendText(builder, GetMedDentNumber11(a));
            AppendText(builder, GetMedDentNumber12(a));
            AppendText(builder, GetMedDentNumber13(a));
            AppendText(builder, GetMedDentNumber14(a));
            AppendText(builder, GetMedDentNumber15(a));
            AppendText(builder, GetMedDentNumber16(a));
            // The string is returned whether or not any check failed. Failures are visible only
            // through what SaveRsfValue recorded.
            return builder.ToString();
        }
    }
}
