/*
 * Exposes record fields and format-error identifiers as small static functions that take and
 * return object. Each field accessor casts its argument to one of TypeRSFB, TypeRSFC, TypeRSFP,
 * TypeRSFH or TypeRSFM and returns the named property, boxing it if it is a value type. Each
 * parameterless accessor returns a member of ErreurFormat. Two predicates, IsActCodeValid and
 * IsCcamCodeValid, forward a code and an option to a Function lookup and return its bool. The
 * methods keep no state and need no call order; they are grouped by record type, with error
 * accessors placed after the field accessors whose names they match.
 */
using System.Runtime.CompilerServices;
using Quatevia.Pmsi.Paprica.Metier.Prive.RSF;
namespace Reporting {
internal partial class ObjectDescriber {
/// <summary>
/// Takes no argument and reads no record, so unlike the field accessors it has no input that can
/// make a cast fail. NoInlining, present on every method here, stops the JIT from copying a body
/// into its callers, so each accessor stays a separate call.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValMt() {return ErreurFormat.ERR_VAL_MT;}
/// <summary>
/// Casting pattern shared by every record accessor below: an argument of another type throws
/// InvalidCastException and a null argument throws NullReferenceException, so callers must pass the
/// matching record kind, here TypeRSFB.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbDisciplinePrestat(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).DiscipPrestat;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtDmt() {return ErreurFormat.ERR_FMT_DMT;}
/// <summary>
/// Reads DateDebSejour from a TypeRSFB; the RSFP and RSFH accessors below read a property of the
/// same name from their own record types, so the three are separate methods even though the field
/// name matches.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbStayStartDate(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).DateDebSejour;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValStayStartDate() {return ErreurFormat.ERR_VAL_DATDEB_SEJOUR;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbStayEndDate(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).DateFinSejour;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValStayEndDate() {return ErreurFormat.ERR_VAL_DATFIN_SEJOUR;}
/// <summary>
/// Of the three stay-date error accessors in this group, this is the one whose constant name spans
/// both dates rather than one.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValStayDateOrder() {return ErreurFormat.ERR_VAL_DATDEB_DATFIN_SEJOUR;}
/// <summary>
/// Returns CodActe from a TypeRSFB; its value can be passed as the code argument of IsActCodeValid
/// only if it is a string or null, since that method casts it to string.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbActCode(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).CodActe;}
/// <summary>
/// Casts function to Function and both code and option to string, then returns ExistCodeActe's
/// answer unchanged. A null code or option passes the string cast as null, a non-string throws
/// InvalidCastException before the lookup runs, and a null function throws NullReferenceException.
/// It returns bool, so the result is not boxed.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static bool IsActCodeValid(object function, object code, object option) {return ((Quatevia.Pmsi.Paprica.Metier.Function)function).ExistCodeActe((string)code, (string)option);}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValActCode() {return ErreurFormat.ERR_VAL_COD_ACTE;}
/// <summary>
/// Returns Quantite from a TypeRSFB; RSFC, RSFP and RSFH each have their own quantity accessor
/// below, while GetErrorFmtQuantity and GetErrorValQuantity are the only quantity error accessors
/// in the file.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbQuantity(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).Quantite;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtQuantity() {return ErreurFormat.ERR_FMT_QTE;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValQuantity() {return ErreurFormat.ERR_VAL_QTE;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbExoJustification(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).JustifExoTM;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValExoJustification() {return ErreurFormat.ERR_VAL_JUSTI_EXO_TM;}
/// <summary>
/// Returns Coefficient from a TypeRSFB and is followed by GetErrorFmtCoefficient, whereas the RSFH
/// coefficient accessor is followed by GetErrorFmtFractionCoefficient instead.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbCoefficient(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).Coefficient;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtCoefficient() {return ErreurFormat.ERR_FMT_COEF;}
/// <summary>
/// Returns CodPCHFJ; the error accessor after it returns ERR_VAL_CPC, whose name does not repeat
/// the property name, so the two cannot be matched by name alone.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbCodPchfj(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).CodPCHFJ;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValCpc() {return ErreurFormat.ERR_VAL_CPC;}
/// <summary>
/// Reads CoefMCOHAD; the format error after it returns ERR_FMT_COEF_MCO, distinct from the plain
/// coefficient error returned two accessors earlier.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbCoefMcoHad(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).CoefMCOHAD;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtCoefMco() {return ErreurFormat.ERR_FMT_COEF_MCO;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbUnitPrice(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).PrixUnit;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtUnitPrice() {return ErreurFormat.ERR_FMT_PRIX_UNI;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbBaseRefundAmount(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).MontBaseRemb;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtMbr() {return ErreurFormat.ERR_FMT_MBR;}
/// <summary>
/// Reads TxPresta, while GetRsfcRefundRate reads TxRemboursement, so the RSFB and RSFC rate
/// accessors return differently named properties; the error accessor that follows returns
/// ERR_FMT_TX_REMB.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbServiceRate(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).TxPresta;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtRefundRate() {return ErreurFormat.ERR_FMT_TX_REMB;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbRefundAmountAmo(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).MontRembAMO;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtRefundAmount() {return ErreurFormat.ERR_FMT_MONT_REMB;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbTotalExpense(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).MontTotDepense;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtTotalExpense() {return ErreurFormat.ERR_FMT_MONT_TOT_DEP;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbRefundAmountAmc(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).MontRembAMC;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtRefundAmountAmc() {return ErreurFormat.ERR_FMT_MONT_REMB_AMC;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbRefundNoemieRet(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).MontRembNOEMIERet;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtRefundNoemie() {return ErreurFormat.ERR_FMT_MONT_REMB_NOEMIE;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbNatOpNoemieRet(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).NatOpNOEMIERet;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValNatOpNoemie() {return ErreurFormat.ERR_VAL_NAT_OP_REC_NOEMIE;}
/// <summary>
/// Returns NumGHSGHT from a TypeRSFB; it is the last RSFB accessor and, unlike every other one in
/// that group, has no error accessor placed after it.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfbGhsNumber(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFB)record).NumGHSGHT;}
/// <summary>
/// First TypeRSFC accessor; the RSFC group defines only three error accessors of its own,
/// GetErrorValActDate, GetErrorFmtDenombrement and GetErrorFmtHonorary.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcTreatmentMode(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).ModTraitement;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcDisciplinePrestat(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).DiscipPrestat;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcExoJustification(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).JustifExoTM;}
/// <summary>
/// Returns DateActe from a TypeRSFC; GetRsfmActDate reads the same property name from a TypeRSFM,
/// and the error accessor after this one is the only act-date error accessor in the file.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcActDate(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).DateActe;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValActDate() {return ErreurFormat.ERR_VAL_DAT_ACTE;}
/// <summary>
/// Returns CodActe from a TypeRSFC; IsActCodeValid takes the code as a separate argument rather
/// than a record, so this value can be passed to it too, provided it is a string or null.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcActCode(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).CodActe;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcQuantity(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).Quantite;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcCoefficient(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).Coefficient;}
/// <summary>
/// Reads Denombrement; the constant returned next, ERR_FMT_DNBR, is a format error, and no
/// value-error accessor in the file names this count field.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcCount(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).Denombrement;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtDenombrement() {return ErreurFormat.ERR_FMT_DNBR;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcUnitPrice(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).PrixUnit;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcBaseRefundAmount(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).MontBaseRemb;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcRefundRate(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).TxRemboursement;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcRefundAmountAmo(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).MontRembAMO;}
/// <summary>
/// Returns MontHonoraire, a property that only this RSFC accessor reads; its format error follows
/// as GetErrorFmtHonorary.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcHonorary(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).MontHonoraire;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtHonorary() {return ErreurFormat.ERR_FMT_MONT_HON;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcRefundAmountAmc(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).MontRembAMC;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcRefundNoemieRet(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).MontRembNOEMIERet;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfcNatOpNoemieRet(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFC)record).NatOpNOEMIERet;}
/// <summary>
/// First TypeRSFP accessor; this group carries its own format errors for the LPP code, LPP tariff,
/// total invoice, purchase unit price and both indemnity gaps.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfpStayStartDate(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFP)record).DateDebSejour;}
/// <summary>
/// Returns CodRefLPP; unlike the act and CCAM codes, this file has no lookup predicate for it, only
/// the format error returned next.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfpLppRefCode(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFP)record).CodRefLPP;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtLppCode() {return ErreurFormat.ERR_FMT_COD_LPP;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfpQuantity(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFP)record).Quantite;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfpLppRefTariff(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFP)record).TarRefLPP;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtTarifRefLpp() {return ErreurFormat.ERR_FMT_TAR_REF_LPP;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfpTotalInvoice(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFP)record).MontTotFact;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtTotalInvoice() {return ErreurFormat.ERR_FMT_TOT_FACT;}
/// <summary>
/// Returns PrixUnit from a TypeRSFP; the error accessor after it returns ERR_FMT_PRIX_ACHAT_UNIT
/// rather than the ERR_FMT_PRIX_UNI returned after the RSFB unit price.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfpUnitPrice(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFP)record).PrixUnit;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtPurchaseUnitPrice() {return ErreurFormat.ERR_FMT_PRIX_ACHAT_UNIT;}
/// <summary>
/// Returns MontUnitEcartIndemn; the RSFH accessors below read properties with the same names for
/// the unit and total gaps but are not followed by error accessors of their own.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfpUnitIndemnityGap(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFP)record).MontUnitEcartIndemn;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtUnitIndemnityGap() {return ErreurFormat.ERR_FMT_MONT_UNIT_ECART_INDEM;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfpTotalIndemnityGap(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFP)record).MontTotEcartIndemn;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtTotalIndemnityGap() {return ErreurFormat.ERR_FMT_MONT_TOT_ECART_INDEM;}
/// <summary>
/// First TypeRSFH accessor; of its eight field accessors, only the UCD code and coefficient ones
/// are followed by error accessors.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfhStayStartDate(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFH)record).DateDebSejour;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfhUcdCode(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFH)record).CodUCD;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtUcdCode() {return ErreurFormat.ERR_FMT_COD_UCD;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfhCoefficient(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFH)record).Coefficient;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtFractionCoefficient() {return ErreurFormat.ERR_FMT_COEF_FRACT;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfhUnitPrice(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFH)record).PrixUnit;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfhUnitIndemnityGap(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFH)record).MontUnitEcartIndemn;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfhTotalIndemnityGap(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFH)record).MontTotEcartIndemn;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfhQuantity(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFH)record).Quantite;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfhTotalInvoice(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFH)record).MontTotFact;}
/// <summary>
/// First TypeRSFM accessor; ModTraitement, DiscipPrestat and DateActe mirror the RSFC accessors of
/// the same names but cast to TypeRSFM, not TypeRSFC.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfmTreatmentMode(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFM)record).ModTraitement;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfmDisciplinePrestat(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFM)record).DiscipPrestat;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfmActDate(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFM)record).DateActe;}
/// <summary>
/// Returns CodCCAM; IsCcamCodeValid below accepts it as its code argument only if it is a string or
/// null.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfmCcamCode(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFM)record).CodCCAM;}
/// <summary>
/// Same shape as IsActCodeValid but calls ExistCodeCCAM, so act codes and CCAM codes go through
/// different lookups on the same Function object; the cast and null behaviour is identical.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static bool IsCcamCodeValid(object function, object code, object option) {return ((Quatevia.Pmsi.Paprica.Metier.Function)function).ExistCodeCCAM((string)code, (string)option);}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValCcam() {return ErreurFormat.ERR_VAL_CCAM;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfmExtDocument(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFM)record).ExtDocumentaire;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValExtDocument() {return ErreurFormat.ERR_VAL_EXT_DOC;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfmActivity(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFM)record).Activite;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorValActivity() {return ErreurFormat.ERR_VAL_ACTIVITE;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfmPhase(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFM)record).Phase;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtPhase() {return ErreurFormat.ERR_FMT_PHASE;}
/// <summary>
/// Each of the four modifier properties has its own accessor and its own format-error accessor,
/// numbered 1 to 4; no accessor takes a modifier index, so adding a fifth modifier means adding
/// both methods.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfmModifier1(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFM)record).Modificateur1;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtModifier1() {return ErreurFormat.ERR_FMT_MOD1;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfmModifier2(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFM)record).Modificateur2;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtModifier2() {return ErreurFormat.ERR_FMT_MOD2;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfmModifier3(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFM)record).Modificateur3;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtModifier3() {return ErreurFormat.ERR_FMT_MOD3;}
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetRsfmModifier4(object record) {return ((Quatevia.Pmsi.Paprica.Metier.TypeRSFM)record).Modificateur4;}
/// <summary>
/// Last accessor in the file; returns ERR_FMT_MOD4 and, like every error accessor here, declares
/// object as its return type, so a value-type constant reaches the caller boxed.
/// </summary>
[MethodImplAttribute(MethodImplOptions.NoInlining)]internal static object GetErrorFmtModifier4() {return ErreurFormat.ERR_FMT_MOD4;}
}
}
