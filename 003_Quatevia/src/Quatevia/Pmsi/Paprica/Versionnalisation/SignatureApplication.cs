/*
 * Checks and computes the application's integrity signature. Verification reads the signature
 * attribute of the paprica element in sys\paprica.cfg under the startup folder and compares it
 * with the value it is given; a mismatch or an error shows a message box and returns false. Calcul
 * builds a fixed list of 36 application files and checks that each one exists. Only when none is
 * missing does it pass the whole list to UtilPOP.ControlIntegrite.CalculVersion; otherwise it
 * returns an empty string. CalculSignatureFinessRef hashes the signature from
 * Etapes.Traitement.CalculSignature together with the reference FINESS.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using System.Security.Cryptography;

using UtilPOP;

namespace Quatevia.Pmsi.Paprica.Versionnalisation
{
    class SignatureApplication
    {

        public static bool Verification(string sSgnACmp)
        {
            string sNomRef = string.Empty
                , sCheminXML = string.Empty;

            XmlTextReader xrLecture = null;

            try
            {

                sCheminXML = Application.StartupPath + @"\sys\paprica.cfg";
                xrLecture = new XmlTextReader(sCheminXML);

                while (xrLecture.Read())
                {

                    // Each paprica element met overwrites sNomRef, so the last one in the file
                    // wins. GetAttribute yields null when the element has no signature attribute.
                    if (xrLecture.Name == "paprica" && xrLecture.NodeType == XmlNodeType.Element)
                    {
                        sNomRef = xrLecture.GetAttribute("signature");
                    }
                }

                // The comparison is exact and case-sensitive. The message appends the compared
                // value straight after the sentence, with no separator.
                if (sNomRef != sSgnACmp)
                {
                    MessageBox.Show("Signature de l'application incorrecte, veuillez réeffectuer la mise à jour. L'application va fermer." + sSgnACmp, "Vérification de la signature de Paprica", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any failure to open or parse the file, a missing file included, is shown to the
                // user and returned as a failed check rather than rethrown.
                MessageBox.Show("Une erreur est survenue lors du contrôle de la signature de l'application, veuillez réeffectuer la mise à jour. Le message d'erreur est le suivant : " + e.Message, "Vérification de la signature de Paprica", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // This runs after either return and after the catch, so the reader is closed in
                // every case.
                if (xrLecture != null)
                {
                    xrLecture.Close();
                }
            }
        }

        public static string Calcul(string cheminApplication)
        {
            // liste des fichiers à tester
            bool bCalcul = true;
            string sDllManquantes = string.Empty;
            string sSignature = string.Empty;
            // The size 36 matches the 36 paths assigned below. Adding a path needs a larger array,
            // or the extra assignment throws IndexOutOfRangeException, which is outside the try
            // block.
            string[] sTableauDll = new string[36];
            int iNbre = 0;
            // Paths are joined by plain concatenation with a leading backslash. A
            // cheminApplication ending in a separator gives a doubled backslash.
            sTableauDll[iNbre++] = cheminApplication + @"\any2csv.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\Quatevia.Commun.ParametrageRepertoire.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\Quatevia.ePOP3.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\Quatevia.ePOP3.Interface.Client.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\Quatevia.Network.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\Quatevia.Tools.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\Quatevia.Windows.Forms.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\atihutils.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\QuateviaZipNetLib.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\ControlIntegrite.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\crcmagic.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\ctrlPAPRICA.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\Etape1Cs.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\etape2.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\GestionArchivePOP.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\libCtlRPSS.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\librapss.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\libttficpat.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\paprica.exe";
            sTableauDll[iNbre++] = cheminApplication + @"\sortsol.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\trific.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\ZipForge2003.dll";
            sTableauDll[iNbre++] = cheminApplication + @"\sys\paprica.xml";
            sTableauDll[iNbre++] = cheminApplication + @"\sys\fmt\conv_ehpa.fmt";
            sTableauDll[iNbre++] = cheminApplication + @"\sys\fmt\info_rpss.fmt";
            sTableauDll[iNbre++] = cheminApplication + @"\sys\fmt\med_pat.fmt";
            sTableauDll[iNbre++] = cheminApplication + @"\sys\fmt\nosej_noseq.fmt";
            sTableauDll[iNbre++] = cheminApplication + @"\sys\fmt\rapss_nosej_sseq.fmt";
            sTableauDll[iNbre++] = cheminApplication + @"\sys\fmt\rpss_ehpa.fmt";
            sTableauDll[iNbre++] = cheminApplication + @"\sys\ssp\r1.skl";
            sTableauDll[iNbre++] = cheminApplication + @"\tables\codegeog.tab";
            sTableauDll[iNbre++] = cheminApplication + @"\tables\diagctrl.tab";
            sTableauDll[iNbre++] = cheminApplication + @"\tables\hadghpec.tab";
            sTableauDll[iNbre++] = cheminApplication + @"\tables\reffghad.tab";
            sTableauDll[iNbre++] = cheminApplication + @"\tables\transint.tab";
            sTableauDll[iNbre++] = cheminApplication + @"\tables\transstd.tab";

            try
            {

                // The loop does not stop at the first missing file, so the warning lists every
                // missing path, each one preceded by a space.
                foreach (string sTableauDllTemp in sTableauDll)
                {

                    if (!(UtilPOP.Utilite.Util.ExisteFichier(sTableauDllTemp)))
                    {
                        sDllManquantes = sDllManquantes + " " + sTableauDllTemp;
                        bCalcul = false;
                    }
                }

                if (bCalcul)
                {
                    // This is reached only when all 36 files were found to exist.
                    sSignature = UtilPOP.ControlIntegrite.CalculVersion(sTableauDll);
                }
                else
                {
                    MessageBox.Show("Il manque le(s) fichier(s) indispensable(s) : " + sDllManquantes, "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    sSignature = string.Empty;
                }
            }
            catch
            {
                // Any exception from the existence checks or from CalculVersion lands here. It
                // gives the same empty-string result as a missing file, with a different message.
                MessageBox.Show("Il manque un fichier pour le calcul de la signature de l'application, veuillez ré-installer le logiciel.", "Calcul de la signature applicative", MessageBoxButtons.OK, MessageBoxIcon.Error);
                sSignature = string.Empty;
            }

            return sSignature;
        }

        /// <summary>
        /// Signature de l'application rattachée au FINESS de référence (celui des réglages) : MD5
        /// de la signature des fichiers de l'application suivie du FINESS, en hexadécimal
        /// majuscule, ou une chaîne vide quand la signature de l'application ne se calcule pas.
        /// </summary>
        public static string CalculSignatureFinessRef(string cheminApplication)
        {
            // An empty application signature returns an empty string straight away, without
            // hashing.
            string sSignature = Etapes.Traitement.CalculSignature(cheminApplication);
            if (sSignature == string.Empty)
            {
                return string.Empty;
            }

            using (MD5 md5 = MD5.Create())
            {
                // The FINESS is appended directly after the signature, with no separator. ASCII
                // encoding turns any non-ASCII character into '?' before hashing.
                byte[] hash = md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(sSignature + Metier.SettingsPaprica.lesSettings.FINESS));
                // The 16-byte digest prints as dash-separated byte pairs; removing the dashes
                // leaves 32 characters.
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }
    }
}
