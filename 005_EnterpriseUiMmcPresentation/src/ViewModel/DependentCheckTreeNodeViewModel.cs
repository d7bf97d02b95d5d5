using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// A node whose check state and its child nodes' depend on each other: checking or unchecking
    /// a node does the same to all its children, and a node with children is checked when all of
    /// them are, unchecked when none is, and partly checked (null) otherwise.
    /// </summary>
    public sealed class DependentCheckTreeNodeViewModel : TreeNodeViewModel<DependentCheckTreeNodeViewModel, bool?>
    {
        private bool? _isChecked = false;
        private bool _isCheckingNodes;

        public DependentCheckTreeNodeViewModel(string text)
            : this(text, new DependentCheckTreeNodeViewModel[0])
        {
        }

        public DependentCheckTreeNodeViewModel(string text, IEnumerable<DependentCheckTreeNodeViewModel> nodes)
            : base(text, nodes)
        {
            foreach (DependentCheckTreeNodeViewModel node in Nodes)
            {
                node.IsCheckedChanged += UpdateFromNodes;
            }
            Nodes.CollectionChanged += OnNodesChanged;
            UpdateFromNodes();
        }

        public override bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked == value)
                {
                    return;
                }
                _isChecked = value;
                if (value.HasValue)
                {
                    _isCheckingNodes = true;
                    foreach (DependentCheckTreeNodeViewModel node in Nodes)
                    {
                        node.IsChecked = value;
                    }
                    _isCheckingNodes = false;
                }
                InvokeIsCheckedChanged();
                InvokeThisNodeIsCheckedChanged();
            }
        }

        private void OnNodesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (DependentCheckTreeNodeViewModel node in e.OldItems)
                {
                    node.IsCheckedChanged -= UpdateFromNodes;
                }
            }
            if (e.NewItems != null)
            {
                foreach (DependentCheckTreeNodeViewModel node in e.NewItems)
                {
                    node.IsCheckedChanged += UpdateFromNodes;
                }
            }
            UpdateFromNodes();
        }

        private void UpdateFromNodes()
        {
            // While this node checks its children, it already holds the state they take.
            if (_isCheckingNodes || Nodes.Count == 0)
            {
                return;
            }

            bool? isChecked = Nodes.All(node => node.IsChecked == true)
                                  ? true
                                  : Nodes.All(node => node.IsChecked == false) ? (bool?)false : null;
            if (_isChecked == isChecked)
            {
                return;
            }
            _isChecked = isChecked;
            InvokeIsCheckedChanged();
        }
    }
}
