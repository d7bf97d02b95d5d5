// Stands in for the product's server, the protection service on the Exchange server, as the management console calls
// it: it hosts the services that the console asks its server's provider for, over WCF at the endpoints and with the
// binding of the console's own describer (Common.WatchdogTcpEndpointDescriber: net.tcp://<server>:13100/RENVILIA
// <major.minor>/<contract>, transport security with Windows credentials, streamed transfer); the console's connections
// reach the service host through ConnectionRelay, the host listening at the setting HostPort. Its data are seeded at
// start from the seed folder beside it into the folder given as its argument.
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Common;
using Enterprise.Backup.MetadataStore;
using Enterprise.Common.Dlp;
using Enterprise.Common.FileStorageRemoteInterfaces;
using Enterprise.Common.Licensing;
using Enterprise.Configuration.Transport;
using Enterprise.Pelnelix.Interfaces.Licensing;
using Enterprise.Scanning.Common.Dlp.Fingerprinting;
using Enterprise.Scanning.Dlp;
using Enterprise.Scanning.Dlp.Incidents;
using Enterprise.Statistics.Reports;
using Enterprise.Statistics.Reports.Dlp;
using Enterprise.Statistics.Reports.Dlp.DetailedIncidents;
using Enterprise.Statistics.Reports.Dlp.DlpKpiReport;
using Enterprise.Statistics.Reports.Dlp.PoliciesStatistics;
using Enterprise.Statistics.Reports.Dlp.UsersStatistics;
using Renvilia.Dlp.Incidents;
using StringResources;

namespace ServerStandIn
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string folder = args[0];
            string seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed");
            Seed(Path.Combine(seed, "Explicit"), Path.Combine(folder, "Explicit"));

            var resources = new StringResourcesProviderFactory().CreateResourceProvider(CultureInfo.GetCultureInfo("en-US"));
            var configuration = new ServerConfiguration(folder, resources);
            var services = new ServerServices(seed, configuration.SettingsService, configuration.ConfigurationManager, configuration.ObjectCreator);
            var incidents = new SeededIncidents(Path.Combine(seed, "Incidents"));
            services.ServeDlpReports(configuration.SubsetSerializer, Path.Combine(folder, "Reports"), Path.Combine(seed, "Incidents", "incidents.xml"));
            services.LoadIncidents(incidents);
            Console.WriteLine("Seeded: {0} DLP incidents, {1} with an attached object.", incidents.Count, incidents.AttachedObjectsCount);

            string serverName = ConfigurationManager.AppSettings["ServerName"];
            int hostPort = int.Parse(ConfigurationManager.AppSettings["HostPort"], CultureInfo.InvariantCulture);
            var describer = new WatchdogTcpEndpointDescriber(serverName);
            var host = new ServiceHost(services);
            // One binding for all the endpoints: Mono opens a listener for each binding and cannot share the port.
            var binding = describer.CreateBinding();
            foreach (Type contract in new[] { typeof(ISettingsService), typeof(ILicensingStatusProvider), typeof(ILicensingPdkFacade),
                typeof(ISdfCategoryManager), typeof(IQuoteFingerprintingCategoryManager), typeof(IFingerprintCategoryManager<TemplateFingerprintCategorySettings>),
                typeof(IDlpIncidentsDetailedReportCreator), typeof(IDlpUsersStatisticsReportCreator), typeof(IDlpKpiReportCreator),
                typeof(IDlpPoliciesStatisticsReportCreator), typeof(IDlpReportGenerationTaskRunner), typeof(IReportDataProvider), typeof(IDlpReadyReportDeleter),
                typeof(IMetadataProvider), typeof(IDlpIncidentsUpdater), typeof(IDlpIncidentDeleter), typeof(IFileContentProvider),
                typeof(IDlpIncidentFileContentProvider), typeof(IIncidentRestorerService<DlpIncident>), typeof(IDlpIncidentArchivingEventLogger) })
            {
                // The endpoint keeps the console's address, which its messages are sent to, and listens behind the relay.
                Uri address = describer.CreateEndpointAddress(contract).Uri;
                host.AddServiceEndpoint(contract, binding, address, new UriBuilder(address) { Port = hostPort }.Uri);
                Console.WriteLine("Listens: {0}", address);
            }

            host.Open();
            new ConnectionRelay(WatchdogTcpEndpointDescriber.WatchdogServicePort, serverName, hostPort).Start();
            Console.WriteLine("The server's stand-in is ready.");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Copies the seeded files that the folder does not hold yet.
        /// </summary>
        private static void Seed(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                string target = Path.Combine(to, Path.GetFileName(file));
                if (!File.Exists(target))
                {
                    File.Copy(file, target);
                }
            }
        }
    }
}
