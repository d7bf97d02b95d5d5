/*
 * Closes the generic checkable tree-node base over itself, so children share the node's type, and
 * only forwards the text and child nodes.
 */
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    public sealed class IndependentCheckTreeNodeViewModel : IndependentCheckTreeNodeViewModelBase<IndependentCheckTreeNodeViewModel>
    {
        public IndependentCheckTreeNodeViewModel(string text, IEnumerable<IndependentCheckTreeNodeViewModel> nodes)
            :
            base(text, nodes)
        {
        }
    }
}
