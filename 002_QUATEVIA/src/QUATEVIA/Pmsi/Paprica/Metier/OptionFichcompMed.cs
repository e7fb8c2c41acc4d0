/*
 * Three options numbered 1 to 3; either AvecATU value lets Lancer run its ATU step.
 */
namespace Quatevia.Pmsi.Paprica.Metier
{
    public enum OptionFichcompMed
    {
        SansATU = 1,
        AvecATUFichierUnique = 2,
        AvecATUFichiersDistincts = 3,
    }
}
