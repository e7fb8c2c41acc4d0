namespace Reporting {
    internal partial class ObjectDescriber {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Describe(object a) {
            bool b;
            bool f;
            System.Text.StringBuilder g;
            b = MatchesFormat(GetRsfpRecordType(a), StringResources.StringTable.Get(16774));
            if (!b) {
                ReportError(StringResources.StringTable.Get(16822), a, GetErrorFmtRecordType());
            }
            b = MatchesFormat(GetRsfpFiness(a), StringResources.StringTable.Get(16834));
            if (!b) {
                ReportError(StringResources.StringTable.Get(16882), a, GetErrorFmtFiness());
            }
            b = MatchesFormat(GetRsfpRegistrationNumber(a), Constants.Formats.RegistrationNumberPattern);
            if (!b) {
                ReportError(StringResources.StringTable.Get(16894), a, GetErrorFmtRegistrationNumber());
            }
            b = MatchesFormat(GetRsfpEntryNumber(a), StringResources.StringTable.Get(16906));
            if (!b) {
                ReportError(StringResources.StringTable.Get(16964), a, GetErrorFmtEntryNumber());
            }
            // Beyond its own format check, the entry number must equal the expected entry number
            // carried in the same record; a mismatch is reported on its own.
            b = AreEqual(GetRsfpEntryNumber(a), GetRsfpExpectedEntryNumber(a));
            if (!b) {
                ReportError(StringResources.StringTable.Get(16976), a, GetErrorEntryNumberMismatch());
            }
            b = MatchesFormat(GetRsfpInvoiceNumber(a), StringResources.StringTable.Get(16988));
            if (!b) {
                ReportError(StringResources.StringTable.Get(17006), a, GetErrorFmtInvoiceNumber());
            }
            b = MatchesFormat(GetRsfpStayNumber(a), StringResources.StringTable.Get(17018));
            if (b) {
                // The stay number is compared with a specific value only after its format passes,
                // so a malformed number gets the format error alone and never the value error as
                // well.
                if (IsEqualTo(GetRsfpStayNumber(a), StringResources.StringTable.Get(17048))) {
                    ReportError(StringResources.StringTable.Get(17070), a, GetErrorValStayNumber());
                }
            } else {
                ReportError(StringResources.StringTable.Get(17036), a, GetErrorFmtStayNumber());
            }
            // The start date is checked as a real date rather than against a pattern, and its
            // result goes in f so the format results in b stay separate.
            f = IsValidDate(GetRsfpStayStartDate(a));
            if (!f) {
                ReportError(StringResources.StringTable.Get(17082), a, GetErrorValStayStartDate());
            }
            b = MatchesFormat(GetRsfpLppRefCode(a), StringResources.StringTable.Get(17094));
            if (!b) {
                ReportError(StringResources.StringTable.Get(17124), a, GetErrorFmtLppCode());
            }
            b = MatchesFormat(GetRsfpQuantity(a), StringResources.StringTable.Get(17136));
            if (!b) {
                ReportError(StringResources.StringTable.Get(17154), a, GetErrorFmtQuantity());
            }
            b = MatchesFormat(GetRsfpLppRefTariff(a), StringResources.StringTable.Get(17166));
            if (!b) {
                ReportError(StringResources.StringTable.Get(17184), a, GetErrorFmtTarifRefLpp());
            }
            b = MatchesFormat(GetRsfpTotalInvoice(a), StringResources.StringTable.Get(17196));
            if (!b) {
                ReportError(StringResources.StringTable.Get(17214), a, GetErrorFmtTotalInvoice());
            }
            b = MatchesFormat(GetRsfpUnitPrice(a), StringResources.StringTable.Get(17226));
            if (!b) {
                ReportError(StringResources.StringTable.Get(17244), a, GetErrorFmtPurchaseUnitPrice());
            }
            b = MatchesFormat(GetRsfpUnitIndemnityGap(a), StringResources.StringTable.Get(17256));
            if (!b) {
                ReportError(StringResources.StringTable.Get(17274), a, GetErrorFmtUnitIndemnityGap());
            }
            b = MatchesFormat(GetRsfpTotalIndemnityGap(a), StringResources.StringTable.Get(17286));
            if (!b) {
                ReportError(StringResources.StringTable.Get(17304), a, GetErrorFmtTotalIndemnityGap());
            }
            // Field order in the output sets the fixed layout. Registration and stay numbers
            // appear at the front and again in their normal positions, so keep both copies when
            // reordering.
            g = new System.Text.StringBuilder();
            g.Append(GetRsfpRegistrationNumber(a));
            g.Append(GetRsfpStayNumber(a));
            g.Append(StringResources.StringTable.Get(17316));
            g.Append(GetRsfpRecordType(a));
            g.Append(GetRsfpFiness(a));
            g.Append(GetRsfpRegistrationNumber(a));
            g.Append(GetRsfpEntryNumber(a));
            g.Append(GetRsfpExpectedEntryNumber(a));
            g.Append(GetRsfpInvoiceNumber(a));
            g.Append(GetRsfpStayNumber(a));
            // The first two characters of the raw start date come before the converted date.
            g.Append(SubstringOf(GetRsfpStayStartDate(a), 0, 2));
            g.Append(ConvertDate(GetRsfpStayStartDate(a)));
            g.Append(GetRsfpLppRefCode(a));
            // Numeric fields pass through FormatNumber so the line gets a consistent width for
            // each amount.
            g.Append(FormatNumber(GetRsfpQuantity(a)));
            g.Append(FormatNumber(GetRsfpLppRefTariff(a)));
            g.Append(FormatNumber(GetRsfpTotalInvoice(a)));
            g.Append(FormatNumber(GetRsfpUnitPrice(a)));
            g.Append(FormatNumber(GetRsfpUnitIndemnityGap(a)));
            g.Append(FormatNumber(GetRsfpTotalIndemnityGap(a)));
            return g.ToString();
        }
    }
}
