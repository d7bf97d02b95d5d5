using System;

namespace Enterprise.Configuration.Transport
{
	/// <summary>
	/// Reads and writes subsets as serialized text.
	/// </summary>
	public interface ISettingsTransport
	{
		String GetSerializedSettings(Type settingsType);

		void SetSerializedSettings(Type settingsType, String serializedSettings);
	}
}
