namespace Enterprise.Common.Logging
{
    /// <summary>
    /// A logger of one component that also writes the component's typed events.
    /// </summary>
    /// <typeparam name="T">The enum of the component's events.</typeparam>
    public interface IComponentLogger<in T> : IComponentLogger where T : struct
    {
        void Write(string eventMessage, T eventType);
    }
}
