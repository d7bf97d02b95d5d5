namespace Enterprise.Common.Licensing
{
    /// <summary>
    /// Reads the licensing status anew.
    /// </summary>
    public interface ILicensingStatusRefresher
    {
        void RefreshLicensingStatus();
    }
}
