/*
 * Plain settable incident data with no checks. Only History has a starting value, an empty list,
 * so entries can be appended before anything sets it.
 */
using System;
using System.Collections.Generic;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// The data that every product's DLP incident has.
    /// </summary>
    public abstract class DlpIncidentBase
    {
        public Guid IncidentGuid { get; set; }

        public int IncidentDisplayId { get; set; }

        public DlpIncidentStatus Status { get; set; }

        /// <summary>
        /// The name says UTC, but nothing here converts the value or checks its DateTime kind.
        /// </summary>
        public DateTime DetectionTimeUtc { get; set; }

        public int DetectedViolationsCount { get; set; }

        public DlpIncidentAction Action { get; set; }

        public string ManagerName { get; set; }

        public DlpIncidentSeverity Severity { get; set; }

        public Guid PolicyId { get; set; }

        public string PolicyName { get; set; }

        public Guid CategoryId { get; set; }

        public string CategoryName { get; set; }

        /// <summary>
        /// Each of the two policy-name fields is a single string, not a list.
        /// </summary>
        public string BlockingPoliciesNames { get; set; }

        public string NonblockingPoliciesNames { get; set; }

        public bool IsArchived { get; set; }

        public bool IsObjectAttached { get; set; }

        public DlpDetectionContexts DetectionContexts { get; set; }

        /// <summary>
        /// Replacing History with another list drops the entries added so far.
        /// </summary>
        public List<DlpIncidentHistoryRecordBase> History { get; set; } = new List<DlpIncidentHistoryRecordBase>();

        /// <summary>
        /// Adds the entry at the end of the incident's history.
        /// </summary>
        public void UpdateHistoryList(DlpIncidentHistoryRecordBase record)
        {
            History.Add(record);
        }
    }
}
