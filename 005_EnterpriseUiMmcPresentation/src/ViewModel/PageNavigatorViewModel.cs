using System;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Ui.Mmc.Presentation.Commands;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Where the user is in a list shown a page at a time: the page size that fits the view, the
    /// current page (counted from 1), the number of items and of pages.
    /// </summary>
    public sealed class PageNavigatorViewModel : ViewModelBase
    {
        private int _actualPageSize = 1;
        private int _currentPage = 1;
        private int _itemCount;
        private Action _actualPageSizeChanged = Actions.DoNothing;
        private Action _currentPageChanged = Actions.DoNothing;
        private Action _itemsCountChanged = Actions.DoNothing;
        private readonly CommandSkeleton _goToFirstPageCommand;

        public PageNavigatorViewModel()
        {
            _goToFirstPageCommand = new CommandSkeleton(() => CurrentPage = 1, () => CurrentPage > 1);
        }

        public event Action ActualPageSizeChanged
        {
            add { _actualPageSizeChanged += value; }
            remove { _actualPageSizeChanged -= value; }
        }

        public event Action CurrentPageChanged
        {
            add { _currentPageChanged += value; }
            remove { _currentPageChanged -= value; }
        }

        public event Action ItemsCountChanged
        {
            add { _itemsCountChanged += value; }
            remove { _itemsCountChanged -= value; }
        }

        /// <summary>
        /// The number of items that a page holds; at least 1.
        /// </summary>
        public int ActualPageSize
        {
            get { return _actualPageSize; }
            set
            {
                int pageSize = Math.Max(1, value);
                if (pageSize == _actualPageSize)
                {
                    return;
                }

                _actualPageSize = pageSize;
                InvokePropertyChanged(() => ActualPageSize);
                OnPageCountChanged();
                _actualPageSizeChanged();
            }
        }

        /// <summary>
        /// The page shown, from 1 to <see cref="TotalPages"/>.
        /// </summary>
        public int CurrentPage
        {
            get { return _currentPage; }
            set
            {
                int page = Math.Max(1, Math.Min(value, TotalPages));
                if (page == _currentPage)
                {
                    return;
                }

                _currentPage = page;
                InvokePropertyChanged(() => CurrentPage);
                _goToFirstPageCommand.RaiseCanExecuteChanged();
                _currentPageChanged();
            }
        }

        public int ItemCount
        {
            get { return _itemCount; }
            set
            {
                if (value == _itemCount)
                {
                    return;
                }

                _itemCount = value;
                InvokePropertyChanged(() => ItemCount);
                OnPageCountChanged();
                _itemsCountChanged();
            }
        }

        /// <summary>
        /// The number of pages; an empty list has one, empty page.
        /// </summary>
        public int TotalPages
        {
            get { return Math.Max(1, (ItemCount + ActualPageSize - 1) / ActualPageSize); }
        }

        public ICommand GoToFirstPageCommand
        {
            get { return _goToFirstPageCommand; }
        }

        private void OnPageCountChanged()
        {
            InvokePropertyChanged(() => TotalPages);
            // A current page beyond the last one moves to the last one.
            CurrentPage = CurrentPage;
        }
    }
}
