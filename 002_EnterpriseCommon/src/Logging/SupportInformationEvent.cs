namespace Enterprise.Common.Logging
{
    /// <summary>
    /// The event of the messages meant for support.
    /// </summary>
    public enum SupportInformationEvent
    {
        SupportInformation
    }
}
