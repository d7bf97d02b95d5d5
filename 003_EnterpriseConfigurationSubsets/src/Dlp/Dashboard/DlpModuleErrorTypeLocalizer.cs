/*
 * Maps each DlpModuleErrorType member to a display string taken from the resource provider.
 */
using System.Collections.Generic;

using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public sealed class DlpModuleErrorTypeLocalizer : EnumLocalizer<DlpModuleErrorType>
    {
        /// <summary>
        /// Builds a new dictionary on every call, so each result reflects the provider passed in.
        /// All five enum members have an entry. A member added to the enum without an entry here
        /// will have no localized text. Repeating a key in the initializer makes the Dictionary
        /// constructor throw ArgumentException.
        /// </summary>
        public override IDictionary<DlpModuleErrorType, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
        {
            return new Dictionary<DlpModuleErrorType, string>
            {
                {DlpModuleErrorType.DatabaseConnection,     resourceProvider.GetString_DlpDashboard_DlpModuleErrorType_DatabaseConnection()},
                {DlpModuleErrorType.NotInstalled,           resourceProvider.GetString_DlpDashboard_DlpModuleErrorType_NotInstalled()},
                {DlpModuleErrorType.Scanning,               resourceProvider.GetString_DlpDashboard_DlpModuleErrorType_Scanning()},
                {DlpModuleErrorType.ServerUnavailable,      resourceProvider.GetString_DlpDashboard_DlpModuleErrorType_ServerUnavailable()},
                {DlpModuleErrorType.License,                resourceProvider.GetString_DlpDashboard_DlpModuleErrorType_License()},
            };
        }
    }
}
