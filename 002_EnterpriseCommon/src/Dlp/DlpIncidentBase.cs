using System;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// The data that every product's DLP incident has.
    /// </summary>
    public abstract class DlpIncidentBase
    {
        public int IncidentDisplayId { get; set; }

        public DlpIncidentStatus Status { get; set; }

        public DateTime DetectionTimeUtc { get; set; }

        public int DetectedViolationsCount { get; set; }

        public DlpIncidentAction Action { get; set; }

        public string ManagerName { get; set; }
    }
}
