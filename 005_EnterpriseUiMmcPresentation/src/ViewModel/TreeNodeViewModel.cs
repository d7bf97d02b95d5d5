using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Enterprise.Common;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// A node of a tree of check boxes: its text, its child nodes and its check state, whose kind
    /// <typeparamref name="TCheck"/> the derived class chooses (e.g. bool, or bool? for a partly checked node).
    /// </summary>
    public abstract class TreeNodeViewModel<T, TCheck> : ViewModelBase where T : TreeNodeViewModel<T, TCheck>
    {
        private readonly ObservableCollection<T> _nodes;
        private Action _isCheckedChanged = Actions.DoNothing;
        private Action _thisNodeIsCheckedChanged = Actions.DoNothing;

        protected TreeNodeViewModel(string text)
            : this(text, new T[0])
        {
        }

        protected TreeNodeViewModel(string text, IEnumerable<T> nodes)
        {
            Text = text;
            _nodes = new ObservableCollection<T>(nodes);
        }

        public string Text { get; private set; }

        public ObservableCollection<T> Nodes
        {
            get { return _nodes; }
        }

        public abstract TCheck IsChecked { get; set; }

        /// <summary>
        /// Raised when the node's check state changes, whatever changed it.
        /// </summary>
        public event Action IsCheckedChanged
        {
            add { _isCheckedChanged += value; }
            remove { _isCheckedChanged -= value; }
        }

        /// <summary>
        /// Raised when the check state of this node itself was set.
        /// </summary>
        public event Action ThisNodeIsCheckedChanged
        {
            add { _thisNodeIsCheckedChanged += value; }
            remove { _thisNodeIsCheckedChanged -= value; }
        }

        protected void InvokeIsCheckedChanged()
        {
            InvokePropertyChanged(() => IsChecked);
            _isCheckedChanged();
        }

        protected void InvokeThisNodeIsCheckedChanged()
        {
            _thisNodeIsCheckedChanged();
        }
    }
}
