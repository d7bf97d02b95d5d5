/*
 * Exposes a name-based ISettingsService as an ISettingsTransport by turning each Type into its
 * assembly-qualified name and forwarding the call.
 */
using System;

namespace Enterprise.Configuration.Transport
{
	public sealed class SettingsServiceToTransportAdapter : ISettingsTransport
	{
		public SettingsServiceToTransportAdapter(ISettingsService adapted)
		{
			_adapted = adapted;
		}


		String ISettingsTransport.GetSerializedSettings(Type settingsType)
		{
			return _adapted.GetSerializedSettings(GetSettingsTypeName(settingsType));
		}

		void ISettingsTransport.SetSerializedSettings(Type settingsType, String serializedSettings)
		{
			_adapted.SetSerializedSettings(GetSettingsTypeName(settingsType), serializedSettings);
		}


		/// <summary>
		/// Type.GetType can resolve an assembly-qualified name from any loadable assembly, whereas
		/// a bare full name is searched only in the calling assembly and the core library.
		/// </summary>
		private static String GetSettingsTypeName(Type settingsType)
		{
			return settingsType.AssemblyQualifiedName;
		}


		private readonly ISettingsService _adapted;
	}
}
