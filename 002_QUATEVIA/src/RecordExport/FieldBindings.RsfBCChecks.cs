/*
 * Validates the fields of an RSF B or RSF C record and then turns the record into one text line.
 * For each field, BuildRecordString and BuildExportString run a check, usually a RegexMatches
 * call, a NIR key check or a reference-file lookup, and pass each failure to SaveRsfValue with its
 * own source value. A failure never stops the method or changes the record, and neither method
 * returns early. After the checks, each method appends the fields to a StringBuilder in a fixed
 * order, and that order defines the layout of the line. Both methods run the identifier checks in
 * the same order with the same patterns, and they differ from the treatment mode onward.
 */
using System;
using System.Text;
using Quatevia.Pmsi.Paprica.Metier;
using CcamImport.Resources;

namespace RecordExport
{
  internal partial class FieldBindings
  {
    // Contrôle des champs du RSF B puis écriture de la ligne
    public static string BuildRecordString(TypeRSFB rsfB)
    {
      // Computed once and passed as the first argument to every SaveRsfValue call below, so all
      // failures from this method share the same record type.
      string typeRsf = StringDecoder.ac("UgBTAEYAQgA=");
      bool valide;

      // Each check overwrites valide and reports on its own, so a record with several bad fields
      // produces one SaveRsfValue call per failing check, in the order written here.
      valide = RegexMatches(GetNumFinessJur(rsfB), StringDecoder.ac(""));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceDefault());

      valide = RegexMatches(GetNumFinessEtab(rsfB), StringDecoder.ac(""));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceDefaultB());

