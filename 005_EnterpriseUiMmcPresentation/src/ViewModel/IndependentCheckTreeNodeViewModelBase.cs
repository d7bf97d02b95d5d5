/*
 * Generic tree-node base whose IsChecked is a plain flag held by each node. Setting a new value
 * stores it and raises two change notifications; setting the same value does nothing.
 */
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    public abstract class IndependentCheckTreeNodeViewModelBase<T> : TreeNodeViewModel<T, bool> where T : TreeNodeViewModel<T, bool>
    {
        private bool _isChecked;

        protected IndependentCheckTreeNodeViewModelBase(string text)
            :
            base(text)
        {
        }

        protected IndependentCheckTreeNodeViewModelBase(string text, IEnumerable<T> nodes)
            :
            base(text, nodes)
        {
        }

        public override bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Returning early means setting true on an already checked node fires no
                // notification.
                if (IsChecked == value)
                {
                    return;
                }
                // The field is updated before the notifications, so handlers read the new value.
                _isChecked = value;
                InvokeIsCheckedChanged();
                InvokeThisNodeIsCheckedChanged();
            }
        }
    }
}
