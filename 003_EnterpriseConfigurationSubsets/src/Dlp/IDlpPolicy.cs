/*
 * Describes a policy. It inherits every notification setting, refers to a category by Guid, and
 * sets blocking, enabled state, severity, attaching the object to the incident and event-log
 * writing when an incident is created.
 */
using System;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Common.Dlp;

namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpPolicy: IDlpNotificationSettings
    {
        Guid Id { get; set; }
        string Name { get; set; }
        string RegulationReferenceText { get; set; }
        Guid CategoryId { get; set; }
        bool BlockObjects { get; set; }
        bool Enabled { get; set; }
        DlpIncidentSeverity Severity { get; set; }
        bool AttachObjectToIncident { get; set; }
        bool WriteToEventLogOnIncidentCreated { get; set; }
    }
}
