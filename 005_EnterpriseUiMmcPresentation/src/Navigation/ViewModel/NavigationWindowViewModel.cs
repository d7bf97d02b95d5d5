using System;
using System.Windows.Forms;
using System.Windows.Input;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel
{
    /// <summary>
    /// A wizard: shows its pages one at a time. Next runs the page's forward step, then shows the next page or,
    /// from the last, closes the window with OK; Back runs the page's back step, then shows the page before. Each
    /// button follows what the page allows; Next also waits for the page to be valid and for a step in progress.
    /// Cancel asks a page whose operation can't simply be dropped, and closes the window otherwise. A failed step
    /// is shown to the user and the page stays.
    /// </summary>
    public sealed class NavigationWindowViewModel : ViewModelBase, ICancelableViewModel
    {
        private readonly NavigationWindowViewModelArguments _arguments;
        private readonly CommandSkeleton _nextCommand;
        private readonly CommandSkeleton _backCommand;
        private readonly CommandSkeleton _cancelCommand;
        private int _currentPageIndex;
        private object _currentView;
        private bool _isStepRunning;

        public NavigationWindowViewModel(NavigationWindowViewModelArguments arguments)
        {
            _arguments = arguments;
            _nextCommand = new CommandSkeleton(MoveNext, () => !_isStepRunning && CurrentPage.IsNextEnabled && string.IsNullOrEmpty(CurrentPage.Error));
            _backCommand = new CommandSkeleton(MoveBack, () => !_isStepRunning && _currentPageIndex > 0 && CurrentPage.IsBackEnabled);
            _cancelCommand = new CommandSkeleton(Cancel, () => CurrentPage.IsCancelEnabled);
            foreach (var descriptor in arguments.Pages)
            {
                descriptor.Page.Wizard = this;
                descriptor.Page.PropertyChanged += (sender, args) => RaiseCommandsCanExecuteChanged();
            }
        }

        public CommandSkeleton NextCommand
        {
            get { return _nextCommand; }
        }

        public CommandSkeleton BackCommand
        {
            get { return _backCommand; }
        }

        public ICommand CancelCommand
        {
            get { return _cancelCommand; }
        }

        public PageViewModel CurrentPage
        {
            get { return _arguments.Pages[_currentPageIndex].Page; }
        }

        /// <summary>
        /// The current page's view, made when first asked for.
        /// </summary>
        public object CurrentView
        {
            get { return _currentView ?? (_currentView = _arguments.Pages[_currentPageIndex].CreateView()); }
        }

        public bool IsLastPage
        {
            get { return _currentPageIndex == _arguments.Pages.Count - 1; }
        }

        public string NextCaption
        {
            get { return IsLastPage ? _arguments.ResourceProvider.GetString_Common_Finish() : _arguments.ResourceProvider.GetString_Common_Next(); }
        }

        public string BackCaption
        {
            get { return _arguments.ResourceProvider.GetString_Common_Back(); }
        }

        public string CancelCaption
        {
            get { return _arguments.ResourceProvider.GetString_Common_Cancel(); }
        }

        public void MoveToFirstPage()
        {
            MoveTo(0);
        }

        private void MoveNext()
        {
            RunStep(CurrentPage.ExecuteNext, () =>
            {
                if (IsLastPage)
                {
                    _arguments.DialogCloser.CloseWithResult(DialogResult.OK);
                }
                else
                {
                    MoveTo(_currentPageIndex + 1);
                }
            });
        }

        private void MoveBack()
        {
            RunStep(CurrentPage.ExecuteBack, () => MoveTo(_currentPageIndex - 1));
        }

        private void RunStep(Action<Action, Action<Exception>> step, Action onCompleted)
        {
            SetStepRunning(true);
            step(() =>
            {
                SetStepRunning(false);
                onCompleted();
            },
            exception =>
            {
                SetStepRunning(false);
                _arguments.UserNotifier.ShowError(exception.Message);
            });
        }

        private void Cancel()
        {
            var operationPage = CurrentPage as ICancelableOperationPage;
            if (operationPage != null && !operationPage.CanCancel)
            {
                operationPage.RequestCancelOperation();
                return;
            }
            _arguments.DialogCloser.CloseWithResult(DialogResult.Cancel);
        }

        private void MoveTo(int pageIndex)
        {
            _currentPageIndex = pageIndex;
            _currentView = null;
            OnPropertiesChanged();
            RaiseCommandsCanExecuteChanged();
            CurrentPage.OnPageDisplayed();
        }

        private void SetStepRunning(bool isStepRunning)
        {
            _isStepRunning = isStepRunning;
            RaiseCommandsCanExecuteChanged();
        }

        private void RaiseCommandsCanExecuteChanged()
        {
            _nextCommand.RaiseCanExecuteChanged();
            _backCommand.RaiseCanExecuteChanged();
            _cancelCommand.RaiseCanExecuteChanged();
        }
    }
}
