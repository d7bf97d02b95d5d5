using System;
using System.Collections.Generic;

namespace Common.Configuration.ExportImport
{
    /// <summary>
    /// Provides managed readable string content with configuration in specified format.
    /// </summary>
    public interface IConfigurationExporter
    {
        /// <summary>
        /// Exports only the subsets whose types are passed in.
        /// </summary>
        string ExportConfiguration(IEnumerable<Type> exportingSubsets);
    }
}
