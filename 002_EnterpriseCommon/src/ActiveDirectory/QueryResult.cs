using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// The objects that a directory query found, each as its loaded attributes by name.
    /// </summary>
    public sealed class QueryResult
    {
        public QueryResult(IList<IDictionary<string, AdPropertyValue[]>> items)
        {
            Items = new ReadOnlyCollection<IDictionary<string, AdPropertyValue[]>>(items);
        }

        /// <summary>
        /// The objects found, each as its attributes by name.
        /// </summary>
        public ReadOnlyCollection<IDictionary<string, AdPropertyValue[]>> Items { get; private set; }
    }
}
