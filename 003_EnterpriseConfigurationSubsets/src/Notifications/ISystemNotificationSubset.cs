/*
 * Adds alerts about update issues and license issues, both on by default like event log reporting.
 */
using System;

namespace Enterprise.Configuration.Subsets.Notifications
{
    public interface ISystemNotificationSubset : INotificationSubset
    {
        [DefaultPropertyValue(true)]
        Boolean NotifyAboutUpdateIssues { get; set; }

        [DefaultPropertyValue(true)]
        Boolean NotifyAboutLicenseIssues { get; set; }
    }
}
