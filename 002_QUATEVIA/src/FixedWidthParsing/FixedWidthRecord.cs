/*
 * Cuts a fixed-width line into four untrimmed string fields: characters 0-8, 9-17, 18-22 and
 * 23-27.
 */
namespace FixedWidthParsing
{
    /// <summary>
    /// Enregistrement a largeur fixe decoupe en zones.
    /// </summary>
    class FixedWidthRecord
    {
        public object Identifier;
        public object ValidityDate;
        public object Status;
        public object Category;
        public FixedWidthRecord()
        {
        }

        /// <summary>
        /// A line shorter than 28 characters makes Substring throw ArgumentOutOfRangeException,
        /// which is not caught here.
        /// </summary>
        public static FixedWidthRecord Parse(string strDataLine)
        {
            FixedWidthRecord objRecord = new FixedWidthRecord();
            objRecord.Identifier = strDataLine.Substring(0, 9);
            objRecord.ValidityDate = strDataLine.Substring(9, 9);
            objRecord.Status = strDataLine.Substring(18, 5);
            objRecord.Category = strDataLine.Substring(23, 5);
            // Return de la fonction
            return objRecord;
        }
    }

}
