namespace Enterprise.Common.Scanning
{
    /// <summary>
    /// Tells whether a scanning engine works in its normal mode.
    /// </summary>
    public interface IEngineStatusProvider
    {
        bool CheckEngineIsInNormalMode();
    }
}
