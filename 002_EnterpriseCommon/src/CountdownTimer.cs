namespace Enterprise.Common
{
    /// <summary>
    /// The time left for a bounded operation. Declared for the substring searchers, which nothing in this copy
    /// implements.
    /// </summary>
    public sealed class CountdownTimer
    {
    }
}
