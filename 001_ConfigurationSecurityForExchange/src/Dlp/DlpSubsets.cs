using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp;

namespace Configuration.SecurityForExchange.Dlp
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IDlpPolicySubset : IDlpPolicySubset<IRenviliaDlpPolicy> { }
	public interface IDlpSpecialReceiversCategoryListSubset : IItemsSubset<IDlpSpecialReceiversCategory> { }
	public interface IDlpSpecialReceiversCategoryListSubset2 : IItemsSubset<IDlpSpecialReceiversCategory2> { }
	public interface IDlpWhiteTermsSubset { }
}
