/*
 * Pairs a task description with an INextTimeCalculator instead of a schedule provider. Both
 * properties are set only in the constructor, with no null checks.
 */
using Enterprise.Common.Scheduling.NextTimeCalculators;
using Enterprise.Scheduling.Managing.TaskFactories;

namespace Common.Scheduling
{
    public sealed class StaticScheduledTaskDescriptor
    {
        public StaticScheduledTaskDescriptor(TaskDescription taskDescription, INextTimeCalculator nextTimeCalculator)
        {
            TaskDescription  = taskDescription;
            NextTimeCalculator = nextTimeCalculator;
        }


        public TaskDescription    TaskDescription  { get; private set; }
        public INextTimeCalculator NextTimeCalculator { get; private set; }
    }
}
