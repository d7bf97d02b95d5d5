/*
 * Loads a persisted model in a tracked asynchronous operation, builds a view model and view for
 * it, and shows them in a modal editing dialog; pressing OK saves the model through a second
 * asynchronous operation. EditPersistedData connects the caller's delegates, and the loaded data
 * instance is shared by the view model, the validation callback and the save action. After the
 * save, processChanges returns a follow-up action that runs only if the dialog closes with OK. The
 * dialog validates through a wrapper that only forwards Validate.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;
using Enterprise.Configuration.Editing;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    public sealed class PersistedSubsetEditingDialog : SubsetEditingDialog
    {
        // we are capturing an action here that will be recalculated each time need it with the assumption
        // the we have a new instance of viewModel
        private readonly Action _savePersistedData;
        private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;
        private readonly IResourceProvider _resourceProvider;

        private PersistedSubsetEditingDialog(
            string caption,
            FrameworkElement uiElement,
            Action savePersistedData,
            ITrackableAsyncOperationPerformer asyncOperationPerformer,
            IResourceProvider resourceProvider,
            ISubsetEditableObject subsetEditableObject,
            IHelpExecuter helpExecuter)
            : base(caption, uiElement, subsetEditableObject, helpExecuter, null)
        {
            _asyncOperationPerformer = asyncOperationPerformer;
            _savePersistedData = savePersistedData;
            _resourceProvider = resourceProvider;
            
        }

        /// <summary>
        /// At most one EditingViewModel is put on editStartedQueue per call, when the dialog is
        /// first activated.
        /// </summary>
        public static void EditPersistedData<TModel, TViewModel>(
            string editDialogCaption,
            string loadDataMessage,
            Func<TModel> loadData,
            Action<TModel> saveData,
            Func<TModel, TViewModel> createViewModel,
            Func<TViewModel, FrameworkElement> createView,
            IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue,
            ITrackableAsyncOperationPerformer asyncOperationPerformer,
            IResourceProvider resourceProvider,
            Func<TModel, ValidationResult> validate,
            Func<Action> processChanges, 
            IHelpExecuter helpExecuter,
            IDialogPresenter dialogPresenter)
            where TViewModel : IValidable
        {
            
            // async load persisted data
            asyncOperationPerformer.Execute(new AsyncOperation(
                resourceProvider.GetString_Common_LoadingData(),
                tracker =>
                    {
                        // load the previously saved data (blocker).
                        TModel data = loadData();

                        // The work delegate returns a continuation for the performer to invoke, so
                        // the view model, the view and the dialog are created only after loadData
                        // has finished.
                        return () =>
                            {
                                var viewModel = createViewModel(data);

                                var view = createView(viewModel);
                                // Starts as an action that throws, so reaching the OK branch
                                // without a completed save raises InvalidOperationException
                                // instead of silently skipping the follow-up update.
                                Action afterSaveBackgroundUpdateAction = delegate { throw new InvalidOperationException(); };

                                Action saveDataAction =
                                    delegate
                                        {
                                            // saveData gets the same instance the view model was
                                            // built from, and processChanges is called only after
                                            // saveData returns; its result replaces the throwing
                                            // action.
                                            saveData(data);
                                            afterSaveBackgroundUpdateAction = processChanges();
                                        };

                                Func<ValidationResult> validateAction =
				                    () => new[] { validate(data), viewModel.ValidationInformation }.Aggregate();
                                
                                using (var dialog = new PersistedSubsetEditingDialog(editDialogCaption,
                                                  view,
                                                  saveDataAction,
                                                  asyncOperationPerformer,
                                                  resourceProvider,
                                                  new ValidatingOnlySubsetEditableObject(validateAction),
                                                  helpExecuter))
                                {
                                    var onceDoer = new OnceDoer();
                                    dialog.Activated += delegate
                                                        {
                                                            // ensure the queue has one element only.
                                                            // OnceDoer is needed since form.Activated is raised from LostFocus of WindowsFormsHost
                                                            // and therefore is raised multiple times
                                                            onceDoer.DoOnce(() => editStartedQueue.Enqueue(new EditingViewModel<TViewModel>(viewModel, dialog.ViewModel)));
                                                        };

                                    // Any result other than OK skips the follow-up action, and the
                                    // using block disposes the dialog in every case.
                                    if (dialogPresenter.ShowDialog(dialog) == DialogResult.OK) // may block
                                    {
                                        afterSaveBackgroundUpdateAction();
                                    }
                                }
                            };
                    }) { StartStageText = loadDataMessage });
        }
        
        /// <summary>
        /// OK does not finish at once: the save runs as a tracked asynchronous operation, and
        /// base.OnOkCommanded runs only through the continuation returned after _savePersistedData
        /// completes, so an exception from the save means that continuation is never returned.
        /// </summary>
        protected override void OnOkCommanded()
        {
            _asyncOperationPerformer.Execute(
                new AsyncOperation(
                        _resourceProvider.GetString_Common_SavingData(),
                        _ =>
                            {
                               _savePersistedData();
                                return () => base.OnOkCommanded();
                            }));
        }

        /// <summary>
        /// Lets the base dialog validate through a delegate; BeginEdit, CancelEdit and EndEdit do
        /// nothing, so cancelling rolls nothing back here.
        /// </summary>
        private sealed class ValidatingOnlySubsetEditableObject : ISubsetEditableObject
        {
            private readonly Func<ValidationResult> _validate;

            public ValidatingOnlySubsetEditableObject(Func<ValidationResult> validate)
            {
                _validate = validate;
            }

            public ValidationResult Validate()
            {
                return _validate();
            }

            public void BeginEdit()
            {
            }

            public void CancelEdit()
            {
            }

            public void EndEdit()
            {
            }
        }
    }
}
