namespace Enterprise.Common.Logging
{
    /// <summary>
    /// A component logger that writes nowhere: for the components whose messages are not kept, such as the
    /// container factory that runs before the product's logs are there.
    /// </summary>
    public sealed class EmptyComponentLogger : IComponentLogger
    {
        public void Write(EventSeverity severity, string eventMessage)
        {
        }
    }
}
