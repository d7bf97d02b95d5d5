using System.Collections.Generic;
using System.Linq;
using PostSharp.Patterns.Diagnostics;

namespace Common.Dashboard
{
    /// <summary>
    /// Represents brief product status related to deployment cluster and database statuses. Used to show product status in small UI object on front-end.
    /// </summary>
    [Log(AttributeExclude = true)]
    public class DashboardBriefData
    {
        private ProductDeploymentDetails deploymentDetails;
        private LicensingDetails baseLicensingDetails;
        private LicensingDetails dlpLicensingDetails;
        private List<DatabaseUpdateStatus> databaseUpdateStatuses;

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardBriefData" /> class.
        /// </summary>
        public DashboardBriefData()
        {
            // The parameterless constructor fills every part with empty objects, so a default
            // instance never exposes a null section.
            this.DeploymentDetails = new ProductDeploymentDetails();
            this.BaseLicensingDetails = new LicensingDetails();
            this.DlpLicensingDetails = new LicensingDetails();
            this.DatabaseUpdateStatuses = new List<DatabaseUpdateStatus>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardBriefData" /> class.
        /// </summary>
        /// <param name="deploymentDetails">The deployment details.</param>
        /// <param name="baseLicensingDetails">The licensing details.</param>
        /// <param name="dlpLicensingDetails">The DLP licensing details.</param>
        /// <param name="databaseUpdateStatuses">The database update statuses.</param>
        public DashboardBriefData(ProductDeploymentDetails deploymentDetails, LicensingDetails baseLicensingDetails, LicensingDetails dlpLicensingDetails, IEnumerable<DatabaseUpdateStatus> databaseUpdateStatuses)
        {
            // The other three arguments are stored as given, so unlike the parameterless
            // constructor they may be null.
            this.DeploymentDetails = deploymentDetails;
            this.BaseLicensingDetails = baseLicensingDetails;
            this.DlpLicensingDetails = dlpLicensingDetails;
            // ToList copies the sequence, so later changes to the caller's collection do not reach
            // this object; a null argument throws here.
            this.DatabaseUpdateStatuses = databaseUpdateStatuses.ToList();
        }

        /// <summary>
        /// Gets or sets the deployment details.
        /// </summary>
        /// <value>
        /// The deployment details.
        /// </value>
        public ProductDeploymentDetails DeploymentDetails
        {
            get
            {
                return this.deploymentDetails;
            }
            set
            {
                this.deploymentDetails = value;
            }
        }

        /// <summary>
        /// Gets or sets the base licensing details.
        /// </summary>
        /// <value>
        /// The base licensing details.
        /// </value>
        public LicensingDetails BaseLicensingDetails
        {
            get
            {
                return this.baseLicensingDetails;
            }
            set
            {
                this.baseLicensingDetails = value;
            }
        }

        /// <summary>
        /// Gets or sets the DLP licensing details.
        /// </summary>
        /// <value>
        /// The DLP licensing details.
        /// </value>
        public LicensingDetails DlpLicensingDetails
        {
            get
            {
                return this.dlpLicensingDetails;
            }
            set
            {
                this.dlpLicensingDetails = value;
            }
        }

        /// <summary>
        /// Gets or sets the database update statuses.
        /// </summary>
        /// <value>
        /// The database update statuses.
        /// </value>
        public List<DatabaseUpdateStatus> DatabaseUpdateStatuses
        {
            get
            {
                return this.databaseUpdateStatuses;
            }
            // The setter replaces the list without copying, so the assigned list is then shared
            // with the caller and may be null.
            set
            {
                this.databaseUpdateStatuses = value;
            }
        }
    }
}
