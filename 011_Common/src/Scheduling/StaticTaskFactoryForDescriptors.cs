using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Scheduling.Managing.TaskFactories;

namespace Common.Scheduling
{
    public sealed class StaticTaskFactoryForDescriptors : StaticTaskFactory
    {
        /// <summary>
        /// Each descriptor factory is invoked once, here, and only its TaskDescription is kept.
        /// Both lists are merged into one dictionary keyed by task id. A duplicate id, within or
        /// across the lists, makes ToDictionary throw ArgumentException.
        /// </summary>
        public StaticTaskFactoryForDescriptors(IEnumerable<KeyValuePair<string, Func<StaticScheduledTaskDescriptor>>> staticTasks, IEnumerable<KeyValuePair<string, Func<ScheduledTaskDescriptor>>> tasks)
            : base(
            staticTasks.Select(task => new { taskId = task.Key, task = task.Value().TaskDescription })
                       .Concat (
                        tasks.Select(task => new { taskId = task.Key, task = task.Value().TaskDescription })).ToDictionary(item => item.taskId, item => item.task)
            )
        {
        }
    }
}
