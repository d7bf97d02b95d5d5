namespace Enterprise.Common.Logging
{
    /// <summary>
    /// A component logger that knows the id of its component.
    /// </summary>
    public interface IComponentIdAwareComponentLogger : IComponentLogger
    {
        string ComponentId { get; }
    }
}
