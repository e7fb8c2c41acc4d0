/*
 * Checks one record field by field and then flattens it into a single string. BuildReport reads
 * each value through its getter and tests it with a format pattern, a date check, a consistency
 * rule or a reference lookup. Each failure goes to AddError with the record and a specific error
 * value. No failure stops the run, so every check executes and the string is built even for a
 * record that raised errors.
 */
using System.Runtime.CompilerServices;
using System.Text;

namespace Reporting
{
	internal partial class ObjectDescriber
	{
		/// <summary>
		/// NoInlining makes the runtime keep this method as a separate call rather than folding it
		/// into its callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string BuildReport(object record)
		{
			// Every check has the same shape: read the value, test it, and on failure pass a
			// string-table key, the record and that field's own error value to AddError. The
			// checks are independent, so one field's failure never skips a later check.
			if (!MatchesFormat(GetRsfmRecordField1(record), StringResources.StringTable.Get(17858)))
				AddError(StringResources.StringTable.Get(17906), record, GetRecordField1Error());

			if (!MatchesFormat(GetRsfmRecordField2(record), StringResources.StringTable.Get(17918)))
				AddError(StringResources.StringTable.Get(17966), record, GetRecordField2Error());

			// This pattern comes from Constants.Patterns rather than the string table, so it is
			// changed there.
			if (!MatchesFormat(GetRsfmRecordField3(record), Constants.Patterns.RecordField3Pattern))
				AddError(StringResources.StringTable.Get(17978), record, GetRecordField3Error());

			if (!MatchesFormat(GetRsfmRecordField4(record), StringResources.StringTable.Get(17990)))
				AddError(StringResources.StringTable.Get(18048), record, GetRecordField4Error());

			// Field5 gets no format check of its own and is only tested together with Field4.
			// Field4's format check has already run by this point, so a malformed Field4 can raise
			// both errors.
			if (!AreConsistent(GetRsfmRecordField4(record), GetRsfmRecordField5(record)))
				AddError(StringResources.StringTable.Get(18060), record, GetRecordFieldConsistencyError());

			if (!MatchesFormat(GetRsfmRecordField6(record), StringResources.StringTable.Get(18072)))
				AddError(StringResources.StringTable.Get(18090), record, GetRecordField6Error());

			// Field7 is checked in two stages, so a record raises at most one of the two Field7
			// errors. For example, a badly formatted value gets only the format error from the
			// else branch and never reaches EqualsValue.
			if (MatchesFormat(GetRsfmRecordField7(record), StringResources.StringTable.Get(18102)))
			{
				if (EqualsValue(GetRsfmRecordField7(record), StringResources.StringTable.Get(18132)))
					AddError(StringResources.StringTable.Get(18154), record, GetRecordField7ValueError());
			}
			else
			{
				AddError(StringResources.StringTable.Get(18120), record, GetRecordField7Error());
			}

			if (!MatchesFormat(GetRsfmTreatmentMode(record), StringResources.StringTable.Get(18166)))
				AddError(StringResources.StringTable.Get(18320), record, GetErrorValMt());

			if (!MatchesFormat(GetRsfmDisciplinePrestat(record), StringResources.StringTable.Get(18332)))
				AddError(StringResources.StringTable.Get(18350), record, GetErrorFmtDmt());

			// The act date goes through IsValidDate instead of a pattern match.
			if (!IsValidDate(GetRsfmActDate(record)))
				AddError(StringResources.StringTable.Get(18362), record, GetErrorValActDate());

			// Only the first seven characters of the code are looked up, so a ten-character code
			// is judged by its first seven alone. The lookup also uses the shared sessionContext
			// and a reference path built from RepAppli.Ref and a string-table name.
			if (!IsCcamCodeValid(sessionContext, SubstringOf(GetRsfmCcamCode(record), 0, 7), CombinePath(Quatevia.Pmsi.Paprica.Metier.RepAppli.Ref, StringResources.StringTable.Get(18374))))
				AddError(StringResources.StringTable.Get(18396), record, GetErrorValCcam());

			if (!MatchesFormat(GetRsfmExtDocument(record), StringResources.StringTable.Get(18408)))
				AddError(StringResources.StringTable.Get(18434), record, GetErrorValExtDocument());

			if (!MatchesFormat(GetRsfmActivity(record), StringResources.StringTable.Get(18446)))
				AddError(StringResources.StringTable.Get(18470), record, GetErrorValActivity());

			if (!MatchesFormat(GetRsfmPhase(record), StringResources.StringTable.Get(18482)))
				AddError(StringResources.StringTable.Get(18500), record, GetErrorFmtPhase());

			if (!MatchesFormat(GetRsfmModifier1(record), StringResources.StringTable.Get(18512)))
				AddError(StringResources.StringTable.Get(18538), record, GetErrorFmtModifier1());

			if (!MatchesFormat(GetRsfmModifier2(record), StringResources.StringTable.Get(18550)))
				AddError(StringResources.StringTable.Get(18576), record, GetErrorFmtModifier2());

			if (!MatchesFormat(GetRsfmModifier3(record), StringResources.StringTable.Get(18588)))
				AddError(StringResources.StringTable.Get(18614), record, GetErrorFmtModifier3());

			if (!MatchesFormat(GetRsfmModifier4(record), StringResources.StringTable.Get(18626)))
				AddError(StringResources.StringTable.Get(18652), record, GetErrorFmtModifier4());

			if (!MatchesFormat(GetAssocNonPrev(record), StringResources.StringTable.Get(18664)))
				AddError(StringResources.StringTable.Get(18684), record, GetAssocError());

			if (!MatchesFormat(GetCodRembExcep(record), StringResources.StringTable.Get(18696)))
				AddError(StringResources.StringTable.Get(18714), record, GetCodRembExcepError());

			// The sixteen NumDent values are checked in sequence, each against its own pattern key
			// and with its own error value.
			if (!MatchesFormat(GetNumDent1(record), StringResources.StringTable.Get(18726)))
				AddError(StringResources.StringTable.Get(18772), record, GetNumDent1Error());

			if (!MatchesFormat(GetNumDent2(record), StringResources.StringTable.Get(18784)))
				AddError(StringResources.StringTable.Get(18830), record, GetNumDent2Error());

			if (!MatchesFormat(GetNumDent3(record), StringResources.StringTable.Get(18842)))
				AddError(StringResources.StringTable.Get(18888), record, GetNumDent3Error());

			if (!MatchesFormat(GetNumDent4(record), StringResources.StringTable.Get(18900)))
				AddError(StringResources.StringTable.Get(18946), record, GetNumDent4Error());

			if (!MatchesFormat(GetNumDent5(record), StringResources.StringTable.Get(18958)))
				AddError(StringResources.StringTable.Get(19004), record, GetNumDent5Error());

			if (!MatchesFormat(GetNumDent6(record), StringResources.StringTable.Get(19016)))
				AddError(StringResources.StringTable.Get(19062), record, GetNumDent6Error());

			if (!MatchesFormat(GetNumDent7(record), StringResources.StringTable.Get(19074)))
				AddError(StringResources.StringTable.Get(19120), record, GetNumDent7Error());

			if (!MatchesFormat(GetNumDent8(record), StringResources.StringTable.Get(19132)))
				AddError(StringResources.StringTable.Get(19178), record, GetNumDent8Error());

			if (!MatchesFormat(GetNumDent9(record), StringResources.StringTable.Get(19190)))
				AddError(StringResources.StringTable.Get(19236), record, GetNumDent9Error());

			if (!MatchesFormat(GetNumDent10(record), StringResources.StringTable.Get(19248)))
				AddError(StringResources.StringTable.Get(19294), record, GetNumDent10Error());

			if (!MatchesFormat(GetNumDent11(record), StringResources.StringTable.Get(19306)))
				AddError(StringResources.StringTable.Get(19352), record, GetNumDent11Error());

			if (!MatchesFormat(GetNumDent12(record), StringResources.StringTable.Get(19364)))
				AddError(StringResources.StringTable.Get(19410), record, GetNumDent12Error());

			if (!MatchesFormat(GetNumDent13(record), StringResources.StringTable.Get(19422)))
				AddError(StringResources.StringTable.Get(19468), record, GetNumDent13Error());

			if (!MatchesFormat(GetNumDent14(record), StringResources.StringTable.Get(19480)))
				AddError(StringResources.StringTable.Get(19526), record, GetNumDent14Error());

			if (!MatchesFormat(GetNumDent15(record), StringResources.StringTable.Get(19538)))
				AddError(StringResources.StringTable.Get(19584), record, GetNumDent15Error());

			if (!MatchesFormat(GetNumDent16(record), StringResources.StringTable.Get(19596)))
				AddError(StringResources.StringTable.Get(19642), record, GetNumDent16Error());

			// Building starts only after all checks have run. The order of the AppendValue calls
			// fixes the layout of the returned string, so inserting or moving a call shifts every
			// value after it.
			StringBuilder builder = new StringBuilder();
			// Field3 and Field7 are appended here, ahead of a fixed string-table value, and again
			// below in field order, so each appears twice in the output.
			AppendValue(builder, GetRsfmRecordField3(record));
			AppendValue(builder, GetRsfmRecordField7(record));
			AppendValue(builder, StringResources.StringTable.Get(19654));
			AppendValue(builder, GetRsfmRecordField1(record));
			AppendValue(builder, GetRsfmRecordField2(record));
			AppendValue(builder, GetRsfmRecordField3(record));
			AppendValue(builder, GetRsfmRecordField4(record));
			AppendValue(builder, GetRsfmRecordField5(record));
			AppendValue(builder, GetRsfmRecordField6(record));
			AppendValue(builder, GetRsfmRecordField7(record));
			AppendValue(builder, GetRsfmTreatmentMode(record));
			AppendValue(builder, GetRsfmDisciplinePrestat(record));
			// The act date is written twice: first its leading two characters as stored, then the
			// whole date passed through FormatDate.
			AppendValue(builder, SubstringOf(GetRsfmActDate(record), 0, 2));
			AppendValue(builder, FormatDate(GetRsfmActDate(record)));
			// The full code is appended here, not just the seven characters that were checked
			// above.
			AppendValue(builder, GetRsfmCcamCode(record));
			AppendValue(builder, GetRsfmExtDocument(record));
			AppendValue(builder, GetRsfmActivity(record));
			AppendValue(builder, GetRsfmPhase(record));
			AppendValue(builder, GetRsfmModifier1(record));
			AppendValue(builder, GetRsfmModifier2(record));
			AppendValue(builder, GetRsfmModifier3(record));
			AppendValue(builder, GetRsfmModifier4(record));
			AppendValue(builder, GetAssocNonPrev(record));
			AppendValue(builder, GetCodRembExcep(record));
			// The NumDent values close the string in ascending order from 1 to 16.
			AppendValue(builder, GetNumDent1(record));
			AppendValue(builder, GetNumDent2(record));
			AppendValue(builder, GetNumDent3(record));
			AppendValue(builder, GetNumDent4(record));
			AppendValue(builder, GetNumDent5(record));
			AppendValue(builder, GetNumDent6(record));
			AppendValue(builder, GetNumDent7(record));
			AppendValue(builder, GetNumDent8(record));
			AppendValue(builder, GetNumDent9(record));
			AppendValue(builder, GetNumDent10(record));
			AppendValue(builder, GetNumDent11(record));
			AppendValue(builder, GetNumDent12(record));
			AppendValue(builder, GetNumDent13(record));
			AppendValue(builder, GetNumDent14(record));
			AppendValue(builder, GetNumDent15(record));
			AppendValue(builder, GetNumDent16(record));
			// The result holds only the field values. Whether the record passed its checks is
			// known only through the AddError calls above.
			return builder.ToString();
		}
	}
}
