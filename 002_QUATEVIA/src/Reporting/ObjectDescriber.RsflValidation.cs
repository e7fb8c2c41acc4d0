/*
 * Checks one row's fields against format patterns, date rules and act-code lookups, and sends each
 * failed check to ReportError with a message from the string table and the matching error code. It
 * then flattens the row's values, in a fixed order, into a text built with AppendValue.
 * BuildErrorText runs every check before it builds the text. AddErrorRecord creates an ErrRSF from
 * a row and an error code and adds it to the list MoteurPrive.ColListErrRSF.
 */
using System.Text;
using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Metier.Prive;

namespace Reporting
{
    internal partial class ObjectDescriber
    {
        /// <summary>
        /// The row is passed as object and every value is read through the Get accessors, so this
        /// method never touches the row's own members. No check here returns early. Each test is a
        /// separate if, so one row can raise several reports before its text is built.
        /// </summary>
        public static string BuildErrorText(object cRowError)
        {
            // Patterns and messages are looked up in StringResources.StringTable by numeric id.
            // Changing a rule means editing the table entry, not this call.
            if (!MatchesPattern(GetField1(cRowError), StringResources.StringTable.GetString(20102)))
                ReportError(StringResources.StringTable.GetString(20150), cRowError, GetField1Error());
            if (!MatchesPattern(GetField2(cRowError), StringResources.StringTable.GetString(20162)))
                ReportError(StringResources.StringTable.GetString(20210), cRowError, GetField2Error());
            // NoEnt is the only field checked against a pattern from Constants.Patterns instead of
            // a string-table entry.
            if (!MatchesPattern(GetNoEnt(cRowError), Constants.Patterns.NoEnt))
                ReportError(StringResources.StringTable.GetString(20222), cRowError, GetNoEntError());
            if (!MatchesPattern(GetField4(cRowError), StringResources.StringTable.GetString(20234)))
                ReportError(StringResources.StringTable.GetString(20292), cRowError, GetField4Error());
            // Field5 has no pattern of its own. It must agree with Field4 through AreConsistent,
            // and a mismatch is filed under Field5's error code, not Field4's.
            if (!AreConsistent(GetField4(cRowError), GetField5(cRowError)))
                ReportError(StringResources.StringTable.GetString(20304), cRowError, GetField5Error());
            if (!MatchesPattern(GetField6(cRowError), StringResources.StringTable.GetString(20316)))
                ReportError(StringResources.StringTable.GetString(20334), cRowError, GetField6Error());
            // The else-if means the equality test runs only when NoFac already matches its
            // pattern. A malformed NoFac yields just the format report. A well-formed NoFac equal
            // to entry 20376 gets the separate value report instead.
            if (!MatchesPattern(GetNoFac(cRowError), StringResources.StringTable.GetString(20346)))
                ReportError(StringResources.StringTable.GetString(20364), cRowError, GetNoFacError());
            else if (AreEqual(GetNoFac(cRowError), StringResources.StringTable.GetString(20376)))
                ReportError(StringResources.StringTable.GetString(20398), cRowError, GetNoFacValueError());
            // The mode-of-treatment and discipline checks report codes from GetErrorValMt and
            // GetErrorFmtDmt. These differ from the Get...Error naming used by the other fields.
            if (!MatchesPattern(GetModTraitement(cRowError), StringResources.StringTable.GetString(20410)))
                ReportError(StringResources.StringTable.GetString(20564), cRowError, GetErrorValMt());
            if (!MatchesPattern(GetDiscipPrestat(cRowError), StringResources.StringTable.GetString(20576)))
                ReportError(StringResources.StringTable.GetString(20594), cRowError, GetErrorFmtDmt());

            // Acte 1
            if (AreDifferent(TrimValue(GetDateActe1(cRowError)), string.Empty) && !IsValidDate(GetDateActe1(cRowError)))
                ReportError(StringResources.StringTable.GetString(20606), cRowError, GetDateActe1Error());
            // Act fields are optional. A test fires only when the trimmed value is non-empty, so
            // blank or whitespace-only quantities pass. The pattern itself is applied to the
            // untrimmed value, so a value padded with spaces is still matched as it stands.
            if (AreDifferent(TrimValue(GetQuantiteActe1(cRowError)), string.Empty)
                && !MatchesPattern(GetQuantiteActe1(cRowError), StringResources.StringTable.GetString(20618)))
                ReportError(StringResources.StringTable.GetString(20636), cRowError, GetQuantiteActe1Error());
            // HasCodeActe takes sessionContext and a path made by CombinePath from RepAppli.Ref
            // and a per-act table entry. Each act block uses its own ids for the pattern, the path
            // and the messages.
            if (AreDifferent(TrimValue(GetCodeActe1(cRowError)), string.Empty)
                && !HasCodeActe(sessionContext, GetCodeActe1(cRowError), CombinePath(RepAppli.Ref, StringResources.StringTable.GetString(20648))))
                ReportError(StringResources.StringTable.GetString(20670), cRowError, GetCodeActe1Error());

            // Acte 2
            if (AreDifferent(TrimValue(GetDateActe2(cRowError)), string.Empty) && !IsValidDate(GetDateActe2(cRowError)))
                ReportError(StringResources.StringTable.GetString(20682), cRowError, GetDateActe2Error());
            // This block repeats act 1's three checks for act 2, changing only the accessors and
            // the table ids. The same holds for acts 3 to 5, so a change to one act's rules has to
            // be copied to all five.
            if (AreDifferent(TrimValue(GetQuantiteActe2(cRowError)), string.Empty)
                && !MatchesPattern(GetQuantiteActe2(cRowError), StringResources.StringTable.GetString(20694)))
                ReportError(StringResources.StringTable.GetString(20712), cRowError, GetQuantiteActe2Error());
            if (AreDifferent(TrimValue(GetCodeActe2(cRowError)), string.Empty)
                && !HasCodeActe(sessionContext, GetCodeActe2(cRowError), CombinePath(RepAppli.Ref, StringResources.StringTable.GetString(20724))))
                ReportError(StringResources.StringTable.GetString(20746), cRowError, GetCodeActe2Error());

            // Acte 3
            if (AreDifferent(TrimValue(GetDateActe3(cRowError)), string.Empty) && !IsValidDate(GetDateActe3(cRowError)))
                ReportError(StringResources.StringTable.GetString(20758), cRowError, GetDateActe3Error());
            if (AreDifferent(TrimValue(GetQuantiteActe3(cRowError)), string.Empty)
                && !MatchesPattern(GetQuantiteActe3(cRowError), StringResources.StringTable.GetString(20770)))
                ReportError(StringResources.StringTable.GetString(20788), cRowError, GetQuantiteActe3Error());
            if (AreDifferent(TrimValue(GetCodeActe3(cRowError)), string.Empty)
                && !HasCodeActe(sessionContext, GetCodeActe3(cRowError), CombinePath(RepAppli.Ref, StringResources.StringTable.GetString(20800))))
                ReportError(StringResources.StringTable.GetString(20822), cRowError, GetCodeActe3Error());

            // Acte 4
            if (AreDifferent(TrimValue(GetDateActe4(cRowError)), string.Empty) && !IsValidDate(GetDateActe4(cRowError)))
                ReportError(StringResources.StringTable.GetString(20834), cRowError, GetDateActe4Error());
            if (AreDifferent(TrimValue(GetQuantiteActe4(cRowError)), string.Empty)
                && !MatchesPattern(GetQuantiteActe4(cRowError), StringResources.StringTable.GetString(20846)))
                ReportError(StringResources.StringTable.GetString(20864), cRowError, GetQuantiteActe4Error());
            // As in the other acts, the code lookup runs only when a code is present. An empty
            // code never reaches HasCodeActe.
            if (AreDifferent(TrimValue(GetCodeActe4(cRowError)), string.Empty)
                && !HasCodeActe(sessionContext, GetCodeActe4(cRowError), CombinePath(RepAppli.Ref, StringResources.StringTable.GetString(20876))))
                ReportError(StringResources.StringTable.GetString(20898), cRowError, GetCodeActe4Error());

            // Acte 5
            if (AreDifferent(TrimValue(GetDateActe5(cRowError)), string.Empty) && !IsValidDate(GetDateActe5(cRowError)))
                ReportError(StringResources.StringTable.GetString(20910), cRowError, GetDateActe5Error());
            if (AreDifferent(TrimValue(GetQuantiteActe5(cRowError)), string.Empty)
                && !MatchesPattern(GetQuantiteActe5(cRowError), StringResources.StringTable.GetString(20922)))
                ReportError(StringResources.StringTable.GetString(20940), cRowError, GetQuantiteActe5Error());
            if (AreDifferent(TrimValue(GetCodeActe5(cRowError)), string.Empty)
                && !HasCodeActe(sessionContext, GetCodeActe5(cRowError), CombinePath(RepAppli.Ref, StringResources.StringTable.GetString(20952))))
                ReportError(StringResources.StringTable.GetString(20974), cRowError, GetCodeActe5Error());

            // The order of the AppendValue calls fixes where each value sits in the returned text.
            // Moving one call shifts every later value.
            StringBuilder cRowMsg = new StringBuilder();
            // NoEnt and NoFac are appended first as a leading pair, followed by table entry 20986.
            // They appear again later at their places among the row fields.
            AppendValue(cRowMsg, GetNoEnt(cRowError));
            AppendValue(cRowMsg, GetNoFac(cRowError));
            AppendValue(cRowMsg, StringResources.StringTable.GetString(20986));
            AppendValue(cRowMsg, GetField1(cRowError));
            AppendValue(cRowMsg, GetField2(cRowError));
            AppendValue(cRowMsg, GetNoEnt(cRowError));
            AppendValue(cRowMsg, GetField4(cRowError));
            AppendValue(cRowMsg, GetField5(cRowError));
            AppendValue(cRowMsg, GetField6(cRowError));
            AppendValue(cRowMsg, GetNoFac(cRowError));
            AppendValue(cRowMsg, GetModTraitement(cRowError));
            AppendValue(cRowMsg, GetDiscipPrestat(cRowError));

            // Each act contributes four values: the first two characters of the raw date, the date
            // passed through FormatDate, the quantity and the code. This group repeats for acts 1
            // to 5, so the text has the same number of values whether or not an act is filled in.
            AppendValue(cRowMsg, SubstringOf(GetDateActe1(cRowError), 0, 2));
            AppendValue(cRowMsg, FormatDate(GetDateActe1(cRowError)));
            AppendValue(cRowMsg, GetQuantiteActe1(cRowError));
            AppendValue(cRowMsg, GetCodeActe1(cRowError));

            AppendValue(cRowMsg, SubstringOf(GetDateActe2(cRowError), 0, 2));
            AppendValue(cRowMsg, FormatDate(GetDateActe2(cRowError)));
            AppendValue(cRowMsg, GetQuantiteActe2(cRowError));
            AppendValue(cRowMsg, GetCodeActe2(cRowError));

            AppendValue(cRowMsg, SubstringOf(GetDateActe3(cRowError), 0, 2));
            AppendValue(cRowMsg, FormatDate(GetDateActe3(cRowError)));
            AppendValue(cRowMsg, GetQuantiteActe3(cRowError));
            AppendValue(cRowMsg, GetCodeActe3(cRowError));

            AppendValue(cRowMsg, SubstringOf(GetDateActe4(cRowError), 0, 2));
            AppendValue(cRowMsg, FormatDate(GetDateActe4(cRowError)));
            AppendValue(cRowMsg, GetQuantiteActe4(cRowError));
            AppendValue(cRowMsg, GetCodeActe4(cRowError));

            AppendValue(cRowMsg, SubstringOf(GetDateActe5(cRowError), 0, 2));
            AppendValue(cRowMsg, FormatDate(GetDateActe5(cRowError)));
            AppendValue(cRowMsg, GetQuantiteActe5(cRowError));
            AppendValue(cRowMsg, GetCodeActe5(cRowError));
            // No separators are added in this method. Any spacing or delimiters between values
            // come from AppendValue.
            return cRowMsg.ToString();
        }

        /// <summary>
        /// Copies the row's record type, NO_ENT and NO_FAC, plus the given error code, into a new
        /// ErrRSF, then adds it to MoteurPrive.ColListErrRSF, which is reached through MoteurPrive
        /// and not passed in.
        /// </summary>
        private static void AddErrorRecord(string message, object cRowError, string codeErreur)
        {
            ErrRSF erreur = new ErrRSF();
            // The record type, entity number and invoice number are read through the same
            // accessors BuildErrorText uses, so a record matches the values that were validated.
            erreur.TYPE = GetTypeEnreg(cRowError);
            erreur.NO_ENT = GetNoEnt(cRowError);
            erreur.NO_FAC = GetNoFac(cRowError);
            erreur.CODE_ERR = codeErreur;
            MoteurPrive.ColListErrRSF.Add(erreur);
        }
    }
}
