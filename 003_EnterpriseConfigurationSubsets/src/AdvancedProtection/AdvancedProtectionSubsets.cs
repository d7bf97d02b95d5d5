using System;

namespace Enterprise.Configuration.Subsets.AdvancedProtection
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IAdvancedProtectionSubset { }
    public interface IAdvancedLoggingSettingsSubset
    {
        Boolean IsAdvancedLoggingEnabled { get; set; }
    }
}
