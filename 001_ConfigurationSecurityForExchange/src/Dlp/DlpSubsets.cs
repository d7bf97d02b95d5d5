using Enterprise.Configuration.Subsets;

namespace Configuration.SecurityForExchange.Dlp
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IDlpPolicySubset { }
	public interface IDlpSpecialReceiversCategoryListSubset : IItemsSubset<IDlpSpecialReceiversCategory> { }
	public interface IDlpSpecialReceiversCategoryListSubset2 : IItemsSubset<IDlpSpecialReceiversCategory2> { }
	public interface IDlpWhiteTermsSubset { }
}
