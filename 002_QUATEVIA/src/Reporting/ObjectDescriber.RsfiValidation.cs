/*
 * Checks a record's fields one at a time, then returns them joined into a single string. Each
 * failed check calls AddError with a text from the string table, the record and that field's error
 * value, and checking goes on afterwards. Only the two date checks depend on each other: the order
 * of the dates is compared only when both parse. The string is built from the raw field values
 * whatever the checks found.
 */
using System.Runtime.CompilerServices;
namespace Reporting
{
        internal partial class ObjectDescriber
        {
            /// <summary>
            /// NoInlining keeps this method as its own frame, because the JIT is told never to
            /// inline it into callers.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static string Describe(object record)
            {
                // isValid is overwritten by each independent check, so it holds only the result of
                // the last one.
                bool isValid;
                bool startDateValid;
                bool endDateValid;
                bool datesValid;
                System.DateTime startDate;
                System.DateTime endDate;
                System.Text.StringBuilder builder;

                isValid = IsMatch(GetFirstCode(record), StringResources.StringTable.GetString(19660));
                if (!isValid)
                    AddError(StringResources.StringTable.GetString(19708), record, GetFirstCodeError());

                isValid = IsMatch(GetSecondCode(record), StringResources.StringTable.GetString(19720));
                if (!isValid)
                    AddError(StringResources.StringTable.GetString(19768), record, GetSecondCodeError());

                isValid = IsMatch(GetThirdCode(record), Constants.Current.ThirdCodeValue);
                if (!isValid)
                    AddError(StringResources.StringTable.GetString(19780), record, GetThirdCodeError());

                isValid = IsMatch(GetFourthCode(record), StringResources.StringTable.GetString(19792));
                if (!isValid)
                    AddError(StringResources.StringTable.GetString(19850), record, GetFourthCodeError());

                // The pair check runs even when the fourth code already failed its own match, so a
                // bad fourth code can add two errors.
                isValid = CheckPair(GetFourthCode(record), GetFifthCode(record));
                if (!isValid)
                    AddError(StringResources.StringTable.GetString(19862), record, GetCodePairError());

                isValid = IsMatch(GetSixthCode(record), StringResources.StringTable.GetString(19874));
                if (!isValid)
                    AddError(StringResources.StringTable.GetString(19892), record, GetSixthCodeError());

                isValid = IsMatch(GetSeventhCode(record), StringResources.StringTable.GetString(19904));
                if (!isValid)
                    AddError(StringResources.StringTable.GetString(19922), record, GetSeventhCodeError());
                else if (EqualsText(GetSeventhCode(record), StringResources.StringTable.GetString(19934)))
                    AddError(StringResources.StringTable.GetString(19956), record, GetSeventhCodeValueError());

                // The start date result is kept separately because the order check further down
                // needs it.
                startDateValid = IsValidDate(GetDateDebSejour(record));
                if (!startDateValid)
                    AddError(StringResources.StringTable.GetString(19968), record, GetErrorValStayStartDate());

                endDateValid = IsValidDate(GetDateFinSejour(record));
                datesValid = startDateValid && endDateValid;
                // An end date equal to the compared string gets no error here even though
                // endDateValid is false. datesValid stays false in that case, so the order check
                // is skipped.
                if (DiffersFrom(GetDateFinSejour(record), StringResources.StringTable.GetString(19980)) && !endDateValid)
                    AddError(StringResources.StringTable.GetString(20000), record, GetErrorValStayEndDate());

                // Both dates are parsed only when both passed IsValidDate, so ParseDate never
                // receives a string that failed validation.
                if (datesValid)
                {
                    startDate = ParseDate(GetDateDebSejour(record));
                    endDate = ParseDate(GetDateFinSejour(record));
                    // An error is added when IsAfter returns true with the start date as its first
                    // argument.
                    if (IsAfter(startDate, endDate))
                        AddError(StringResources.StringTable.GetString(20012), record, GetErrorValStayDateOrder());
                }

                isValid = IsMatch(GetNatInterruption(record), StringResources.StringTable.GetString(20024));
                if (!isValid)
                    AddError(StringResources.StringTable.GetString(20052), record, GetNatInterruptionError());

                isValid = IsMatch(GetEtablissement(record), StringResources.StringTable.GetString(20064));
                if (!isValid)
                    AddError(StringResources.StringTable.GetString(20084), record, GetEtablissementError());

                // The output is built even for records that collected errors above, using the raw
                // getter values.
                builder = new System.Text.StringBuilder();
                // The third and seventh codes appear at the front and again in the full field run
                // below, so they are written twice.
                Append(builder, GetThirdCode(record));
                Append(builder, GetSeventhCode(record));
                Append(builder, StringResources.StringTable.GetString(20096));
                Append(builder, GetFirstCode(record));
                Append(builder, GetSecondCode(record));
                Append(builder, GetThirdCode(record));
                Append(builder, GetFourthCode(record));
                Append(builder, GetFifthCode(record));
                Append(builder, GetSixthCode(record));
                Append(builder, GetSeventhCode(record));
                // Each date adds its first two characters and then the FormatDatePart result of
                // the same date string.
                Append(builder, SubstringOf(GetDateDebSejour(record), 0, 2));
                Append(builder, FormatDatePart(GetDateDebSejour(record)));
                Append(builder, SubstringOf(GetDateFinSejour(record), 0, 2));
                Append(builder, FormatDatePart(GetDateFinSejour(record)));
                Append(builder, GetNatInterruption(record));
                Append(builder, GetEtablissement(record));
                // The order of the appends above fixes the layout of this returned string.
                return builder.ToString();
            }
        }
}
