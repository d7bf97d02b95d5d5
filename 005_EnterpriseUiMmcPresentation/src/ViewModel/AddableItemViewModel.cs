/*
 * Abstract base for view models of an item being added, built on a model-based view model of T.
 * Subclasses register child view models, and any property change on one raises the single
 * DataChanged event. Subclasses also supply CanBeAdded and Revalidate, and TryCommitAdding
 * succeeds by default.
 */
using System;
using System.ComponentModel;
using Enterprise.Common;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    public abstract class AddableItemViewModel<T> : ModelBasedViewModel<T>, IAddableItemViewModel<T>
        where T : class
    {
        /// <summary>
        /// Starts as a no-op delegate, so invoking it never needs a null check.
        /// </summary>
        private Action _dataChanged = Actions.DoNothing;

        protected AddableItemViewModel()
        {
        }

        public abstract bool CanBeAdded { get; }

        public event Action DataChanged
        {
            add { _dataChanged += value; }
            remove { _dataChanged -= value; }
        }

        protected void RegisterChildViewModelThatChangeItemData
            (params INotifyPropertyChanged[] childViewModels)
        {
            foreach (INotifyPropertyChanged viewModel in childViewModels)
            {
                viewModel.PropertyChanged += delegate { _dataChanged.Invoke(); };
            }
        }

        public abstract void Revalidate();

        public virtual bool TryCommitAdding()
        {
            return true;
        }
    }
}
