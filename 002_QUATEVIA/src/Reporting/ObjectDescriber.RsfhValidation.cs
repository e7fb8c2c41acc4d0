/*
 * Checks each field of one record, read through the GetRsfh accessors, against a pattern or rule.
 * Each failed check records a format error, and checking goes on with the next field. After all
 * checks, it joins the fields in a fixed order with AppendField and returns the resulting string.
 * Failed checks never stop the output from being built.
 */
namespace Reporting {
    using System.Runtime.CompilerServices;
    using System.Text;

    internal partial class ObjectDescriber : object
    {
        /// <summary>
        /// The NoInlining attribute keeps the JIT from inlining this method into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DescribeValue(object value)
        {
            // Each field check follows the same shape: match the field against a pattern, and on
            // failure call RecordFormatError with a string-table entry, the whole record and that
            // field's error-format getter.
            bool valid = IsRegexMatch(GetRsfhFinessJur(value), StringResources.StringTable.STjqu4mCA(17322));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17370), value, GetErrorFmtFinessJur());
            }

            valid = IsRegexMatch(GetRsfhFinessEtab(value), StringResources.StringTable.STjqu4mCA(17382));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17430), value, GetErrorFmtFinessGeo());
            }

            // This is the only pattern in the method taken from Constants rather than from the
            // string table.
            valid = IsRegexMatch(GetRsfhEntryNumber(value), Constants.n.JTfqbwEd7);
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17442), value, GetErrorFmtNumEnt());
            }

            valid = IsRegexMatch(GetRsfhInsuredNumber(value), StringResources.StringTable.STjqu4mCA(17454));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17512), value, GetErrorFmtImmat());
            }

            // This check runs even when the number's format check above failed, so one bad number
            // can record two errors.
            valid = IsNirKeyValid(GetRsfhInsuredNumber(value), GetRsfhInsuredKey(value));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17524), value, GetErrorValCleImmat());
            }

            valid = IsRegexMatch(GetRsfhBeneficiaryRank(value), StringResources.StringTable.STjqu4mCA(17536));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17554), value, GetErrorFmtRang());
            }

            // The cf test in the else branch only runs when the format check passes, so a single
            // invoice number records at most one of these two errors.
            valid = IsRegexMatch(GetRsfhInvoiceNumber(value), StringResources.StringTable.STjqu4mCA(17566));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17584), value, GetErrorFmtNumFac());
            }
            else if (cf(GetRsfhInvoiceNumber(value), StringResources.StringTable.STjqu4mCA(17596)))
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17618), value, GetErrorValNumFac());
            }

            // The start date uses IsDateFormatValid instead of a regex, and its result goes into
            // its own flag.
            bool dateValid = IsDateFormatValid(GetRsfhStayStartDate(value));
            if (!dateValid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17630), value, GetErrorValStayStartDate());
            }

            valid = IsRegexMatch(GetRsfhUcdCode(value), StringResources.StringTable.STjqu4mCA(17642));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17660), value, GetErrorFmtUcdCode());
            }

            valid = IsRegexMatch(GetRsfhCoefficient(value), StringResources.StringTable.STjqu4mCA(17672));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17690), value, GetErrorFmtFractionCoefficient());
            }

            valid = IsRegexMatch(GetRsfhUnitPrice(value), StringResources.StringTable.STjqu4mCA(17702));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17720), value, GetErrorFmtPurchaseUnitPrice());
            }

            valid = IsRegexMatch(GetRsfhUnitIndemnityGap(value), StringResources.StringTable.STjqu4mCA(17732));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17750), value, GetErrorFmtUnitIndemnityGap());
            }

            valid = IsRegexMatch(GetRsfhTotalIndemnityGap(value), StringResources.StringTable.STjqu4mCA(17762));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17780), value, GetErrorFmtTotalIndemnityGap());
            }

            valid = IsRegexMatch(GetRsfhQuantity(value), StringResources.StringTable.STjqu4mCA(17792));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17810), value, GetErrorValQuantity());
            }

            valid = IsRegexMatch(GetRsfhTotalInvoice(value), StringResources.StringTable.STjqu4mCA(17822));
            if (!valid)
            {
                RecordFormatError(StringResources.StringTable.STjqu4mCA(17840), value, GetErrorFmtTotalInvoice());
            }

            // Output is built whatever the checks found, using the raw field values rather than
            // anything produced during validation.
            StringBuilder builder = new StringBuilder();
            // The entry and invoice numbers are appended here and again further down, so each
            // appears twice in the output.
            AppendField(builder, GetRsfhEntryNumber(value));
            AppendField(builder, GetRsfhInvoiceNumber(value));
            // A fixed string-table value takes the third position, between the leading numbers and
            // the identifying fields.
            AppendField(builder, StringResources.StringTable.STjqu4mCA(17852));
            AppendField(builder, GetRsfhFinessJur(value));
            AppendField(builder, GetRsfhFinessEtab(value));
            AppendField(builder, GetRsfhEntryNumber(value));
            AppendField(builder, GetRsfhInsuredNumber(value));
            AppendField(builder, GetRsfhInsuredKey(value));
            AppendField(builder, GetRsfhBeneficiaryRank(value));
            AppendField(builder, GetRsfhInvoiceNumber(value));
            // The start date is split across two fields: first its first two characters, so a date
            // string starting "07" gives "07", then FormatMonthYear's rendering of the same
            // string.
            AppendField(builder, TakeSubstring(GetRsfhStayStartDate(value), 0, 2));
            AppendField(builder, FormatMonthYear(GetRsfhStayStartDate(value)));
            AppendField(builder, GetRsfhUcdCode(value));
            // All six numeric fields from here to the end pass through SafeConvertToNumber rather
            // than being appended as raw text.
            AppendField(builder, SafeConvertToNumber(GetRsfhCoefficient(value)));
            AppendField(builder, SafeConvertToNumber(GetRsfhUnitPrice(value)));
            AppendField(builder, SafeConvertToNumber(GetRsfhUnitIndemnityGap(value)));
            AppendField(builder, SafeConvertToNumber(GetRsfhTotalIndemnityGap(value)));
            AppendField(builder, SafeConvertToNumber(GetRsfhQuantity(value)));
            AppendField(builder, SafeConvertToNumber(GetRsfhTotalInvoice(value)));
            // The returned string holds the fields in the order appended above.
            return builder.ToString();
        }
    }
}
