namespace Quatevia.Pmsi.Paprica.Metier.Anonymisation
{
    class Lancer
    {

        /// <summary>
        /// Runs the external step for the period, then builds the intermediate files; returns false
        /// as soon as either step fails.
        /// </summary>
        public static bool AppelPAPRICA(int indexPeriode)
        {

            string sDebut, sFin;

            RenvoiBornePeriod(indexPeriode, Moteur.Annee, out sDebut, out sFin);

            // A non-zero return from AppGenrapss is treated as failure and the intermediate files
            // are not created.
            if ((AppelDllExternes.AppGenrapss(RepAppli.Demarrage, sDebut, sFin)) != 0)
            {
                return false;
            }

            if (!new Etapes.Traitement().CreaFicsInter(Moteur.FichierRPSSTrie, RepAppli.Wks))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Calcul des bornes de la période
        /// </summary>
        /// <param name="indexTrim">Index du mois de fin (0-11)</param>
        /// <param name="annee">Année de la période courante</param>
        /// <param name="dateDeb">Date de début au format JJMMAAAA</param>
        /// <param name="dateFin">Date de fin au format JJMMAAAA</param>
        private static void RenvoiBornePeriod(int indexTrim, string annee, out string dateDeb, out string dateFin)
        {

            string[] arrayTrim = null;

            // Indexes above 11 are clamped to December; negative indexes are not clamped and make
            // the array access throw.
            if (indexTrim > 11)
            {
                indexTrim = 11;
            }

            // Only the year "2009" has an end-of-month table; any other year takes the last day
            // of the month from the calendar, 29 February included.
            if (annee == "2009")
            {

                string[] arrayTrim2 = { "3101", "2802", "3103", "3004", "3105", "3006", "3107", "3108", "3009", "3110", "3011", "3112" };
                arrayTrim = arrayTrim2;
            }

            // indice 0 = mois 1
            dateDeb = "0101" + annee;
            // Example: indexTrim 1 with annee "2009" gives dateDeb "01012009" and dateFin
            // "28022009"; the period always starts on 1 January.
            dateFin = (arrayTrim != null ? arrayTrim[indexTrim] : System.DateTime.DaysInMonth(System.Convert.ToInt32(annee), indexTrim + 1).ToString("00") + (indexTrim + 1).ToString("00")) + annee;

        }
    }
}
