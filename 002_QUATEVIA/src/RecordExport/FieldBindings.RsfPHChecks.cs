/*
 * Checks one record of each of two kinds and renders it as a single line of text. Each method runs
 * a fixed series of field checks, mostly RegexMatches calls plus one key check and one date check.
 * Every failed check passes a decoded first argument, the record and a value from a Get or Fetch
 * helper to SaveRsfValue, and checking goes on. After all checks, the method joins the
 * identifiers, a decoded literal, two pieces of the stay date and the amounts run through
 * ConvertToNumber, using AppendText. The two methods mirror each other and differ in record type,
 * decoded literals and the field block they check and append.
 */
using System;

namespace RecordExport
{
  internal partial class FieldBindings
  {
    /// <summary>
    /// Runs every check on a TypeRSFP record and then builds its text line. Nothing in the method
    /// returns early or skips a field when a check fails.
    /// </summary>
    public static System.String BuildPrimaryText(Quatevia.Pmsi.Paprica.Metier.TypeRSFP record)
    {
      System.Boolean valid;
      System.Boolean dateValid;
      System.Text.StringBuilder builder;

      valid = false;
      // The first-number, second-number and immat checks take their pattern from
      // StringDecoder.Decode, while the entry-number check passes TemplateStore.EncodedTemplate
      // straight to RegexMatches without decoding it.
      valid = RegexMatches(GetNumFinessJur(record), StringDecoder.Decode(""));
      if (!valid)
      {
        // Every SaveRsfValue call in this method gets the same decoded first argument, so the
        // third argument is the only thing that tells the failures apart.
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, GetSourceDefault());
      }

