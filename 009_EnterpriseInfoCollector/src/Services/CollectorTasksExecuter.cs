/*
 * Runs all task groups on one BackgroundWorker and reports their progress and end through a
 * UiNotifier. ExecuteTasks stores the groups, the log-adding delegate and the completion event in
 * fields, totals the collectors, then starts the worker, which reads those fields. Group and log
 * failures are caught and recorded in AnErrorHappend, so later groups and the log step still run.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Enterprise.Common;
using Enterprise.Common.Logging;

namespace Enterprise.InfoCollector.Services
{
    sealed internal class CollectorTasksExecuter : IDisposable
    {
        #region Fields
        private readonly UiNotifier _uiNotifier;
        private readonly BackgroundWorker _collectorWorker;
        private readonly DisposedObjectGuard _disposeGuard;
        private readonly InfoCollectorLogger _logger;
        private Action _collectInfoCollectorLog;
        private CollectorTaskGroup[] _collectorTaskGroups;
        /// <summary>
        /// Total across all groups and the denominator for progress: groups of 3 and 2 collectors
        /// give 5, and the index runs from 1 to 5.
        /// </summary>
        private int _collectorsCount;
        private AutoResetEvent _workCompleteEvent;
        private int _currentTaskIndex;
        #endregion

        public CollectorTasksExecuter(UiNotifier uiNotifier, InfoCollectorLogger logger)
        {
            _uiNotifier = uiNotifier;
            _logger = logger;
            AnErrorHappend = false;
            _collectorWorker = CreateCollectorWorker();
            _disposeGuard = new DisposedObjectGuard(this, true);
        }

        /// <summary>
        /// Stays true once set; nothing resets it between runs.
        /// </summary>
        public bool AnErrorHappend { get; private set; }
        #region Public methods

        public void ExecuteTasks(CollectorTaskGroup[] collectorTaskGroups, Action collectInfoCollectorLog, AutoResetEvent workCompleteEvent)
        {
            _collectorTaskGroups = collectorTaskGroups;
            _collectInfoCollectorLog = collectInfoCollectorLog;
            _workCompleteEvent = workCompleteEvent;

            _collectorsCount = collectorTaskGroups.Select(taskGroup => taskGroup.CollectorsCount).Sum();

            // BackgroundWorker throws InvalidOperationException if it is still busy, so a second
            // call must wait for completion.
            _collectorWorker.RunWorkerAsync();
        }

        public void Dispose()
        {
            _disposeGuard.DisposeOnce(() =>
            {
                _collectorWorker.Dispose();
            });
        }

        #endregion

        #region Private methods

        private void CollectInformation()
        {
            // Reset per run, so the first announced collector is number 1.
            _currentTaskIndex = 0;
            foreach (var group in _collectorTaskGroups)
            {
                try
                {
                    _logger.WriteInformation(Environment.NewLine);
                    _logger.WriteInformation("Started to build " + group.Description + " archive.");
                    group.Execute(NotifyNextTaskStarted);
                    _logger.WriteInformation("Finished to build " + group.Description + " archive.");
                }
                catch (Exception ex)
                {
                    AnErrorHappend = true;
                    _logger.WriteCollectorFailException(ex, group.Description);
                }
            }

            try
            {
                // Runs even when groups failed, so the log of those failures is archived too.
                _collectInfoCollectorLog();
            }
            catch (Exception ex)
            {
                AnErrorHappend = true;
                _logger.WriteCollectorFailException(ex, "Collect InfoCollector log");
            }
        }

        private BackgroundWorker CreateCollectorWorker()
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, eventArgs) =>
            {
                _logger.WriteInformation("Start information collecting.");
                CollectInformation();
            };

            // Raised on the SynchronizationContext current when RunWorkerAsync was called, or on a
            // thread-pool thread when there was none.
            worker.RunWorkerCompleted += (sender, eventArgs) =>
            {
                try
                {
                    _uiNotifier.NotifyOperationFinished();
                }
                finally
                {
                    // Set after the finish notice, so a silent-mode wait is released once the
                    // user is told, even if something unexpected throws.
                    _workCompleteEvent.Set();
                }
            };

            return worker;
        }

        /// <summary>
        /// Called by each group before every collector, so the index counts collectors across
        /// groups, not within one.
        /// </summary>
        private void NotifyNextTaskStarted(string collectorDescription)
        {
            _currentTaskIndex++;
            _uiNotifier.NotifyTaskStarted(collectorDescription, _currentTaskIndex, _collectorsCount);
        }

        #endregion
    }
}
