using System;

namespace Configuration.SecurityForExchange.SubsetsClassification
{
	/// <summary>
	/// Области настроек, к которым относятся блоки конфигурации; блок может относиться к нескольким.
	/// </summary>
	[Flags]
	public enum ConfigurationArea
	{
		MailboxProtection = 1,
		AntivirusProtectionExclusions = 2,
		Updates = 4,
		Logging = 8,
		Reports = 16,
		Notifications = 32,
		Kernel = 64,
		Antivirus = 128
	}
}
