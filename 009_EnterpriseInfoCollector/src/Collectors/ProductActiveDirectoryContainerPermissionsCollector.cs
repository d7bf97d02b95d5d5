/*
 * Reports the permissions of the product's root Active Directory entry, whose path is given to the
 * constructor. The detailed listing is delegated to the base class's
 * CollectActiveDirectoryEntryPermissions on the base-provided ServiceEntry. This class supplies
 * only the description, the not-found message and the title.
 */
using System.Text;

using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
	public sealed class ProductActiveDirectoryContainerPermissionsCollector : ActiveDirectoryServicesEntryPermissionsCollectorBase
	{
		public ProductActiveDirectoryContainerPermissionsCollector(string serviceEntryPath, InfoCollectorLogger logger)
			: base(logger, serviceEntryPath)
		{}
		
		public override string Description
		{
			get { return "The product Active Directory container permissions"; }
		}

		protected override string ObjectNotExistsMessage
		{
			get { return "The Active Directory product root entry can not be detected."; }
		}

		protected override string ObjectPermissionsTitle
		{
			get { return "Permissions for the Active Directory product root entry:"; }
		}

		protected override void InternalCollectInto(StringBuilder contentBuilder)
		{
			CollectActiveDirectoryEntryPermissions(contentBuilder, ServiceEntry);
		}
	}
}
