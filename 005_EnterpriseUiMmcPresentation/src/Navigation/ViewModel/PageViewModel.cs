using System;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel
{
    /// <summary>
    /// A page of a wizard: which of the wizard's buttons it allows, and the steps that run before the wizard
    /// leaves it forward or back (none unless given).
    /// </summary>
    public abstract class PageViewModel : ViewModelBase
    {
        private readonly IAsyncCommandExecuter _onNext;
        private readonly IAsyncCommandExecuter _onBack;

        protected PageViewModel()
            : this(new EmptyAsyncCommand(), new EmptyAsyncCommand())
        {
        }

        protected PageViewModel(IAsyncCommandExecuter onNext, IAsyncCommandExecuter onBack)
        {
            _onNext = onNext;
            _onBack = onBack;
        }

        /// <summary>
        /// The wizard that shows the page.
        /// </summary>
        public NavigationWindowViewModel Wizard { get; internal set; }

        public virtual bool IsBackEnabled
        {
            get { return true; }
        }

        public virtual bool IsNextEnabled
        {
            get { return true; }
        }

        public virtual bool IsCancelEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Called each time the wizard shows the page.
        /// </summary>
        public virtual void OnPageDisplayed()
        {
        }

        internal void ExecuteNext(Action onCompleted, Action<Exception> onFailed)
        {
            _onNext.Execute(onCompleted, onFailed);
        }

        internal void ExecuteBack(Action onCompleted, Action<Exception> onFailed)
        {
            _onBack.Execute(onCompleted, onFailed);
        }
    }
}
