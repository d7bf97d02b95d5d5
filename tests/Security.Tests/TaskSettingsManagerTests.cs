/*
 * Tests the task settings manager by building it over hand-written collaborators that run
 * everything inline, then calling AskToAddNewTask, AskToEditTask or AskToCopyTask and driving the
 * dialog callbacks the manager registers. ScriptedDialogPresenter keeps the validate and save
 * delegates it is given, so a test must call an Ask method before ValidateAs or SaveAs. The
 * configuration manager hands out copies of _stored and appends every saved subset to _saved. The
 * view model factory puts the manager's uniqueness predicate into _liveNameCheck, where the tests
 * read it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Threading;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Model;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The scheduled report tasks that the console adds, copies and edits: the names a task may have, and what is
    /// saved to the server.
    /// </summary>
    public sealed class TaskSettingsManagerTests
    {
        /// <summary>
        /// The same constant is passed to the manager as its uniqueness message and expected back
        /// from validation, so the two always match.
        /// </summary>
        private const string EnterUniqueName = "Enter a unique task name.";

        /// <summary>
        /// Every test starts from these two tasks: "Weekly" at index 0 and "Monthly" at index 1,
        /// each with its own GUID id.
        /// </summary>
        private readonly TaskSubset _stored = new TaskSubset("Weekly", "Monthly");
        /// <summary>
        /// Shared with CreateManager so that the tests can drive the validate and save callbacks
        /// the manager registers with it.
        /// </summary>
        private readonly ScriptedDialogPresenter _dialogs = new ScriptedDialogPresenter();
        /// <summary>
        /// Collects every subset passed to Save; the tests call Single() on it, so exactly one save
        /// is expected.
        /// </summary>
        private readonly List<object> _saved = new List<object>();
        /// <summary>
        /// Assigned only when the view model factory runs, so it stays null until an Ask method has
        /// built a view model.
        /// </summary>
        private Predicate<string> _liveNameCheck;

        [Fact]
        public void ANewTaskNeedsANameThatNoOtherTaskHasIgnoringCaseAndSurroundingSpaces()
        {
            var manager = CreateManager();

            manager.AskToAddNewTask();

            // A stored name in another case, a stored name padded with spaces, and a name made
            // only of spaces must all get the uniqueness message.
            Assert.Equal(new[] { EnterUniqueName }, _dialogs.ValidateAs("weekly"));
            Assert.Equal(new[] { EnterUniqueName }, _dialogs.ValidateAs(" Monthly  "));
            Assert.Equal(new[] { EnterUniqueName }, _dialogs.ValidateAs("   "));
            Assert.Empty(_dialogs.ValidateAs("Daily"));
            // Padding on the new name itself is accepted when the trimmed name is unused.
            Assert.Empty(_dialogs.ValidateAs("  Daily "));
        }

        [Fact]
        public void TheTaskValidatorsMessagesComeFirstAndTheNameCheckStillRuns()
        {
            // The validator reports this error for every task, so each name gets at least this
            // message.
            var manager = CreateManager(new RejectingValidator("The schedule is empty."));

            manager.AskToAddNewTask();

            // The validator's messages come first and the uniqueness message follows, so a failing
            // validator does not stop the name check.
            Assert.Equal(new[] { "The schedule is empty.", EnterUniqueName }, _dialogs.ValidateAs("Weekly"));
            Assert.Equal(new[] { "The schedule is empty." }, _dialogs.ValidateAs("Daily"));
        }

        [Fact]
        public void AnEditedTaskKeepsItsOwnNameAndTheLiveCheckLeavesItOut()
        {
            var manager = CreateManager();
            // Index 0 is "Weekly", following the order given to the _stored constructor.
            string weeklyId = _stored.Items[0].Id;

            manager.AskToEditTask(weeklyId);

            // The edited task may keep its own name, so its entry is left out of the comparison.
            Assert.Empty(_dialogs.ValidateAs("Weekly"));
            // The predicate returns true for a name it treats as unique: the edited task's own
            // name passes, and "Monthly" with spaces around it fails.
            Assert.True(_liveNameCheck("Weekly"));
            Assert.False(_liveNameCheck(" Monthly "));
            Assert.True(_liveNameCheck("Daily"));
        }

        [Fact]
        public void SavingWritesTheWholeSubsetWithTheNewTaskStampedAndThenTellsListeners()
        {
            var manager = CreateManager();
            int updates = 0;
            // Counts SettingsUpdated events; the save callback runs processChanges()(), and the
            // test expects exactly one event from it.
            manager.SettingsUpdated += () => updates++;

            manager.AskToAddNewTask();
            _dialogs.SaveAs("Daily");

            // The cast holds because TaskCreator builds a TaskSubset whenever the subset type is
            // requested.
            var saved = (TaskSubset)_saved.Single();
            // The new task is appended after the two loaded ones, in their original order.
            Assert.Equal(new[] { "Weekly", "Monthly", "Daily" }, saved.Items.Select(task => task.Name));
            // Only the new task can be stamped, because ConfigurationManager.Load copies Id and
            // Name but not Stamped.
            Assert.True(saved.Items.Last().Stamped);
            Assert.Equal(1, updates);
            // TasksSettings must be the very subset that was saved, not a reloaded copy.
            Assert.Same(saved, manager.TasksSettings);
        }

        [Fact]
        public void ACopiedTaskIsANewTaskWhoseNameMustDifferFromItsSource()
        {
            var manager = CreateManager();

            // The copy is made from "Monthly" at index 1.
            manager.AskToCopyTask(_stored.Items[1].Id);

            // The source task's name still counts as taken, so the copy cannot reuse it.
            Assert.Equal(new[] { EnterUniqueName }, _dialogs.ValidateAs("Monthly"));
            _dialogs.SaveAs("Monthly copy");
            var saved = (TaskSubset)_saved.Single();
            Assert.Equal(3, saved.Items.Count);
            // CloneObject keeps the source id, so the distinct ids depend on
            // InitializeCopyTaskSettings giving the copy a new one.
            Assert.NotEqual(saved.Items[1].Id, saved.Items[2].Id);
        }

        /// <summary>
        /// Without a validator argument, RejectingValidator is built with no errors, so every task
        /// passes it.
        /// </summary>
        private ITaskSettingsManager<TaskSubset> CreateManager(IValidator<TaskSettings> validator = null)
        {
            // The final delegate sets Stamped, which the save test looks for on the newly added
            // task.
            var arguments = new TaskSettingsManagerArguments<TaskSettings>(
                _dialogs,
                new NothingToLoad(),
                "Task",
                EnterUniqueName,
                "Remove the tasks?",
                "Removing...",
                validator ?? new RejectingValidator(),
                new InlineOperationPerformer(),
                new ConfigurationManager(_stored, _saved),
                new ConfirmingRequester(),
                new TaskCreator(),
                task => task.Stamped = true);
            // The factory receives this test instance so that it can store the uniqueness
            // predicate in _liveNameCheck.
            return new TaskSettingsManager<TaskSubset, TaskSettings, TaskViewModel>(
                new TaskInitializer(), new TaskViewModelFactory(this), arguments, new EmptyQueue<EditingViewModel<TaskViewModel>>());
        }

        public sealed class TaskSettings : ITaskName, IIdentifiable
        {
            public string Id { get; set; }

            public string Name { get; set; }

            /// <summary>
            /// Shows whether the stamping delegate given to the manager was applied to a task.
            /// </summary>
            public bool Stamped { get; set; }
        }

        public sealed class TaskSubset : IItemsSubset<TaskSettings>
        {
            public TaskSubset(params string[] names)
            {
                // Each task gets a new GUID, so ids never repeat across instances, and names keep
                // the order they were given in.
                Items = names.Select(name => new TaskSettings { Id = Guid.NewGuid().ToString(), Name = name }).ToList();
            }

            public IList<TaskSettings> Items { get; set; }
        }

        public sealed class TaskViewModel : IValidable
        {
            public ValidationResult ValidationInformation
            {
                // Always valid, so only the validate function that the manager hands to the dialog
                // decides the messages.
                get { return ValidationResult.Valid; }
            }
        }

        /// <summary>
        /// Loads a copy of the stored subset, as the server gives a new one each time, and records what is saved.
        /// </summary>
        private sealed class ConfigurationManager : IConfigurationManager
        {
            private readonly TaskSubset _stored;
            private readonly List<object> _saved;

            public ConfigurationManager(TaskSubset stored, List<object> saved)
            {
                _stored = stored;
                _saved = saved;
            }

            public object Load(Type subsetInterface)
            {
                // Builds new objects on every call, so names typed through the dialog never change
                // _stored; Stamped is not copied and stays false.
                return new TaskSubset { Items = _stored.Items.Select(task => new TaskSettings { Id = task.Id, Name = task.Name }).ToList() };
            }

            public void Save(object subset)
            {
                // Keeps the object itself, so a test can check it by identity against the
                // manager's TasksSettings.
                _saved.Add(subset);
            }
        }

        /// <summary>
        /// Edits the data as the dialog would: loads it, makes the view model, then checks or saves it as the test
        /// says.
        /// </summary>
        private sealed class ScriptedDialogPresenter : ISettingsDialogPresenter
        {
            /// <summary>
            /// Assigned by EditPersistedData; calling ValidateAs or SaveAs before that throws
            /// NullReferenceException.
            /// </summary>
            private Func<string, string[]> _validateAs;
            private Action<string> _saveAs;

            public string[] ValidateAs(string name)
            {
                return _validateAs(name);
            }

            public void SaveAs(string name)
            {
                _saveAs(name);
            }

            public void EditData<TViewModel>(string editDialogCaption, TViewModel viewModel, Action<TViewModel> processChanges,
                IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
                where TViewModel : IValidable
            {
                // Any call here fails the test, so the tested paths must go through
                // EditPersistedData.
                throw new NotSupportedException();
            }

            public void EditPersistedData<TModel, TViewModel>(string editDialogCaption, string loadDataMessage, Func<TModel> loadData,
                Action<TModel> saveData, Func<TModel, TViewModel> createViewModel, Func<TModel, ValidationResult> validate,
                Func<Action> processChanges, IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
                where TViewModel : IValidable
            {
                // Loaded once, so validation and saving both act on this same object.
                TModel data = loadData();
                // The view model is built only so that the factory captures the uniqueness
                // predicate; the result is discarded.
                createViewModel(data);
                // The cast holds only when the model is a TaskSettings.
                var task = (TaskSettings)(object)data;
                _validateAs = name =>
                {
                    // The name is written into the model before validation, as if it had been
                    // typed into the dialog.
                    task.Name = name;
                    return validate(data).ErrorMessages;
                };
                _saveAs = name =>
                {
                    task.Name = name;
                    saveData(data);
                    // processChanges returns the action to run after the save; running it is what
                    // the save test expects to raise SettingsUpdated.
                    processChanges()();
                };
            }
        }

        private sealed class TaskViewModelFactory : ITaskViewModelFactory<TaskSettings, TaskViewModel>
        {
            private readonly TaskSettingsManagerTests _tests;

            public TaskViewModelFactory(TaskSettingsManagerTests tests)
            {
                _tests = tests;
            }

            public TaskViewModel CreateViewModel(Predicate<string> isTaskNameUnique, TaskSettings taskSettings)
            {
                // Each new view model overwrites the predicate kept from the previous one.
                _tests._liveNameCheck = isTaskNameUnique;
                return new TaskViewModel();
            }
        }

        private sealed class TaskInitializer : ITaskSettingsInitializer<TaskSettings>
        {
            public void InitializeNewTaskSettings(TaskSettings blankSettings)
            {
                // A new GUID, so the new task never shares an id with a stored one.
                blankSettings.Id = Guid.NewGuid().ToString();
            }

            public void InitializeCopyTaskSettings(TaskSettings taskSettingsCopy)
            {
                // Replaces the source id that CloneObject kept.
                taskSettingsCopy.Id = Guid.NewGuid().ToString();
            }
        }

        private sealed class TaskCreator : IObjectCreator
        {
            public T CreateObject<T>()
            {
                // Any T other than TaskSubset gets a TaskSettings, and the cast throws when T is
                // neither type.
                return (T)(typeof(T) == typeof(TaskSubset) ? (object)new TaskSubset() : new TaskSettings());
            }

            public T CloneObject<T>(T source)
            {
                var task = (TaskSettings)(object)source;
                // Copies Id and Name only, so the clone keeps its source's id until the
                // initializer replaces it.
                return (T)(object)new TaskSettings { Id = task.Id, Name = task.Name };
            }
        }

        private sealed class RejectingValidator : IValidator<TaskSettings>
        {
            private readonly string[] _errors;

            /// <summary>
            /// With no arguments _errors is empty and every task passes.
            /// </summary>
            public RejectingValidator(params string[] errors)
            {
                _errors = errors;
            }

            public ValidationResult Validate(TaskSettings value)
            {
                return new ValidationResult(_errors);
            }
        }

        private sealed class NothingToLoad : ILoader
        {
            public void Load()
            {
            }
        }

        private sealed class InlineOperationPerformer : ITrackableAsyncOperationPerformer
        {
            public void Execute(AsyncOperation operation)
            {
                // Runs the operation at once on the calling thread with a null argument, so a save
                // finishes before SaveAs returns.
                operation.Operation(null)();
            }
        }

        private sealed class ConfirmingRequester : IConfirmationRequester
        {
            public void RequestConfirmation(string question, Action confirmationGrantedContinuation, ConfirmationDefaultMessageBoxButton defaultButton)
            {
                // Grants every confirmation at once without asking.
                confirmationGrantedContinuation();
            }
        }
    }
}
