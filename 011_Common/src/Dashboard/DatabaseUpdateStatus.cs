/*
 * Holds one database's update status for the dashboard as a mutable record with a parameterless
 * and a full constructor. Nothing here checks or derives values, and the parameterless constructor
 * leaves every property at its type default.
 */
using System;
using Enterprise.Configuration.Subsets.Updates;
using PostSharp.Aspects;

namespace Common.Dashboard
{
    public sealed class DatabaseUpdateStatus
    {
        public DatabaseUpdateStatus()
        {
        }

        /// <summary>
        /// Parameter order differs from assignment order: isConsistent is third but is set last.
        /// Callers must match the signature, and the nullable arguments are stored exactly as
        /// given, null included.
        /// </summary>
        public DatabaseUpdateStatus(DatabaseType type, bool lastUpdateSucceeded, bool isConsistent, LastUpdateState? lastUpdateResultCode, DateTime? dateOfLastUpdate, DateTime? issueDate, int? recordsCount)
        {
            this.Type = type;
            this.LastUpdateSucceeded = lastUpdateSucceeded;
            this.LastUpdateResultCode = lastUpdateResultCode;
            this.DateOfLastUpdate = dateOfLastUpdate;
            this.IssueDate = issueDate;
            this.RecordsCount = recordsCount;
            this.IsConsistent = isConsistent;
        }

        public DatabaseType Type { get; set; }

        public bool LastUpdateSucceeded { get; set; }

        public bool IsConsistent { get; set; }

        public LastUpdateState? LastUpdateResultCode { get; set; }

        public DateTime? DateOfLastUpdate { get; set; }

        public DateTime? IssueDate { get; set; }

        public int? RecordsCount { get; set; }
    }
}
