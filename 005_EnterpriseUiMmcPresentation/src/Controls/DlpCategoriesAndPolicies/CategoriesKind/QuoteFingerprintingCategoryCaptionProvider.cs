/*
 * Captions quote fingerprinting categories by handing their localized description to the shared
 * base, which formats it with each category's name into one caption.
 */
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind
{
	public sealed class QuoteFingerprintingCategoryCaptionProvider: UserCategoryCaptionProvider
	{
		public QuoteFingerprintingCategoryCaptionProvider(IResourceProvider resourceProvider): base(resourceProvider, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_QuoteFingerprinting(resourceProvider))
		{}
	}
}
