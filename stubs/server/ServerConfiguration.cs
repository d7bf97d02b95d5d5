// Stands in for the configuration part of the product's server (its container of the configuration services): the
// server's IConfigurationManager, which keeps each subset where the product's resolver for a server with Active
// Directory puts it, and the settings service over it that the console calls (ISettingsService).
using System;
using System.IO;
using ClusterAwareness.Interfaces;
using Common.Configuration;
using Common.Configuration.Resolvers;
using Common.Configuration.SubsetsInformation;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration;
using Enterprise.Configuration.Cryptography;
using Enterprise.Configuration.Logging;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Transport;
using Enterprise.Configuration.UpdateNotifications;

namespace ServerStandIn
{
    internal sealed class ServerConfiguration
    {
        /// <param name="folder">The stand-in's folder: the subsets that the resolver keeps in files are there, in
        /// Configuration; those that the product computes or keeps in its database (the dashboard's statistics and
        /// state, the centralized category lists, the ready reports), in Explicit.</param>
        /// <param name="resourceProvider">The texts of the configuration's log.</param>
        public ServerConfiguration(string folder, IResourceProvider resourceProvider)
        {
            var descriptions = new SubsetDescriptionProvider();
            var typeManager = new SubsetTypeManager();
            SubsetSerializer = new XmlSubsetSerializerProvider(typeManager,
                new XmlSerializersCache(new NullableTypesSupportingXmlSerializersProvider(new StoredXmlSerializersProvider("StoredSerializers"))));
            // No codec for sensitive subsets is in the copy (the product's start uses NotSupportedCodec too): saving
            // or loading one in a file fails.
            var fileParameters = new SerializableConfigurationStorageFactoryParameters(SubsetSerializer,
                new CryptographyCodecProvider(new TransparentCodec(), new NotSupportedCodec()),
                new ConfigurationLogger(new ConsoleComponentLogger<ConfigurationEventType>(), resourceProvider));
            string configurationFolder = Path.Combine(folder, "Configuration");
            var files = new FileStorageFactory(configurationFolder, fileParameters);
            var explicitFiles = new ExplicitFileStorageFactory(new FileStorageFactory(Path.Combine(folder, "Explicit"), fileParameters));
            var logger = new EmptyComponentLogger();
            // The stand-in names no directory server (the setting ActiveDirectoryServer of ADsPathUtilities), so the
            // directory is not available and the resolver keeps the subsets of Active Directory in files: the directory's
            // storages are not put together here, and neither are the big lists', which no screen of the console uses.
            var activeDirectory = new ActiveDirectoryPartitionResolver(new DirectoryEntryFactory(logger, true, false), logger);
            Console.WriteLine("Active Directory: {0}", activeDirectory.IsActiveDirectoryAvailable ? activeDirectory.ServicesPartition : "not available, its subsets are kept in files");

            var arguments = new SubsetStorageFactoryGlobalResolverArguments(
                new AlwaysOutOfProfileStatusProvider(),
                false,
                activeDirectory,
                type => false,
                files,
                new OverriddenProfileStorageFactory(configurationFolder, new AlwaysOutOfProfileStatusProvider(), fileParameters, descriptions, false),
                explicitFiles,
                new GlobalListFileStorageFactory(files, typeManager, Environment.MachineName),
                null,
                null,
                null,
                new OverriddenFileStorageFactory(configurationFolder, fileParameters, descriptions),
                null,
                null,
                null);
            var resolver = new WatchdogWithAdSubsetStorageFactoryResolver(descriptions, logger, new SingleServer(), null,
                new RegistryStorageFactory(descriptions, typeManager), arguments, explicitFiles);

            ObjectCreator = typeManager;
            ConfigurationManager = new StorageConfigurationManager(resolver, typeManager, new SubsetUpdatingNotifier());
            SettingsService = new SettingsTransportAdapter(new SettingsTransport(ConfigurationManager, ConfigurationManager, SubsetSerializer));
        }

        public IXmlSubsetSerializerProvider SubsetSerializer { get; }

        public IConfigurationManager ConfigurationManager { get; }

        /// <summary>Makes the items that the server's subsets hold.</summary>
        public IObjectCreator ObjectCreator { get; }

        public ISettingsService SettingsService { get; }

        /// <summary>The stand-in's Exchange server is not in a cluster.</summary>
        private sealed class SingleServer : IExchangeClusterStatusProvider
        {
            public ExchangeClusterStatus GetExchangeClusterStatus()
            {
                return new ExchangeClusterStatus(ClusterType.SingleServer);
            }
        }

        /// <summary>
        /// Stands in for the product server's explicit storage and its database of DLP subsets: the subsets that the
        /// server computes (the dashboard's statistics and state) or keeps in its database are files of their own folder,
        /// seeded at start.
        /// </summary>
        private sealed class ExplicitFileStorageFactory : IExplicitStorageFactoryProvider, ISubsetStorageFactory
        {
            private readonly FileStorageFactory _files;

            public ExplicitFileStorageFactory(FileStorageFactory files)
            {
                _files = files;
            }

            public ISubsetStorage CreateSubsetStorage(Type settingsType)
            {
                return _files.CreateSubsetStorage(settingsType);
            }

            public bool CanHandleSubsetType(Type settingsType)
            {
                return true;
            }
        }
    }
}