      // The entry number is matched against the shared TemplateStore.EncodedTemplate rather than
      // an inline literal, so BuildExportString applies the same rule.
      valide = RegexMatches(GetNumEntree(rsfB), TemplateStore.EncodedTemplate);
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceNumEntree());

      valide = RegexMatches(GetNumImmat(rsfB), StringDecoder.ac(""));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceDelta());

      // Checks the number and its key as a pair, separately from the number's own format check
      // above, so a well-formed number with a wrong key is still reported, with the GetSourcePi
      // source.
      valide = CheckNirKey(GetNumImmat(rsfB), GetCleImmat(rsfB));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourcePi());

      valide = RegexMatches(GetRangBenef(rsfB), StringDecoder.ac("XgBcAGQAewAzAH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceMh());

      valide = RegexMatches(GetNumFacture(rsfB), StringDecoder.ac("XgBcAGQAewA5AH0AJAA="));
      // The equality test runs only when the format check has passed, so a number that is well
      // formed but equal to this literal is reported with a different source than a malformed one.
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceNumFacture());
      else if (StringEquals(GetNumFacture(rsfB), StringDecoder.ac("MAAwADAAMAAwADAAMAAwADAA")))
        SaveRsfValue(typeRsf, rsfB, GetSourceRspn());

      // BuildExportString uses this same pattern literal for the treatment mode, so changing the
      // allowed values means editing both methods.
      valide = RegexMatches(GetModeTraitement(rsfB), StringDecoder.ac("XgAoADAAMAB8ADAAMwB8ADAANAB8ADAANQB8ADAANgB8ADAANwB8ADEAMAB8ADEAMQB8ADEAMgB8ADEAMwB8ADEANAB8ADEANQB8ADEANgB8ADEANwB8ADEAOQB8ADIAMAB8ADIAMQB8ADIAMgB8ADIAMwB8ADIANAB8ADMANQB8ADMANwB8ADMAOAB8ADMAOQApACQA"));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceMm());

      valide = RegexMatches(GetDiscipPrestat(rsfB), StringDecoder.ac("XgBcAGQAewAzAH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceKl());

      // Dates de séjour
      bool debutValide = VerifyDateFormat(GetDateDebSejour(rsfB));
      // The start date's result is kept in debutValide because the duration check below needs it.
      if (!debutValide)
        SaveRsfValue(typeRsf, rsfB, GetSourceDateDeb());
      bool finValide = VerifyDateFormat(GetDateFinSejour(rsfB));

      // An end date equal to this literal is not reported even when VerifyDateFormat rejects it.
      // An end date that differs from the literal and fails the format check is reported with
      // GetSourceKe.
      if (IsNotEqual(GetDateFinSejour(rsfB), StringDecoder.ac("IAAgACAAIAAgACAAIAAgAA==")) && !finValide)
      {
        SaveRsfValue(typeRsf, rsfB, GetSourceKe());
      }
      else if (debutValide && finValide)
      {
        // Reached only when both dates passed VerifyDateFormat, so ParseDate gets only strings
        // that passed the format check. If either date failed, the order of the dates is not
        // checked at all.
        DateTime dateDebut = ParseDate(GetDateDebSejour(rsfB));
        DateTime dateFin = ParseDate(GetDateFinSejour(rsfB));
        // Reports a start date later than the end date. Equal dates are not reported by this
        // branch.
        if (IsAfter(dateDebut, dateFin))
          SaveRsfValue(typeRsf, rsfB, GetSourceGr());
      }

      // Looks the act code up through cachedFunction in a reference location built by ConcatPair
      // from RepAppli.Ref and a literal. BuildExportString uses the same lookup for its act code.
      valide = ExistsInReference(cachedFunction, GetCodActe(rsfB), ConcatPair(RepAppli.Ref, StringDecoder.ac("XABjAG8AZABlAGEAYwB0AGUAcgBzAGYALgByAGUAZgA=")));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceXp());

      valide = RegexMatches(GetQuantite(rsfB), StringDecoder.ac("XgBcAGQAewAzAH0AJAA="));
      // As with the invoice number, the comparison with this literal runs only after the format
      // check passes, so it catches a value that has the right format but is reported with
      // GetSourceDc.
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceNn());
      else if (StringEquals(GetQuantite(rsfB), StringDecoder.ac("MAAwADAA")))
        SaveRsfValue(typeRsf, rsfB, GetSourceDc());

      // BuildExportString checks its exemption justification with the same pattern literal.
      valide = RegexMatches(GetJustifExoB(rsfB), StringDecoder.ac("XgBbADAALQA5AEMAIABdACQA"));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceCr());

      valide = RegexMatches(GetCoefficient(rsfB), StringDecoder.ac("XgBcAGQAewA1AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetParsedDate());

      valide = RegexMatches(GetCodPchFj(rsfB), StringDecoder.ac("XgBbAEEAUgBMACAAXQAkAA=="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceMe());

      valide = RegexMatches(GetCoefMcohad(rsfB), StringDecoder.ac("XgBcAGQAewA1AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceMa());

      valide = RegexMatches(GetPrixUnit(rsfB), StringDecoder.ac("XgBcAGQAewA3AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceQw());

      valide = RegexMatches(GetMontBaseRemb(rsfB), StringDecoder.ac("XgBcAGQAewA4AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceWb());

      valide = RegexMatches(GetTauxRemb(rsfB), StringDecoder.ac("XgBcAGQAewAzAH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, FetchMedAssocNonPrev());

      valide = RegexMatches(GetBillingRembAmo(rsfB), StringDecoder.ac("XgBcAGQAewA4AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, FetchActDate());

      valide = RegexMatches(GetBillingTotalExpense(rsfB), StringDecoder.ac("XgBcAGQAewA4AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, GetSourceTotalExpense());

      valide = RegexMatches(GetBillingRembAmc(rsfB), StringDecoder.ac("XgBcAGQAewA3AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, FetchActCode());

      valide = RegexMatches(GetBillingRembNoemiRet(rsfB), StringDecoder.ac("XgBcAGQAewA4AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, FetchActCoefficient());

      // BuildExportString uses this same pattern literal for its operation nature field.
      valide = RegexMatches(GetNatOpNoemiRet(rsfB), StringDecoder.ac("XgAoADAAMAAwAHwAQQBOAFQAfABDAEkATgB8AEwATwBQAHwATABPAFQAfABOAFYAUAB8AE4AVgBUAHwAUABBAEkAfABQAFAAUgB8AFIAQQBTAHwAUgBEAFAAfABSAEQAUwB8AFIARABUAHwAUgBFAEwAfABSAE0ATwB8AFIAUABSAHwAWwAgAF0AewAzAH0AKQAkAA=="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfB, FetchBillingGhsCount());

      // Ligne RSF B
      StringBuilder ligne = new StringBuilder();
      // The line is assembled even when checks above have failed, so the caller gets a line for
      // every record, whether or not its fields passed.
      AppendText(ligne, GetNumEntree(rsfB));
      AppendText(ligne, GetNumFacture(rsfB));
      // A constant literal placed between the invoice number and the first FINESS number.
      // BuildExportString puts a different literal at the same position.
      AppendText(ligne, StringDecoder.ac("QgA="));
      AppendText(ligne, GetNumFinessJur(rsfB));
      AppendText(ligne, GetNumFinessEtab(rsfB));
      // The entry number and then the invoice number appear a second time here, after the FINESS
      // numbers. Each is therefore written at two positions in the line.
      AppendText(ligne, GetNumEntree(rsfB));
      AppendText(ligne, GetNumImmat(rsfB));
      AppendText(ligne, GetCleImmat(rsfB));
      AppendText(ligne, GetRangBenef(rsfB));
      AppendText(ligne, GetNumFacture(rsfB));
      AppendText(ligne, GetModeTraitement(rsfB));
      AppendText(ligne, GetDiscipPrestat(rsfB));
      // Each date is split in two: the text SubstringOf returns for start 0 and length 2, followed
      // by GetMoisAnDate of the same string. Both parts come from the raw field, whether or not
      // the date passed the checks.
      AppendText(ligne, SubstringOf(GetDateDebSejour(rsfB), 0, 2));
      AppendText(ligne, GetMoisAnDate(GetDateDebSejour(rsfB)));
      AppendText(ligne, SubstringOf(GetDateFinSejour(rsfB), 0, 2));
      AppendText(ligne, GetMoisAnDate(GetDateFinSejour(rsfB)));
      AppendText(ligne, GetCodActe(rsfB));
      // Numeric fields go through ConvertToNumber before they are appended. Codes and identifiers
      // are appended as text.
      AppendText(ligne, ConvertToNumber(GetQuantite(rsfB)));
      AppendText(ligne, GetJustifExoB(rsfB));
      AppendText(ligne, ConvertToNumber(GetCoefficient(rsfB)));
      AppendText(ligne, GetCodPchFj(rsfB));
      AppendText(ligne, ConvertToNumber(GetCoefMcohad(rsfB)));
      AppendText(ligne, ConvertToNumber(GetPrixUnit(rsfB)));
      AppendText(ligne, ConvertToNumber(GetMontBaseRemb(rsfB)));
      AppendText(ligne, ConvertToNumber(GetTauxRemb(rsfB)));
      AppendText(ligne, ConvertToNumber(GetBillingRembAmo(rsfB)));
      AppendText(ligne, ConvertToNumber(GetBillingTotalExpense(rsfB)));
      AppendText(ligne, ConvertToNumber(GetBillingRembAmc(rsfB)));
      // The GHS number is appended as it stands. No check above looks at this field.
      AppendText(ligne, GetBillingGhsNumber(rsfB));
      AppendText(ligne, ConvertToNumber(GetBillingRembNoemiRet(rsfB)));
      AppendText(ligne, GetNatOpNoemiRet(rsfB));
      // The result is only the concatenation built by AppendText. No separator or line ending is
      // added in this method.
      return ligne.ToString();
    }

    // Contrôle des champs du RSF C puis écriture de la ligne
    public static string BuildExportString(TypeRSFC rsfC)
    {
      // Used the same way as in BuildRecordString, as the record type for every SaveRsfValue call
      // in this method.
      string typeRsf = StringDecoder.ac("UgBTAEYAQwA=");
      bool valide;

      // The identifier checks repeat those of BuildRecordString with the same patterns and
      // sources, so a change to one method usually has to be made in both.
      valide = RegexMatches(GetNumFinessJur(rsfC), StringDecoder.ac(""));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceDefault());

      valide = RegexMatches(GetNumFinessEtab(rsfC), StringDecoder.ac(""));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceDefaultB());

      valide = RegexMatches(GetNumEntree(rsfC), TemplateStore.EncodedTemplate);
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceNumEntree());

      valide = RegexMatches(GetNumImmat(rsfC), StringDecoder.ac(""));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceDelta());

      valide = CheckNirKey(GetNumImmat(rsfC), GetCleImmat(rsfC));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourcePi());

      valide = RegexMatches(GetRangBenef(rsfC), StringDecoder.ac("XgBcAGQAewAzAH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceMh());

      valide = RegexMatches(GetNumFacture(rsfC), StringDecoder.ac("XgBcAGQAewA5AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceNumFacture());
      else if (StringEquals(GetNumFacture(rsfC), StringDecoder.ac("MAAwADAAMAAwADAAMAAwADAA")))
        SaveRsfValue(typeRsf, rsfC, GetSourceRspn());

      valide = RegexMatches(GetActTreatmentMode(rsfC), StringDecoder.ac("XgAoADAAMAB8ADAAMwB8ADAANAB8ADAANQB8ADAANgB8ADAANwB8ADEAMAB8ADEAMQB8ADEAMgB8ADEAMwB8ADEANAB8ADEANQB8ADEANgB8ADEANwB8ADEAOQB8ADIAMAB8ADIAMQB8ADIAMgB8ADIAMwB8ADIANAB8ADMANQB8ADMANwB8ADMAOAB8ADMAOQApACQA"));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceMm());

      valide = RegexMatches(GetActServiceDiscipline(rsfC), StringDecoder.ac("XgBcAGQAewAzAH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceKl());

      // In the C record, the exemption justification is checked before the act date. In the B
      // record, it comes after the act code.
      valide = RegexMatches(GetActExemptionJustif(rsfC), StringDecoder.ac("XgBbADAALQA5AEMAIABdACQA"));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceCr());

      // Date de l'acte
      bool dateValide = VerifyDateFormat(GetActDate(rsfC));
      if (!dateValide)
        SaveRsfValue(typeRsf, rsfC, FetchActRefundRate());

      valide = ExistsInReference(cachedFunction, GetActCode(rsfC), ConcatPair(RepAppli.Ref, StringDecoder.ac("XABjAG8AZABlAGEAYwB0AGUAcgBzAGYALgByAGUAZgA=")));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceXp());

      // Unlike the B quantity, this check has no follow-up equality test, and a format failure is
      // reported with GetSourceDc.
      valide = RegexMatches(GetActQuantity(rsfC), StringDecoder.ac("XgBcAGQAewAyAH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceDc());

      valide = RegexMatches(GetActCoefficient(rsfC), StringDecoder.ac("XgBcAGQAewA2AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetParsedDate());

      // GetActCount has no counterpart among the B fields. Its failure uses FetchActPrixUnitSource
      // as the source.
      valide = RegexMatches(GetActCount(rsfC), StringDecoder.ac("XgBcAGQAewAyAH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, FetchActPrixUnitSource());

      valide = RegexMatches(GetActUnitPrice(rsfC), StringDecoder.ac("XgBcAGQAewA3AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceQw());

      valide = RegexMatches(GetActBaseRefund(rsfC), StringDecoder.ac("XgBcAGQAewA3AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, GetSourceWb());

      valide = RegexMatches(GetActRefundRate(rsfC), StringDecoder.ac("XgBcAGQAewAzAH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, FetchMedAssocNonPrev());

      valide = RegexMatches(GetActRembAmo(rsfC), StringDecoder.ac("XgBcAGQAewA3AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, FetchActDate());

      valide = RegexMatches(GetActFee(rsfC), StringDecoder.ac("XgBcAGQAewA3AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, FetchActServiceDiscipline());

      valide = RegexMatches(GetActRembAmc(rsfC), StringDecoder.ac("XgBcAGQAewA2AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, FetchActCode());

      valide = RegexMatches(GetActRembNoemiRet(rsfC), StringDecoder.ac("XgBcAGQAewA4AH0AJAA="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, FetchActCoefficient());

      // Checked with the same pattern literal and the same FetchBillingGhsCount source as the
      // operation nature of the B record.
      valide = RegexMatches(GetActNatOpNoemiRet(rsfC), StringDecoder.ac("XgAoADAAMAAwAHwAQQBOAFQAfABDAEkATgB8AEwATwBQAHwATABPAFQAfABOAFYAUAB8AE4AVgBUAHwAUABBAEkAfABQAFAAUgB8AFIAQQBTAHwAUgBEAFAAfABSAEQAUwB8AFIARABUAHwAUgBFAEwAfABSAE0ATwB8AFIAUABSAHwAWwAgAF0AewAzAH0AKQAkAA=="));
      if (!valide)
        SaveRsfValue(typeRsf, rsfC, FetchBillingGhsCount());

      // Ligne RSF C
      StringBuilder ligne = new StringBuilder();
      // The first eleven columns follow the B layout, with the C literal in place of the B one and
      // with the C treatment mode and service discipline.
      AppendText(ligne, GetNumEntree(rsfC));
      AppendText(ligne, GetNumFacture(rsfC));
      AppendText(ligne, StringDecoder.ac("QwA="));
      AppendText(ligne, GetNumFinessJur(rsfC));
      AppendText(ligne, GetNumFinessEtab(rsfC));
      AppendText(ligne, GetNumEntree(rsfC));
      AppendText(ligne, GetNumImmat(rsfC));
      AppendText(ligne, GetCleImmat(rsfC));
      AppendText(ligne, GetRangBenef(rsfC));
      AppendText(ligne, GetNumFacture(rsfC));
      AppendText(ligne, GetActTreatmentMode(rsfC));
      AppendText(ligne, GetActServiceDiscipline(rsfC));
      // The exemption justification sits before the act date here. In the B line, it comes after
      // the quantity.
      AppendText(ligne, GetActExemptionJustif(rsfC));
      // The act date is written in the same two parts as the B stay dates, from the raw field even
      // when its format check failed.
      AppendText(ligne, SubstringOf(GetActDate(rsfC), 0, 2));
      AppendText(ligne, GetMoisAnDate(GetActDate(rsfC)));
      AppendText(ligne, GetActCode(rsfC));
      AppendText(ligne, ConvertToNumber(GetActQuantity(rsfC)));
      AppendText(ligne, ConvertToNumber(GetActCoefficient(rsfC)));
      AppendText(ligne, ConvertToNumber(GetActCount(rsfC)));
      AppendText(ligne, ConvertToNumber(GetActUnitPrice(rsfC)));
      AppendText(ligne, ConvertToNumber(GetActBaseRefund(rsfC)));
      AppendText(ligne, ConvertToNumber(GetActRefundRate(rsfC)));
      AppendText(ligne, ConvertToNumber(GetActRembAmo(rsfC)));
      AppendText(ligne, ConvertToNumber(GetActFee(rsfC)));
      AppendText(ligne, ConvertToNumber(GetActRembAmc(rsfC)));
      AppendText(ligne, ConvertToNumber(GetActRembNoemiRet(rsfC)));
      AppendText(ligne, GetActNatOpNoemiRet(rsfC));
      // As in BuildRecordString, the line is returned whether or not any SaveRsfValue call was
      // made above.
      return ligne.ToString();
    }
  }
}
