/*
 * Gives the display text for each TaskStartReason value. The texts come from the resource provider
 * passed in, and a new dictionary is built on every call.
 */
using System.Collections.Generic;
using Enterprise.Common.Localizing;

namespace Enterprise.Common.Scheduling
{
    public sealed class TaskStartReasonLocalizer : EnumLocalizer<TaskStartReason>
    {
        public override IDictionary<TaskStartReason, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
        {
            // Only Manual, Scheduled and Odn get entries, so any other TaskStartReason value has
            // no text in the returned dictionary.
            return new Dictionary<TaskStartReason, string>
            {
                { TaskStartReason.Manual, resourceProvider.GetString_Scheduling_TaskStartReasonManual() },
                { TaskStartReason.Scheduled, resourceProvider.GetString_Scheduling_TaskStartReasonScheduled() },
                { TaskStartReason.Odn, resourceProvider.GetString_Scheduling_TaskStartReasonOdn() }
            };
        }
    }
}
