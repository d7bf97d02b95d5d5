using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets
{
    /// <summary>
    /// A subset holding a list of items.
    /// </summary>
    public interface IItemsSubset<T>
    {
        IList<T> Items { get; set; }
    }
}
