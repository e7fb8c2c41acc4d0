/*
 * Checks each field of an RSFI record in a fixed sequence, then joins those fields into one
 * signature string. Each check calls RegexMatches, CheckNirKey, VerifyDateFormat or a comparison.
 * On failure, SaveRsfValue records the record with a source specific to that field, and the method
 * carries on. No check stops the method, so one record can log several failures and still return a
 * signature. Date parsing and ordering run only after both dates pass their format check.
 */
namespace RecordExport
{
    using System;
    using System.Text;

    internal partial class FieldBindings
    {
        /// <summary>
        /// Contrôle les champs de l'enregistrement et construit sa clé
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string BuildRecordSignature(Quatevia.Pmsi.Paprica.Metier.TypeRSFI pRsfi)
        {
            bool valide;
            bool dateEntreeValide;
            bool dateSortieValide;
            bool datesValides;
            DateTime dateEntree, dateSortie;
            StringBuilder signature;

            valide = false;

            // valide holds only the result of the latest check. SaveRsfValue gets the same first
            // argument at every failure and differs only in its source, which is what tells the
            // failures apart.
            valide = RegexMatches(GetNumFinessJur(pRsfi), StringDecoder.Decode(""));
            if (!valide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourceDefault());
            }

            valide = RegexMatches(GetNumFinessEtab(pRsfi), StringDecoder.Decode(""));
            if (!valide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourceDefaultB());
            }

            valide = RegexMatches(GetNumEntree(pRsfi), CcamImport.Resources.TemplateStore.EncodedTemplate);
            if (!valide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourceNumEntree());
            }

            valide = RegexMatches(GetNumImmat(pRsfi), StringDecoder.Decode(""));
            if (!valide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourceDelta());
            }

            // The key check runs even when the number failed its own pattern above, so a malformed
            // number can be recorded twice, once under each source.
            valide = CheckNirKey(GetNumImmat(pRsfi), GetCleImmat(pRsfi));
            if (!valide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourcePi());
            }

            valide = RegexMatches(GetCodeTroisChiffres(pRsfi), StringDecoder.Decode("XgBcAGQAewAzAH0AJAA="));
            if (!valide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourceMh());
            }

            // The comparison in the else branch runs only when the invoice number already matches
            // its pattern, and it records under a different source from a pattern failure.
            valide = RegexMatches(GetNumFacture(pRsfi), StringDecoder.Decode("XgBcAGQAewA5AH0AJAA="));
            if (!valide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourceNumFacture());
            }
            else if (StringEquals(GetNumFacture(pRsfi), StringDecoder.Decode("MAAwADAAMAAwADAAMAAwADAA")))
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourceRspn());
            }

            dateEntreeValide = VerifyDateFormat(GetDateEntree(pRsfi));
            if (!dateEntreeValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourceDateEntree());
            }

            dateSortieValide = VerifyDateFormat(GetDateSortie(pRsfi));
            datesValides = dateEntreeValide && dateSortieValide;

            // When the exit date equals the decoded constant, a failed format check is not
            // recorded. datesValides is still false in that case, so the inner block skips
            // parsing.
            if (IsNotEqual(GetDateSortie(pRsfi), StringDecoder.Decode("IAAgACAAIAAgACAAIAAgAA==")) && !dateSortieValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourceKe());
            }
            else if (dateEntreeValide)
            {
                if (datesValides)
                {
                    // Both dates passed VerifyDateFormat to get here, so ParseDate only receives
                    // values that met the format check.
                    dateEntree = ParseDate(GetDateEntree(pRsfi));
                    dateSortie = ParseDate(GetDateSortie(pRsfi));
                    // An entry date after the exit date is recorded under its own source.
                    if (IsAfter(dateEntree, dateSortie))
                    {
                        datesValides = false;
                        SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourceGr());
                    }
                }
            }

            valide = RegexMatches(GetTypeCode(pRsfi), StringDecoder.Decode("XgBbAFQAUgBFAFAAUwBEAEIAIABdACQA"));
            if (!valide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourceTypeCode());
            }

            valide = RegexMatches(GetCodeNumerique(pRsfi), StringDecoder.Decode("XgBcAGQAewAxADQAfQAkAA=="));
            if (!valide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYASQA="), pRsfi, GetSourceCodeNumerique());
            }

            // The signature is built after all checks whatever their outcome, so fields that
            // failed are appended unchanged. The order of the appends fixes the signature's
            // layout, and changing it changes every signature produced.
            signature = new StringBuilder();
            AppendText(signature, GetNumEntree(pRsfi));
            AppendText(signature, GetNumFacture(pRsfi));
            AppendText(signature, StringDecoder.Decode("SQA="));
            AppendText(signature, GetNumFinessJur(pRsfi));
            AppendText(signature, GetNumFinessEtab(pRsfi));
            AppendText(signature, GetNumEntree(pRsfi));
            AppendText(signature, GetNumImmat(pRsfi));
            AppendText(signature, GetCleImmat(pRsfi));
            AppendText(signature, GetCodeTroisChiffres(pRsfi));
            AppendText(signature, GetNumFacture(pRsfi));
            // Each date contributes its first two characters, followed by what GetMoisAnDate
            // returns for it.
            AppendText(signature, SubstringOf(GetDateEntree(pRsfi), 0, 2));
            AppendText(signature, GetMoisAnDate(GetDateEntree(pRsfi)));
            AppendText(signature, SubstringOf(GetDateSortie(pRsfi), 0, 2));
            AppendText(signature, GetMoisAnDate(GetDateSortie(pRsfi)));
            AppendText(signature, GetTypeCode(pRsfi));
            AppendText(signature, GetCodeNumerique(pRsfi));
            return signature.ToString();
        }
    }
}
