/*
 * Two bases for the permissions report written into a text builder. PermissionsCollectorBase
 * covers a single object: if the object exists, it writes a title and then the derived collector's
 * details, and otherwise it writes a not-found message. PermissionsInfoCollectorBase first runs an
 * installation folder collector. Then, only when Active Directory was found available at
 * construction, it runs each Active Directory collector that a derived class supplies, with a
 * blank line before each section.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Logging;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
	public abstract class PermissionsCollectorBase : InfoCollectorBase<StringBuilder>
	{
		protected abstract string ObjectNotExistsMessage { get; }

		protected abstract string ObjectPermissionsTitle { get; }

		protected PermissionsCollectorBase(InfoCollectorLogger logger)
			: base(logger)
		{}

		public override void CollectInto(StringBuilder contentBuilder)
		{
			// The existence check runs outside the try block, so an exception it throws is not
			// turned into report text here.
			if (DoesObjectExist())
			{
				contentBuilder.AppendLine(ObjectPermissionsTitle);
				try
				{
					InternalCollectInto(contentBuilder);
				}
				catch (Exception exception)
				{
					// As the other parts of the environment report do, a failure goes into the text,
					// so that the rest of the report is still collected.
					Logger.WriteException(exception);
					contentBuilder.AppendLine("could not be collected. " + exception.Message);
				}
			}
			else
			{
				contentBuilder.AppendLine(ObjectNotExistsMessage);
			}
		}

		protected abstract bool DoesObjectExist();
	}

	public abstract class PermissionsInfoCollectorBase : InfoCollectorBase<StringBuilder>
	{
		private readonly bool _isActiveDirectoryAvailable;
		private readonly ProductInstallationFolderPermissionsCollector _productInstallationFolderPermissionsCollector;

		protected PermissionsInfoCollectorBase(RuntimeEnvironmentBase runtimeEnvironment, InfoCollectorLogger logger)
			: base(logger)
		{
			_productInstallationFolderPermissionsCollector = new ProductInstallationFolderPermissionsCollector(runtimeEnvironment, Logger);

			// Active Directory availability and the services partition are resolved once, here in
			// the constructor, and reused by every later InternalCollectInto call;
			// ServicesPartition is exposed to derived classes.
			var activeDirectoryPartitionResolver = new ActiveDirectoryPartitionResolver(new DirectoryEntryFactory(Logger, false, true), Logger);

			_isActiveDirectoryAvailable = activeDirectoryPartitionResolver.IsActiveDirectoryAvailable;
			ServicesPartition = activeDirectoryPartitionResolver.ServicesPartition;
		}
		
		public override string Description
		{
			get { return "Permissions information"; }
		}
		
		protected string ServicesPartition { get; private set; }
		
		protected override void InternalCollectInto(StringBuilder contentBuilder)
		{
			contentBuilder.AppendLine();
			_productInstallationFolderPermissionsCollector.CollectInto(contentBuilder);
			
			// Without Active Directory the folder permissions are still written, and
			// GetActiveDirectoryPermissionCollectors is not called.
			if (_isActiveDirectoryAvailable == false)
			{
				contentBuilder.AppendLine("Active Directory information not collected configuration not available.");
				return;
			}

			foreach (var activeDirectoryPermissionCollector in GetActiveDirectoryPermissionCollectors())
			{
				contentBuilder.AppendLine();
				activeDirectoryPermissionCollector.CollectInto(contentBuilder);
			}
		}

		protected abstract IEnumerable<PermissionsCollectorBase> GetActiveDirectoryPermissionCollectors();
	}
}
