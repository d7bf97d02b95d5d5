using Enterprise.Common.Logging;

namespace Enterprise.Configuration.Logging
{
	/// <summary>
	/// The events of the configuration's storages.
	/// </summary>
	public enum ConfigurationEventType
	{
		/// <summary>
		/// A stored subset could not be read; its default is used instead.
		/// </summary>
		[EventSeverity(EventSeverity.Warning)]
		SubsetLoadingFailed
	}
}
