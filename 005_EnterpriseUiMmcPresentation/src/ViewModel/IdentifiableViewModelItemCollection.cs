/*
 * Base view model for a list of items that each wrap a model object with an Id. It keeps the
 * observable item list in step with fresh model arrays, tracks the selection reported by the view,
 * and builds commands that act on a single selected item. RefreshItems and the SelectedItems
 * setter both end by asking every command from AllCommands to re-check whether it can execute.
 * Derived classes build new items in CreateItemViewModel and override AllCommands to list the
 * commands to refresh.
 */
using System; 
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets;
using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using Enterprise.Ui.Mmc.Presentation.Commands;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    public abstract class IdentifiableViewModelItemCollection<TViewModelItem, TModelItem>
        : ViewModelBase
            where TViewModelItem : IModelBased<TModelItem>, IIdentifiable
            where TModelItem : class, IIdentifiable
    {
        private ColumnDefinitions _columnDefinitions;
        private readonly ObservableCollection<TViewModelItem> _items;
        private ICommand _selectionChangedCommand;
        private IEnumerable<TViewModelItem> _selectedItems;

        protected IdentifiableViewModelItemCollection(ColumnDefinition[] columnDefinitions, SortDescription sortDescription = default(SortDescription)) //default(SortDescription) is needed because of C# restriction on default parameter values
        {
            ColumnDefinitions = new ColumnDefinitions(columnDefinitions, sortDescription);
            _items = new ObservableCollection<TViewModelItem>();
            _selectedItems = Enumerable.Empty<TViewModelItem>();

            // The view passes the selection as a non-generic IEnumerable, which is cast element by
            // element to the item type. An element of another type throws when the setter
            // materializes the selection.
            SelectionChangedCommand = new CommandSkeleton(eventArgs => SelectedItems = ((IEnumerable)eventArgs).Cast<TViewModelItem>());
        }

        public ColumnDefinitions ColumnDefinitions
        {
            get { return _columnDefinitions; }
            private set { _columnDefinitions = value; }
        }

        public ObservableCollection<TViewModelItem> Items
        {
            get { return _items; }
        }

        public TViewModelItem SelectedItem
        {
            // Single throws unless exactly one item is selected, so callers check
            // HasSingleSelectedItem first.
            get { return SelectedItems.Single(); }           
        }

        public bool HasSingleItem
        {
            get { return Items.Count() == 1; }
        }

        public bool HasSingleSelectedItem 
        {
            get { return SelectedItems.Count() == 1; }
        }

        public ICommand SelectionChangedCommand
        {
            get { return _selectionChangedCommand; }
            private set { _selectionChangedCommand = value; }
        }

        public void SelectItems(Func<TViewModelItem, bool> shouldSelect)
        {
            SelectedItems = Items.Where(shouldSelect);
        }

        protected void RefreshItems(TModelItem[] itemsModels)
        {
            // Items whose Ids are absent from the new models are removed first, so First in the
            // next step always finds a model for each remaining item. Example: items A and B with
            // models B and C remove A, rebind B to its new model, then add a view model created
            // for C.
            Items.RemoveRange(Items.ExceptByIds(itemsModels).ToList());

            Items.ForEach(item => item.Model = itemsModels.First(modelItem => modelItem.Id == item.Model.Id));
            Items.AddRange(itemsModels
                .Where(modelItem => Items.All(item => item.Model.Id != modelItem.Id))
                .Select(CreateItemViewModel)
                .ToList());

            RaiseCanExecuteChanged();

            InvokePropertyChanged(() => HasSingleItem);
        }

        protected abstract TViewModelItem CreateItemViewModel(TModelItem itemModel);

        protected IEnumerable<TViewModelItem> SelectedItems
        {
            get { return _selectedItems; }
            private set
            {
                // ToArray takes a snapshot, so a lazy query such as the one from SelectItems is
                // not re-evaluated later against a changed Items list.
                _selectedItems = value.ToArray();

                InvokePropertyChanged(() => SelectedItem);
                InvokePropertyChanged(() => HasSingleSelectedItem);
                RaiseCanExecuteChanged();
            }
        }

        protected virtual IEnumerable<ICommand> AllCommands { get { return Enumerable.Empty<ICommand>(); } }

        protected CommandSkeleton CreateActiveOnSingleItemCommand(Action<string> actOnSingleItem)
        {
            return CreateActiveOnSingleItemCommand(item => actOnSingleItem(item.Id));
        }

        protected CommandSkeleton CreateActiveOnSingleItemCommand(Action<TViewModelItem> actOnSingleItem)
        {
            return CreateActiveOnSingleItemCommand(actOnSingleItem, Functions.GetTrue);
        }

        protected CommandSkeleton CreateActiveOnSingleItemCommand(Action<TViewModelItem> actOnSingleItem, Func<TViewModelItem, bool> isEligableForItem)
        {
            // && short-circuits, so SelectedItem and its Single are read only after a single
            // selection is confirmed.
            return new CommandSkeleton(() => actOnSingleItem(SelectedItem), () => HasSingleSelectedItem && isEligableForItem(SelectedItem));
        }

        private void RaiseCanExecuteChanged()
        {
            AllCommands.OfType<IRaisableCommand>().ForEach(command => command.RaiseCanExecuteChanged());
        }
    }
}
