/*
 * Writes the intermediate RSF file for the engine, and separately checks a type A record and turns
 * it into one fixed-order text line. ExportRsf goes once through MoteurPrive.ColListRSF. For each
 * record it looks up the record's type key in a dictionary of eight keys that is built on first
 * use, casts the record to the matching subtype and passes it to one formatter. Non-empty results
 * are written as lines. Any exception stops the export, is reported through a message and a
 * warning box, and makes ExportRsf return false. BuildRsfLine runs a fixed series of field checks
 * that record errors through SaveRsfValue without stopping, then joins the fields into one line
 * whatever the checks found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Metier.Prive;
using CcamImport.Resources;

namespace RecordExport
{
    internal partial class FieldBindings
    {
        /// <summary>
        /// Created once in the static constructor, before any static member of FieldBindings is
        /// used.
        /// </summary>
        private static object cachedFunction;

        /// <summary>
        /// Maps each record-type key to a switch index from 0 to 7. It is built inside ExportRsf
        /// the first time a record has a non-null key. Because the field is static, later records
        /// and later exports reuse it.
        /// </summary>
        private static Dictionary<String, Int32> indexTypesEnreg;

        /// <summary>
        /// Runs once, before the first access to any static member, so cachedFunction is already
        /// set when ExportRsf or BuildRsfLine first runs.
        /// </summary>
        static FieldBindings()
        {
            cachedFunction = new Function();
        }

        /// <summary>
        /// Créer le fichier RSF intermédiaire pour le moteur.
        /// </summary>
        /// <returns></returns>
        public static bool ExportRsf()
        {
            // Becomes true only after the loop completes, and the catch block sets it back to
            // false, so true means every record went through without an exception.
            bool creerFichierRSFRet = false;
            // Declared outside the try block so finally can reach it. It stays null if opening the
            // file throws, and the null check in finally relies on that.
            StreamWriter monFicRSF = null;
            string lignes = String.Empty;
            // Holds the record in progress so the catch block can name it in the error text.
            // Starting with a fresh TypeRSF gives the catch block an object to read even when the
            // failure happens before the first record, for example while the file is being opened.
            TypeRSF typeRsfEnCours = new TypeRSF();

            try
            {
                // The append argument is false, so an existing intermediate file is overwritten
                // rather than extended. The path and encoding come from the helper getters.
                monFicRSF = new StreamWriter((string)GetIntermediateFile(), false, (Encoding)GetDefaultEncoding());
                foreach (TypeRSF typeRsf in MoteurPrive.ColListRSF)
                {
                    typeRsfEnCours = typeRsf;
                    // Reset on each pass so that a record with a null or unknown key writes
                    // nothing, instead of writing the previous record's line again.
                    lignes = String.Empty;
                    String cle = (string)GetTypeEnreg(typeRsf);

                    // Records with a null key skip both the lookup and formatting, and leave
                    // lignes empty.
                    if (cle != null)
                    {
                        // Built on first use and assigned to the field only after all eight
                        // entries are added, so the field never holds a partly filled dictionary.
                        if (indexTypesEnreg == null)
                        {
                            Dictionary<String, Int32> cleVal = new Dictionary<String, Int32>(8);
                            cleVal.Add(StringDecoder.Decode("QQA="), 0);
                            cleVal.Add(StringDecoder.Decode("QgA="), 1);
                            cleVal.Add(StringDecoder.Decode("QwA="), 2);
                            cleVal.Add(StringDecoder.Decode("SAA="), 3);
                            cleVal.Add(StringDecoder.Decode("SQA="), 4);
                            cleVal.Add(StringDecoder.Decode("TQA="), 5);
                            cleVal.Add(StringDecoder.Decode("UAA="), 6);
                            cleVal.Add(StringDecoder.Decode("TAA="), 7);
                            indexTypesEnreg = cleVal;
                        }

                        Int32 val;
                        // A key outside the eight entries fails TryGetValue, so val is not used,
                        // lignes stays empty and the record adds nothing to the file.
                        if (indexTypesEnreg.TryGetValue(cle, out val))
                        {
                            // Each case casts the base record to the subtype for its key and calls
                            // that subtype's formatter. If a record's runtime type does not match
                            // its key, the cast throws InvalidCastException and the catch block
                            // ends the export.
                            switch (val)
                            {
                                case 0:
                                    lignes = (string)FormatRecordA((TypeRSFA)typeRsf);
                                    break;
                                case 1:
                                    lignes = (string)FormatRecordB((TypeRSFB)typeRsf);
                                    break;
                                case 2:
                                    lignes = (string)FormatRecordC((TypeRSFC)typeRsf);
                                    break;
                                case 3:
                                    lignes = (string)FormatRecordH((TypeRSFH)typeRsf);
                                    break;
                                case 4:
                                    lignes = (string)FormatRecordI((TypeRSFI)typeRsf);
                                    break;
                                case 5:
                                    lignes = (string)FormatRecordM((TypeRSFM)typeRsf);
                                    break;
                                case 6:
                                    lignes = (string)FormatRecordP((TypeRSFP)typeRsf);
                                    break;
                                case 7:
                                    lignes = (string)FormatRecordL((TypeRSFL)typeRsf);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // Only non-empty results are written, so skipped records leave no blank lines
                    // in the file.
                    if (IsNotEqual(lignes, String.Empty))
                    {
                        WriteTextLine(monFicRSF, lignes);
                    }
                }

                // Reached only when every record in the collection was handled without an
                // exception.
                creerFichierRSFRet = true;
            }
            catch (Exception ex)
            {
                // Identifies the failing record from its entry number, registration number and
                // type key, joined by a decoded separator, and shows this before the detailed
                // message.
                string[] details = new string[5];
                details[0] = (string)GetNumEntree(typeRsfEnCours);
                details[1] = StringDecoder.Decode("IAA=");
                details[2] = (string)GetNumImmat(typeRsfEnCours);
                details[3] = StringDecoder.Decode("IAA=");
                details[4] = (string)GetTypeEnreg(typeRsfEnCours);
                ShowMessage(ConcatStrings(details));

                // The detailed message joins two decoded text fragments, two newlines and the
                // exception's message. It is then shown in a warning box with a single OK button
                // and a decoded caption.
                String message = StringDecoder.Decode("VQBuAGUAIABlAHIAcgBlAHUAcgAgAHMAJwBlAHMAdAAgAHAAcgBvAGQAdQBpAHQAZQAgAGwAbwByAHMAIABkAHUAIABjAG8AbgB0AHIA9ABsAGUAIABkAGUAcwAgAGYAbwByAG0AYQB0AHMAIABkAGUAIABSAFMARgAuACAA");
                message = (string)ConcatPair(message, StringDecoder.Decode("TAAnAGUAcgByAGUAdQByACAAZQBzAHQAIABsAGEAIABzAHUAaQB2AGEAbgB0AGUAIAA6ACAA"));
                message = (string)ConcatFour(message, GetNewLine(), GetNewLine(), GetExceptionMessage(ex));

                ShowMessageBox(message, StringDecoder.Decode("UABJAFYATwBJAE4ARQAgAC0AIABDAG8AbgB0AHIA9ABsAGUAIABkAGUAcwAgAFIAUwBGACAA"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                creerFichierRSFRet = false;
            }
            finally
            {
                // CloseWriter runs on both the success path and the error path. It is skipped only
                // when the StreamWriter constructor itself failed and left the variable null.
                if (monFicRSF != null)
                {
                    CloseWriter(monFicRSF);
                }
            }

            return creerFichierRSFRet;
        }


        /// <summary>
        /// Contrôle l'objet type A puis le convertit en ligne.
        /// </summary>
        /// <param name="typeRsf">Enregistrement de type A à contrôler et convertir.</param>
        /// <returns></returns>
        public static string BuildRsfLine(TypeRSFA typeRsf)
        {
            // Reused by each single-field check below. The three per-date flags are kept in their
            // own variables because later checks combine them.
            Boolean critereValide = false;
            Boolean dateNaissanceValide;
            Boolean dateEntreeValide;
            Boolean dateSortieValide;
            Boolean datesValides;
            DateTime jnDateNaissance, jlDateEntree;
            DateTime dateEntree, dateSortie;
            StringBuilder ligne;

            // FINESS juridique
            critereValide = RegexMatches(GetNumFinessJur(typeRsf), StringDecoder.Decode(""));
            // Every check follows the same pattern: the field is matched against a decoded
            // pattern, and on failure SaveRsfValue records an error for this record with the
            // source returned by a per-field getter. Processing always continues, so one record
            // can collect several errors.
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceDefault());
            }

            // FINESS géographique
            critereValide = RegexMatches(GetNumFinessEtab(typeRsf), StringDecoder.Decode(""));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceDefaultB());
            }

            // Sexe
            critereValide = RegexMatches(GetSexe(typeRsf), StringDecoder.Decode(""));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceAlpha());
            }

            // Numéro d'entrée
            critereValide = RegexMatches(GetNumEntree(typeRsf), TemplateStore.EncodedTemplate);
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceEpsilon());
            }

            // Code civilité
            critereValide = RegexMatches(GetCodCivilite(typeRsf), StringDecoder.Decode(""));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceGamma());
            }

            // Numéro d'immatriculation
            critereValide = RegexMatches(GetNumImmat(typeRsf), StringDecoder.Decode(""));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceDelta());
            }

            // Clé d'immatriculation
            critereValide = CheckNirKey(GetNumImmat(typeRsf), GetCleImmat(typeRsf));
            // Unlike the checks around it, this one uses no pattern: CheckNirKey tests the key
            // against the registration number, so the result depends on both fields.
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourcePi());
            }

            // Rang du bénéficiaire
            critereValide = RegexMatches(GetRangBeneficiaire(typeRsf), StringDecoder.Decode("XgBcAGQAewAzAH0AJAA="));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceMh());
            }

            // Numéro de facture
            critereValide = RegexMatches(GetNumFacture(typeRsf), StringDecoder.Decode("XgBcAGQAewA5AH0AJAA="));
            // An invoice number that matches the pattern is still rejected when it equals one
            // specific decoded value. That case records a different source (Rspn) from a malformed
            // number (Zeta).
            if (critereValide)
            {
                if (StringEquals(GetNumFacture(typeRsf), StringDecoder.Decode("MAAwADAAMAAwADAAMAAwADAA")))
                {
                    SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceRspn());
                }
            }
            else
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceZeta());
            }

            // Nature d'opération
            critereValide = RegexMatches(GetNatOperation(typeRsf), StringDecoder.Decode(""));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceRhdn());
            }

            // Nature d'assurance
            critereValide = RegexMatches(GetNatAssurance(typeRsf), StringDecoder.Decode("XgAoADEAMAB8ADEAMwB8ADMAMAB8ADQAMQB8ADkAMAApACQA"));
            // The nature-of-insurance rule depends on the coverage code. When the code differs
            // from one decoded code, a value that fails the pattern is an error (Yg). When the
            // code equals it, the pattern is not used, and any value other than two decoded values
            // is an error (Dx).
            if (!critereValide
                && IsNotEqual(GetCodPch(typeRsf), StringDecoder.Decode("MwA=")))
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceYg());
            }

            if (StringEquals(GetCodPch(typeRsf), StringDecoder.Decode("MwA="))
                && IsNotEqual(GetNatAssurance(typeRsf), StringDecoder.Decode("IAA="))
                && IsNotEqual(GetNatAssurance(typeRsf), StringDecoder.Decode("MAAwAA==")))
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceDx());
            }

            // Type de contrat AMC
            critereValide = RegexMatches(GetTypContratAmc(typeRsf), StringDecoder.Decode(""));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceKm());
            }

            // Justification d'exonération
            critereValide = RegexMatches(GetJustifExoA(typeRsf), StringDecoder.Decode("XgBbADAALQA5AEMAXQAkAA=="));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceTp());
            }

            // Code prise en charge
            critereValide = RegexMatches(GetCodPch(typeRsf), StringDecoder.Decode("XgBbACAAXQAkAA=="));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceEta());
            }

            // Code gros régime
            critereValide = RegexMatches(GetCodGdregime(typeRsf), StringDecoder.Decode(""));
            // Same split as for the nature of insurance. A pattern failure counts only for other
            // coverage codes (Aw). For that one code, only the same two decoded values are
            // accepted (Bn).
            if (!critereValide
                && IsNotEqual(GetCodPch(typeRsf), StringDecoder.Decode("MwA=")))
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceAw());
            }

            if (StringEquals(GetCodPch(typeRsf), StringDecoder.Decode("MwA="))
                && IsNotEqual(GetCodGdregime(typeRsf), StringDecoder.Decode("IAA="))
                && IsNotEqual(GetCodGdregime(typeRsf), StringDecoder.Decode("MAAwAA==")))
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceBn());
            }

            // Date de naissance
            dateNaissanceValide = VerifyDateFormat(GetDateNaiss(typeRsf));
            // Kept in dateNaissanceValide because the entry-date checks parse the birth date only
            // when its format was accepted.
            if (!dateNaissanceValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceBq());
            }

            // Rang de naissance
            critereValide = RegexMatches(GetRangNaiss(typeRsf), StringDecoder.Decode("XgBbADAALQA5AF0AJAA="));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceLf());
            }

            // Date d'entrée
            dateEntreeValide = VerifyDateFormat(GetDateEntree(typeRsf));
            // A malformed entry date records Hj and skips both comparisons with the birth date. So
            // does a malformed birth date, since both must pass before either date is parsed.
            if (!dateEntreeValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceHj());
            }
            else if (dateNaissanceValide)
            {
                jnDateNaissance = ParseDate(GetDateNaiss(typeRsf));
                jlDateEntree = ParseDate(GetDateEntree(typeRsf));
                // A birth date later than the entry date records Theta.
                if (IsAfter(jnDateNaissance, jlDateEntree))
                {
                    SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceTheta());
                }
                // The age limit compares calendar years only, not month or day. Born in 1900 and
                // admitted in 2020 gives 2020 - 1900 = 120, which is flagged with the same source
                // as a malformed entry date. Born in 1901 gives 119 and passes.
                if (jnDateNaissance.Year < jlDateEntree.Year
                    && jlDateEntree.Year - jnDateNaissance.Year >= 120)
                {
                    SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceHj());
                }
            }

            // Date de sortie
            dateSortieValide = VerifyDateFormat(GetDateSortie(typeRsf));
            datesValides = dateEntreeValide && dateSortieValide;
            // An exit date equal to one decoded value escapes the format error even if
            // VerifyDateFormat rejects it. In that case datesValides is false and the order check
            // below is skipped. Any other malformed exit date records Mk and also skips the
            // comparison.
            if (IsNotEqual(GetDateSortie(typeRsf), StringDecoder.Decode("IAAgACAAIAAgACAAIAAgAA==")) && !dateSortieValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceMk());
            }
            else if (dateEntreeValide)
            {
                // Both dates are parsed only when both formats passed. An entry date later than
                // the exit date records Z8.
                if (datesValides)
                {
                    dateEntree = ParseDate(GetDateEntree(typeRsf));
                    dateSortie = ParseDate(GetDateSortie(typeRsf));
                    if (IsAfter(dateEntree, dateSortie))
                    {
                        SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceZ8());
                    }
                }
            }

            // Total base remboursement prestations hospitalières
            critereValide = RegexMatches(GetTotBaseRembPh(typeRsf), StringDecoder.Decode("XgBcAGQAewA4AH0AJAA="));
            // Well-formed amounts get a second check. When the coverage code matches a second
            // decoded pattern and ParseInt reads the amount as non-zero, a separate source is
            // recorded. For example, with a matching code an amount read as 0 passes, while one
            // read as 250 records Fs.
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceCl());
            }
            else if (RegexMatches(GetCodPch(typeRsf), StringDecoder.Decode("")) && ParseInt(GetTotBaseRembPh(typeRsf)) != 0)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceFs());
            }

            // Total remboursement AMO prestations hospitalières
            critereValide = RegexMatches(GetTotRembAmoPh(typeRsf), StringDecoder.Decode("XgBcAGQAewA4AH0AJAA="));
            // Same two-step amount check: H4 for a malformed value, R8 for a non-zero amount under
            // a matching coverage code.
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceH4());
            }
            else if (RegexMatches(GetCodPch(typeRsf), StringDecoder.Decode("")) && ParseInt(GetTotRembAmoPh(typeRsf)) != 0)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceR8());
            }

            // Total honoraires facturés
            critereValide = RegexMatches(GetTotHonFact(typeRsf), StringDecoder.Decode("XgBcAGQAewA4AH0AJAA="));
            // Same two-step amount check: Hx for a malformed value, Ml5 for a non-zero amount
            // under a matching coverage code.
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceHx());
            }
            else if (RegexMatches(GetCodPch(typeRsf), StringDecoder.Decode("")) && ParseInt(GetTotHonFact(typeRsf)) != 0)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceMl5());
            }

            // Total honoraires remboursables AM
            critereValide = RegexMatches(GetTotHonRembAm(typeRsf), StringDecoder.Decode("XgBcAGQAewA4AH0AJAA="));
            // Same two-step amount check: Jq for a malformed value, O1 for a non-zero amount under
            // a matching coverage code.
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceJq());
            }
            else if (RegexMatches(GetCodPch(typeRsf), StringDecoder.Decode("")) && ParseInt(GetTotHonRembAm(typeRsf)) != 0)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceO1());
            }

            // Total participation assuré avant OC
            critereValide = RegexMatches(GetTotPartAssOc(typeRsf), StringDecoder.Decode("XgBcAGQAewA4AH0AJAA="));
            // This amount and the two OC amounts after it get only the pattern check, with no
            // coverage-code rule.
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceEj());
            }

            // Total remboursement OC pour prestations hospitalières
            critereValide = RegexMatches(GetTotRembOcPourPh(typeRsf), StringDecoder.Decode("XgBcAGQAewA4AH0AJAA="));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceAt());
            }

            // Total remboursement OC pour honoraires
            critereValide = RegexMatches(GetTotRembOcPourHon(typeRsf), StringDecoder.Decode("XgBcAGQAewA4AH0AJAA="));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceMs());
            }

            // Montant total facturé
            critereValide = RegexMatches(GetMontTotFact(typeRsf), StringDecoder.Decode("XgBcAGQAewA4AH0AJAA="));
            // Same two-step amount check as the earlier totals: Fd for a malformed value, Ih for a
            // non-zero amount under a matching coverage code.
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceFd());
            }
            else if (RegexMatches(GetCodPch(typeRsf), StringDecoder.Decode("")) && ParseInt(GetMontTotFact(typeRsf)) != 0)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceIh());
            }

            // Etat de liquidation de la facture
            critereValide = RegexMatches(GetEtatLiqFact(typeRsf), StringDecoder.Decode(""));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceIota());
            }

            // Bénéficiaire CMU
            critereValide = RegexMatches(GetBeneficiaireCmu(typeRsf), StringDecoder.Decode("XgAoADAAfAAxAHwAWwAgAF0AewAxAH0AKQAkAA=="));
            if (!critereValide)
            {
                SaveRsfValue(StringDecoder.Decode("UgBTAEYAQQA="), typeRsf, GetSourceLp());
            }

            // The line is built whatever the checks found. Errors go only through SaveRsfValue, so
            // the caller gets a line even for an invalid record. The order of the appends fixes
            // the column layout of the output.
            ligne = new StringBuilder();
            // The entry and invoice numbers come first and appear again later in their own
            // positions. The decoded record-type literal sits between these two parts.
            AppendText(ligne, GetNumEntree(typeRsf));
            AppendText(ligne, GetNumFacture(typeRsf));
            AppendText(ligne, StringDecoder.Decode("QQA="));
            AppendText(ligne, GetNumFinessJur(typeRsf));
            AppendText(ligne, GetNumFinessEtab(typeRsf));
            AppendText(ligne, GetSexe(typeRsf));
            AppendText(ligne, GetNumEntree(typeRsf));
            AppendText(ligne, GetCodCivilite(typeRsf));
            AppendText(ligne, GetNumImmat(typeRsf));
            AppendText(ligne, GetCleImmat(typeRsf));
            AppendText(ligne, GetRangBeneficiaire(typeRsf));
            AppendText(ligne, GetNumFacture(typeRsf));
            AppendText(ligne, GetNatOperation(typeRsf));
            AppendText(ligne, GetNatAssurance(typeRsf));
            AppendText(ligne, GetTypContratAmc(typeRsf));
            AppendText(ligne, GetJustifExoA(typeRsf));
            AppendText(ligne, GetCodPch(typeRsf));
            AppendText(ligne, GetCodGdregime(typeRsf));
            AppendText(ligne, GetDateNaiss(typeRsf));
            AppendText(ligne, GetRangNaiss(typeRsf));
            // Entry and exit dates are each split in two: the first two characters are written as
            // they are, and GetMoisAnDate supplies the rest from the full date string.
            AppendText(ligne, SubstringOf(GetDateEntree(typeRsf), 0, 2));
            AppendText(ligne, GetMoisAnDate(GetDateEntree(typeRsf)));
            AppendText(ligne, SubstringOf(GetDateSortie(typeRsf), 0, 2));
            AppendText(ligne, GetMoisAnDate(GetDateSortie(typeRsf)));
            // The eight amounts are written through ConvertToNumber rather than as raw text, in
            // the same order as they were checked.
            AppendText(ligne, ConvertToNumber(GetTotBaseRembPh(typeRsf)));
            AppendText(ligne, ConvertToNumber(GetTotRembAmoPh(typeRsf)));
            AppendText(ligne, ConvertToNumber(GetTotHonFact(typeRsf)));
            AppendText(ligne, ConvertToNumber(GetTotHonRembAm(typeRsf)));
            AppendText(ligne, ConvertToNumber(GetTotPartAssOc(typeRsf)));
            AppendText(ligne, ConvertToNumber(GetTotRembOcPourPh(typeRsf)));
            AppendText(ligne, ConvertToNumber(GetTotRembOcPourHon(typeRsf)));
            AppendText(ligne, ConvertToNumber(GetMontTotFact(typeRsf)));
            AppendText(ligne, GetEtatLiqFact(typeRsf));
            AppendText(ligne, GetBeneficiaireCmu(typeRsf));
            // The line ends with filler that PadLeftText builds from an empty string, with width 9
            // and a space as the padding character.
            AppendText(ligne, PadLeftText("", 9, ' '));

            return ligne.ToString();
        }
    }
}
