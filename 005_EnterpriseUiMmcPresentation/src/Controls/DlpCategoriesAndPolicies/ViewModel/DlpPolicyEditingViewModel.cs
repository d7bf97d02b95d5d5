/*
 * Base for DLP policy editing pages that carries a header and a help topic. Both are set in the
 * constructor and have private setters, so they do not change after construction.
 */
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public abstract class DlpPolicyEditingViewModel : PageViewModel
    {
        private string header;
        private string helpTopic;

        protected DlpPolicyEditingViewModel(string header, string helpTopic)
        {
            Header = header;
            HelpTopic = helpTopic;
        }

        public string Header
        {
            get { return header; }
            private set { header = value; }
        }

        public string HelpTopic
        {
            get { return helpTopic; }
            private set { helpTopic = value; }
        }
    }
}
