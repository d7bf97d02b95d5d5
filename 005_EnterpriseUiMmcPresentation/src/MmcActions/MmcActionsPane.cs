/*
 * Mirrors an observable list of action items into a console actions pane, rebuilding the pane's
 * items from scratch on every list change. View and ViewModel may be set in either order; nothing
 * is shown until both are present.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation.MmcActions
{
    /// <summary>
    /// Shows a view model's list of actions in the console's actions pane, and keeps the pane in step with
    /// the list.
    /// </summary>
    public sealed class MmcActionsPane
    {
        private ActionsPaneItemCollection _view;
        private ObservableCollection<MmcActionsPaneItem> _viewModel;

        public ActionsPaneItemCollection View
        {
            set
            {
                _view = value;
                Refresh();
            }
        }

        public ObservableCollection<MmcActionsPaneItem> ViewModel
        {
            set
            {
                if (_viewModel != null)
                {
                    // Detaches from the old list so that its later changes no longer rebuild the
                    // pane.
                    _viewModel.CollectionChanged -= OnViewModelChanged;
                }

                _viewModel = value;
                _viewModel.CollectionChanged += OnViewModelChanged;
                Refresh();
            }
        }

        private void OnViewModelChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            Refresh();
        }

        private void Refresh()
        {
            if (_view == null)
            {
                return;
            }

            // Each refresh clears the pane and recreates every item through CreateActionsPaneItem,
            // even when only one item changed.
            _view.Clear();
            if (_viewModel == null)
            {
                return;
            }

            foreach (MmcActionsPaneItem item in _viewModel)
            {
                _view.Add(item.CreateActionsPaneItem());
            }
        }
    }
}
