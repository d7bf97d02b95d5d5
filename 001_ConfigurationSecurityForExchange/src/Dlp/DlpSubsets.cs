namespace Configuration.SecurityForExchange.Dlp
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IDlpPolicySubset { }
	public interface IDlpSpecialReceiversCategoryListSubset { }
	public interface IDlpSpecialReceiversCategoryListSubset2 { }
	public interface IDlpWhiteTermsSubset { }
}
