/*
 * Checks one record field by field and then flattens it into a single string. Each field gets a
 * format match, a key check, a date check or a lookup, and each failed check calls AddError with a
 * message from StringResources.StringTable, the record and an error code. A failed check never
 * stops the run, so one record can collect several errors. After the checks, the fields are
 * appended in a fixed order, with numeric fields passed through FormatNumber. The string is
 * returned whether or not any errors were recorded.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Quatevia.Pmsi.Paprica.Metier;

namespace Reporting
{
	internal partial class ObjectDescriber
	{
		/// <summary>
		/// The attribute keeps the JIT from inlining this method into its callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string Describe3(object record)
		{
			// Every check below runs on its own, and AddError calls happen in field order, so one
			// record can report many errors in a single pass.
			if (!MatchesFormat(GetRsfbRecordType(record), StringResources.StringTable.GetString(14540)))
			{
				AddError(StringResources.StringTable.GetString(14588), record, GetErrorFmtRecordType());
			}
			if (!MatchesFormat(GetRsfbSequenceNumber(record), StringResources.StringTable.GetString(14600)))
			{
				AddError(StringResources.StringTable.GetString(14648), record, GetErrorFmtSequenceNumber());
			}
			if (!MatchesFormat(GetRsfbFinessNumber(record), Constants.Patterns.Finess))
			{
				AddError(StringResources.StringTable.GetString(14660), record, GetErrorValFinessNumber());
			}
			if (!MatchesFormat(GetRsfbInsuredNumber(record), StringResources.StringTable.GetString(14672)))
			{
				AddError(StringResources.StringTable.GetString(14730), record, GetErrorFmtInsuredNumber());
			}
			// The key is checked against the insured number even when that number failed its
			// format check above, so a malformed number can yield both errors.
			if (!IsKeyValid(GetRsfbInsuredNumber(record), GetRsfbInsuredKey(record)))
			{
				AddError(StringResources.StringTable.GetString(14742), record, GetErrorValInsuredKey());
			}
			if (!MatchesFormat(GetRsfbBeneficiaryRank(record), StringResources.StringTable.GetString(14754)))
			{
				AddError(StringResources.StringTable.GetString(14772), record, GetErrorFmtBeneficiaryRank());
			}
			// Format and value errors exclude each other through else-if. A value that fails the
			// format is never compared with the string-table value at 42, so this field reports at
			// most one error.
			if (!MatchesFormat(GetRsfbEntryNumber(record), StringResources.StringTable.GetString(14784)))
			{
				AddError(StringResources.StringTable.GetString(14802), record, GetErrorFmtEntryNumber());
			}
			else if (IsSame(GetRsfbEntryNumber(record), StringResources.StringTable.GetString(14814)))
			{
				AddError(StringResources.StringTable.GetString(14836), record, GetErrorValEntryNumber());
			}
			if (!MatchesFormat(GetRsfbTreatmentMode(record), StringResources.StringTable.GetString(14848)))
			{
				AddError(StringResources.StringTable.GetString(15002), record, GetErrorValMt());
			}
			if (!MatchesFormat(GetRsfbDisciplinePrestat(record), StringResources.StringTable.GetString(15014)))
			{
				AddError(StringResources.StringTable.GetString(15032), record, GetErrorFmtDmt());
			}

			// The start-date result is kept because it gates the date-order check further down.
			bool startDateValid = IsValidDate(GetRsfbStayStartDate(record));
			if (!startDateValid)
			{
				AddError(StringResources.StringTable.GetString(15044), record, GetErrorValStayStartDate());
			}
			bool endDateValid = IsValidDate(GetRsfbStayEndDate(record));
			bool bothDatesValid = startDateValid && endDateValid;
			// An invalid end date is reported only when it differs from a string-table value. An
			// end date equal to that value raises no error here. If it also fails IsValidDate,
			// bothDatesValid is false and the order check is skipped.
			if (IsDifferent(GetRsfbStayEndDate(record), StringResources.StringTable.GetString(15056)) && !endDateValid)
			{
				AddError(StringResources.StringTable.GetString(15076), record, GetErrorValStayEndDate());
			}
			else if (bothDatesValid)
			{
				// Parsing happens only in this branch, after both dates passed IsValidDate, so
				// ParseDate receives only strings that validated.
				DateTime startDate = ParseDate(GetRsfbStayStartDate(record));
				DateTime endDate = ParseDate(GetRsfbStayEndDate(record));
				if (IsAfter(startDate, endDate))
				{
					// This error is only possible when neither date produced a validity error.
					AddError(StringResources.StringTable.GetString(15088), record, GetErrorValStayDateOrder());
				}
			}

			// The act code is checked with IsActCodeValid against sessionContext and a path built
			// from RepAppli.Ref and a string-table segment, not with a pattern.
			if (!IsActCodeValid(sessionContext, GetRsfbActCode(record), CombinePath(RepAppli.Ref, StringResources.StringTable.GetString(15100))))
			{
				AddError(StringResources.StringTable.GetString(15136), record, GetErrorValActCode());
			}
			// Quantity follows the same pattern as entry number. A format failure at 82 excludes
			// the value check at 84.
			if (!MatchesFormat(GetRsfbQuantity(record), StringResources.StringTable.GetString(15148)))
			{
				AddError(StringResources.StringTable.GetString(15166), record, GetErrorFmtQuantity());
			}
			else if (IsSame(GetRsfbQuantity(record), StringResources.StringTable.GetString(15178)))
			{
				AddError(StringResources.StringTable.GetString(15188), record, GetErrorValQuantity());
			}
			if (!MatchesFormat(GetRsfbExoJustification(record), StringResources.StringTable.GetString(15200)))
			{
				AddError(StringResources.StringTable.GetString(15222), record, GetErrorValExoJustification());
			}
			if (!MatchesFormat(GetRsfbCoefficient(record), StringResources.StringTable.GetString(15234)))
			{
				AddError(StringResources.StringTable.GetString(15252), record, GetErrorFmtCoefficient());
			}
			if (!MatchesFormat(GetRsfbCodPchfj(record), StringResources.StringTable.GetString(15264)))
			{
				AddError(StringResources.StringTable.GetString(15284), record, GetErrorValCpc());
			}
			if (!MatchesFormat(GetRsfbCoefMcoHad(record), StringResources.StringTable.GetString(15296)))
			{
				AddError(StringResources.StringTable.GetString(15314), record, GetErrorFmtCoefMco());
			}
			if (!MatchesFormat(GetRsfbUnitPrice(record), StringResources.StringTable.GetString(15326)))
			{
				AddError(StringResources.StringTable.GetString(15344), record, GetErrorFmtUnitPrice());
			}
			if (!MatchesFormat(GetRsfbBaseRefundAmount(record), StringResources.StringTable.GetString(15356)))
			{
				AddError(StringResources.StringTable.GetString(15374), record, GetErrorFmtMbr());
			}
			if (!MatchesFormat(GetRsfbServiceRate(record), StringResources.StringTable.GetString(15386)))
			{
				AddError(StringResources.StringTable.GetString(15404), record, GetErrorFmtRefundRate());
			}
			if (!MatchesFormat(GetRsfbRefundAmountAmo(record), StringResources.StringTable.GetString(15416)))
			{
				AddError(StringResources.StringTable.GetString(15434), record, GetErrorFmtRefundAmount());
			}
			if (!MatchesFormat(GetRsfbTotalExpense(record), StringResources.StringTable.GetString(15446)))
			{
				AddError(StringResources.StringTable.GetString(15464), record, GetErrorFmtTotalExpense());
			}
			if (!MatchesFormat(GetRsfbRefundAmountAmc(record), StringResources.StringTable.GetString(15476)))
			{
				AddError(StringResources.StringTable.GetString(15494), record, GetErrorFmtRefundAmountAmc());
			}
			if (!MatchesFormat(GetRsfbRefundNoemieRet(record), StringResources.StringTable.GetString(15506)))
			{
				AddError(StringResources.StringTable.GetString(15524), record, GetErrorFmtRefundNoemie());
			}
			if (!MatchesFormat(GetRsfbNatOpNoemieRet(record), StringResources.StringTable.GetString(15536)))
			{
				AddError(StringResources.StringTable.GetString(15688), record, GetErrorValNatOpNoemie());
			}

			// The string is built from the raw field values even when errors were recorded. Errors
			// leave only through AddError, not through the return value.
			StringBuilder stringBuilder = new StringBuilder();
			// Finess number and entry number are written twice. They first form a leading prefix
			// followed by a string-table value, then appear again in field order.
			Append(stringBuilder, GetRsfbFinessNumber(record));
			Append(stringBuilder, GetRsfbEntryNumber(record));
			Append(stringBuilder, StringResources.StringTable.GetString(15700));
			Append(stringBuilder, GetRsfbRecordType(record));
			Append(stringBuilder, GetRsfbSequenceNumber(record));
			Append(stringBuilder, GetRsfbFinessNumber(record));
			Append(stringBuilder, GetRsfbInsuredNumber(record));
			Append(stringBuilder, GetRsfbInsuredKey(record));
			Append(stringBuilder, GetRsfbBeneficiaryRank(record));
			Append(stringBuilder, GetRsfbEntryNumber(record));
			Append(stringBuilder, GetRsfbTreatmentMode(record));
			Append(stringBuilder, GetRsfbDisciplinePrestat(record));
			// Each stay date adds the first two characters from Extract(value, 0, 2), followed by
			// the result of ConvertDate on the same value.
			Append(stringBuilder, Extract(GetRsfbStayStartDate(record), 0, 2));
			Append(stringBuilder, ConvertDate(GetRsfbStayStartDate(record)));
			Append(stringBuilder, Extract(GetRsfbStayEndDate(record), 0, 2));
			Append(stringBuilder, ConvertDate(GetRsfbStayEndDate(record)));
			Append(stringBuilder, GetRsfbActCode(record));
			// Quantity, coefficients, price, amounts and rates go through FormatNumber. Codes and
			// identifiers are appended as read.
			Append(stringBuilder, FormatNumber(GetRsfbQuantity(record)));
			Append(stringBuilder, GetRsfbExoJustification(record));
			Append(stringBuilder, FormatNumber(GetRsfbCoefficient(record)));
			Append(stringBuilder, GetRsfbCodPchfj(record));
			Append(stringBuilder, FormatNumber(GetRsfbCoefMcoHad(record)));
			Append(stringBuilder, FormatNumber(GetRsfbUnitPrice(record)));
			Append(stringBuilder, FormatNumber(GetRsfbBaseRefundAmount(record)));
			Append(stringBuilder, FormatNumber(GetRsfbServiceRate(record)));
			Append(stringBuilder, FormatNumber(GetRsfbRefundAmountAmo(record)));
			Append(stringBuilder, FormatNumber(GetRsfbTotalExpense(record)));
			Append(stringBuilder, FormatNumber(GetRsfbRefundAmountAmc(record)));
			// The GHS number is appended without any check in this method.
			Append(stringBuilder, GetRsfbGhsNumber(record));
			Append(stringBuilder, FormatNumber(GetRsfbRefundNoemieRet(record)));
			Append(stringBuilder, GetRsfbNatOpNoemieRet(record));
			// The fields are appended by Append with no separator added by this method.
			return stringBuilder.ToString();
		}
	}
}
