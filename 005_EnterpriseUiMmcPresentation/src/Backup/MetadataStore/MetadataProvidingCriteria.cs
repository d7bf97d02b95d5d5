using Enterprise.Backup.MetadataStore.MetadataFiltering;

namespace Enterprise.Backup.MetadataStore
{
    /// <summary>
    /// Which items to find: those of the filter, sorted by the rules, the pages from the zero-based page number on.
    /// </summary>
    public class MetadataProvidingCriteria
    {
        public MetadataProvidingCriteria(int zeroBasedPageNumber, int pageSize, int pagesCount)
        {
            ZeroBasedPageNumber = zeroBasedPageNumber;
            PageSize = pageSize;
            PagesCount = pagesCount;
        }

        public int ZeroBasedPageNumber { get; private set; }

        public int PageSize { get; private set; }

        public int PagesCount { get; private set; }

        public MetadataSortingRule[] SortingRule { get; set; }

        public MetadataFilteringExpression FilteringCriteria { get; set; }
    }
}
