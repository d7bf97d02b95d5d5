/*
 * Carries the services, callbacks and user-facing strings that a settings manager for one task
 * type needs, so they travel as one constructor argument. The constructor stores each argument as
 * given, with no null checks. All properties are then read-only except LoadDataMessage, which
 * starts empty and can be reassigned later.
 */
using System;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.InputServices;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// TTaskSettings must be a reference type that has a task name and an identity; the validator
    /// and the modification-time callback are both typed on it, so they work on the same settings
    /// class.
    /// </summary>
    public sealed class TaskSettingsManagerArguments<TTaskSettings>
        where TTaskSettings : class, ITaskName, IIdentifiable
    {
        public TaskSettingsManagerArguments(
            ISettingsDialogPresenter
                taskSettingsDialogPresenter,
            ILoader
                taskSettingsEditorDataLoader,
            string editTaskSettingsDialogCaption,
            string enterUniqueNameMessage,
            string taskRemoveConfirmationMessage,
            string removingTaskMessage,
            IValidator<TTaskSettings> validator,
            ITrackableAsyncOperationPerformer asyncOperationPerformer,
            IConfigurationManager configurationManager,
            IConfirmationRequester confirmationRequester,
            IObjectCreator objectCreator,
            Action<TTaskSettings> setTaskModificationTime)
        {
            TaskRemoveConfirmationMessage = taskRemoveConfirmationMessage;
            RemovingTaskMessage = removingTaskMessage;
            EditTaskSettingsDialogCaption = editTaskSettingsDialogCaption;
            AsyncOperationPerformer = asyncOperationPerformer;
            ConfirmationRequester = confirmationRequester;
            Validator = validator;
            ObjectCreator = objectCreator;
            SetTaskModificationTime = setTaskModificationTime;
            ConfigurationManager = configurationManager;
            TaskSettingsDialogPresenter = taskSettingsDialogPresenter;
            TaskSettingsEditorDataLoader = taskSettingsEditorDataLoader;
            EnterUniqueNameMessage = enterUniqueNameMessage;
            // LoadDataMessage has no constructor parameter; starting it at string.Empty means it
            // is never null until a caller assigns one.
            LoadDataMessage = string.Empty;
        }

        public ITrackableAsyncOperationPerformer AsyncOperationPerformer { get; private set; }
        public IConfirmationRequester ConfirmationRequester { get; private set; }
        public IValidator<TTaskSettings> Validator { get; private set; }
        public IObjectCreator ObjectCreator { get; private set; }
        /// <summary>
        /// Invoked with a settings instance; what it records is decided by whoever built these
        /// arguments.
        /// </summary>
        public Action<TTaskSettings> SetTaskModificationTime { get; private set; }
        public IConfigurationManager ConfigurationManager { get; private set; }
        public ISettingsDialogPresenter TaskSettingsDialogPresenter { get; private set; }
        public ILoader TaskSettingsEditorDataLoader { get; private set; }
        public string TaskRemoveConfirmationMessage { get; private set; }
        public string EditTaskSettingsDialogCaption { get; private set; }
        /// <summary>
        /// The only property with a public setter.
        /// </summary>
        public string LoadDataMessage { get; set; }
        public string RemovingTaskMessage { get; private set; }
        public string EnterUniqueNameMessage { get; private set; }
    }
}