      valid = RegexMatches(GetNumFinessEtab(record), StringDecoder.Decode(""));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, GetSourceDefaultB());
      }

      valid = RegexMatches(GetNumEntree(record), CcamImport.Resources.TemplateStore.EncodedTemplate);
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, GetEntryNumberSource());
      }

      valid = RegexMatches(GetNumImmat(record), StringDecoder.Decode(""));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, GetSourceDelta());
      }

      // CheckNirKey runs whatever the immat pattern check returned, so one malformed number can
      // lead to two SaveRsfValue calls.
      valid = CheckNirKey(GetNumImmat(record), GetCleImmat(record));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, GetSourcePi());
      }

      valid = RegexMatches(GetRangBeneficiaire(record), StringDecoder.Decode("XgBcAGQAewAzAH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, GetSourceMh());
      }

      // The else-if comparison is reached only when the invoice number matches its pattern. A
      // value with the wrong format gets the GetInvoiceNumberSource save and nothing more. A
      // well-formed value equal to the decoded constant gets the GetSourceRspn save instead.
      valid = RegexMatches(GetNumFacture(record), StringDecoder.Decode("XgBcAGQAewA5AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, GetInvoiceNumberSource());
      }
      else if (StringEquals(GetNumFacture(record), StringDecoder.Decode("MAAwADAAMAAwADAAMAAwADAA")))
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, GetSourceRspn());
      }

      // The date goes through VerifyDateFormat rather than a pattern. It is still used by
      // SubstringOf and GetMoisAnDate below when this check fails.
      dateValid = VerifyDateFormat(GetDeviceStayStart(record));
      if (!dateValid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, GetStayStartSource());
      }

      // The seven device fields are checked in the same order in which they are appended later.
      valid = RegexMatches(GetDeviceRefCode(record), StringDecoder.Decode("XgBcAGQAewA3AH0AWwAgAF0AewA2AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, FetchDeviceQuantity());
      }

      valid = RegexMatches(GetDeviceQuantity(record), StringDecoder.Decode("XgBcAGQAewAyAH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, GetSourceNn());
      }

      valid = RegexMatches(GetDeviceTariffRef(record), StringDecoder.Decode("XgBcAGQAewA3AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, FetchMedTreatmentMode());
      }

      valid = RegexMatches(GetDeviceTotalBilled(record), StringDecoder.Decode("XgBcAGQAewA3AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, FetchCodeCcamExists());
      }

      valid = RegexMatches(GetDeviceUnitPrice(record), StringDecoder.Decode("XgBcAGQAewA3AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, FetchDeviceRefCode());
      }

      valid = RegexMatches(GetDeviceUnitIndemnGap(record), StringDecoder.Decode("XgBcAGQAewA3AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, FetchActRembAmoSource());
      }

      valid = RegexMatches(GetDeviceTotalIndemnGap(record), StringDecoder.Decode("XgBcAGQAewA3AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYAUAA="), record, FetchDrugStayStart());
      }

      // The text is built after all the checks whatever their outcome, so a record that failed
      // checks still yields a full line.
      builder = new System.Text.StringBuilder();
      // The entry number and the invoice number are appended here and again after the immat
      // fields, so each appears twice in the line.
      AppendText(builder, GetNumEntree(record));
      AppendText(builder, GetNumFacture(record));
      // This decoded literal sits in the same position as the one in BuildSecondaryText but is a
      // different literal, and it separates the leading pair from the repeated identifiers.
      AppendText(builder, StringDecoder.Decode("UAA="));
      AppendText(builder, GetNumFinessJur(record));
      AppendText(builder, GetNumFinessEtab(record));
      AppendText(builder, GetNumEntree(record));
      AppendText(builder, GetNumImmat(record));
      AppendText(builder, GetCleImmat(record));
      AppendText(builder, GetRangBeneficiaire(record));
      AppendText(builder, GetNumFacture(record));
      // Takes the first two characters of the stay-start value, then appends whatever
      // GetMoisAnDate derives from the whole value.
      AppendText(builder, SubstringOf(GetDeviceStayStart(record), 0, 2));
      AppendText(builder, GetMoisAnDate(GetDeviceStayStart(record)));
      AppendText(builder, GetDeviceRefCode(record));
      // Amounts pass through ConvertToNumber before they are appended, while identifiers and codes
      // are appended as stored.
      AppendText(builder, ConvertToNumber(GetDeviceQuantity(record)));
      AppendText(builder, ConvertToNumber(GetDeviceTariffRef(record)));
      AppendText(builder, ConvertToNumber(GetDeviceTotalBilled(record)));
      AppendText(builder, ConvertToNumber(GetDeviceUnitPrice(record)));
      AppendText(builder, ConvertToNumber(GetDeviceUnitIndemnGap(record)));
      AppendText(builder, ConvertToNumber(GetDeviceTotalIndemnGap(record)));
      return builder.ToString();
    }

    /// <summary>
    /// Mirrors BuildPrimaryText for a TypeRSFH record, with its own decoded first argument for
    /// SaveRsfValue and its own field block. The identifier checks and the invoice branch behave
    /// exactly as described there.
    /// </summary>
    public static System.String BuildSecondaryText(Quatevia.Pmsi.Paprica.Metier.TypeRSFH record)
    {
      System.Boolean valid;
      System.Boolean dateValid;
      System.Text.StringBuilder builder;

      valid = false;
      valid = RegexMatches(GetNumFinessJur(record), StringDecoder.Decode(""));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, GetSourceDefault());
      }

      valid = RegexMatches(GetNumFinessEtab(record), StringDecoder.Decode(""));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, GetSourceDefaultB());
      }

      valid = RegexMatches(GetNumEntree(record), CcamImport.Resources.TemplateStore.EncodedTemplate);
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, GetEntryNumberSource());
      }

      valid = RegexMatches(GetNumImmat(record), StringDecoder.Decode(""));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, GetSourceDelta());
      }

      valid = CheckNirKey(GetNumImmat(record), GetCleImmat(record));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, GetSourcePi());
      }

      valid = RegexMatches(GetRangBeneficiaire(record), StringDecoder.Decode("XgBcAGQAewAzAH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, GetSourceMh());
      }

      valid = RegexMatches(GetNumFacture(record), StringDecoder.Decode("XgBcAGQAewA5AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, GetInvoiceNumberSource());
      }
      else if (StringEquals(GetNumFacture(record), StringDecoder.Decode("MAAwADAAMAAwADAAMAAwADAA")))
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, GetSourceRspn());
      }

      // The date is checked with VerifyDateFormat and then reused unchanged by SubstringOf and
      // GetMoisAnDate, whether it passed or not.
      dateValid = VerifyDateFormat(GetDrugStayStart(record));
      if (!dateValid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, GetStayStartSource());
      }

      valid = RegexMatches(GetDrugUcdCode(record), StringDecoder.Decode("XgBcAGQAewA3AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, FetchDrugUcdSource());
      }

      // The coefficient uses its own decoded pattern. The quantity check below uses another, which
      // also differs from the pattern used for the device quantity.
      valid = RegexMatches(GetDrugCoefficient(record), StringDecoder.Decode("XgBcAGQAewA1AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, FetchDrugUnitPrice());
      }

      valid = RegexMatches(GetDrugUnitPrice(record), StringDecoder.Decode("XgBcAGQAewA3AH0AJAA="));
      if (!valid)
      {
        // FetchDeviceRefCode, FetchActRembAmoSource, FetchDrugStayStart, GetSourceNn and
        // FetchCodeCcamExists are also third arguments in BuildPrimaryText, so changing one of
        // them changes what both methods save.
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, FetchDeviceRefCode());
      }

      valid = RegexMatches(GetDrugUnitIndemnGap(record), StringDecoder.Decode("XgBcAGQAewA3AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, FetchActRembAmoSource());
      }

      valid = RegexMatches(GetDrugTotalIndemnGap(record), StringDecoder.Decode("XgBcAGQAewA3AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, FetchDrugStayStart());
      }

      valid = RegexMatches(GetDrugQuantity(record), StringDecoder.Decode("XgBcAGQAewAzAH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, GetSourceNn());
      }

      valid = RegexMatches(GetDrugTotalBilled(record), StringDecoder.Decode("XgBcAGQAewA3AH0AJAA="));
      if (!valid)
      {
        SaveRsfValue(StringDecoder.Decode("UgBTAEYASAA="), record, FetchCodeCcamExists());
      }

      // As in BuildPrimaryText, the line is built whatever the checks returned.
      builder = new System.Text.StringBuilder();
      AppendText(builder, GetNumEntree(record));
      AppendText(builder, GetNumFacture(record));
      // This decoded literal is in the same position as the one in BuildPrimaryText, so it is the
      // only constant text that differs between the two line layouts.
      AppendText(builder, StringDecoder.Decode("SAA="));
      AppendText(builder, GetNumFinessJur(record));
      AppendText(builder, GetNumFinessEtab(record));
      AppendText(builder, GetNumEntree(record));
      AppendText(builder, GetNumImmat(record));
      AppendText(builder, GetCleImmat(record));
      AppendText(builder, GetRangBeneficiaire(record));
      AppendText(builder, GetNumFacture(record));
      // Takes the two leading characters of the drug stay start, then the value GetMoisAnDate
      // derives from the same string.
      AppendText(builder, SubstringOf(GetDrugStayStart(record), 0, 2));
      AppendText(builder, GetMoisAnDate(GetDrugStayStart(record)));
      AppendText(builder, GetDrugUcdCode(record));
      // The drug fields follow the same order as their checks, with quantity and total billed
      // last. This layout differs from the device layout, where quantity comes right after the
      // code.
      AppendText(builder, ConvertToNumber(GetDrugCoefficient(record)));
      AppendText(builder, ConvertToNumber(GetDrugUnitPrice(record)));
      AppendText(builder, ConvertToNumber(GetDrugUnitIndemnGap(record)));
      AppendText(builder, ConvertToNumber(GetDrugTotalIndemnGap(record)));
      AppendText(builder, ConvertToNumber(GetDrugQuantity(record)));
      AppendText(builder, ConvertToNumber(GetDrugTotalBilled(record)));
      // Returns the joined text. Any separators or padding come only from AppendText and
      // ConvertToNumber.
      return builder.ToString();
    }
  }
}
