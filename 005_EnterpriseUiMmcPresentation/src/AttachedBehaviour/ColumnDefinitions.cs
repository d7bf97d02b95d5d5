using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Enterprise.Ui.Mmc.Presentation.AttachedBehaviour
{
    /// <summary>
    /// The columns of a list and the order that the list is sorted in at first.
    /// </summary>
    public sealed class ColumnDefinitions : IEnumerable<ColumnDefinition>
    {
        private readonly ColumnDefinition[] _columns;

        public ColumnDefinitions(ColumnDefinition[] columns, SortDescription sortDescription)
        {
            _columns = columns;
            SortDescription = sortDescription;
        }

        public SortDescription SortDescription { get; private set; }

        public IEnumerator<ColumnDefinition> GetEnumerator()
        {
            return ((IEnumerable<ColumnDefinition>)_columns).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
