/*
 * Combines filters so that a path must pass every one: Aggregate feeds each filter the previous
 * one's output, in the order given. With no filters the input comes back unchanged and the
 * description is empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.InfoCollector.Services
{
    sealed internal class FilesFilterAggregator:IFilesFilter
    {
        private readonly IEnumerable<IFilesFilter> _filesFilters;

        public FilesFilterAggregator(params IFilesFilter[] filesFilters)
        {
            _filesFilters = filesFilters;
        }

        public string Description
        {
            get
            {
                return string.Join(", ", _filesFilters.Select(filter => filter.Description).ToArray());
            }
        }

        public IEnumerable<string> Filter(IEnumerable<string> filePaths)
        {
            return _filesFilters.Aggregate(
                filePaths, (filteredFilePaths, filesFilter) => filesFilter.Filter(filteredFilePaths));
        }

    }
}
