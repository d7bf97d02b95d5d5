using Enterprise.Configuration.Subsets.Dlp;

namespace Configuration.SecurityForExchange.Dlp
{
	/// <summary>
	/// Объекты Active Directory, получатели из которых исключены из проверки правилом ПУБФ.
	/// </summary>
	public interface IReceiversExcludedObjects : IDlpObjectsList
	{
	}
}
