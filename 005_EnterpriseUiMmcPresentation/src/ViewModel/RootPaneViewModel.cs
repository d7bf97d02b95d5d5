using Enterprise.Common;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// The start page of the console: a user who holds one of the product's roles may connect to servers.
    /// </summary>
    public sealed class RootPaneViewModel : RootPaneViewModelBase
    {
        public RootPaneViewModel(IResourceProvider resourceProvider, IProductUserRoles productUserRoles)
            : base(resourceProvider, productUserRoles)
        {
        }

        public override bool IsConnectionBlockVisible
        {
            get { return !IsPermissionsErrorVisible; }
        }
    }
}
