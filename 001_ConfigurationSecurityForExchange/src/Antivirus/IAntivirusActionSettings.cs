using Enterprise.Configuration.Subsets.Antivirus;

namespace Configuration.SecurityForExchange.Antivirus
{
	/// <summary>
	/// What the anti-virus does with infected, corrupted and protected objects.
	/// </summary>
	public interface IAntivirusActionSettings
	{
		AntivirusAction Infected { get; set; }

		AntivirusRestrictedAction Corrupted { get; set; }

		AntivirusRestrictedAction Protected { get; set; }

		bool SaveOriginalCopyToBackup { get; set; }
	}
}
