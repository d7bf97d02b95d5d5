namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Chooses a domain controller that answers.
    /// </summary>
    public interface IDomainControllerSelector
    {
        /// <summary>
        /// Selects a domain controller that can read and write the configuration; with
        /// <paramref name="forceRediscovery"/> a new one is searched even when the current one answers.
        /// </summary>
        void SelectAvailableDomainController(bool forceRediscovery = false);
    }
}
