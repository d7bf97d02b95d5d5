namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Enterprise.Common;
    using Enterprise.Common.Threading;
    using Configuration;
    using Configuration.Subsets;
    using Configuration.Validation;
    using Dialogs;
    using Enterprise.Ui.Mmc.InputServices;
    using Configuration.Subsets.Dlp.Reports;
    using Model;
    using Presentation.Model;

    /// <summary>
    /// Implements logic for initiating task settings management actions and provides view model for task settings edition.
    /// </summary>
    /// <typeparam name="TTaskSettingsSubset">The type of the task settings subset configuration.</typeparam>
    /// <typeparam name="TTaskSettings">The type of the task settings.</typeparam>
    /// <typeparam name="TViewModel">The type of the view model.</typeparam>
    public sealed class TaskSettingsManager<TTaskSettingsSubset, TTaskSettings, TViewModel> : ITaskSettingsManager<TTaskSettingsSubset>
        where TTaskSettingsSubset : class, IItemsSubset<TTaskSettings>
        where TTaskSettings : class, ITaskName, IIdentifiable
        where TViewModel : IValidable
    {
        /// <summary>
        /// The action triggered on ready data are ready for retrieval.
        /// </summary>
        private Action dataReady = Actions.DoNothing;

        /// <summary>
        /// The task settings with all the tasks stored in global storage.
        /// </summary>
        private TTaskSettingsSubset _settings;

        /// <summary>
        /// The task settings with only items visible for outer clients.
        /// </summary>
        private TTaskSettingsSubset _externalVisibleSettings;

        /// <summary>
        /// The initializer of the task settings.
        /// </summary>
        private readonly ITaskSettingsInitializer<TTaskSettings> _taskSettingsInitializer;

        /// <summary>
        /// The factory of the view model.
        /// </summary>
        private readonly ITaskViewModelFactory<TTaskSettings, TViewModel> _taskViewModelFactory;

        /// <summary>
        /// The queue of the started editings.
        /// </summary>
        private readonly Enterprise.Common.Threading.IBlockingQueue<EditingViewModel<TViewModel>> _editStartedQueue;

        /// <summary>
        /// The arguments used to create new <see cref="TaskSettingsManager{TTaskSettingsSubset,TTaskSettings,TViewModel}"/>.
        /// </summary>
        private readonly TaskSettingsManagerArguments<TTaskSettings> _taskSettingsManagerArguments;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskSettingsManager{TTaskSettingsSubset,TTaskSettings,TViewModel}"/> class.
        /// </summary>
        /// <param name="taskSettingsInitializer">The initializer of the task settings.</param>
        /// <param name="taskViewModelFactory">The factory of the view model.</param>
        /// <param name="taskSettingsManagerArguments">The task settings manager arguments.</param>
        /// <param name="editStartedQueue">The task settings manager edit started queue.</param>
        public TaskSettingsManager(ITaskSettingsInitializer<TTaskSettings> taskSettingsInitializer, ITaskViewModelFactory<TTaskSettings, TViewModel> taskViewModelFactory, TaskSettingsManagerArguments<TTaskSettings> taskSettingsManagerArguments, IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
        {
            _taskSettingsInitializer = taskSettingsInitializer;
            _taskViewModelFactory = taskViewModelFactory;
            _editStartedQueue = editStartedQueue;
            _taskSettingsManagerArguments = taskSettingsManagerArguments;
            // Clients get an empty subset until the first notification or assignment; _settings
            // stays null until the first Load, so editing helpers must not run before it.
            _externalVisibleSettings = _taskSettingsManagerArguments.ObjectCreator.CreateObject<TTaskSettingsSubset>();
        }

        /// <summary>
        /// Event occurs when the task setting is modified.
        /// </summary>
        public event Action SettingsUpdated
        {
            add
            {
                // Lock-free subscription: combine into a new delegate and publish it only if
                // dataReady is still the value read; otherwise retry with the value another thread
                // stored. Delegates are immutable, so no invocation list is ever modified in
                // place.
                var current = dataReady;
                while (true)
                {
                    var updated = (Action)System.Delegate.Combine(current, value);
                    var before = System.Threading.Interlocked.CompareExchange(ref dataReady, updated, current);
                    // Reference comparison is intended here; delegate equality would treat
                    // distinct but equal invocation lists as unchanged and could drop a concurrent
                    // update.
                    if ((object)before == (object)current) break;
                    current = before;
                }
            }
            remove
            {
                // Same compare-and-swap loop as add. Removing a handler that was never added
                // leaves the list as it was; removing the last one yields null, so a later
                // dataReady() call would throw.
                var current = dataReady;
                while (true)
                {
                    var updated = (Action)System.Delegate.Remove(current, value);
                    var before = System.Threading.Interlocked.CompareExchange(ref dataReady, updated, current);
                    if ((object)before == (object)current) break;
                    current = before;
                }
            }
        }

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        public TTaskSettingsSubset TasksSettings
        {
            get
            {
                return _externalVisibleSettings;
            }

            set
            {
                _externalVisibleSettings = value;
                // Listeners are notified on every assignment, even when the same instance is
                // assigned again.
                dataReady();
            }
        }

        /// <summary>
        /// Starts request for task settings editing.
        /// </summary>
        /// <param name="taskId">The task identifier.</param>
        public void AskToEditTask(string taskId)
        {
            EditTaskSettings(() => FindTaskSettingsByTaskId(taskId));
        }

        /// <summary>
        /// Starts request for task settings copying.
        /// </summary>
        /// <param name="taskId">The task identifier.</param>
        public void AskToCopyTask(string taskId)
        {
            EditTaskSettings(() => CopyTaskSettings(taskId));
        }

        /// <summary>
        /// Starts request for task settings creation.
        /// </summary>
        public void AskToAddNewTask()
        {
            EditTaskSettings(AddNewTask);
        }

        /// <summary>
        /// Starts request for task settings removal.
        /// </summary>
        /// <param name="taskIds">The task task identifiers to remove.</param>
        public void AskToRemoveTasks(IEnumerable<string> taskIds)
        {
            // Removal runs only after confirmation, with No as the default button, and then as an
            // async operation; the returned delegate is what publishes the new settings to
            // listeners.
            _taskSettingsManagerArguments.ConfirmationRequester.RequestConfirmation(_taskSettingsManagerArguments.TaskRemoveConfirmationMessage, () => _taskSettingsManagerArguments.AsyncOperationPerformer.Execute(new Enterprise.Ui.Mmc.Presentation.AsyncOperations.AsyncOperation(_taskSettingsManagerArguments.RemovingTaskMessage, tracker =>
                                        {
                                            DoRemoveTasks(taskIds);
                                            return NotifySettingsUpdated;
                                        })), ConfirmationDefaultMessageBoxButton.No);
        }

        /// <summary>
        /// Executes task settings modification.
        /// </summary>
        /// <param name="taskSettings">The task settings to modify.</param>
        private void OnTaskSettingsSaving(TTaskSettings taskSettings)
        {
            _taskSettingsManagerArguments.SetTaskModificationTime.Invoke(taskSettings);
        }

        /// <summary>
        /// Edits the task settings.
        /// </summary>
        /// <param name="getTaskSettings">Delegate for task settings retrieval.</param>
        private void EditTaskSettings(Func<TTaskSettings> getTaskSettings)
        {
            // Loading, saving and notification go through the dialog presenter, which decides when
            // each delegate runs; the save path stamps the modification time before writing the
            // whole subset.
            _taskSettingsManagerArguments.TaskSettingsDialogPresenter.EditPersistedData(_taskSettingsManagerArguments.EditTaskSettingsDialogCaption, _taskSettingsManagerArguments.LoadDataMessage, () => GetDataToEdit(getTaskSettings), taskSettings =>
                                        {
                                            OnTaskSettingsSaving(taskSettings);
                                            Save();
                                        }, CreateViewModel, Validate, () => NotifySettingsUpdated, _editStartedQueue);
        }

        /// <summary>
        /// Gets the data to edit.
        /// </summary>
        /// <param name="getTaskSettings">Delegate for retrieving the changed data.</param>
        /// <returns>The task setting edit definition.</returns>
        private TTaskSettings GetDataToEdit(Func<TTaskSettings> getTaskSettings)
        {
            // Settings are reloaded from the store before every edit, so the delegate below must
            // run afterwards; it reads and adds to the freshly loaded _settings, which is also
            // what Save writes back.
            LoadAllSettingsRequiredForEditing();
            return getTaskSettings();
        }

        /// <summary>
        /// Adds new task settings.
        /// </summary>
        /// <returns>The added task settings.</returns>
        private TTaskSettings AddNewTask()
        {
            var taskSettings = _taskSettingsManagerArguments.ObjectCreator.CreateObject<TTaskSettings>();
            _taskSettingsInitializer.InitializeNewTaskSettings(taskSettings);
            // The new item goes into the loaded collection at once so that uniqueness validation
            // and Save both see it. If the dialog is cancelled, it stays only in this in-memory
            // copy, which the next Load replaces.
            _settings.Items.Add(taskSettings);

            return taskSettings;
        }

        /// <summary>
        /// Copies the task settings to new instance.
        /// </summary>
        /// <param name="taskId">The task identifier to copy.</param>
        /// <returns>The copied task settings.</returns>
        private TTaskSettings CopyTaskSettings(string taskId)
        {
            // Single throws when the id matches no task or more than one, which also applies to
            // edit and remove.
            var taskSettings = _taskSettingsManagerArguments.ObjectCreator.CloneObject(FindTaskSettingsByTaskId(taskId));
            // Runs on the clone only; the source task in _settings is left unchanged.
            _taskSettingsInitializer.InitializeCopyTaskSettings(taskSettings);

            _settings.Items.Add(taskSettings);
            return taskSettings;
        }

        /// <summary>
        /// Saves the task settings.
        /// </summary>
        private void Save()
        {
            _taskSettingsManagerArguments.ConfigurationManager.Save(_settings);
        }

        /// <summary>
        /// Finds the settings of the task.
        /// </summary>
        /// <param name="taskId">The task identifier the settings of which are desired.</param>
        /// <returns>The task settings.</returns>
        private TTaskSettings FindTaskSettingsByTaskId(string taskId)
        {
            return _settings.Items.Single(taskSettings => taskSettings.Id == taskId);
        }

        /// <summary>
        /// Loads all settings required to perform editing.
        /// </summary>
        private void LoadAllSettingsRequiredForEditing()
        {
            Load();
            _taskSettingsManagerArguments.TaskSettingsEditorDataLoader.Load();
        }

        /// <summary>
        /// Loads the task settings.
        /// </summary>
        private void Load()
        {
            _settings = _taskSettingsManagerArguments.ConfigurationManager.Load<TTaskSettingsSubset>();
        }

        /// <summary>
        /// Validates the task settings.
        /// </summary>
        /// <param name="taskSettings">The task settings.</param>
        /// <returns>The validation result.</returns>
        private ValidationResult Validate(TTaskSettings taskSettings)
        {
            return new ValidationResult(GetErrorMessages(taskSettings).ToArray());
        }

        /// <summary>
        /// Gets the error messages.
        /// </summary>
        /// <param name="taskSettings">The task settings.</param>
        /// <returns>The collection of error messages.</returns>
        private IEnumerable<string> GetErrorMessages(TTaskSettings taskSettings)
        {
            foreach (var errorMessage in _taskSettingsManagerArguments.Validator.Validate(@taskSettings).ErrorMessages)
            {
                yield return errorMessage;
            }

            var taskName = taskSettings.Name.Trim();
            // Trimmed name must match exactly one stored name, ignoring case in the current
            // culture; an empty trimmed name always fails. The edited item is already in
            // _settings.Items (added by AddNewTask or CopyTaskSettings, or found there for edit),
            // so a count of 1 means no other task shares the name. Stored names are trimmed too:
            // names "Backup", " backup " and edited name "Backup" give a count of 2.
            if (!ListContainsExactlyOneTaskWithName(GetAllTaskNames(), taskName) || taskName == string.Empty)
            {
                yield return _taskSettingsManagerArguments.EnterUniqueNameMessage;
            }
        }

        /// <summary>
        /// Gets all tasks names.
        /// </summary>
        /// <returns>The list of task name.</returns>
        private IEnumerable<string> GetAllTaskNames()
        {
            return _settings.Items.Select(task => task.Name.Trim());
        }

        /// <summary>
        /// Notifies clients that the settings have been updated.
        /// </summary>
        private void NotifySettingsUpdated()
        {
            // Clients now see the same instance that is loaded and edited, not a copy; a later
            // Load replaces _settings but leaves this reference to the old instance.
            _externalVisibleSettings = _settings;
            dataReady();
        }

        /// <summary>
        /// Creates the view model.
        /// </summary>
        /// <param name="taskSettings">The task settings for which the view model should be created.</param>
        /// <returns>The view model for task setting edition.</returns>
        private TViewModel CreateViewModel(TTaskSettings taskSettings)
        {
            // Names are captured once, when the view model is created, so tasks added to the store
            // while the dialog is open are not seen by this predicate.
            var allOtherTaskNames = _settings.Items.Where(task => task.Id != taskSettings.Id).Select(task => task.Name).ToList();
            // Unlike GetErrorMessages, this check trims both sides and compares case-sensitively,
            // and it excludes the edited task by Id, so "Backup" and "backup" pass here but fail
            // the save-time check.
            Predicate<string> taskNameIsUnique = taskName => allOtherTaskNames.All(match => match.Trim() != taskName.Trim());

            return _taskViewModelFactory.CreateViewModel(taskNameIsUnique, taskSettings);
        }

        /// <summary>
        /// Does the remove tasks.
        /// </summary>
        /// <param name="taskIds">The task ids.</param>
        private void DoRemoveTasks(IEnumerable<string> taskIds)
        {
            // Removal works on a fresh load, so items added to the earlier in-memory copy but
            // never saved are not written back by this Save.
            Load();
            // Matches are resolved into a list before any removal, so the collection is not
            // changed while the query enumerates it, and an unknown id throws before anything is
            // removed or saved.
            foreach (var taskSettings in taskIds.Select(FindTaskSettingsByTaskId).ToList())
            {
                _settings.Items.Remove(taskSettings);   
            }

            Save();
        }

        /// <summary>
        /// Determines whether a list containing a single task with the specified name.
        /// </summary>
        /// <param name="allTaskNames">All tasks names.</param>
        /// <param name="taskName">The name of the task to search for.</param>
        /// <returns><c>true</c> if single task with the specified name was found; otherwise, <c>false</c>.</returns>
        private static bool ListContainsExactlyOneTaskWithName(IEnumerable<string> allTaskNames, string taskName)
        {
            // Null entries never equal a non-null name and so are not counted.
            return allTaskNames.Count(item => string.Equals(item, taskName, StringComparison.CurrentCultureIgnoreCase)) == 1;
        }
    }
}
