using System.Collections.Generic;
using Enterprise.Common.Localizing;
using PostSharp.Patterns.Diagnostics;

namespace Common.Dashboard
{
    /// <summary>
    /// Localizer for <see cref="AdditionalLicenseStatus"/> enum.
    /// </summary>
    [Log(AttributeExclude = true)]
    public sealed class AdditionalLicenseStatusLocalizer : EnumLocalizer<AdditionalLicenseStatus>
    {
        /// <summary>
        /// Gets the localized values dictionary.
        /// </summary>
        /// <param name="resourceProvider">the resourceProvider.</param>
        /// <returns>The localized values of the enum.</returns>
        public override IDictionary<AdditionalLicenseStatus, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
        {
            // A new dictionary is built on every call so the strings come from the given resource
            // provider; an enum value not listed here has no entry.
            return new Dictionary<AdditionalLicenseStatus, string>
            {
                { AdditionalLicenseStatus.Installed, resourceProvider.GetString_Dashboard_AdditionalLicenceInstalled() },
                { AdditionalLicenseStatus.NotInstalled, resourceProvider.GetString_Dashboard_AdditionalLicenceNotInstalled() }
            };
        }
    }
}
