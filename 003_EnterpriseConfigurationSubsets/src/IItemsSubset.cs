namespace Enterprise.Configuration.Subsets
{
    /// <summary>
    /// A subset holding a list of items. Members are declared when code in the build uses them.
    /// </summary>
    public interface IItemsSubset<T>
    {
    }
}
