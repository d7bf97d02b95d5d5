using System.Collections.Generic;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel
{
    /// <summary>
    /// What a wizard is made of: its pages in order, the closer of its window, where it shows errors and help,
    /// and its strings.
    /// </summary>
    public sealed class NavigationWindowViewModelArguments
    {
        public NavigationWindowViewModelArguments(IUserNotifier userNotifier, IDialogCloser dialogCloser,
            IList<WizardPageDescriptor> pages, IHelpExecuter helpExecuter, IResourceProvider resourceProvider)
        {
            UserNotifier = userNotifier;
            DialogCloser = dialogCloser;
            Pages = pages;
            HelpExecuter = helpExecuter;
            ResourceProvider = resourceProvider;
        }

        public IUserNotifier UserNotifier { get; private set; }

        public IDialogCloser DialogCloser { get; private set; }

        public IList<WizardPageDescriptor> Pages { get; private set; }

        public IHelpExecuter HelpExecuter { get; private set; }

        public IResourceProvider ResourceProvider { get; private set; }
    }
}
