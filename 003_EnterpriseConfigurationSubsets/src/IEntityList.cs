using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets
{
    /// <summary>
    /// Settings holding a list of entities.
    /// </summary>
    public interface IEntityList<T>
    {
        IList<T> List { get; set; }
    }
}
