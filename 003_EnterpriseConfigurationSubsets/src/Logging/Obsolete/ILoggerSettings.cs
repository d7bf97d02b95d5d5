/*
 * Holds the same two fields as ILoggerSettingsSubset but has no log retention setting.
 */
using System;
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Logging.Obsolete
{
    public interface ILoggerSettings
    {
        ICollection<String> MaximumLoggingEnabledComponents { get; set; }
        Boolean SendErrorMessages { get; set; }
    }
}
