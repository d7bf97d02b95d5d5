/*
 * Creates configuration managers that work through a remote ISettingsService. The server-name
 * overload looks up the service through the provider factory and hands it to the transport
 * overload. That overload builds a new RemoteConfigManager on each call, sharing the injected
 * serializer provider and type manager, and wraps it in
 * AuditDataAddingConfigurationManagerWrapper.
 */
using Common.Services;
using Enterprise.Common.Services;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Transport;
using Enterprise.Configuration.UpdateNotifications;

namespace Common.Configuration {
    public class RemoteConfigurationManagerFactory : IRemoteConfigurationManagerFactory {
        private readonly IProviderFactory _providerFactory;
        private readonly IXmlSubsetSerializerProvider _xmlSubsetSerializerProvider;
        private readonly ISubsetTypeManager _subsetTypeManager;

        public RemoteConfigurationManagerFactory(IProviderFactory providerFactory, IXmlSubsetSerializerProvider xmlSubsetSerializerProvider, ISubsetTypeManager subsetTypeManager) {
            _providerFactory = providerFactory;
            _xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
            _subsetTypeManager = subsetTypeManager;
        }

        public IConfigurationManager GetConfigurationManager(string serverName, ISubsetUpdatedEventRaiser subsetUpdatedEventRaiser) {
            var provider = _providerFactory.GetProvider(serverName);
            var transport = provider.GetService<ISettingsService>();
            return GetConfigurationManager(transport, subsetUpdatedEventRaiser);
        }

		/// <summary>
		/// This method is virtual and the class is not sealed, so a subclass can change the
		/// wrapping. The name-based overload also goes through this method.
		/// </summary>
		public virtual IConfigurationManager GetConfigurationManager(ISettingsService transport, ISubsetUpdatedEventRaiser subsetUpdatedEventRaiser) {
			return new AuditDataAddingConfigurationManagerWrapper(
				new RemoteConfigManager(transport, _xmlSubsetSerializerProvider, subsetUpdatedEventRaiser, _subsetTypeManager)
			);
        }
    }
}
