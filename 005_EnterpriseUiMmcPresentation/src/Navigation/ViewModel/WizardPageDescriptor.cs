using System;

namespace Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel
{
    /// <summary>
    /// A page of a wizard and how its view is made.
    /// </summary>
    public sealed class WizardPageDescriptor
    {
        public WizardPageDescriptor(PageViewModel page, Func<object> createView)
        {
            Page = page;
            CreateView = createView;
        }

        public PageViewModel Page { get; private set; }

        public Func<object> CreateView { get; private set; }
    }
}
