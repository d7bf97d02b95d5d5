namespace Enterprise.Configuration
{
    /// <summary>
    ///   Describes the differences between two versions of a subset.
    /// </summary>
    public interface ISubsetComparer
    {
        /// <summary>
        ///   Description of the differences, empty string if they are equal.
        /// </summary>
        string Compare(object left, object right);
    }
}
