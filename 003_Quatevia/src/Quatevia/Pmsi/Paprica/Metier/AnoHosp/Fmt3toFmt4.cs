/*
 * Rewrites the hospital anonymisation file line by line. Each 118-character line gets a "0"
 * inserted at position 48 and a marker inserted after its flag character, which makes it 120
 * characters long. Lines of any other length are copied unchanged. Once the whole file has been
 * written, the output path is published on Moteur.
 */
using System.IO;
using System.Text;

namespace Quatevia.Pmsi.Paprica.Metier.AnoHosp
{
    class Fmt3toFmt4
    {
        /// <summary>
        /// TraitementFormatFmt3EnFmt4
        /// </summary>
        public static void TraitementFormatFmt3EnFmt4()
        {
            //Stream d'entrée des fichiers ano hosp au format FMT3
            StreamReader srAnoHospFmt3 = null;
            StreamWriter swAnoHospFmt4 = null;

            //Taille d'un enregistrement Fmt3
            const int NbCaractereFmt3 = 118;

            string strLigne = "";

            try
            {
                srAnoHospFmt3 = new StreamReader(FicAppli.Chainage.FicAnoPmsi, System.Text.Encoding.Default);
                swAnoHospFmt4 = new StreamWriter(FicAppli.AnoHosp.ficAnoFmt4, false, System.Text.Encoding.Default);

                while ((strLigne = srAnoHospFmt3.ReadLine()) != null)
                {

                    //Test du format, Fmt3 ou Fmt4
                    if (strLigne.Length == NbCaractereFmt3)
                    {
                        // The flag at position 64 stays in the output; a marker is inserted right
                        // after it. A "0" gives "$"; any other character, a space included, gives
                        // "£".
                        string sHdjBit = strLigne.Substring(64, 1);

                        // flag séjour HDJ
                        if (sHdjBit == "0")// non courte durée
                        {
                            // Layout: characters 0-47, then the inserted "0", then characters
                            // 48-64 (17 characters, flag included), then the marker, then
                            // characters 65-117. That is 48+1+17+1+53 = 120 characters.
                            swAnoHospFmt4.WriteLine(strLigne.Substring(0, 48) + "0" + strLigne.Substring(48, 17) + "$" + strLigne.Substring(65));
                        }
                        else if (sHdjBit != "0") // courte durée
                        {
                            swAnoHospFmt4.WriteLine(strLigne.Substring(0, 48) + "0" + strLigne.Substring(48, 17) + "£" + strLigne.Substring(65));
                        }
                    }
                    else
                    {
                        //Ecriture telle que dans le cas d'un fichier au format Fmt4
                        swAnoHospFmt4.WriteLine(strLigne);
                    }

                }

                // This is set only after every line has been written. If reading or writing
                // throws, the rethrow skips this line and the previous value stays.
                Moteur.FichierFmt3EnFmt4 = FicAppli.AnoHosp.ficAnoFmt4;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Closing the writer flushes the converted lines. Both streams are closed even
                // when the exception is rethrown.
                if (srAnoHospFmt3 != null)
                    srAnoHospFmt3.Close();
                if (swAnoHospFmt4 != null)
                    swAnoHospFmt4.Close();
            }
        }
    }
}
