/*
 * Runs collection without a window and writes messages to standard output. ExecuteInternal starts
 * the worker and blocks on the completion event. That event is also set when the storage check
 * fails, so a failed check does not leave it waiting.
 */
using System;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector
{
    sealed internal class SilentModeApplicationController : ApplicationControllerBase
    {
        public SilentModeApplicationController(ITaskGroupsFactory taskGroupsFactory,
            InfoCollectorSettings settings, InfoCollectorLogger logger)
            :base(taskGroupsFactory, settings, logger)
        {
        }

        protected override void ExecuteInternal()
        {
            CollectInformation();
            WaitWorkComplete();
        }

        protected override void InformUser(string caption, string message)
        {
            Console.WriteLine(caption);
            Console.WriteLine(message);
        }
    }
}
