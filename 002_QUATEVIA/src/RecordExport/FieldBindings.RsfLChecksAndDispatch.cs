/*
 * Validates and serialises the TypeRSFL record, then provides object-typed helpers used across the
 * class. BuildRecordLine checks each field in turn. A failed check is recorded through
 * SaveRsfValue with an error source taken from a GetSource* method. The fields are then joined
 * into one line, whether or not any check failed. The FormatRecord* methods cast an untyped record
 * to its concrete type and pass it to the matching builder, while the other helpers wrap casts,
 * string joins, MoteurPrive state, console-free IO and a message box behind object parameters.
 */
using System;
using System.Text;
using System.Windows.Forms;

using System.IO;

using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Metier.Prive;

namespace RecordExport
{
    internal partial class FieldBindings
    {
        /// <summary>
        /// No check stops processing: each failure records an error and the method goes on. The
        /// returned line is always built from the raw field values, invalid ones included. For
        /// example, an invoice number with a bad format adds one error entry and is still written
        /// at both of its positions in the line.
        /// </summary>
        public static string BuildRecordLine(TypeRSFL pTypeRSFL)
        {
            // lBoolOk is overwritten by every check, so only the result of the check just made is
            // ever tested.
            Boolean lBoolOk;
            StringBuilder lStringBuilder;

            //Contrôles des champs du RSF
            lBoolOk = RegexMatches(GetNumFinessJur(pTypeRSFL), StringDecoder.ac(""));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceDefault());

            lBoolOk = RegexMatches(GetNumFinessEtab(pTypeRSFL), StringDecoder.ac(""));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceDefaultB());

