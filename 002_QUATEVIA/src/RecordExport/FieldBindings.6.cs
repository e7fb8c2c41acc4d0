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
        public static string BuildRecordLine(TypeRSFL pTypeRSFL)
        {
            Boolean lBoolOk;
            StringBuilder lStringBuilder;

            //Contrôles des champs du RSF
            lBoolOk = RegexMatches(GetNumFinessJur(pTypeRSFL), StringDecoder.ac(""));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceDefault());

            lBoolOk = RegexMatches(GetNumFinessEtab(pTypeRSFL), StringDecoder.ac(""));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceDefaultB());

            lBoolOk = RegexMatches(GetNumEntree(pTypeRSFL), CcamImport.Resources.TemplateStore.EncodedTemplate);
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, sp4SIZX3Z());

            lBoolOk = RegexMatches(GetNumImmat(pTypeRSFL), StringDecoder.ac(""));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceDelta());

            lBoolOk = CheckNirKey(GetNumImmat(pTypeRSFL), GetCleImmat(pTypeRSFL));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourcePi());

            lBoolOk = RegexMatches(IrlaptHxA(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAzAH0AJAA="));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceMh());

            lBoolOk = RegexMatches(GetNumFacture(pTypeRSFL), StringDecoder.ac("XgBcAGQAewA5AH0AJAA="));
            if (lBoolOk)
            {
                if (StringEquals(GetNumFacture(pTypeRSFL), StringDecoder.ac("MAAwADAAMAAwADAAMAAwADAA")))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceRspn());
            }
            else
            {
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, Owai6BKBK());
            }

            lBoolOk = RegexMatches(A94V4Hol1h(pTypeRSFL), StringDecoder.ac("XgAoADAAMAB8ADAAMwB8ADAANAB8ADAANQB8ADAANgB8ADAANwB8ADEAMAB8ADEAMQB8ADEAMgB8ADEAMwB8ADEANAB8ADEANQB8ADEANgB8ADEANwB8ADEAOQB8ADIAMAB8ADIAMQB8ADIAMgB8ADIAMwB8ADIANAB8ADMANQB8ADMANwB8ADMAOAB8ADMAOQApACQA"));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceMm());

            lBoolOk = RegexMatches(kn(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAzAH0AJAA="));
            if (!lBoolOk)
                SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, GetSourceKl());

            //Acte 1
            if (IsNotEqual(r9gV2Ud7OZ(PyPVL4l7hf(pTypeRSFL)), string.Empty))
            {
                if (!VerifyDateFormat(PyPVL4l7hf(pTypeRSFL)))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, XPgVJptyAC());
            }
            if (IsNotEqual(r9gV2Ud7OZ(N9dVKxOnhH(pTypeRSFL)), string.Empty))
            {
                if (!RegexMatches(N9dVKxOnhH(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAyAH0AJAA=")))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, cdsVNPJ5yO());
            }
            if (IsNotEqual(r9gV2Ud7OZ(xQkVyFUf9Z(pTypeRSFL)), string.Empty))
            {
                if (!BnXVu3Qe2s(cachedFunction, xQkVyFUf9Z(pTypeRSFL), ConcatPair(RepAppli.Ref, StringDecoder.ac("XABuAGEAYgBtAC4AcgBlAGYA"))))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, vUcV8xAdAU());
            }

            //Acte 2
            if (IsNotEqual(r9gV2Ud7OZ(DXKVMMh9N3(pTypeRSFL)), string.Empty))
            {
                if (!VerifyDateFormat(DXKVMMh9N3(pTypeRSFL)))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, CV9VRl7Qqo());
            }
            if (IsNotEqual(r9gV2Ud7OZ(DptV6YEUsr(pTypeRSFL)), string.Empty))
            {
                if (!RegexMatches(DptV6YEUsr(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAyAH0AJAA=")))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, cUIVwTAmQc());
            }
            if (IsNotEqual(r9gV2Ud7OZ(MEtV5Rp9ru(pTypeRSFL)), string.Empty))
            {
                if (!BnXVu3Qe2s(cachedFunction, MEtV5Rp9ru(pTypeRSFL), ConcatPair(RepAppli.Ref, StringDecoder.ac("XABuAGEAYgBtAC4AcgBlAGYA"))))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, ko());
            }

            //Acte 3
            if (IsNotEqual(r9gV2Ud7OZ(p0EVq47hvd(pTypeRSFL)), string.Empty))
            {
                if (!VerifyDateFormat(p0EVq47hvd(pTypeRSFL)))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, tp4VY0t05j());
            }
            if (IsNotEqual(r9gV2Ud7OZ(GRJVcDlWdK(pTypeRSFL)), string.Empty))
            {
                if (!RegexMatches(GRJVcDlWdK(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAyAH0AJAA=")))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, VSlVsn2FXJ());
            }
            if (IsNotEqual(r9gV2Ud7OZ(lkRVevA5Y9(pTypeRSFL)), string.Empty))
            {
                if (!BnXVu3Qe2s(cachedFunction, lkRVevA5Y9(pTypeRSFL), ConcatPair(RepAppli.Ref, StringDecoder.ac("XABuAGEAYgBtAC4AcgBlAGYA"))))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, snUVhumD1l());
            }

            //Acte 4
            if (IsNotEqual(r9gV2Ud7OZ(HjUVxUot6E(pTypeRSFL)), string.Empty))
            {
                if (!VerifyDateFormat(HjUVxUot6E(pTypeRSFL)))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, IJmVkkb5He());
            }
            if (IsNotEqual(r9gV2Ud7OZ(Z8YV1q1uDC(pTypeRSFL)), string.Empty))
            {
                if (!RegexMatches(Z8YV1q1uDC(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAyAH0AJAA=")))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, iwhVXxtOHL());
            }
            if (IsNotEqual(r9gV2Ud7OZ(mKEVoffnYM(pTypeRSFL)), string.Empty))
            {
                if (!BnXVu3Qe2s(cachedFunction, mKEVoffnYM(pTypeRSFL), ConcatPair(RepAppli.Ref, StringDecoder.ac("XABuAGEAYgBtAC4AcgBlAGYA"))))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, MWhVTyjy38());
            }

            //Acte 5
            if (IsNotEqual(r9gV2Ud7OZ(xTEVCCKNvy(pTypeRSFL)), string.Empty))
            {
                if (!VerifyDateFormat(xTEVCCKNvy(pTypeRSFL)))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, SUAVvAbyX4());
            }
            if (IsNotEqual(r9gV2Ud7OZ(bQ5VWtYM2f(pTypeRSFL)), string.Empty))
            {
                if (!RegexMatches(bQ5VWtYM2f(pTypeRSFL), StringDecoder.ac("XgBcAGQAewAyAH0AJAA=")))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, kp());
            }
            if (IsNotEqual(r9gV2Ud7OZ(kq(pTypeRSFL)), string.Empty))
            {
                if (!BnXVu3Qe2s(cachedFunction, kq(pTypeRSFL), ConcatPair(RepAppli.Ref, StringDecoder.ac("XABuAGEAYgBtAC4AcgBlAGYA"))))
                    SaveRsfValue(StringDecoder.ac("UgBTAEYATAA="), pTypeRSFL, J01VbaVfnW());
            }

            //Ecriture de la ligne
            lStringBuilder = new StringBuilder();
            AppendText(lStringBuilder, GetNumEntree(pTypeRSFL));
            AppendText(lStringBuilder, GetNumFacture(pTypeRSFL));
            AppendText(lStringBuilder, StringDecoder.ac("TAA="));
            AppendText(lStringBuilder, GetNumFinessJur(pTypeRSFL));
            AppendText(lStringBuilder, GetNumFinessEtab(pTypeRSFL));
            AppendText(lStringBuilder, GetNumEntree(pTypeRSFL));
            AppendText(lStringBuilder, GetNumImmat(pTypeRSFL));
            AppendText(lStringBuilder, GetCleImmat(pTypeRSFL));
            AppendText(lStringBuilder, IrlaptHxA(pTypeRSFL));
            AppendText(lStringBuilder, GetNumFacture(pTypeRSFL));
            AppendText(lStringBuilder, A94V4Hol1h(pTypeRSFL));
            AppendText(lStringBuilder, kn(pTypeRSFL));
            AppendText(lStringBuilder, SubstringOf(PyPVL4l7hf(pTypeRSFL), 0, 2));
            AppendText(lStringBuilder, GetMoisAnDate(PyPVL4l7hf(pTypeRSFL)));
            AppendText(lStringBuilder, N9dVKxOnhH(pTypeRSFL));
            AppendText(lStringBuilder, xQkVyFUf9Z(pTypeRSFL));
            AppendText(lStringBuilder, SubstringOf(DXKVMMh9N3(pTypeRSFL), 0, 2));
            AppendText(lStringBuilder, GetMoisAnDate(DXKVMMh9N3(pTypeRSFL)));
            AppendText(lStringBuilder, DptV6YEUsr(pTypeRSFL));
            AppendText(lStringBuilder, MEtV5Rp9ru(pTypeRSFL));
            AppendText(lStringBuilder, SubstringOf(p0EVq47hvd(pTypeRSFL), 0, 2));
            AppendText(lStringBuilder, GetMoisAnDate(p0EVq47hvd(pTypeRSFL)));
            AppendText(lStringBuilder, GRJVcDlWdK(pTypeRSFL));
            AppendText(lStringBuilder, lkRVevA5Y9(pTypeRSFL));
            AppendText(lStringBuilder, SubstringOf(HjUVxUot6E(pTypeRSFL), 0, 2));
            AppendText(lStringBuilder, GetMoisAnDate(HjUVxUot6E(pTypeRSFL)));
            AppendText(lStringBuilder, Z8YV1q1uDC(pTypeRSFL));
            AppendText(lStringBuilder, mKEVoffnYM(pTypeRSFL));
            AppendText(lStringBuilder, SubstringOf(xTEVCCKNvy(pTypeRSFL), 0, 2));
            AppendText(lStringBuilder, GetMoisAnDate(xTEVCCKNvy(pTypeRSFL)));
            AppendText(lStringBuilder, bQ5VWtYM2f(pTypeRSFL));
            AppendText(lStringBuilder, kq(pTypeRSFL));

            return lStringBuilder.ToString();
        }

        private static void WriteErrorRecord(string pStrSource, TypeRSF pTypeRSF, string pStrCodeErr)
        {
            ErrRSF lErrRSF = new ErrRSF();
            lErrRSF.TYPE = (String)GetTypeEnreg(pTypeRSF);
            lErrRSF.NO_ENT = (String)GetNumEntree(pTypeRSF);
            lErrRSF.NO_FAC = (String)GetNumFacture(pTypeRSF);
            lErrRSF.CODE_ERR = pStrCodeErr;

            MoteurPrive.ColListErrRSF.Add(lErrRSF);
        }

        internal static object GetIntermediateFile()
        {
            return MoteurPrive.FicRSFIntermediaire;
        }

        internal static object GetDefaultEncoding()
        {
            return Encoding.Default;
        }

        internal static object GetTypeEnreg(object pRSF)
        {
            return ((TypeRSF)pRSF).TypeEnreg;
        }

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

        internal static object FormatRecordL(object pRSF)
        {
            return BuildRecordLine((TypeRSFL)pRSF);
        }

        internal static bool IsNotEqual(object pStr1, object pStr2)
        {
            return (string)pStr1 != (string)pStr2;
        }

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

        internal static object ConcatStrings(object pStrValues)
        {
            return string.Concat((string[])pStrValues);
        }

        internal static DialogResult ShowMessage(object pStrMessage)
        {
            return MessageBox.Show((string)pStrMessage);
        }

        internal static object ConcatPair(object pStr1, object pStr2)
        {
            return string.Concat((string)pStr1, (string)pStr2);
        }

        internal static object GetNewLine()
        {
            return Environment.NewLine;
        }

        internal static object GetExceptionMessage(object pException)
        {
            return ((Exception)pException).Message;
        }

        internal static object ConcatFour(object pStr1, object pStr2, object pStr3, object pStr4)
        {
            return string.Concat((string)pStr1, (string)pStr2, (string)pStr3, (string)pStr4);
        }
    }
}
