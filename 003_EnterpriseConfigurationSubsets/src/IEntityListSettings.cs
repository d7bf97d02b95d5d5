using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets
{
    /// <summary>
    /// Settings holding a list of entities that can be switched off as a whole.
    /// </summary>
    public interface IEntityListSettings<T>
    {
        bool Enabled { get; set; }

        IList<T> List { get; set; }
    }
}
