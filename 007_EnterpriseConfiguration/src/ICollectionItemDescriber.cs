namespace Enterprise.Configuration
{
    /// <summary>
    ///   Tells which items of two versions of a collection are the same item, and how an item is named to a reader.
    /// </summary>
    public interface ICollectionItemDescriber
    {
        /// <summary>
        ///   The identifier that an item keeps across versions.
        /// </summary>
        string GetIdentifier(object item);

        string GetHumanReadableName(object item);
    }
}
