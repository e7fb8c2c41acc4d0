using System;

namespace Quatevia.Pmsi.Paprica.Metier
{
    public class Finess
    {
        public Finess()
        {
        }
        /// <summary>
        /// Méthode utilisée pour vérifier le format d'un FINESS
        /// </summary>
        /// <param name="Finess">Code FINESS à vérifier</param>
        /// <returns>True si le code FINESS est valide, False sinon</returns>
        public static bool VerifierFiness(string Finess)
        {
            int i;
            int cpt = 0;

            // Must be exactly 9 characters; the characters A and B count as 1 and 2 before the
            // check.
            if (Finess == string.Empty || Finess == ' '.ToString())
                return false;

            //on vérifie que le FINESS est de taille 9
            if (Finess.Length != 9)
                return false;

            Finess = Finess.Replace("A", "1").Replace("B", "2");

            int cal;

            // Goes through the first 8 characters with weights 2 on even i (positions 0, 2, 4, 6)
            // and 1 otherwise; a doubled value of 14 counts as 1+4=5.
            for (i = 9; i > 1; i--)
            {
                try
                {
                    Convert.ToInt32(Finess[9 - i].ToString());
                }
                catch
                {
                    return false;
                }

                if (i % 2 == 0)
                {
                    cal = Convert.ToInt32(Finess[9 - i].ToString()) * 2;
                    cpt = cpt + cal / 10 + cal % 10;
                }
                else
                {
                    cpt = cpt + Convert.ToInt32(Finess[9 - i].ToString());
                }
            }
            // The check digit is the complement to 10 of the sum; a sum of 37 gives 3, a sum
            // ending in 0 gives 0, compared with the ninth character.
            cpt = 10 - (cpt % 10);
            if (cpt == 10)
                cpt = 0;
            if (cpt.ToString() == Finess[8].ToString())
                return true;
            return false;
        }
    }
}
