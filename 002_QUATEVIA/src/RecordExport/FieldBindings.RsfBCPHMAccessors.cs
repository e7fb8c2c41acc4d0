/*
 * Static accessors that turn fields of typed records into untyped values, presumably for a
 * table-driven export. Each Get method takes one object, casts it to one of TypeRSFB, TypeRSFC,
 * TypeRSFP, TypeRSFH or TypeRSFM, and returns one member of it as object. Each Fetch method takes
 * no argument and returns whatever the matching method on DataSource.RecordAccessor returns.
 * CheckCodeCcamExists is the only member that returns bool; it hands two strings to a Function
 * instance. The methods keep no state of their own and none calls another, so any order of calls
 * comes from their callers.
 */
using System.Runtime.CompilerServices;
using Quatevia.Pmsi.Paprica.Metier;

namespace RecordExport
{
	internal partial class FieldBindings
	{
		/// <summary>
		/// NoInlining keeps every accessor a real call after JIT compilation, so each one shows as
		/// its own frame in stack traces and profiles instead of being folded into the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedAssocNonPrev()
		{
			// It takes no record, so the value depends only on DataSource.RecordAccessor, and
			// anything that call throws reaches the caller unchanged.
			return DataSource.RecordAccessor.MedAssocNonPrev();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBillingRembAmo(object record)
		{
			// The cast is the only check on the argument. A record of another type throws
			// InvalidCastException, and a null record throws NullReferenceException once the
			// member is read. The same holds for every Get method below, each with its own record
			// type.
			return ((TypeRSFB)record).MontRembAMO;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchActDate()
		{
			// Not interchangeable with GetActDate: this asks DataSource.RecordAccessor, while
			// GetActDate reads DateActe from a TypeRSFC the caller passes in.
			return DataSource.RecordAccessor.ActDate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBillingTotalExpense(object record)
		{
			// If the member is a value type, the result comes back boxed. Callers comparing two
			// results must then use Equals, because == on object compares references and two boxes
			// of the same amount are unequal.
			return ((TypeRSFB)record).MontTotDepense;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchPrixUnitSource()
		{
			// It makes the same ActPrixUnitSource call as FetchActPrixUnitSource further down.
			// Editing one of the two leaves the other as it was.
			return DataSource.RecordAccessor.ActPrixUnitSource();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBillingRembAmc(object record)
		{
			// TypeRSFC has a member of the same name, read by GetActRembAmc, so the record type
			// the caller passes decides which of the two accessors can succeed.
			return ((TypeRSFB)record).MontRembAMC;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchActCode()
		{
			return DataSource.RecordAccessor.ActCode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBillingRembNoemiRet(object record)
		{
			// The matching TypeRSFC value is read by GetActRembNoemiRet. The member names agree
			// here but not for the operation-nature pair below.
			return ((TypeRSFB)record).MontRembNOEMIERet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchActCoefficient()
		{
			return DataSource.RecordAccessor.ActCoefficient();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBillingNatOpNoemiRet(object record)
		{
			// TypeRSFB exposes this value as NoemieReturnOperationNature, while TypeRSFC uses
			// NatOpNOEMIERet (see GetActNatOpNoemiRet). A rename on one record type does not carry
			// over to the other.
			return ((TypeRSFB)record).NoemieReturnOperationNature;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchBillingGhsCount()
		{
			return DataSource.RecordAccessor.BillingGhsCount();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBillingGhsNumber(object record)
		{
			// The record-side value for GHS/GHT; FetchBillingGhsNumber returns the accessor-side
			// one, and FetchBillingGhsCount is a separate accessor call.
			return ((TypeRSFB)record).NumGHSGHT;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActTreatmentMode(object record)
		{
			// From here the Get methods cast to TypeRSFC. TypeRSFM has members with the same names
			// (ModTraitement, DiscipPrestat, DateActe), so binding the wrong accessor compiles and
			// fails only at run time with InvalidCastException.
			return ((TypeRSFC)record).ModTraitement;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActServiceDiscipline(object record)
		{
			return ((TypeRSFC)record).DiscipPrestat;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActExemptionJustif(object record)
		{
			return ((TypeRSFC)record).JustifExoTM;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActDate(object record)
		{
			return ((TypeRSFC)record).DateActe;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchActRefundRate()
		{
			return DataSource.RecordAccessor.ActRefundRate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActCode(object record)
		{
			return ((TypeRSFC)record).CodActe;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActQuantity(object record)
		{
			// Quantite also exists on TypeRSFP and TypeRSFH, read by GetDeviceQuantity and
			// GetDrugQuantity. Choose the accessor by record type, not by member name.
			return ((TypeRSFC)record).Quantite;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActCoefficient(object record)
		{
			return ((TypeRSFC)record).Coefficient;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActCount(object record)
		{
			return ((TypeRSFC)record).Denombrement;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchActPrixUnitSource()
		{
			// This call is identical to FetchPrixUnitSource, so for the same accessor state both
			// go through the same ActPrixUnitSource method.
			return DataSource.RecordAccessor.ActPrixUnitSource();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActUnitPrice(object record)
		{
			// PrixUnit is read here from TypeRSFC, by GetDeviceUnitPrice from TypeRSFP and by
			// GetDrugUnitPrice from TypeRSFH.
			return ((TypeRSFC)record).PrixUnit;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActBaseRefund(object record)
		{
			return ((TypeRSFC)record).MontBaseRemb;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActRefundRate(object record)
		{
			return ((TypeRSFC)record).TxRemboursement;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActRembAmo(object record)
		{
			return ((TypeRSFC)record).MontRembAMO;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActFee(object record)
		{
			return ((TypeRSFC)record).MontHonoraire;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchActServiceDiscipline()
		{
			return DataSource.RecordAccessor.ActServiceDiscipline();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActRembAmc(object record)
		{
			return ((TypeRSFC)record).MontRembAMC;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActRembNoemiRet(object record)
		{
			return ((TypeRSFC)record).MontRembNOEMIERet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActNatOpNoemiRet(object record)
		{
			return ((TypeRSFC)record).NatOpNOEMIERet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeviceStayStart(object record)
		{
			// The TypeRSFP accessors start here. TypeRSFH has a DateDebSejour member too, read by
			// GetDrugStayStart.
			return ((TypeRSFP)record).DateDebSejour;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeviceRefCode(object record)
		{
			return ((TypeRSFP)record).CodRefLPP;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchDeviceQuantity()
		{
			// The value comes from DataSource.RecordAccessor.SourceBn(), not from any TypeRSFP.
			// GetDeviceQuantity below is the accessor that reads Quantite from a record.
			return DataSource.RecordAccessor.SourceBn();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeviceQuantity(object record)
		{
			return ((TypeRSFP)record).Quantite;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeviceTariffRef(object record)
		{
			return ((TypeRSFP)record).TarRefLPP;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedTreatmentMode()
		{
			return DataSource.RecordAccessor.MedTreatmentMode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeviceTotalBilled(object record)
		{
			// TypeRSFH has a MontTotFact member too, read by GetDrugTotalBilled, so the two are
			// told apart only by the record type passed in.
			return ((TypeRSFP)record).MontTotFact;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchCodeCcamExists()
		{
			// It returns only what the accessor reports. CheckCodeCcamExists further down is the
			// method that actually calls ExistCodeCCAM with two arguments.
			return DataSource.RecordAccessor.CodeCcamExists();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeviceUnitPrice(object record)
		{
			return ((TypeRSFP)record).PrixUnit;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchDeviceRefCode()
		{
			return DataSource.RecordAccessor.DeviceRefCode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeviceUnitIndemnGap(object record)
		{
			// Pairs with GetDeviceTotalIndemnGap, which reads MontTotEcartIndemn; TypeRSFH carries
			// both members as well.
			return ((TypeRSFP)record).MontUnitEcartIndemn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchActRembAmoSource()
		{
			// Although named as a source, it calls ActRembAmo, not a method with Source in its
			// name. The record-side value is GetActRembAmo.
			return DataSource.RecordAccessor.ActRembAmo();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDeviceTotalIndemnGap(object record)
		{
			return ((TypeRSFP)record).MontTotEcartIndemn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchDrugStayStart()
		{
			return DataSource.RecordAccessor.DrugStayStart();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDrugStayStart(object record)
		{
			// The TypeRSFH accessors start here. FetchDrugStayStart above asks the accessor for
			// the same field instead of reading a record.
			return ((TypeRSFH)record).DateDebSejour;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDrugUcdCode(object record)
		{
			return ((TypeRSFH)record).CodUCD;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchDrugUcdSource()
		{
			return DataSource.RecordAccessor.DrugUcdSource();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDrugCoefficient(object record)
		{
			return ((TypeRSFH)record).Coefficient;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchDrugUnitPrice()
		{
			return DataSource.RecordAccessor.DrugUnitPrice();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDrugUnitPrice(object record)
		{
			return ((TypeRSFH)record).PrixUnit;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDrugUnitIndemnGap(object record)
		{
			return ((TypeRSFH)record).MontUnitEcartIndemn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDrugTotalIndemnGap(object record)
		{
			return ((TypeRSFH)record).MontTotEcartIndemn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDrugQuantity(object record)
		{
			return ((TypeRSFH)record).Quantite;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDrugTotalBilled(object record)
		{
			return ((TypeRSFH)record).MontTotFact;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedTreatmentMode(object record)
		{
			// The TypeRSFM accessors start here. They run through to the end of the class, mixed
			// in with Fetch methods for other record types.
			return ((TypeRSFM)record).ModTraitement;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedServiceDiscipline(object record)
		{
			return ((TypeRSFM)record).DiscipPrestat;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDate(object record)
		{
			return ((TypeRSFM)record).DateActe;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedCcamCode(object record)
		{
			return ((TypeRSFM)record).CodCCAM;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CheckCodeCcamExists(object function, object firstArgument, object secondArgument)
		{
			// A null function throws NullReferenceException. Any object that is not a Function, or
			// a non-string in either argument slot, throws InvalidCastException before
			// ExistCodeCCAM runs. Null arguments pass through the string casts unchanged, and
			// their handling is up to ExistCodeCCAM. The two arguments keep their order, and the
			// bool result is not boxed.
			return ((Function)function).ExistCodeCCAM((string)firstArgument, (string)secondArgument);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedCcamSource()
		{
			return DataSource.RecordAccessor.MedCcamSource();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedExtDocument(object record)
		{
			// Its accessor-side counterpart is FetchMedExtDocument, just below.
			return ((TypeRSFM)record).ExtDocumentaire;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedExtDocument()
		{
			return DataSource.RecordAccessor.MedExtDocument();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedActivity(object record)
		{
			return ((TypeRSFM)record).Activite;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedActivity()
		{
			return DataSource.RecordAccessor.MedActivity();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedPhase(object record)
		{
			return ((TypeRSFM)record).Phase;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedModifier1()
		{
			return DataSource.RecordAccessor.MedModifier1();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedModifier1(object record)
		{
			// Modificateur1 through Modificateur4 each have their own Get method because the
			// record exposes them as separate members, not as a collection.
			return ((TypeRSFM)record).Modificateur1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchBillingRembAmc()
		{
			return DataSource.RecordAccessor.BillingRembAmc();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedModifier2(object record)
		{
			return ((TypeRSFM)record).Modificateur2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchBillingRembNoemiRet()
		{
			return DataSource.RecordAccessor.BillingRembNoemiRet();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedModifier3(object record)
		{
			return ((TypeRSFM)record).Modificateur3;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchBillingNatOpNoemiRet()
		{
			return DataSource.RecordAccessor.BillingNatOpNoemiRet();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedModifier4(object record)
		{
			return ((TypeRSFM)record).Modificateur4;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchBillingGhsNumber()
		{
			return DataSource.RecordAccessor.BillingGhsNumber();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedAssocNonPrev(object record)
		{
			// Its accessor-side counterpart is FetchMedAssocNonPrev at the top of the class.
			return ((TypeRSFM)record).AssocNonPrev;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedCcamCode()
		{
			return DataSource.RecordAccessor.MedCcamCode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedRembExceptionCode(object record)
		{
			return ((TypeRSFM)record).CodRembExcep;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedRembExceptionCode()
		{
			return DataSource.RecordAccessor.MedRembExceptionCode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber1(object record)
		{
			// NumDent1 through NumDent16 are separate TypeRSFM members, so each needs its own Get
			// method. In this file the Fetch methods cover NumDent1 and NumDent4 through
			// NumDent16.
			return ((TypeRSFM)record).NumDent1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchCachedValue()
		{
			// Unlike most Fetch methods, it matches no record member. It returns whatever
			// DataSource.RecordAccessor.CachedValue() yields.
			return DataSource.RecordAccessor.CachedValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber2(object record)
		{
			return ((TypeRSFM)record).NumDent2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber1()
		{
			return DataSource.RecordAccessor.MedDentNumber1();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber3(object record)
		{
			return ((TypeRSFM)record).NumDent3;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber4()
		{
			return DataSource.RecordAccessor.MedDentNumber4();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber4(object record)
		{
			return ((TypeRSFM)record).NumDent4;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber5()
		{
			return DataSource.RecordAccessor.MedDentNumber5();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber5(object record)
		{
			return ((TypeRSFM)record).NumDent5;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber6()
		{
			return DataSource.RecordAccessor.MedDentNumber6();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber6(object record)
		{
			return ((TypeRSFM)record).NumDent6;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber7()
		{
			return DataSource.RecordAccessor.MedDentNumber7();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber7(object record)
		{
			return ((TypeRSFM)record).NumDent7;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber8()
		{
			return DataSource.RecordAccessor.MedDentNumber8();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber8(object record)
		{
			return ((TypeRSFM)record).NumDent8;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber9()
		{
			return DataSource.RecordAccessor.MedDentNumber9();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber9(object record)
		{
			return ((TypeRSFM)record).NumDent9;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber10()
		{
			return DataSource.RecordAccessor.MedDentNumber10();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber10(object record)
		{
			return ((TypeRSFM)record).NumDent10;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber11()
		{
			return DataSource.RecordAccessor.MedDentNumber11();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber11(object record)
		{
			return ((TypeRSFM)record).NumDent11;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber12()
		{
			return DataSource.RecordAccessor.MedDentNumber12();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber12(object record)
		{
			return ((TypeRSFM)record).NumDent12;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber13()
		{
			return DataSource.RecordAccessor.MedDentNumber13();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber13(object record)
		{
			return ((TypeRSFM)record).NumDent13;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber14()
		{
			return DataSource.RecordAccessor.MedDentNumber14();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber14(object record)
		{
			return ((TypeRSFM)record).NumDent14;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber15()
		{
			return DataSource.RecordAccessor.MedDentNumber15();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber15(object record)
		{
			return ((TypeRSFM)record).NumDent15;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchMedDentNumber16()
		{
			return DataSource.RecordAccessor.MedDentNumber16();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMedDentNumber16(object record)
		{
			// This is the last member of the class; NumDent16 is the highest-numbered dental
			// member read here.
			return ((TypeRSFM)record).NumDent16;
		}
	}
}
