/*
 * Contract for logging an antivirus bases update with its issue date, outcome and what started the
 * task.
 */
using System;
using Enterprise.Common.Scheduling;
using Enterprise.Configuration.Subsets.Updates;

namespace Enterprise.Logging.AdvancedProtection
{
    public interface IUpdateLoggingFacility
    {
        void LogBasesUpdated(DateTime issueDate, LastUpdateState updateState, TaskStartReason taskStartReason);
    }
}
