/*
 * Checks one record object field by field and then renders it as a single line of text. Each check
 * reads a field through a GetRsfc accessor and compares it through IsMatch, or a related helper,
 * with a string-table entry or a constant. On failure it passes a string-table message, the entity
 * and a field-specific error descriptor to AddError. No failed check stops the method, so the text
 * is built even for an invalid record. Besides its argument, the method reads sessionContext and
 * RepAppli.Ref for the act-code lookup.
 */
using System.Text;
using Quatevia.Pmsi.Paprica.Metier;
using StringResources;

namespace Reporting
{
    internal partial class ObjectDescriber
    {
        /// <summary>
        /// Returns only the rendered line; validation failures are not part of the result and reach
        /// the caller solely through AddError.
        /// </summary>
        public static string Describe2(object entity)
        {
            // Reused by every check; each result is tested right after it is set, so no earlier
            // outcome carries into a later test.
            bool valide;
            bool dateValide;
            StringBuilder sb;

            valide = IsMatch(GetRsfcFieldA(entity), StringTable.GetString(15706));
            if (!valide) { AddError(StringTable.GetString(15754), entity, GetErrorFmtFieldA()); }

            valide = IsMatch(GetRsfcFieldB(entity), StringTable.GetString(15766));
            if (!valide) { AddError(StringTable.GetString(15814), entity, GetErrorFmtFieldB()); }

            // Unlike its neighbours, this field is compared with a constant pattern rather than a
            // string-table entry.
            valide = IsMatch(GetRsfcFieldC(entity), Constants.Patterns.RecordType);
            if (!valide) { AddError(StringTable.GetString(15826), entity, GetErrorFmtFieldC()); }

            valide = IsMatch(GetRsfcFieldD(entity), StringTable.GetString(15838));
            if (!valide) { AddError(StringTable.GetString(15896), entity, GetErrorFmtFieldD()); }

            // Cross-field check of D against E. It runs even when D failed its own format check
            // just above, so one bad D can produce two errors.
            valide = AreFieldsConsistent(GetRsfcFieldD(entity), GetRsfcFieldE(entity));
            if (!valide) { AddError(StringTable.GetString(15908), entity, GetErrorValFieldE()); }

            valide = IsMatch(GetRsfcFieldF(entity), StringTable.GetString(15920));
            if (!valide) { AddError(StringTable.GetString(15938), entity, GetErrorFmtFieldF()); }

            // Format comes first. The value test in the else branch runs only for a well-formed G,
            // so a malformed G yields one error, not two.
            valide = IsMatch(GetRsfcFieldG(entity), StringTable.GetString(15950));
            if (!valide)
            {
                AddError(StringTable.GetString(15968), entity, GetErrorFmtFieldG());
            }
            else if (TestValue(GetRsfcFieldG(entity), StringTable.GetString(15980)))
            {
                AddError(StringTable.GetString(16002), entity, GetErrorValFieldG());
            }

            valide = IsMatch(GetRsfcTreatmentMode(entity), StringTable.GetString(16014));
            if (!valide) { AddError(StringTable.GetString(16168), entity, GetErrorValMt()); }

            valide = IsMatch(GetRsfcDisciplinePrestat(entity), StringTable.GetString(16180));
            if (!valide) { AddError(StringTable.GetString(16198), entity, GetErrorFmtDmt()); }

            valide = IsMatch(GetRsfcExoJustification(entity), StringTable.GetString(16210));
            if (!valide) { AddError(StringTable.GetString(16232), entity, GetErrorValExoJustification()); }

            // The date result gets its own flag, but it only drives this error; the date is still
            // appended below whatever the outcome.
            dateValide = IsValidDate(GetRsfcActDate(entity));
            if (!dateValide) { AddError(StringTable.GetString(16244), entity, GetErrorValActDate()); }

            // The act code is checked against a reference resource whose path joins RepAppli.Ref
            // with a string-table entry, with the shared sessionContext passed along.
            valide = IsActCodeValid(sessionContext, GetRsfcActCode(entity), CombinePath(RepAppli.Ref, StringTable.GetString(16256)));
            if (!valide) { AddError(StringTable.GetString(16292), entity, GetErrorValActCode()); }

            valide = IsMatch(GetRsfcQuantity(entity), StringTable.GetString(16304));
            if (!valide) { AddError(StringTable.GetString(16322), entity, GetErrorValQuantity()); }

            valide = IsMatch(GetRsfcCoefficient(entity), StringTable.GetString(16334));
            if (!valide) { AddError(StringTable.GetString(16352), entity, GetErrorFmtCoefficient()); }

            valide = IsMatch(GetRsfcCount(entity), StringTable.GetString(16364));
            if (!valide) { AddError(StringTable.GetString(16382), entity, GetErrorFmtDenombrement()); }

            valide = IsMatch(GetRsfcUnitPrice(entity), StringTable.GetString(16394));
            if (!valide) { AddError(StringTable.GetString(16412), entity, GetErrorFmtUnitPrice()); }

            valide = IsMatch(GetRsfcBaseRefundAmount(entity), StringTable.GetString(16424));
            if (!valide) { AddError(StringTable.GetString(16442), entity, GetErrorFmtMbr()); }

            valide = IsMatch(GetRsfcRefundRate(entity), StringTable.GetString(16454));
            if (!valide) { AddError(StringTable.GetString(16472), entity, GetErrorFmtRefundRate()); }

            valide = IsMatch(GetRsfcRefundAmountAmo(entity), StringTable.GetString(16484));
            if (!valide) { AddError(StringTable.GetString(16502), entity, GetErrorFmtRefundAmount()); }

            valide = IsMatch(GetRsfcHonorary(entity), StringTable.GetString(16514));
            if (!valide) { AddError(StringTable.GetString(16532), entity, GetErrorFmtHonorary()); }

            valide = IsMatch(GetRsfcRefundAmountAmc(entity), StringTable.GetString(16544));
            if (!valide) { AddError(StringTable.GetString(16562), entity, GetErrorFmtRefundAmountAmc()); }

            valide = IsMatch(GetRsfcRefundNoemieRet(entity), StringTable.GetString(16574));
            if (!valide) { AddError(StringTable.GetString(16592), entity, GetErrorFmtRefundNoemie()); }

            valide = IsMatch(GetRsfcNatOpNoemieRet(entity), StringTable.GetString(16604));
            if (!valide) { AddError(StringTable.GetString(16756), entity, GetErrorValNatOpNoemie()); }

            // Assembly starts only after all checks have run. The order of the appends below fixes
            // the layout of the output.
            sb = new StringBuilder();
            // C and G open the line, followed by a string-table literal, before the full run of
            // fields from A onward, so C and G each appear twice in the output.
            Append(sb, GetRsfcFieldC(entity));
            Append(sb, GetRsfcFieldG(entity));
            Append(sb, StringTable.GetString(16768));
            Append(sb, GetRsfcFieldA(entity));
            Append(sb, GetRsfcFieldB(entity));
            Append(sb, GetRsfcFieldC(entity));
            Append(sb, GetRsfcFieldD(entity));
            Append(sb, GetRsfcFieldE(entity));
            Append(sb, GetRsfcFieldF(entity));
            Append(sb, GetRsfcFieldG(entity));
            Append(sb, GetRsfcTreatmentMode(entity));
            Append(sb, GetRsfcDisciplinePrestat(entity));
            Append(sb, GetRsfcExoJustification(entity));
            // A two-character slice from the start of the act date is written as read, then the
            // whole date again through FormatDate.
            Append(sb, GetSubstring(GetRsfcActDate(entity), 0, 2));
            Append(sb, FormatDate(GetRsfcActDate(entity)));
            Append(sb, GetRsfcActCode(entity));
            // Numeric fields from here on pass through FormatAmount, while codes, the act code and
            // the final field are appended as read.
            Append(sb, FormatAmount(GetRsfcQuantity(entity)));
            Append(sb, FormatAmount(GetRsfcCoefficient(entity)));
            Append(sb, FormatAmount(GetRsfcCount(entity)));
            Append(sb, FormatAmount(GetRsfcUnitPrice(entity)));
            Append(sb, FormatAmount(GetRsfcBaseRefundAmount(entity)));
            Append(sb, FormatAmount(GetRsfcRefundRate(entity)));
            Append(sb, FormatAmount(GetRsfcRefundAmountAmo(entity)));
            Append(sb, FormatAmount(GetRsfcHonorary(entity)));
            Append(sb, FormatAmount(GetRsfcRefundAmountAmc(entity)));
            Append(sb, FormatAmount(GetRsfcRefundNoemieRet(entity)));
            // The last field is appended without FormatAmount, like the code fields earlier rather
            // than the amounts just before it.
            Append(sb, GetRsfcNatOpNoemieRet(entity));
            return sb.ToString();
        }
    }
}
