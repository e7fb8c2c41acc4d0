namespace Quatevia.Pmsi.Paprica.Metier
{
    /// <summary>
    /// Status d'un étab
    /// </summary>
    public enum StatutEtab
    {
        /// <summary>
        /// Etablissement MCO
        /// </summary>
        exDGF = 1,
        /// <summary>
        /// Etablissement SSR, psy, HAD
        /// </summary>
        exOQN = 2
    }
}
