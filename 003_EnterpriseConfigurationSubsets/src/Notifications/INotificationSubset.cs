/*
 * Notification targets: the event log (on by default), the administrator, and extra addresses held
 * together in one string.
 */
using System;

namespace Enterprise.Configuration.Subsets.Notifications
{
    public interface INotificationSubset
    {
        [DefaultPropertyValue(true)]
        Boolean ReportToEventLog { get; set; }

        Boolean SendEmailToAdministrator { get; set; }

        Boolean SendEmailToAdditionalAddresses { get; set; }

        String AdditionalAddresses { get; set; }
    }
}
