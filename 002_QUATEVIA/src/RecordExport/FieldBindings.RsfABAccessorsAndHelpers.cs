/*
 * Groups small static helpers for the FieldBindings partial class, each taking and returning
 * object and casting at the boundary. There are three kinds: readers that pull one property from a
 * record cast to TypeRSF, TypeRSFA or TypeRSFB; parameterless getters that forward to
 * DataSource.RecordAccessor; and general utilities for strings, regex, dates, integers, a message
 * box, a writer and WriteErrorRecord. No helper holds state, so calls can come in any order and
 * each one stands alone. Because every cast runs before the wrapped call, an argument of the wrong
 * type throws InvalidCastException at the helper rather than deeper in. All methods except
 * AlwaysTrue and AlwaysFalse are marked NoInlining.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;

using Quatevia.Pmsi.Paprica.Metier;
using System.Runtime.CompilerServices;
namespace RecordExport
{
    internal partial class FieldBindings
    {

        /// <summary>
        /// Both arguments are cast to string before the box is built, so anything other than a
        /// string or null throws InvalidCastException before a window appears. a is the message
        /// text and b the caption, matching the order MessageBox.Show expects. The button the user
        /// clicks comes back unchanged as the DialogResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessageBox(object a, object b, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult ReturnValue = MessageBox.Show((string)a, (string)b, buttons, icon);
            return ReturnValue;
        }

        /// <summary>
        /// Closing the TextWriter flushes buffered text and releases the stream under it. Any later
        /// write through the same writer throws ObjectDisposedException, so this has to be the last
        /// call made on that writer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object a)
        {
            ((TextWriter)a).Close();
        }

        /// <summary>
        /// Returns a constant true and has no inputs or side effects. It is one of the two helpers
        /// without the NoInlining attribute, so the JIT is free to inline it.
        /// </summary>
        internal static bool AlwaysTrue()
        {
            bool ReturnValue = true;
            return ReturnValue;
        }

        /// <summary>
        /// Constant false counterpart of AlwaysTrue, with no inputs and likewise no NoInlining
        /// attribute.
        /// </summary>
        internal static bool AlwaysFalse()
        {
            bool ReturnValue = false;
            return ReturnValue;
        }

        /// <summary>
        /// Reads NumFINESSJur from a cast to TypeRSF. A null argument ends in
        /// NullReferenceException and an object of another type in InvalidCastException. The same
        /// two failure modes apply to every record reader in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNumFinessJur(object a)
        {
            object ReturnValue = ((TypeRSF)a).NumFINESSJur;
            return ReturnValue;
        }

        /// <summary>
        /// a is the input text and b the pattern, in the order Regex.IsMatch takes them. A null
        /// input or pattern throws ArgumentNullException, and a malformed pattern throws
        /// ArgumentException. The match is unanchored unless the pattern uses ^ and $, so pattern
        /// "[0-9]" matches input "A1B".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RegexMatches(object a, object b)
        {
            bool ReturnValue = Regex.IsMatch((string)a, (string)b);
            return ReturnValue;
        }

        /// <summary>
        /// Forwards straight to DataSource.RecordAccessor.SourceDefault and hands back its result
        /// as object. Like every parameterless Source getter below, nothing is cached here, so each
        /// call reaches the accessor again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceDefault()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceDefault();
            return ReturnValue;
        }

        /// <summary>
        /// The first argument goes to WriteErrorRecord as a string, the second as a TypeRSF and the
        /// third as the error code string, in that order. All three casts run before the call, so a
        /// wrongly typed argument throws before anything is recorded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveRsfValue(object a, object b, object errorCode)
        {
            WriteErrorRecord((string)a, (TypeRSF)b, (string)errorCode);
        }

        /// <summary>
        /// Same shape as GetNumFinessJur, but reads NumFINESSEtab from the TypeRSF record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNumFinessEtab(object a)
        {
            object ReturnValue = ((TypeRSF)a).NumFINESSEtab;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceDefaultB()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceDefaultB();
            return ReturnValue;
        }

        /// <summary>
        /// First reader over TypeRSFA. Sexe, like the other TypeRSFA values below, comes back typed
        /// as object, so callers cast it back before comparing or formatting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSexe(object a)
        {
            object ReturnValue = ((TypeRSFA)a).Sexe;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceAlpha()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceAlpha();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceKq()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceKq();
            return ReturnValue;
        }

        /// <summary>
        /// Reads CodCivilite from a TypeRSFA; the null and wrong-type rules given for
        /// GetNumFinessJur apply unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCodCivilite(object a)
        {
            object ReturnValue = ((TypeRSFA)a).CodCivilite;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceGamma()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceGamma();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceDelta()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceDelta();
            return ReturnValue;
        }

        /// <summary>
        /// Reads CleImmat from the TypeRSF record as object, with no trimming or conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCleImmat(object a)
        {
            object ReturnValue = ((TypeRSF)a).CleImmat;
            return ReturnValue;
        }

        /// <summary>
        /// Both arguments are passed to Routines.CltNirKey as strings, in the same order they
        /// arrive, and its bool verdict is returned as is. Swapping a and b at a call site
        /// therefore changes which value the routine treats as which.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckNirKey(object a, object b)
        {
            bool ReturnValue = Quatevia.Pmsi.Paprica.Metier.Routines.CltNirKey((string)a, (string)b);
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourcePi()
        {
            object ReturnValue = DataSource.RecordAccessor.SourcePi();
            return ReturnValue;
        }

        /// <summary>
        /// RangBeneficiaire and NumFacture, read just below, are the remaining TypeRSF fields
        /// exposed here. Both are returned raw, like the others.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRangBeneficiaire(object a)
        {
            object ReturnValue = ((TypeRSF)a).RangBeneficiaire;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceMh()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceMh();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNumFacture(object a)
        {
            object ReturnValue = ((TypeRSF)a).NumFacture;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceSo()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceSo();
            return ReturnValue;
        }

        /// <summary>
        /// Casting to string first makes == a value comparison rather than a reference one. It is
        /// ordinal and case-sensitive, so "ab" equals "ab" but not "AB". Two nulls compare equal,
        /// and null against any string gives false without throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object a, object b)
        {
            bool ReturnValue = (string)a == (string)b;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceRspn()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceRspn();
            return ReturnValue;
        }

        /// <summary>
        /// NatOperation, NatAssurance, CodPCH and TypContratAMC below are all plain property reads
        /// from TypeRSFA, with no validation in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNatOperation(object a)
        {
            object ReturnValue = ((TypeRSFA)a).NatOperation;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceRhdn()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceRhdn();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNatAssurance(object a)
        {
            object ReturnValue = ((TypeRSFA)a).NatAssurance;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCodPch(object a)
        {
            object ReturnValue = ((TypeRSFA)a).CodPCH;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceYg()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceYg();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceDx()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceDx();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTypContratAmc(object a)
        {
            object ReturnValue = ((TypeRSFA)a).TypContratAMC;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceKm()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceKm();
            return ReturnValue;
        }

        /// <summary>
        /// Reads the JustifExoTM property of a TypeRSFA; GetJustifExoB further down reads the
        /// same-named property from a TypeRSFB instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetJustifExoA(object a)
        {
            object ReturnValue = ((TypeRSFA)a).JustifExoTM;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceTp()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceTp();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceOw()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceOw();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCodGdregime(object a)
        {
            object ReturnValue = ((TypeRSFA)a).CodGdregime;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceAw()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceAw();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceBn()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceBn();
            return ReturnValue;
        }

        /// <summary>
        /// DateNaiss is returned raw as object. ParseDate and VerifyDateFormat accept only a
        /// string, so this value can go through them only if it really holds a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDateNaiss(object a)
        {
            object ReturnValue = ((TypeRSFA)a).DateNaiss;
            return ReturnValue;
        }

        /// <summary>
        /// Returns the verdict of Routines.VerifFormatDate on a cast to string. Nothing here
        /// catches an exception the routine might raise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifyDateFormat(object a)
        {
            bool ReturnValue = Quatevia.Pmsi.Paprica.Metier.Routines.VerifFormatDate((string)a);
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceBq()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceBq();
            return ReturnValue;
        }

        /// <summary>
        /// RangNaiss, DateEntree and DateSortie below are read the same way, each as an untyped
        /// object taken from the TypeRSFA record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRangNaiss(object a)
        {
            object ReturnValue = ((TypeRSFA)a).RangNaiss;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceLf()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceLf();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDateEntree(object a)
        {
            object ReturnValue = ((TypeRSFA)a).DateEntree;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceHj()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceHj();
            return ReturnValue;
        }

        /// <summary>
        /// The DateTime comes straight from Routines.ParserLaDate. No try or catch surrounds the
        /// call, so any failure on bad text surfaces to the caller of this helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ParseDate(object a)
        {
            DateTime ReturnValue = Quatevia.Pmsi.Paprica.Metier.Routines.ParserLaDate((string)a);
            return ReturnValue;
        }

        /// <summary>
        /// The test is strictly later, so two equal DateTime values give false. DateTime comparison
        /// looks only at ticks and ignores Kind, so a local and a UTC value with the same ticks are
        /// not "after" one another.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsAfter(DateTime a, DateTime b)
        {
            bool ReturnValue = a > b;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceCi()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceCi();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDateSortie(object a)
        {
            object ReturnValue = ((TypeRSFA)a).DateSortie;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceMk()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceMk();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceZ8()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceZ8();
            return ReturnValue;
        }

        /// <summary>
        /// TotBaseRembPH and the totals that follow are handed back exactly as the record holds
        /// them, with no rounding or conversion here. Any arithmetic needs a conversion first, for
        /// example ParseInt when the value is an integer string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTotBaseRembPh(object a)
        {
            object ReturnValue = ((TypeRSFA)a).TotBaseRembPH;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceCl()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceCl();
            return ReturnValue;
        }

        /// <summary>
        /// Convert.ToInt32 on a string uses the current culture. It returns 0 for null instead of
        /// throwing and allows surrounding whitespace, so "042" gives 42 and " 7 " gives 7. "4a"
        /// throws FormatException, and "3000000000" throws OverflowException because it exceeds
        /// Int32.MaxValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ParseInt(object a)
        {
            int ReturnValue = Convert.ToInt32((string)a);
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceFs()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceFs();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTotRembAmoPh(object a)
        {
            object ReturnValue = ((TypeRSFA)a).TotRembAMOPH;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceH4()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceH4();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceR8()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceR8();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTotHonFact(object a)
        {
            object ReturnValue = ((TypeRSFA)a).TotHonFact;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceHx()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceHx();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceMl5()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceMl5();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTotHonRembAm(object a)
        {
            object ReturnValue = ((TypeRSFA)a).TotHonRembAM;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceJq()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceJq();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceO1()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceO1();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTotPartAssOc(object a)
        {
            object ReturnValue = ((TypeRSFA)a).TotPartAssOC;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceEj()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceEj();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTotRembOcPourPh(object a)
        {
            object ReturnValue = ((TypeRSFA)a).TotRembOCpourPH;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceAt()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceAt();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTotRembOcPourHon(object a)
        {
            object ReturnValue = ((TypeRSFA)a).TotRembOCpourHon;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceMs()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceMs();
            return ReturnValue;
        }

        /// <summary>
        /// MontTotFact, EtatLiqFact and BeneficiaireCMU are the last TypeRSFA reads in this class;
        /// after them come string helpers and the TypeRSFB readers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMontTotFact(object a)
        {
            object ReturnValue = ((TypeRSFA)a).MontTotFact;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceFd()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceFd();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceIh()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceIh();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEtatLiqFact(object a)
        {
            object ReturnValue = ((TypeRSFA)a).EtatLiqFact;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceMl()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceMl();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBeneficiaireCmu(object a)
        {
            object ReturnValue = ((TypeRSFA)a).BeneficiaireCMU;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceLp()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceLp();
            return ReturnValue;
        }

        /// <summary>
        /// StringBuilder.Append returns the same builder instance, so the result can be fed back in
        /// as a for chained appends. Appending a null string leaves the builder unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendText(object a, object b)
        {
            object ReturnValue = ((StringBuilder)a).Append((string)b);
            return ReturnValue;
        }

        /// <summary>
        /// b is the zero-based start and length the character count, so "ABCDEF" with b 2 and
        /// length 3 gives "CDE". A negative value, or b plus length past the end, throws
        /// ArgumentOutOfRangeException. Callers need to check the length of short fields before
        /// slicing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringOf(object a, int b, int length)
        {
            object ReturnValue = ((string)a).Substring(b, length);
            return ReturnValue;
        }

        /// <summary>
        /// Passes the cast string to Routines.MoisAnDateAno and returns its result as object
        /// without inspecting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMoisAnDate(object a)
        {
            object ReturnValue = Quatevia.Pmsi.Paprica.Metier.Routines.MoisAnDateAno((string)a);
            return ReturnValue;
        }

        /// <summary>
        /// Returns whatever Routines.SafeConvertToNum yields for the cast string, typed as object.
        /// This path does not go through Convert.ToInt32, so it differs from ParseInt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConvertToNumber(object a)
        {
            object ReturnValue = Quatevia.Pmsi.Paprica.Metier.Routines.SafeConvertToNum((string)a);
            return ReturnValue;
        }

        /// <summary>
        /// Left-pads to a total width of b using paddingChar, so "7" with width 3 and '0' becomes
        /// "007". A string already at or past the width comes back unchanged and is never
        /// truncated. A negative width throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PadLeftText(object a, int b, char paddingChar)
        {
            object ReturnValue = ((string)a).PadLeft(b, paddingChar);
            return ReturnValue;
        }

        /// <summary>
        /// Readers from here on take a TypeRSFB, the third record shape, with the same cast and
        /// null rules as the TypeRSF and TypeRSFA readers above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModTraitement(object a)
        {
            object ReturnValue = ((TypeRSFB)a).ModTraitement;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceMm()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceMm();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDiscipPrestat(object a)
        {
            object ReturnValue = ((TypeRSFB)a).DiscipPrestat;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceKl()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceKl();
            return ReturnValue;
        }

        /// <summary>
        /// DateDebSejour and DateFinSejour below come back untyped, exactly as the TypeRSFB record
        /// holds them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDateDebSejour(object a)
        {
            object ReturnValue = ((TypeRSFB)a).DateDebSejour;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceLk()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceLk();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDateFinSejour(object a)
        {
            object ReturnValue = ((TypeRSFB)a).DateFinSejour;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceKe()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceKe();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceGr()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceGr();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCodActe(object a)
        {
            object ReturnValue = ((TypeRSFB)a).CodActe;
            return ReturnValue;
        }

        /// <summary>
        /// Unlike the other helpers, this one calls an instance method: a must be a Function. Its
        /// ExistCodeActe receives the code b and referencePath as strings, so a null a throws
        /// NullReferenceException before any lookup happens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ExistsActCode(object a, object b, object referencePath)
        {
            bool ReturnValue = ((Function)a).ExistCodeActe((string)b, (string)referencePath);
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceXp()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceXp();
            return ReturnValue;
        }

        /// <summary>
        /// Quantite is returned raw. If it is an integer string, ParseInt gives its numeric value,
        /// under the whitespace and overflow rules noted there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetQuantite(object a)
        {
            object ReturnValue = ((TypeRSFB)a).Quantite;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceNn()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceNn();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceDc()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceDc();
            return ReturnValue;
        }

        /// <summary>
        /// Reads JustifExoTM from a TypeRSFB, the same property name GetJustifExoA reads from a
        /// TypeRSFA.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetJustifExoB(object a)
        {
            object ReturnValue = ((TypeRSFB)a).JustifExoTM;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceCr()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceCr();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCoefficient(object a)
        {
            object ReturnValue = ((TypeRSFB)a).Coefficient;
            return ReturnValue;
        }

        /// <summary>
        /// The value returned is the result of DataSource.RecordAccessor.SourceOm; this method
        /// parses nothing itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetParsedDate()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceOm();
            return ReturnValue;
        }

        /// <summary>
        /// Reads the TypeRSFB property ActPchfCode and returns it as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCodPchFj(object a)
        {
            object ReturnValue = ((TypeRSFB)a).ActPchfCode;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceMe()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceMe();
            return ReturnValue;
        }

        /// <summary>
        /// CoefMCOHAD, like Coefficient above, is returned without numeric conversion, so its type
        /// is whatever TypeRSFB declares.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCoefMcohad(object a)
        {
            object ReturnValue = ((TypeRSFB)a).CoefMCOHAD;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceMa()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceMa();
            return ReturnValue;
        }

        /// <summary>
        /// PrixUnit, MontBaseRemb and TxPresta below complete the TypeRSFB reads. Each is a single
        /// property access with no arithmetic done here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPrixUnit(object a)
        {
            object ReturnValue = ((TypeRSFB)a).PrixUnit;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceQw()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceQw();
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMontBaseRemb(object a)
        {
            object ReturnValue = ((TypeRSFB)a).MontBaseRemb;
            return ReturnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSourceWb()
        {
            object ReturnValue = DataSource.RecordAccessor.SourceWb();
            return ReturnValue;
        }

        /// <summary>
        /// Last reader in the class: TxPresta from a TypeRSFB, returned as object, under the same
        /// cast and null rules as every other reader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTxPresta(object a)
        {
            object ReturnValue = ((TypeRSFB)a).TxPresta;
            return ReturnValue;
        }
    }
}
