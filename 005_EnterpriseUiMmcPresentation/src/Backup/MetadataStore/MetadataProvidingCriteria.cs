using System.Runtime.Serialization;
using Enterprise.Backup.MetadataStore.MetadataFiltering;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// Which items to find: those of the filter, sorted by the rules, the pages from the zero-based page number on.
    /// </summary>
    [DataContract]
    public class MetadataProvidingCriteria
    {
        public MetadataProvidingCriteria(int zeroBasedPageNumber, int pageSize, int pagesCount)
        {
            ZeroBasedPageNumber = zeroBasedPageNumber;
            PageSize = pageSize;
            PagesCount = pagesCount;
        }

        [DataMember]
        public int ZeroBasedPageNumber { get; private set; }

        [DataMember]
        public int PageSize { get; private set; }

        [DataMember]
        public int PagesCount { get; private set; }

        [DataMember]
        public MetadataSortingRule[] SortingRule { get; set; }

        [DataMember]
        public MetadataFilteringExpression FilteringCriteria { get; set; }
    }
}
