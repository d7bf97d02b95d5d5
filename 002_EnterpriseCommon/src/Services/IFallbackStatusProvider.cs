namespace Enterprise.Common.Services
{
    /// <summary>
    /// Tells whether a scanner works in its fallback mode, the status read anew.
    /// </summary>
    public interface IFallbackStatusProvider
    {
        bool RefreshAndReturnFallbackModeStatus();
    }
}