            // The entry-number pattern comes from the TemplateStore resource, not an inline
            // string, so changing that rule means editing the resource.
            lBoolOk = RegexMatches(GetNumEntree(pTypeRSFL), CcamImport.Resources.TemplateStore.EncodedTemplate);
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceNumEntreeFormat());

            lBoolOk = RegexMatches(GetNumImmat(pTypeRSFL), StringDecoder.ac(""));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceDelta());

            // This key check is separate from the format check on the same number just above. An
            // invalid number can therefore record two errors, one from each check.
            lBoolOk = CheckNirKey(GetNumImmat(pTypeRSFL), GetCleImmat(pTypeRSFL));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourcePi());

            // The beneficiary rank uses the same pattern string as the service discipline check
            // further down.
            lBoolOk = RegexMatches(GetLabBeneficiaryRank(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAzAH0AJAA="));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceMh());

            // The invoice number has two outcomes that exclude each other. A format failure
            // records the NumFactureFormat source. A value that passes the format but equals the
            // fixed constant records the Rspn source. So one invoice number yields at most one
            // error.
            lBoolOk = RegexMatches(GetNumFacture(pTypeRSFL), StringDecoder.ac("XgBcAGQAewA5AH0AJAA="));
            if (lBoolOk)
            {
                if (StringEquals(GetNumFacture(pTypeRSFL), StringDecoder.ac("MAAwADAAMAAwADAAMAAwADAA")))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceRspn());
            }
            else
            {
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceNumFactureFormat());
            }

            // All accepted treatment-mode codes sit in one alternation pattern, so adding or
            // removing a code means changing that encoded string.
            lBoolOk = RegexMatches(GetLabTreatmentMode(pTypeRSFL), StringDecoder.ac("XgAoADAAMAB8ADAAMwB8ADAANAB8ADAANQB8ADAANgB8ADAANwB8ADEAMAB8ADEAMQB8ADEAMgB8ADEAMwB8ADEANAB8ADEANQB8ADEANgB8ADEANwB8ADEAOQB8ADIAMAB8ADIAMQB8ADIAMgB8ADIAMwB8ADIANAB8ADMANQB8ADMANwB8ADMAOAB8ADMAOQApACQA"));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceMm());

            lBoolOk = RegexMatches(GetLabServiceDiscipline(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAzAH0AJAA="));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceKl());

            //Acte 1
            if (IsNotEqual(TrimText(GetLabActDate1(pTypeRSFL)), string.Empty))
            {
                // An act field is checked only when its trimmed value is non-empty, so a blank act
                // records no errors. Date, quantity and code are checked independently, so a
                // partly filled act can record errors for just some of its fields.
                if (!VerifyDateFormat(GetLabActDate1(pTypeRSFL)))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActDate1());
            }
            if (IsNotEqual(TrimText(GetLabActQuantity1(pTypeRSFL)), string.Empty))
            {
                if (!RegexMatches(GetLabActQuantity1(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAyAH0AJAA=")))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActQuantity1());
            }
            if (IsNotEqual(TrimText(GetLabActCode1(pTypeRSFL)), string.Empty))
            {
                // The act code is looked up through ExistsNabmActCode with cachedFunction and a
                // path built by appending a fixed suffix to RepAppli.Ref. All five acts use the
                // same table arguments.
                if (!ExistsNabmActCode(cachedFunction, GetLabActCode1(pTypeRSFL), ConcatPair(RepAppli.Ref, StringDecoder.ac("XABuAGEAYgBtAC4AcgBlAGYA"))))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActCode1());
            }

            //Acte 2
            if (IsNotEqual(TrimText(GetLabActDate2(pTypeRSFL)), string.Empty))
            {
                // Acts 2 to 5 repeat the act 1 block exactly and differ only in their getters and
                // error sources, so a change to one act's rules must be copied to the others.
                if (!VerifyDateFormat(GetLabActDate2(pTypeRSFL)))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActDate2());
            }
            if (IsNotEqual(TrimText(GetLabActQuantity2(pTypeRSFL)), string.Empty))
            {
                if (!RegexMatches(GetLabActQuantity2(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAyAH0AJAA=")))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActQuantity2());
            }
            if (IsNotEqual(TrimText(GetLabActCode2(pTypeRSFL)), string.Empty))
            {
                if (!ExistsNabmActCode(cachedFunction, GetLabActCode2(pTypeRSFL), ConcatPair(RepAppli.Ref, StringDecoder.ac("XABuAGEAYgBtAC4AcgBlAGYA"))))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActCode2());
            }

            //Acte 3
            if (IsNotEqual(TrimText(GetLabActDate3(pTypeRSFL)), string.Empty))
            {
                if (!VerifyDateFormat(GetLabActDate3(pTypeRSFL)))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActDate3());
            }
            if (IsNotEqual(TrimText(GetLabActQuantity3(pTypeRSFL)), string.Empty))
            {
                if (!RegexMatches(GetLabActQuantity3(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAyAH0AJAA=")))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActQuantity3());
            }
            if (IsNotEqual(TrimText(GetLabActCode3(pTypeRSFL)), string.Empty))
            {
                if (!ExistsNabmActCode(cachedFunction, GetLabActCode3(pTypeRSFL), ConcatPair(RepAppli.Ref, StringDecoder.ac("XABuAGEAYgBtAC4AcgBlAGYA"))))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActCode3());
            }

            //Acte 4
            if (IsNotEqual(TrimText(GetLabActDate4(pTypeRSFL)), string.Empty))
            {
                if (!VerifyDateFormat(GetLabActDate4(pTypeRSFL)))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActDate4());
            }
            if (IsNotEqual(TrimText(GetLabActQuantity4(pTypeRSFL)), string.Empty))
            {
                if (!RegexMatches(GetLabActQuantity4(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAyAH0AJAA=")))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActQuantity4());
            }
            if (IsNotEqual(TrimText(GetLabActCode4(pTypeRSFL)), string.Empty))
            {
                if (!ExistsNabmActCode(cachedFunction, GetLabActCode4(pTypeRSFL), ConcatPair(RepAppli.Ref, StringDecoder.ac("XABuAGEAYgBtAC4AcgBlAGYA"))))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActCode4());
            }

            //Acte 5
            if (IsNotEqual(TrimText(GetLabActDate5(pTypeRSFL)), string.Empty))
            {
                if (!VerifyDateFormat(GetLabActDate5(pTypeRSFL)))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActDate5());
            }
            if (IsNotEqual(TrimText(GetLabActQuantity5(pTypeRSFL)), string.Empty))
            {
                if (!RegexMatches(GetLabActQuantity5(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAyAH0AJAA=")))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActQuantity5());
            }
            if (IsNotEqual(TrimText(GetLabActCode5(pTypeRSFL)), string.Empty))
            {
                if (!ExistsNabmActCode(cachedFunction, GetLabActCode5(pTypeRSFL), ConcatPair(RepAppli.Ref, StringDecoder.ac("XABuAGEAYgBtAC4AcgBlAGYA"))))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceLabActCode5());
            }

            //Ecriture de la ligne
            lStringBuilder = new StringBuilder();
            // Fields are appended in a fixed order that defines the line layout. The entry number
            // and invoice number each appear twice: once at the start, and again in the body after
            // the FINESS and immatriculation fields.
            AppendText(lStringBuilder, GetNumEntree(pTypeRSFL));
            AppendText(lStringBuilder, GetNumFacture(pTypeRSFL));
            // A fixed decoded literal sits between the leading invoice number and the legal FINESS
            // number.
            AppendText(lStringBuilder, StringDecoder.ac("TAA="));
            AppendText(lStringBuilder, GetNumFinessJur(pTypeRSFL));
            AppendText(lStringBuilder, GetNumFinessEtab(pTypeRSFL));
            AppendText(lStringBuilder, GetNumEntree(pTypeRSFL));
            AppendText(lStringBuilder, GetNumImmat(pTypeRSFL));
            AppendText(lStringBuilder, GetCleImmat(pTypeRSFL));
            AppendText(lStringBuilder, GetLabBeneficiaryRank(pTypeRSFL));
            AppendText(lStringBuilder, GetNumFacture(pTypeRSFL));
            AppendText(lStringBuilder, GetLabTreatmentMode(pTypeRSFL));
            AppendText(lStringBuilder, GetLabServiceDiscipline(pTypeRSFL));
            // Each act date is written in two parts: its first two characters from SubstringOf,
            // then whatever GetMoisAnDate returns for the whole date. Acts left blank are still
            // appended, so the layout keeps five act slots.
            AppendText(lStringBuilder, SubstringOf(GetLabActDate1(pTypeRSFL), 0, 2));
            AppendText(lStringBuilder, GetMoisAnDate(GetLabActDate1(pTypeRSFL)));
            AppendText(lStringBuilder, GetLabActQuantity1(pTypeRSFL));
            AppendText(lStringBuilder, GetLabActCode1(pTypeRSFL));
            AppendText(lStringBuilder, SubstringOf(GetLabActDate2(pTypeRSFL), 0, 2));
            AppendText(lStringBuilder, GetMoisAnDate(GetLabActDate2(pTypeRSFL)));
            AppendText(lStringBuilder, GetLabActQuantity2(pTypeRSFL));
            AppendText(lStringBuilder, GetLabActCode2(pTypeRSFL));
            AppendText(lStringBuilder, SubstringOf(GetLabActDate3(pTypeRSFL), 0, 2));
            AppendText(lStringBuilder, GetMoisAnDate(GetLabActDate3(pTypeRSFL)));
            AppendText(lStringBuilder, GetLabActQuantity3(pTypeRSFL));
            AppendText(lStringBuilder, GetLabActCode3(pTypeRSFL));
            AppendText(lStringBuilder, SubstringOf(GetLabActDate4(pTypeRSFL), 0, 2));
            AppendText(lStringBuilder, GetMoisAnDate(GetLabActDate4(pTypeRSFL)));
            AppendText(lStringBuilder, GetLabActQuantity4(pTypeRSFL));
            AppendText(lStringBuilder, GetLabActCode4(pTypeRSFL));
            AppendText(lStringBuilder, SubstringOf(GetLabActDate5(pTypeRSFL), 0, 2));
            AppendText(lStringBuilder, GetMoisAnDate(GetLabActDate5(pTypeRSFL)));
            AppendText(lStringBuilder, GetLabActQuantity5(pTypeRSFL));
            AppendText(lStringBuilder, GetLabActCode5(pTypeRSFL));

            return lStringBuilder.ToString();
        }

        /// <summary>
        /// Builds an ErrRSF from the record's type, entry number and invoice number plus the given
        /// code. It appends that entry to the shared MoteurPrive.ColListErrRSF, so entries build up
        /// there across calls. The (String) casts throw InvalidCastException if a getter returns a
        /// non-string.
        /// </summary>
        private static void WriteErrorRecord(string pStrSource, TypeRSF pTypeRSF, string pStrCodeErr)
        {
            ErrRSF lErrRSF = new ErrRSF();
            lErrRSF.TYPE = (String)GetTypeEnreg(pTypeRSF);
            lErrRSF.NO_ENT = (String)GetNumEntree(pTypeRSF);
            lErrRSF.NO_FAC = (String)GetNumFacture(pTypeRSF);
            lErrRSF.CODE_ERR = pStrCodeErr;

            MoteurPrive.ColListErrRSF.Add(lErrRSF);
        }

        /// <summary>
        /// Returns the intermediate file held in MoteurPrive as an untyped object, which the caller
        /// must cast.
        /// </summary>
        internal static object GetIntermediateFile()
        {
            return MoteurPrive.FicRSFIntermediaire;
        }

        /// <summary>
        /// Encoding.Default depends on the runtime: the system ANSI code page on .NET Framework,
        /// UTF-8 on .NET Core and later.
        /// </summary>
        internal static object GetDefaultEncoding()
        {
            return Encoding.Default;
        }

        /// <summary>
        /// The argument must be a TypeRSF or a derived type, or the cast throws
        /// InvalidCastException. The getters below follow the same rule.
        /// </summary>
        internal static object GetTypeEnreg(object pRSF)
        {
            return ((TypeRSF)pRSF).TypeEnreg;
        }

        /// <summary>
        /// Each FormatRecord* wrapper casts to one exact record type and delegates to that type's
        /// builder. A record of another type throws InvalidCastException, while null passes the
        /// cast and reaches the builder.
        /// </summary>
        internal static object FormatRecordA(object pRSF)
        {
            return BuildRsfLine((TypeRSFA)pRSF);
        }

        internal static object FormatRecordB(object pRSF)
        {
            return BuildRecordString((TypeRSFB)pRSF);
        }

        internal static object FormatRecordC(object pRSF)
        {
            return BuildExportString((TypeRSFC)pRSF);
        }

        internal static object FormatRecordH(object pRSF)
        {
            return BuildSecondaryText((TypeRSFH)pRSF);
        }

        internal static object FormatRecordI(object pRSF)
        {
            return BuildRecordSignature((TypeRSFI)pRSF);
        }

        internal static object FormatRecordM(object pRSF)
        {
            return BuildReport((TypeRSFM)pRSF);
        }

        internal static object FormatRecordP(object pRSF)
        {
            return BuildPrimaryText((TypeRSFP)pRSF);
        }

        /// <summary>
        /// L records are routed into BuildRecordLine above, so formatting one also runs its
        /// validation and error recording.
        /// </summary>
        internal static object FormatRecordL(object pRSF)
        {
            return BuildRecordLine((TypeRSFL)pRSF);
        }

        /// <summary>
        /// Uses the string equality operator, an ordinal value comparison, so null and the empty
        /// string count as different. A non-string argument throws InvalidCastException.
        /// </summary>
        internal static bool IsNotEqual(object pStr1, object pStr2)
        {
            return (string)pStr1 != (string)pStr2;
        }

        /// <summary>
        /// WriteLine adds the writer's NewLine after the text. A null line writes only the line
        /// terminator.
        /// </summary>
        internal static void WriteTextLine(object pWriter, object pStrLine)
        {
            ((TextWriter)pWriter).WriteLine((string)pStrLine);
        }

        internal static object GetNumEntree(object pRSF)
        {
            return ((TypeRSF)pRSF).NumEntree;
        }

        internal static object GetNumImmat(object pRSF)
        {
            return ((TypeRSF)pRSF).NumImmat;
        }

        /// <summary>
        /// The argument must be a string[]. string.Concat treats null elements as empty and throws
        /// ArgumentNullException on a null array.
        /// </summary>
        internal static object ConcatStrings(object pStrValues)
        {
            return string.Concat((string[])pStrValues);
        }

        /// <summary>
        /// Shows a modal box with only an OK button and blocks until the user closes it.
        /// </summary>
        internal static DialogResult ShowMessage(object pStrMessage)
        {
            return MessageBox.Show((string)pStrMessage);
        }

        /// <summary>
        /// string.Concat treats a null operand as empty, so joining null with text returns just the
        /// text.
        /// </summary>
        internal static object ConcatPair(object pStr1, object pStr2)
        {
            return string.Concat((string)pStr1, (string)pStr2);
        }

        /// <summary>
        /// Returns the platform line terminator, not a fixed sequence, so output differs between
        /// operating systems.
        /// </summary>
        internal static object GetNewLine()
        {
            return Environment.NewLine;
        }

        /// <summary>
        /// Returns only the exception's message, without its type, stack trace or inner exceptions.
        /// </summary>
        internal static object GetExceptionMessage(object pException)
        {
            return ((Exception)pException).Message;
        }

        /// <summary>
        /// Same null handling as ConcatPair. Each argument must be a string or null, or the cast
        /// throws.
        /// </summary>
        internal static object ConcatFour(object pStr1, object pStr2, object pStr3, object pStr4)
        {
            return string.Concat((string)pStr1, (string)pStr2, (string)pStr3, (string)pStr4);
        }
    }
}
