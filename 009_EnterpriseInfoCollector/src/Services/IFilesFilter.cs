/*
 * Contract for filters that take file paths, return a filtered sequence, and describe themselves.
 */
using System.Collections.Generic;

namespace Enterprise.InfoCollector.Services
{
	public interface IFilesFilter
	{
		IEnumerable<string> Filter(IEnumerable<string> filePaths);
		string Description { get; }
	}
}
