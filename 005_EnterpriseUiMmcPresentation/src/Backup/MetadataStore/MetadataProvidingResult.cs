/*
 * Carries the metadata that IMetadataProvider.GetMetadata found back across the service as a data
 * contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// The items found for a <see cref="MetadataProvidingCriteria"/>.
    /// </summary>
    [DataContract]
    public class MetadataProvidingResult
    {
        public MetadataProvidingResult(IEnumerable<Metadata> foundMetadata)
        {
            // The sequence is stored as given, not copied. A lazy sequence is enumerated only when
            // it is serialized or read.
            FoundMetadata = foundMetadata;
        }

        [DataMember]
        public IEnumerable<Metadata> FoundMetadata { get; private set; }
    }
}
