/*
 * Exposes an ISettingsTransport as a name-based ISettingsService by resolving each type name to a
 * Type before forwarding the call.
 */
using System;
using Enterprise.Common;

namespace Enterprise.Configuration.Transport
{
	public class SettingsTransportAdapter : ISettingsService
	{
		public SettingsTransportAdapter(ISettingsTransport adapted)
		{
			_adapted = adapted;
		}


		String ISettingsService.GetSerializedSettings(String settingsTypeName)
		{
			var settingsType = GetSettingsType(settingsTypeName);

			return _adapted.GetSerializedSettings(settingsType);
		}

		void ISettingsService.SetSerializedSettings(String settingsTypeName, String serializedSettings)
		{
			var settingsType = GetSettingsType(settingsTypeName);

			_adapted.SetSerializedSettings(settingsType, serializedSettings);
		}


		/// <summary>
		/// Type.GetType returns null for a name it cannot resolve. The lambda supplies the
		/// NotSupportedException, naming the string, that GetNotNull uses when it sees that null.
		/// </summary>
		private static Type GetSettingsType(String settingsTypeName)
		{
			return Type.GetType(settingsTypeName)
				.GetNotNull(
					() => new NotSupportedException("Could not load Type for specified string: " + settingsTypeName));
		}

		private readonly ISettingsTransport _adapted;
	}
}
