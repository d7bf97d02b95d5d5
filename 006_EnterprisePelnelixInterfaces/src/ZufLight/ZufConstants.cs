namespace Enterprise.Pelnelix.Interfaces.ZufLight
{
    /// <summary>
    /// Commonly used constant values. 
    /// </summary>
    public static class ZufConstants
    {
        /// <summary>
        /// Maximum length of <see cref="ZufLightStatistics.AdditionalInfo"/> field
        /// </summary>
        public const int MaxAdditionalInfoLength = 1000;
    }
}
