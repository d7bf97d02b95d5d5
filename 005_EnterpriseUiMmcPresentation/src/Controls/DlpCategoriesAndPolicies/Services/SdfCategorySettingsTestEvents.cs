/*
 * Holds one queue of SDF category settings view models, created in the constructor and exposed
 * unchanged through a read-only property, so every caller shares the same instance.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    using Enterprise.Common.Threading;
    using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;

    public sealed class SdfCategorySettingsTestEvents : ISdfCategorySettingsTestEvents
    {
        private readonly IBlockingQueue<DlpSdfCategorySettingsViewModel> _sdfCategorySettingsEdits;

        public SdfCategorySettingsTestEvents()
        {
            // The field is readonly and set only here, so the property always returns this one
            // queue.
            _sdfCategorySettingsEdits = BlockingQueue<DlpSdfCategorySettingsViewModel>.CreateMaximumOneElementQueue();
        }
        
        public IBlockingQueue<DlpSdfCategorySettingsViewModel> SdfCategorySettingsEdits
        {
            get
            {
                return _sdfCategorySettingsEdits;
            }
        }
    }
}
