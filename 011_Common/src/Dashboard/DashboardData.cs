using System.Collections.Generic;
using PostSharp.Patterns.Diagnostics;

namespace Common.Dashboard
{
	/// <summary>
	/// Represent data for Dashboard used in UI
	/// </summary>
	[Log(AttributeExclude = true)]
	public sealed class DashboardData : DashboardBriefData
	{
		private StatisticsDetails statisticsDetails;
		private string profileName;

		/// <summary>
		/// Initializes a new instance of the <see cref="DashboardData" /> class.
		/// </summary>
		public DashboardData()
		{
			// The base constructor runs first and fills the shared sections, so only the
			// statistics need a default here; ProfileName stays null.
			this.StatisticsDetails = new StatisticsDetails();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DashboardData" /> class.
		/// </summary>
		/// <param name="deploymentDetails">The deployment details.</param>
		/// <param name="baseLicensingDetails">The licensing details.</param>
		/// <param name="dlpLicensingDetails">The DLP licensing details.</param>
		/// <param name="databaseUpdateStatuses">The database update statuses.</param>
		/// <param name="statisticsDetails">The statistics details.</param>
		/// <param name="profileName">Name of the profile.</param>
		public DashboardData(ProductDeploymentDetails deploymentDetails, LicensingDetails baseLicensingDetails, LicensingDetails dlpLicensingDetails, IEnumerable<DatabaseUpdateStatus> databaseUpdateStatuses, StatisticsDetails statisticsDetails, string profileName)
			:base(deploymentDetails, baseLicensingDetails, dlpLicensingDetails, databaseUpdateStatuses)
		{
			// StatisticsDetails and ProfileName are stored as given and may be null, while the
			// base constructor already copied the update statuses.
			this.StatisticsDetails = statisticsDetails;
			this.ProfileName = profileName;
		}

		/// <summary>
		/// Gets or sets the statistics details.
		/// </summary>
		/// <value>The statistics details.</value>
		public StatisticsDetails StatisticsDetails
		{
			get
			{
				return this.statisticsDetails;
			}
			set 
			{ 
				this.statisticsDetails = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the profile.
		/// </summary>
		/// <value>
		/// The name of profile.
		/// </value>
		public string ProfileName
		{
			get
			{
				return this.profileName;
			}
			set
			{
				this.profileName = value;
			}
		}
	}
}
