/*
 * Describes one server's product deployment for the dashboard: host and cluster names, the mailbox
 * configuration type, the states of seven components, the product version and a watchdog
 * group-membership flag. Every property is a plain get/set over its own private field with no
 * logic in the accessors, so values pass through unchanged. The parameterless constructor touches
 * only the seven component properties, while the full constructor sets all twelve. No property
 * depends on another, so they can be assigned in any order.
 */
using Enterprise.Common.Aop;

namespace Common.Dashboard
{
    public sealed class ProductDeploymentDetails
    {
        /// <summary>
        /// Backing field for CanonicalServerHostName; [NotEmpty] sits on the property and on the
        /// constructor parameter, not on this field.
        /// </summary>
        private string canonicalServerHostName;

        /// <summary>
        /// Left null by the parameterless constructor and stored unchecked by the full one, so
        /// readers must allow null.
        /// </summary>
        private string dagClusterName;

        /// <summary>
        /// Holds the enum's default value after parameterless construction.
        /// </summary>
        private MailboxConfigurationType mailboxConfigurationType;

        /// <summary>
        /// First of seven component-state fields, one per component, each written only through its
        /// same-named property.
        /// </summary>
        private ProductComponentStateWithDescription mailboxAntivirus;

        private ProductComponentStateWithDescription transportAntivirus;

        private ProductComponentStateWithDescription attachmentFiltering;

        private ProductComponentStateWithDescription antispam;

        private ProductComponentStateWithDescription sqlServer;

        private ProductComponentStateWithDescription dlpIncidentDatabase;

        private ProductComponentStateWithDescription dlpScanner;

        /// <summary>
        /// Free-form version text with no format check; null after parameterless construction.
        /// </summary>
        private string productVersion;

        /// <summary>
        /// False unless set through the property or the full constructor.
        /// </summary>
        private bool isWatchdogServiceAccountMemberOfRenviliaWatchdogServiceGroup;

        /// <summary>
        /// Assigns default to the seven component properties, which equals the values their fields
        /// already start with. The host name, cluster name and version stay null, the configuration
        /// type stays at its enum default and the flag stays false.
        /// </summary>
        public ProductDeploymentDetails()
        {
            this.MailboxAntivirus = default(ProductComponentStateWithDescription);
            this.TransportAntivirus = default(ProductComponentStateWithDescription);
            this.AttachmentFiltering = default(ProductComponentStateWithDescription);
            this.Antispam = default(ProductComponentStateWithDescription);
            this.SqlServer = default(ProductComponentStateWithDescription);
            this.DlpIncidentDatabase = default(ProductComponentStateWithDescription);
            this.DlpScanner = default(ProductComponentStateWithDescription);
        }

        /// <summary>
        /// Each ...State parameter goes to the property without that suffix. productVersion is
        /// assigned between SqlServer and DlpIncidentDatabase, which changes nothing because every
        /// setter only stores its value.
        /// </summary>
        public ProductDeploymentDetails([NotEmpty] string canonicalServerHostName, string dagClusterName, MailboxConfigurationType mailboxConfigurationType, ProductComponentStateWithDescription mailboxAntivirusState, ProductComponentStateWithDescription transportAntivirusState, ProductComponentStateWithDescription attachmentFilteringState, ProductComponentStateWithDescription antispamState, ProductComponentStateWithDescription sqlServerState, ProductComponentStateWithDescription dlpIncidentDatabaseState, ProductComponentStateWithDescription dlpScannerState, string productVersion, bool isWatchdogServiceAccountMemberOfRenviliaWatchdogServiceGroup)
        {
            this.CanonicalServerHostName = canonicalServerHostName;
            this.DagClusterName = dagClusterName;
            this.MailboxConfigurationType = mailboxConfigurationType;
            this.MailboxAntivirus = mailboxAntivirusState;
            this.TransportAntivirus = transportAntivirusState;
            this.AttachmentFiltering = attachmentFilteringState;
            this.Antispam = antispamState;
            this.SqlServer = sqlServerState;
            this.ProductVersion = productVersion;
            this.DlpIncidentDatabase = dlpIncidentDatabaseState;
            this.DlpScanner = dlpScannerState;
            this.IsWatchdogServiceAccountMemberOfRenviliaWatchdogServiceGroup = isWatchdogServiceAccountMemberOfRenviliaWatchdogServiceGroup;
        }

        /// <summary>
        /// Only member here carrying [NotEmpty]; every other string property accepts null or empty
        /// text.
        /// </summary>
        [NotEmpty]
        public string CanonicalServerHostName
        {
            get
            {
                return this.canonicalServerHostName;
            }

            set
            {
                this.canonicalServerHostName = value;
            }
        }

        /// <summary>
        /// Cluster name with no validation; null is stored as is.
        /// </summary>
        public string DagClusterName
        {
            get
            {
                return this.dagClusterName;
            }

            set
            {
                this.dagClusterName = value;
            }
        }

        /// <summary>
        /// Setter stores any enum value, including ones outside the named members, since no range
        /// check is made.
        /// </summary>
        public MailboxConfigurationType MailboxConfigurationType
        {
            get
            {
                return this.mailboxConfigurationType;
            }

            set
            {
                this.mailboxConfigurationType = value;
            }
        }

        /// <summary>
        /// This and the following component properties share one pattern: the getter returns the
        /// field, and the setter overwrites it with no comparison, notification or copying beyond
        /// normal assignment semantics.
        /// </summary>
        public ProductComponentStateWithDescription MailboxAntivirus
        {
            get
            {
                return this.mailboxAntivirus;
            }

            set
            {
                this.mailboxAntivirus = value;
            }
        }

        public ProductComponentStateWithDescription TransportAntivirus
        {
            get
            {
                return this.transportAntivirus;
            }

            set
            {
                this.transportAntivirus = value;
            }
        }

        public ProductComponentStateWithDescription AttachmentFiltering
        {
            get
            {
                return this.attachmentFiltering;
            }

            set
            {
                this.attachmentFiltering = value;
            }
        }

        public ProductComponentStateWithDescription Antispam
        {
            get
            {
                return this.antispam;
            }

            set
            {
                this.antispam = value;
            }
        }

        public ProductComponentStateWithDescription SqlServer
        {
            get
            {
                return this.sqlServer;
            }

            set
            {
                this.sqlServer = value;
            }
        }

        public ProductComponentStateWithDescription DlpIncidentDatabase
        {
            get
            {
                return this.dlpIncidentDatabase;
            }

            set
            {
                this.dlpIncidentDatabase = value;
            }
        }

        public ProductComponentStateWithDescription DlpScanner
        {
            get
            {
                return this.dlpScanner;
            }

            set
            {
                this.dlpScanner = value;
            }
        }

        /// <summary>
        /// Returned exactly as stored; the class never parses or compares versions.
        /// </summary>
        public string ProductVersion
        {
            get
            {
                return this.productVersion;
            }

            set
            {
                this.productVersion = value;
            }
        }

        /// <summary>
        /// Stored and returned unchanged; nothing else in the class reads or reacts to it.
        /// </summary>
        public bool IsWatchdogServiceAccountMemberOfRenviliaWatchdogServiceGroup
        {
            get
            {
                return this.isWatchdogServiceAccountMemberOfRenviliaWatchdogServiceGroup;
            }

            set
            {
                this.isWatchdogServiceAccountMemberOfRenviliaWatchdogServiceGroup = value;
            }
        }
    }
}
