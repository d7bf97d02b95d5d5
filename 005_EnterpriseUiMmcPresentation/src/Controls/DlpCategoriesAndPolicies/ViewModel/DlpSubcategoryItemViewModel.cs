/*
 * Row for one DLP subcategory: Id and Name are copied once from the DlpComplianceCategory, while
 * IsEnabled is passed in separately and can be changed later.
 */
using System;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class DlpSubcategoryItemViewModel : ViewModelBase
    {
        private Guid id;
        private string name;
        private bool isEnabled;

        public DlpSubcategoryItemViewModel(DlpComplianceCategory subcategory, bool isEnabled)
        {
            Id = subcategory.Id;
            Name = subcategory.Name;
            IsEnabled = isEnabled;
        }

        public Guid Id
        {
            get { return id; }
            private set { id = value; }
        }

        public string Name
        {
            get { return name; }
            private set { name = value; }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            // The setter only stores the value and raises no change notification, so a bound view
            // is not told about changes made from code.
            set { isEnabled = value; }
        }
    }
}
