using System;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// The view model of an item being filled in before it is added to a list.
    /// </summary>
    public interface IAddableItemViewModel<T> : IModelBased<T>
    {
        /// <summary>
        /// Whether the item is filled in enough to be added.
        /// </summary>
        bool CanBeAdded { get; }

        /// <summary>
        /// Raised when the item's data changes.
        /// </summary>
        event Action DataChanged;

        void Revalidate();

        /// <summary>
        /// Makes the item ready to be added; false when it may not be added.
        /// </summary>
        bool TryCommitAdding();
    }
}
