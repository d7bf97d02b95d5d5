using System;
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Logging
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface ILoggerSettingsSubset2
    {
        ICollection<String> MaximumLoggingEnabledComponents { get; set; }
    }

    public interface ILoggerFolderSettingsSubset
    {
        String LogsFolderPath { get; set; }
    }

    public interface IExternalComponentsLoggerFolderSettingsSubset { }
}
