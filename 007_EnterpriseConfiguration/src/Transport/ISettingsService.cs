using System;
using System.ServiceModel;

namespace Enterprise.Configuration.Transport
{
	/// <summary>
	/// The service that reads and writes subsets as serialized text; a subset type goes by its assembly-qualified name.
	/// </summary>
	[ServiceContract]
	public interface ISettingsService
	{
		[OperationContract]
		String GetSerializedSettings(String settingsTypeName);

		[OperationContract]
		void SetSerializedSettings(String settingsTypeName, String serializedSettings);
	}
}
