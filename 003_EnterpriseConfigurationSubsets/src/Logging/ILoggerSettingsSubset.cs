/*
 * Logging settings: how many days logs are kept, the components that get maximum logging, and
 * whether error messages are sent.
 */
using System;
using System.Collections.Generic;
using Enterprise.Configuration.Validation;

namespace Enterprise.Configuration.Subsets.Logging
{
    public interface ILoggerSettingsSubset
    {
        /// <summary>
        /// The default of 14 lies inside the validated range of 1 to 365.
        /// </summary>
        [DefaultPropertyValue(14)]
        [IntRangeValidator(LowerBound = 1, UpperBound = 365)]
        Int32 DaysToKeepLog { get; set; }

        ICollection<String> MaximumLoggingEnabledComponents { get; set; }

        Boolean SendErrorMessages { get; set; }
    }
}
