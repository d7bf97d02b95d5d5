/*
 * Supplies default settings subsets for a requested settings type. The constructor builds all
 * predefined defaults once, covering updater schedules, antispam actions, antiphishing, attachment
 * filtering, subject prefixes and notifications, with resource text read at construction. It then
 * combines them with a metadata-based provider. CanHandle and Handle delegate to that combined
 * handler.
 */
using Configuration.SecurityForExchange.Antispam.BusinessRules;
using Configuration.SecurityForExchange.Antivirus;
using Configuration.SecurityForExchange.AttachmentFiltering;
using Configuration.SecurityForExchange.GlobalStorage;
using Configuration.SecurityForExchange.Notifications;
using Configuration.SecurityForExchange.Updates;
using Enterprise.Common.Localizing;
using Enterprise.Common.Patterns;
using Enterprise.Configuration.Loader;
using Enterprise.Configuration.Persistence;

namespace Common.Configuration
{
    public sealed class RenviliaDefaultSubsetProvider : ISubsetsProvider
    {
        private readonly IHandler<System.Type, object> _subsetsProvider;

        public RenviliaDefaultSubsetProvider(ISubsetTypeManager subsetTypeManager, IResourceProvider resourceProvider)
        {
            // Each Build call runs exactly once here; later requests reuse these prebuilt defaults
            // and do not rebuild them.
            var defaultSubsetsProvider = new DefaultSubsetsProvider(subsetTypeManager, 
                new AntivirusUpdaterDefaultScheduleBuilder(subsetTypeManager).Build(), 
                new AntispamUpdaterDefaultScheduleBuilder(subsetTypeManager).Build(),
                new BasesDistributionUpdaterDefaultScheduleBuilder(subsetTypeManager).Build(),
                new AntispamActionSettings2DefaultValuesProvider(subsetTypeManager).Build(),
                new AntiphishingSettingsDefaultValuesProvider(subsetTypeManager).Build(),
                new AttachmentFilteringSettingsDefaultValuesProvider(subsetTypeManager, resourceProvider).Build(),
                new TransportAntivirusActionSubjectPrefixSubsetDefaultValuesProvider(subsetTypeManager, resourceProvider).Build(),
                new NotificationListSubset3DefaultValuesProvider(subsetTypeManager, resourceProvider).Build());

            // The aggregate receives the prebuilt defaults ahead of the metadata-based provider,
            // which covers types the prebuilt list lacks.
            _subsetsProvider = new FirstHandlingAggregatingHandler<System.Type, object>(new IHandler<System.Type, object>[]
            {
                defaultSubsetsProvider,
                new MetadataBasedDefaultSubsetProvider(subsetTypeManager)
            });
        }

        public bool CanHandle(System.Type item)
        {
            return _subsetsProvider.CanHandle(item);
        }

        public object Handle(System.Type item)
        {
            return _subsetsProvider.Handle(item);
        }
    }
}
