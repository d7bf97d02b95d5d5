using System.DirectoryServices;
using System.Text;
using Enterprise.InfoCollector.Collectors;
using Enterprise.InfoCollector.Services;

namespace Renvilia.InfoCollector.Collectors
{
	/// <summary>
	/// Exchange product Active Directory permissions collector.
	/// </summary>
	internal sealed class ExchangeActiveDirectoryPermissionsCollector : ActiveDirectoryServicesEntryPermissionsCollectorBase
	{
		/// <summary>
		/// Creates a new instance of the <see cref="ExchangeActiveDirectoryPermissionsCollector"/> class.
		/// </summary>
		/// <param name="activeDirectorySevicesPartition">Active directory services partition.</param>
		/// <param name="logger">Logger.</param>
		public ExchangeActiveDirectoryPermissionsCollector(string activeDirectorySevicesPartition, InfoCollectorLogger logger) : base(logger, GetPathToExchangeEntry(activeDirectorySevicesPartition))
		{
		}

		/// <summary>
		/// The description of the collector.
		/// </summary>
		public override string Description
		{
			get 
			{
				return "The Exchange Active Directory container permissions";
			}
		}

		/// <summary>
		/// Gets the phrase to inform users that object cannot be found.
		/// </summary>
		protected override string ObjectNotExistsMessage
		{
			get
			{
				return "The Active Directory Exchange root entry can not be detected.";
			}
		}

		/// <summary>
		/// Gets the title to print before Active Directory object permissions.
		/// </summary>
		protected override string ObjectPermissionsTitle
		{
			get
			{
				return "Permissions for the Active Directory Exchange entries:";
			}
		}

		/// <summary>
		/// Collects the information into the given string builder.
		/// </summary>
		protected override void InternalCollectInto(StringBuilder contentBuilder)
		{
			// The root entry's permissions come first, followed by each direct child under its
			// name; grandchildren are not visited.
			CollectActiveDirectoryEntryPermissions(contentBuilder, ServiceEntry);
			foreach (DirectoryEntry directoryEntry in ServiceEntry.Children)
			{
				contentBuilder.AppendLine().AppendLineFormat("{0} permissions:", directoryEntry.Name);
				CollectActiveDirectoryEntryPermissions(contentBuilder, directoryEntry);
			}
		}

		private static string GetPathToExchangeEntry(string activeDirectoryServicesPartition)
		{
			// The result is a relative DN with no LDAP prefix; the base class takes it as the
			// service entry path.
			return "CN=Microsoft Exchange," + activeDirectoryServicesPartition;
		}
	}
}
