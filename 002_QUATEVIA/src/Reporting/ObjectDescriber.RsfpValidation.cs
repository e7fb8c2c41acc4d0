/*
 * Validates one record field by field, then flattens it into a single string. Each field is read
 * through its own accessor and checked against a pattern taken from the string table or from
 * Constants.Formats. Any failure is passed to ReportError with a string-table value, the record
 * and an error message specific to that field. Afterwards the same accessors feed a StringBuilder
 * in a fixed order, so the output layout depends only on the order of the Append calls. The valid
 * and dateValid flags are never read while the string is built.
 */
namespace Reporting {
    internal partial class ObjectDescriber {
        /// <summary>
        /// This attribute stops the JIT from inlining Describe into its callers, so it always runs
        /// as its own method frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Describe(object record) {
            bool valid;
            bool dateValid;
            System.Text.StringBuilder builder;
            // valid is reused for every format check and overwritten each time, so it only holds
            // the result of the latest check.
            valid = MatchesFormat(GetRsfpRecordType(record), StringResources.StringTable.Get(16774));
            if (!valid) {
                ReportError(StringResources.StringTable.Get(16822), record, GetErrorFmtRecordType());
            }
            valid = MatchesFormat(GetRsfpFiness(record), StringResources.StringTable.Get(16834));
            if (!valid) {
                ReportError(StringResources.StringTable.Get(16882), record, GetErrorFmtFiness());
            }
            // Only the registration number takes its pattern from a constant; every other field's
            // pattern comes from the string table.
            valid = MatchesFormat(GetRsfpRegistrationNumber(record), Constants.Formats.RegistrationNumberPattern);
            if (!valid) {
                ReportError(StringResources.StringTable.Get(16894), record, GetErrorFmtRegistrationNumber());
            }
            valid = MatchesFormat(GetRsfpEntryNumber(record), StringResources.StringTable.Get(16906));
            if (!valid) {
                ReportError(StringResources.StringTable.Get(16964), record, GetErrorFmtEntryNumber());
            }
            // Besides its format, the entry number must also equal the expected entry number read
            // from the same record. A mismatch is reported with its own error, separate from the
            // format error above.
            valid = AreEqual(GetRsfpEntryNumber(record), GetRsfpExpectedEntryNumber(record));
            if (!valid) {
                ReportError(StringResources.StringTable.Get(16976), record, GetErrorEntryNumberMismatch());
            }
            valid = MatchesFormat(GetRsfpInvoiceNumber(record), StringResources.StringTable.Get(16988));
            if (!valid) {
                ReportError(StringResources.StringTable.Get(17006), record, GetErrorFmtInvoiceNumber());
            }
            valid = MatchesFormat(GetRsfpStayNumber(record), StringResources.StringTable.Get(17018));
            // The stay number gets a value check only when its format passes. A well-formed stay
            // number equal to the string-table value at 17048 is still rejected, with a value
            // error rather than a format error.
            if (valid) {
                if (IsEqualTo(GetRsfpStayNumber(record), StringResources.StringTable.Get(17048))) {
                    ReportError(StringResources.StringTable.Get(17070), record, GetErrorValStayNumber());
                }
            } else {
                // A badly formed stay number reports only the format error and skips the value
                // check.
                ReportError(StringResources.StringTable.Get(17036), record, GetErrorFmtStayNumber());
            }
            // The start date is checked as a real date rather than against a pattern, and its
            // result goes in dateValid so the format results in valid stay separate.
            dateValid = IsValidDate(GetRsfpStayStartDate(record));
            if (!dateValid) {
                ReportError(StringResources.StringTable.Get(17082), record, GetErrorValStayStartDate());
            }
            valid = MatchesFormat(GetRsfpLppRefCode(record), StringResources.StringTable.Get(17094));
            if (!valid) {
                ReportError(StringResources.StringTable.Get(17124), record, GetErrorFmtLppCode());
            }
            valid = MatchesFormat(GetRsfpQuantity(record), StringResources.StringTable.Get(17136));
            if (!valid) {
                ReportError(StringResources.StringTable.Get(17154), record, GetErrorFmtQuantity());
            }
            valid = MatchesFormat(GetRsfpLppRefTariff(record), StringResources.StringTable.Get(17166));
            if (!valid) {
                ReportError(StringResources.StringTable.Get(17184), record, GetErrorFmtTarifRefLpp());
            }
            valid = MatchesFormat(GetRsfpTotalInvoice(record), StringResources.StringTable.Get(17196));
            if (!valid) {
                ReportError(StringResources.StringTable.Get(17214), record, GetErrorFmtTotalInvoice());
            }
            valid = MatchesFormat(GetRsfpUnitPrice(record), StringResources.StringTable.Get(17226));
            if (!valid) {
                ReportError(StringResources.StringTable.Get(17244), record, GetErrorFmtPurchaseUnitPrice());
            }
            valid = MatchesFormat(GetRsfpUnitIndemnityGap(record), StringResources.StringTable.Get(17256));
            if (!valid) {
                ReportError(StringResources.StringTable.Get(17274), record, GetErrorFmtUnitIndemnityGap());
            }
            valid = MatchesFormat(GetRsfpTotalIndemnityGap(record), StringResources.StringTable.Get(17286));
            if (!valid) {
                ReportError(StringResources.StringTable.Get(17304), record, GetErrorFmtTotalIndemnityGap());
            }
            // The leading registration number, stay number and string-table value form a prefix.
            // The full field list follows it, so the registration number and stay number each
            // appear twice in the output.
            builder = new System.Text.StringBuilder();
            builder.Append(GetRsfpRegistrationNumber(record));
            builder.Append(GetRsfpStayNumber(record));
            builder.Append(StringResources.StringTable.Get(17316));
            builder.Append(GetRsfpRecordType(record));
            builder.Append(GetRsfpFiness(record));
            builder.Append(GetRsfpRegistrationNumber(record));
            builder.Append(GetRsfpEntryNumber(record));
            builder.Append(GetRsfpExpectedEntryNumber(record));
            builder.Append(GetRsfpInvoiceNumber(record));
            builder.Append(GetRsfpStayNumber(record));
            // The first two characters of the raw start date go in before the converted date.
            builder.Append(SubstringOf(GetRsfpStayStartDate(record), 0, 2));
            builder.Append(ConvertDate(GetRsfpStayStartDate(record)));
            builder.Append(GetRsfpLppRefCode(record));
            // Quantity and amounts pass through FormatNumber. The type, identifiers and LPP code
            // are appended as read.
            builder.Append(FormatNumber(GetRsfpQuantity(record)));
            builder.Append(FormatNumber(GetRsfpLppRefTariff(record)));
            builder.Append(FormatNumber(GetRsfpTotalInvoice(record)));
            builder.Append(FormatNumber(GetRsfpUnitPrice(record)));
            builder.Append(FormatNumber(GetRsfpUnitIndemnityGap(record)));
            builder.Append(FormatNumber(GetRsfpTotalIndemnityGap(record)));
            // The string is built from the raw field values whatever the checks above reported.
            return builder.ToString();
        }
    }
}
