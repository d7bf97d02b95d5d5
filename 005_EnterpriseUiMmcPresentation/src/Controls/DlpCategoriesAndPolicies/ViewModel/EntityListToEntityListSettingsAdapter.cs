/*
 * Wraps an entity list so it can be used as list settings. The source's List is read once in the
 * constructor, so a later reassignment of the source's List does not reach this adapter.
 */
using System.Collections.Generic;
using Enterprise.Common;
using Enterprise.Configuration.Subsets;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public class EntityListToEntityListSettingsAdapter<T> : IEntityListSettings<T>
    {
        public EntityListToEntityListSettingsAdapter(IEntityList<T> list)
        {
            Guard.CheckNotNull(list, "list");

            List = list.List;
        }

        /// <summary>
        /// Always reports enabled; values assigned to it are discarded.
        /// </summary>
        public bool Enabled
        {
            get { return true; }
            set { }
        }

        private IList<T> _list;
        public IList<T> List
        {
            get { return _list; }
            set { _list = value; }
        }
    }
}
