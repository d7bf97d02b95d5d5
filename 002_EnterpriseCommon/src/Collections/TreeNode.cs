/*
 * Generic tree node holding a tag that is fixed at construction and a child collection that starts
 * empty.
 */
using System.Collections.Generic;

namespace Enterprise.Common.Collections
{
    public sealed class TreeNode<T>
    {
        public TreeNode(T tag)
        {
            Tag = tag;
            // Nodes is never null. Callers add children to this list, because the property itself
            // cannot be replaced.
            Nodes = new List<TreeNode<T>>();
        }

        #region Non-public fields.

        private T _tag;
        private ICollection<TreeNode<T>> _nodes;

        #endregion

        #region Public members.

        /// <summary>
        /// Tag value.
        /// </summary>
        public T Tag
        {
            get
            {
                return _tag;
            }

            // The private setters mean that the tag and the collection reference can change only
            // inside this class.
            private set
            {
                _tag = value;
            }
        }

        /// <summary>
        /// Nodes.
        /// </summary>
        public ICollection<TreeNode<T>> Nodes
        {
            get
            {
                return _nodes;
            }

            private set
            {
                _nodes = value;
            }
        }

        #endregion
    }
}
