/*
 * Pairs a task description with the schedule provider that goes with it. Both properties are
 * assigned only in the constructor and are not null-checked.
 */
using Enterprise.Common.Scheduling;
using Enterprise.Scheduling.Managing.TaskFactories;

namespace Common.Scheduling
{
    public sealed class ScheduledTaskDescriptor
    {
        public ScheduledTaskDescriptor(TaskDescription taskDescription, IScheduleProvider scheduleProvider)
        {
            TaskDescription  = taskDescription;
            ScheduleProvider = scheduleProvider;
        }


        public TaskDescription  TaskDescription  { get; private set; }
        public IScheduleProvider ScheduleProvider { get; private set; }
    }
}
