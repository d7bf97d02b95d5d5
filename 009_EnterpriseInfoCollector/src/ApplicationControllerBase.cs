/*
 * Drives one collection run for either mode: Execute runs the subclass's ExecuteInternal and then
 * folds two error flags into its result. CollectInformation first checks that the general archive
 * can be opened for writing. It then raises an in-progress status and hands new task groups to the
 * executer's background worker. On completion, the executer's handler notifies the UiNotifier,
 * which holds OnOperationFinished, and then sets the shared event that WaitWorkComplete blocks on.
 */
using System;
using System.Text;
using System.Threading;
using Enterprise.Common.Archiving;
using Enterprise.Common.Logging;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector
{
    public abstract class ApplicationControllerBase : IDisposable
    {
        #region Fields

        private readonly Services.CollectorTasksExecuter _collectorTasksExecuter;
        /// <summary>
        /// Set on each storage check; true makes Execute report Failure even though no task ran.
        /// </summary>
        private bool _storageAccessErrorHappened;

        private readonly ITaskGroupsFactory _taskGroupsFactory;
        private readonly InfoCollectorLogger _logger;
        private readonly InfoCollectorSettings _settings;
        /// <summary>
        /// Shared with the executer, whose completion handler sets it; as an AutoResetEvent it
        /// releases one waiter and then resets.
        /// </summary>
        private readonly AutoResetEvent _workCompleteEvent;

        #endregion

        #region Ctor, properties

        protected ApplicationControllerBase(ITaskGroupsFactory taskGroupsFactory,
            InfoCollectorSettings settings, InfoCollectorLogger logger)
        {
            _taskGroupsFactory = taskGroupsFactory;
            _settings = settings;
            _logger = logger;
            _workCompleteEvent = new AutoResetEvent(false);

            // The constructing thread's SynchronizationContext is captured for the UiNotifier. The
            // progress lambda reads the event field on each call, so handlers added after
            // construction are still reached, which passing the initial delegate would not do.
            _collectorTasksExecuter = new CollectorTasksExecuter(
                new UiNotifier(SynchronizationContext.Current,
                               OnOperationFinished,
                               eventArgs =>
                               OperationProgressChanged(eventArgs),
                               _logger), _logger);

            _archiveFactory = new ZipArchiveFactory();
        }

        public bool IsWindowsCoreInstallation
        {
            get
            {
                // Compares the InstallationType registry value with "Server Core"
                // case-sensitively; an absent value yields the empty default, so the result is
                // false.
                return @"Server Core".Equals((Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows NT\CurrentVersion", @"InstallationType", string.Empty)).ToString()); 
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Both events start with an empty handler, so they are raised without a null check.
        /// </summary>
        public event Action<OperationProgressChangedEventArgs>
            OperationProgressChanged = _ => { };

        public event Action<OperationStatusChangedEventArgs>
            OperationStatusChanged = _ => { };

        #endregion

        #region Public methods
        readonly IArchiveFactory _archiveFactory;
        /// <summary>
        /// Failure when the storage check failed or the executer caught a group or log-collection
        /// error; collector errors handled inside a group do not count.
        /// </summary>
        public ExecutionResult Execute()
        {
            ExecuteInternal();
            return _storageAccessErrorHappened || _collectorTasksExecuter.AnErrorHappend
                ? ExecutionResult.Failure
                : ExecutionResult.Success;
            
        }

        /// <summary>
        /// Does nothing, and never starts the worker, when the general archive cannot be opened for
        /// writing. In that case the completion event is set at once, so a caller that then waits on
        /// it goes on.
        /// </summary>
        public void CollectInformation()
        {
            if(!CheckStorageIsAccessible())
            {
                _workCompleteEvent.Set();
                return;
            }

            OperationStatusChanged(new OperationStatusChangedEventArgs(true));

            // The log-adding delegate runs on the worker after every group.
            _collectorTasksExecuter.ExecuteTasks(
                _taskGroupsFactory.CreateTaskGroups(_logger),
                AddInfoCollectorLogToGeneralArchive,
                _workCompleteEvent);
        }

        public void Dispose()
        {
            _collectorTasksExecuter.Dispose();
        }

        #endregion

        #region Protected

        protected abstract void ExecuteInternal();

        protected void WaitWorkComplete()
        {
            _workCompleteEvent.WaitOne();
        }

        protected abstract void InformUser(string caption, string message);

        #endregion

        #region Private methods

        private void AddInfoCollectorLogToGeneralArchive()
        {
            // Runs after all groups, so the added log holds their messages; GetStream flushes the
            // writer first.
            using(var generalArchive = _archiveFactory.OpenWrite(_settings.GeneralInfoArchivePath))
            using (var stream = _logger.GetStream())
                generalArchive.AddFile("InfoCollector.log", stream);
        }

        private bool CheckStorageIsAccessible()
        {
            try
            {
                // Opening and at once disposing the archive is the whole test; any exception
                // counts as inaccessible.
                using (_archiveFactory.OpenWrite(_settings.GeneralInfoArchivePath))
                    _storageAccessErrorHappened = false;
            }
            catch (Exception ex)
            {
                _storageAccessErrorHappened = true;
                InformUser("Error happened", "Cannot write to specified path. " + ex.Message);
            }

            return (!_storageAccessErrorHappened);
        }

        private void OnOperationFinished()
        {
            // Reached through the UiNotifier when the worker completes.
            OperationStatusChanged(new OperationStatusChangedEventArgs(false));
            NotifyUserAboutEndOfOperation();
        }

        private void NotifyUserAboutEndOfOperation()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Information collected in:").AppendLine()
                .AppendLineFormat("{0}", _settings.GeneralInfoArchivePath).AppendLine()
                .AppendLineFormat("{0}", _settings.ProductLogsArchivePath).AppendLine()
                .AppendLineFormat("{0}", _settings.DumpsArchivePath).AppendLine()
                .AppendLineFormat("See InfoCollector log {0} for details.", _settings.InfoCollectorLogPath);

            InformUser("Process completed", stringBuilder.ToString());
        }
        #endregion
    }
}
