namespace RpssConversion
{
    /// <summary>
    /// Résultat de la transformation d'une ligne RPSS en ligne RPSS final
    /// </summary>
    internal enum ResultatTransformationRPSSEnRpssFinalPourUneLigne
    {
        /// <summary>
        /// Ligne transformée
        /// </summary>
        Ok,
        /// <summary>
        /// Erreur lors de la transformation
        /// </summary>
        GestionErreurs
    }
}
