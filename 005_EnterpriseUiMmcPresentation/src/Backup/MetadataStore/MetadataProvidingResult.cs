using System.Collections.Generic;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// The items found for a <see cref="MetadataProvidingCriteria"/>.
    /// </summary>
    public class MetadataProvidingResult
    {
        public MetadataProvidingResult(IEnumerable<Metadata> foundMetadata)
        {
            FoundMetadata = foundMetadata;
        }

        public IEnumerable<Metadata> FoundMetadata { get; private set; }
    }
}
