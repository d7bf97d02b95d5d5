using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Interop.Interfaces;
using Enterprise.Common.Ui;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.AdUserPicker.ViewModel
{
    /// <summary>
    /// An editable list of directory objects over a list of settings: objects are added from the directory object
    /// picker or through the item being filled in, and removed one by one; an object already in the list is not
    /// added again. Every change of the list, and a new model, is told through <see cref="ModelChanged"/>.
    /// </summary>
    public abstract class AdObjectsEditableListViewModelBase<T> : ViewModelBase where T : class
    {
        private readonly AdObjectsEditableListViewModelArguments _arguments;
        private readonly Func<T, T, bool> _areSameItems;
        private readonly IAdObjectPicker _adObjectPicker;
        private readonly ObservableCollection<IAddableItemViewModel<T>> _items = new ObservableCollection<IAddableItemViewModel<T>>();
        private IEntityListSettings<T> _model;
        private IAddableItemViewModel<T> _selectedItem;
        private Action _modelChanged = Actions.DoNothing;

        /// <summary>
        /// The DLP reports pass false for <paramref name="option"/>, and the XML serializer for the items'
        /// <see cref="DeserializeModelItem"/>; the copy shows no use of either here.
        /// </summary>
        protected AdObjectsEditableListViewModelBase(AdObjectsEditableListViewModelArguments arguments, Func<T, T, bool> areSameItems,
            IXmlSerializerProvider xmlSerializerProvider, IAdObjectPicker adObjectPicker, bool option)
        {
            _arguments = arguments;
            _areSameItems = areSameItems;
            _adObjectPicker = adObjectPicker;
        }

        public event Action ModelChanged
        {
            add { _modelChanged += value; }
            remove { _modelChanged -= value; }
        }

        public IEntityListSettings<T> Model
        {
            get { return _model; }
            set
            {
                _model = value;
                _items.Clear();
                foreach (T item in _model.List)
                {
                    _items.Add(CreateItemViewModel(item));
                }

                InvokePropertyChanged(() => Model);
                _modelChanged();
            }
        }

        public ObservableCollection<IAddableItemViewModel<T>> Items
        {
            get { return _items; }
        }

        public IAddableItemViewModel<T> SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                InvokePropertyChanged(() => SelectedItem);
            }
        }

        /// <summary>
        /// The item being filled in, which <see cref="AddItemCommand"/> adds.
        /// </summary>
        public IAddableItemViewModel<T> NewItem { get; private set; }

        public ICommand AddItemCommand { get; private set; }

        public ICommand PickItemsCommand { get; private set; }

        public ICommand RemoveItemCommand { get; private set; }

        /// <summary>
        /// Makes the item being filled in and the commands; called once, after construction (the subclasses'
        /// members are used here) and before the model is assigned.
        /// </summary>
        public void Init()
        {
            NewItem = CreateItemViewModel(_arguments.Validator);
            NewItem.Model = CreateItemModel();
            AddItemCommand = new CommandSkeleton(AddNewItem, () => IsEditable && NewItem.CanBeAdded);
            PickItemsCommand = new CommandSkeleton(PickItems, () => IsEditable && CanPickAdItems);
            RemoveItemCommand = new CommandSkeleton(RemoveSelectedItem, () => IsEditable && SelectedItem != null);
        }

        protected abstract IAddableItemViewModel<T> CreateItemViewModel(ISubsetValidator validator);

        protected abstract IEnumerable<T> CreateAdUsersFromPickedObjects(IEnumerable<ObjectSelection> selectedObjects);

        protected abstract bool CanPickAdItems { get; }

        protected abstract T CreateItemModel();

        /// <summary>
        /// Turns an item's XML, as the XML serializer writes it, back into an item.
        /// </summary>
        protected abstract T DeserializeModelItem(string source);

        private bool IsEditable
        {
            get { return _model != null && _model.Enabled; }
        }

        private IAddableItemViewModel<T> CreateItemViewModel(T item)
        {
            IAddableItemViewModel<T> itemViewModel = CreateItemViewModel(_arguments.Validator);
            itemViewModel.Model = item;
            return itemViewModel;
        }

        /// <summary>
        /// The item is taken before it is committed, because committing may start the next item.
        /// </summary>
        private void AddNewItem()
        {
            T item = NewItem.Model;
            if (NewItem.TryCommitAdding())
            {
                AddItems(new[] { item });
            }
        }

        private void PickItems()
        {
            AddItems(CreateAdUsersFromPickedObjects(_adObjectPicker.PickObjects()));
        }

        private void AddItems(IEnumerable<T> items)
        {
            bool isChanged = false;
            foreach (T item in items.Where(item => !_model.List.Any(listItem => _areSameItems(listItem, item))))
            {
                _model.List.Add(item);
                _items.Add(CreateItemViewModel(item));
                isChanged = true;
            }

            if (isChanged)
            {
                _modelChanged();
            }
        }

        private void RemoveSelectedItem()
        {
            IAddableItemViewModel<T> selectedItem = SelectedItem;
            _model.List.Remove(selectedItem.Model);
            _items.Remove(selectedItem);
            SelectedItem = null;
            _modelChanged();
        }
    }
}
