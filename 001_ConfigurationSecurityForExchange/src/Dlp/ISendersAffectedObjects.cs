using Enterprise.Configuration.Subsets.Dlp;

namespace Configuration.SecurityForExchange.Dlp
{
	/// <summary>
	/// Объекты Active Directory, отправители из которых проверяются правилом ПУБФ.
	/// </summary>
	public interface ISendersAffectedObjects : IDlpObjectsList
	{
	}
}
