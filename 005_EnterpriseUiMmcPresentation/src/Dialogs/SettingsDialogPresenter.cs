/*
 * Shows settings dialogs whose views all come from one view factory, handing the dialog mechanics
 * to other presenters. Plain edits go to the data edit dialog presenter. Edits of persisted data
 * go to PersistedSubsetEditingDialog, together with this presenter's async performer, resources,
 * help and dialog presenter. Beyond the services it was built with, the presenter keeps no state
 * between calls.
 */
using System;
using System.Windows;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Shows the settings dialogs of one kind: each one shows a new view of its view factory, bound to the
    /// edited view model.
    /// </summary>
    public sealed class SettingsDialogPresenter : ISettingsDialogPresenter
    {
        private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;
        private readonly IResourceProvider _resourceProvider;
        private readonly IHelpExecuter _helpExecuter;
        private readonly IViewFactory _viewFactory;
        private readonly IDialogPresenter _dialogPresenter;
        private readonly IDataEditDialogPresenter _dataEditDialogPresenter;

        public SettingsDialogPresenter(ITrackableAsyncOperationPerformer asyncOperationPerformer, IResourceProvider resourceProvider,
            IHelpExecuter helpExecuter, IViewFactory viewFactory, IDialogPresenter dialogPresenter,
            IDataEditDialogPresenter dataEditDialogPresenter)
        {
            _asyncOperationPerformer = asyncOperationPerformer;
            _resourceProvider = resourceProvider;
            _helpExecuter = helpExecuter;
            _viewFactory = viewFactory;
            _dialogPresenter = dialogPresenter;
            _dataEditDialogPresenter = dataEditDialogPresenter;
        }

        public void EditData<TViewModel>(string editDialogCaption, TViewModel viewModel, Action<TViewModel> processChanges,
            IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
            where TViewModel : IValidable
        {
            // One new view is made per call and handed over with the view model separately; this
            // call does not set the view's DataContext itself.
            _dataEditDialogPresenter.EditData(editDialogCaption, viewModel, _viewFactory.CreateView(), processChanges, editStartedQueue);
        }

        public void EditPersistedData<TModel, TViewModel>(string editDialogCaption, string loadDataMessage, Func<TModel> loadData,
            Action<TModel> saveData, Func<TModel, TViewModel> createViewModel, Func<TModel, ValidationResult> validate,
            Func<Action> processChanges, IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
            where TViewModel : IValidable
        {
            // CreateView is passed as a factory rather than a ready view, so every view it makes
            // is new and already bound to the view model it is given.
            PersistedSubsetEditingDialog.EditPersistedData(editDialogCaption, loadDataMessage, loadData, saveData, createViewModel,
                CreateView, editStartedQueue, _asyncOperationPerformer, _resourceProvider, validate, processChanges, _helpExecuter,
                _dialogPresenter);
        }

        private FrameworkElement CreateView<TViewModel>(TViewModel viewModel)
        {
            FrameworkElement view = _viewFactory.CreateView();
            // Setting the view model as DataContext is what connects the view's bindings to it.
            view.DataContext = viewModel;
            return view;
        }
    }
}
