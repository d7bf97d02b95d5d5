using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// The objects that a search of the directory found, each as its loaded attributes.
    /// </summary>
    public sealed class DirectorySearchResults
    {
        private DirectorySearchResults(IEnumerable<IDictionary<string, AdPropertyValue[]>> items)
        {
            Items = items;
        }

        /// <summary>
        /// Gets the objects found, each as its attributes by name (case ignored); an attribute that
        /// an object lacks is not there.
        /// </summary>
        public IEnumerable<IDictionary<string, AdPropertyValue[]>> Items { get; }

        /// <summary>
        /// Searches the subtree under the root for the objects that match the LDAP filter, loading
        /// the attributes named, all of them when none is.
        /// </summary>
        internal static DirectorySearchResults Search(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad)
        {
            using (var searcher = new DirectorySearcher(searchRoot, filter, propertiesToLoad, SearchScope.Subtree))
            using (SearchResultCollection results = searcher.FindAll())
            {
                return new DirectorySearchResults(results.Cast<SearchResult>().Select(result =>
                    (IDictionary<string, AdPropertyValue[]>)result.Properties.PropertyNames.Cast<string>().ToDictionary(
                        name => name,
                        // Mono gives the values of octet strings (objectGUID, objectSid) as text too; their bytes
                        // are read from the directory when a caller asks for them.
                        name => result.Properties[name].Cast<object>()
                            .Select((value, index) => new AdPropertyValue(value, () => MonoLdapValuesReader.ReadBytes(result.GetDirectoryEntry(), name)[index])).ToArray(),
                        StringComparer.OrdinalIgnoreCase)).ToArray());
            }
        }
    }
}
