namespace Enterprise.Configuration
{
    /// <summary>
    ///   Tells whether two subsets are equal.
    /// </summary>
    public interface ISubsetsComparer
    {
        bool AreSubsetsEqual(object first, object second);
    }
}
