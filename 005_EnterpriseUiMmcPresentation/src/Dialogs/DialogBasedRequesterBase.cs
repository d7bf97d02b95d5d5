using System;
using System.Windows;
using Enterprise.Common.Threading;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Asks the user for an entity in an editing dialog: the view model made from the proposed entity is edited in
    /// the view, and when the user confirms, the entity taken from the view model is passed on.
    /// </summary>
    public abstract class DialogBasedRequesterBase<TEntity, TViewModel> : IEntityRequester<TEntity>
        where TViewModel : IValidable
    {
        private readonly string _dialogCaption;
        private readonly IBlockingQueue<EditingViewModel<TViewModel>> _editsQueue;
        private readonly IDataEditDialogPresenter _dataEditDialogPresenter;

        protected DialogBasedRequesterBase(string dialogCaption, IBlockingQueue<EditingViewModel<TViewModel>> editsQueue,
            IDataEditDialogPresenter dataEditDialogPresenter)
        {
            _dialogCaption = dialogCaption;
            _editsQueue = editsQueue;
            _dataEditDialogPresenter = dataEditDialogPresenter;
        }

        public void Request(Action<TEntity> entityProvidedContinuation, TEntity proposedEntityObject = default(TEntity))
        {
            _dataEditDialogPresenter.EditData(_dialogCaption, CreateViewModel(proposedEntityObject), CreateView(),
                viewModel => entityProvidedContinuation(GetSuccessResult(viewModel)), _editsQueue);
        }

        protected abstract FrameworkElement CreateView();

        protected abstract TViewModel CreateViewModel(TEntity proposedEntityObject = default(TEntity));

        protected abstract TEntity GetSuccessResult(TViewModel viewModel);
    }
}
