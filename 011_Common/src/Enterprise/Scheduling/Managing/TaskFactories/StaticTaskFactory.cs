using System.Collections.Generic;

namespace Enterprise.Scheduling.Managing.TaskFactories
{
    /// <summary>
    /// Makes the scheduler's tasks from a fixed set of descriptions, each under its task id.
    /// </summary>
    public abstract class StaticTaskFactory
    {
        private readonly IDictionary<string, TaskDescription> _taskDescriptions;

        protected StaticTaskFactory(IDictionary<string, TaskDescription> taskDescriptions)
        {
            _taskDescriptions = taskDescriptions;
        }
    }
}
