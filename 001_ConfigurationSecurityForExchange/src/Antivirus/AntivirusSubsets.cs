/*
 * Declares antivirus configuration interfaces that other code names by type. A few carry settable
 * members and the rest are empty; both action settings extend IAntivirusActionSettings.
 */
namespace Configuration.SecurityForExchange.Antivirus
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface ITransportAntivirusActionSettings : IAntivirusActionSettings { }
	/// <summary>
	/// Adds InfectedForExternal to the inherited subject-prefix subset; its value is the
	/// AddSubjectPrefix and SubjectPrefix pair declared at the end.
	/// </summary>
	public interface ITransportAntivirusActionSubjectPrefixSubset2 : ITransportAntivirusActionSubjectPrefixSubset
	{
		IAntivirusActionSubjectPrefixSettings InfectedForExternal { get; set; }
	}
	public interface ITransportAntivirusGeneralSettings
	{
		bool ProtectionEnabled { get; set; }
	}
	public interface IAntivirusExclusionSettings3 { }
	public interface IMailboxAntivirusActionSettings : IAntivirusActionSettings { }
	public interface IVsapiBackgroundScanningLowerAgeLimitSettings { }
	public interface IVsapiBackgroundScanningScheduleSettings { }
	public interface IVsapiScanningSettings2
	{
		bool Enabled { get; set; }
	}
	public interface IVsapiVersionSettings
	{
		/// <summary>
		/// Version is unsigned, so it holds 0 and up and never a negative number.
		/// </summary>
		uint Version { get; set; }
	}
	public interface ICommonAntivirusSettings2
	{
		bool UseCloud { get; set; }
	}
	public interface IGroupExpandedAntivirusUserScanExclusions { }
	public interface IBackgroundScanningInformationSubset2 { }
	/// <summary>
	/// A prefix text always comes with its own on/off switch.
	/// </summary>
	public interface IAntivirusActionSubjectPrefixSettings
	{
		bool AddSubjectPrefix { get; set; }
		string SubjectPrefix { get; set; }
	}
}
