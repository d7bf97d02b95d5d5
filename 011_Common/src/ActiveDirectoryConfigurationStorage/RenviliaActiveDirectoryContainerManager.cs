/*
 * Creates or reuses the product's container tree under the Services partition. The tree is the
 * root container, the product object inside it, then three fixed sub-containers. Each level goes
 * through CreateContainerOrGetExisting, which takes the path of the entry made just before it, so
 * the steps must run top-down. Access rights are applied and changes committed at every level,
 * whether the container is new or already present.
 */
using System;
using System.Linq;
using Common.ActiveDirectory;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;
using PostSharp.Patterns.Diagnostics;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class RenviliaActiveDirectoryContainerManager
	{
		private readonly IDirectoryEntryFactory _directoryEntryFactory;
		private readonly IResourceProvider _resourceProvider;
		private readonly IActiveDirectoryPartitionResolver _activeDirectoryPartitionResolver;
		private readonly IActiveDirectoryContainerAccessRightsSetter _activeDirectoryContainerAccessRightsSetter;

		[Log(AttributeExclude = true)]
		public RenviliaActiveDirectoryContainerManager(IDirectoryEntryFactory directoryEntryFactory, IResourceProvider resourceProvider, IActiveDirectoryPartitionResolver activeDirectoryPartitionResolver, IActiveDirectoryContainerAccessRightsSetter activeDirectoryContainerAccessRightsSetter)
		{
			_directoryEntryFactory = directoryEntryFactory;
			_resourceProvider = resourceProvider;
			_activeDirectoryPartitionResolver = activeDirectoryPartitionResolver;
			_activeDirectoryContainerAccessRightsSetter = activeDirectoryContainerAccessRightsSetter;
		}

		public void CreateProductContainerOnBehalfOfRenviliaWatchdogServiceGroup()
		{
			using (IDirectoryEntry servicesDirectoryEntry = CreateContainerOrGetExisting(_activeDirectoryPartitionResolver.ServicesPartition.ToLdapPath(), _resourceProvider.GetString_Installer_RootActiveDirectoryContainerName()))
			using (IDirectoryEntry productContainer = CreateContainerOrGetExisting(servicesDirectoryEntry.Path, _resourceProvider.GetString_Installer_RootActiveDirectoryObjectName()))
			{
				// Only the creation matters here, so each returned entry is disposed at once.
				// These names must match the storages' sub-path elements; for example,
				// SecurityOfficersStorage uses "RENVILIASecurityOfficers".
				CreateContainerOrGetExisting(productContainer.Path, "RENVILIAGlobal").Dispose();
				CreateContainerOrGetExisting(productContainer.Path, "RENVILIAProfiles").Dispose();
				CreateContainerOrGetExisting(productContainer.Path, "RENVILIASecurityOfficers").Dispose();
			}
		}

		private IDirectoryEntry CreateContainerOrGetExisting(string parentPath, string name)
		{
			string containerName = "CN=" + name;

			using (IDirectoryEntry parent = _directoryEntryFactory.CreateDirectoryEntry(parentPath))
			{
				// Children are matched on their full name including the "CN=" prefix, ignoring
				// case. For the name "RENVILIAGlobal", a child named "cn=renviliaglobal" matches.
				IDirectoryEntry[] containers = parent.Children.Items.Where(entry => String.Equals(entry.Name, containerName, StringComparison.OrdinalIgnoreCase)).ToArray();

				// Single throws if more than one child matches; otherwise an existing container is
				// reused and none is created.
				IDirectoryEntry directoryEntry = containers.Any() ? containers.Single() : parent.CreateContainer(containerName);
				// Rights are set on reused containers as well, so running this again reapplies
				// them.
				_activeDirectoryContainerAccessRightsSetter.SetContainerAccessRights(directoryEntry);

				// The parent is committed before the child. The parent entry is disposed on
				// return, but the returned child entry is not disposed here, so the caller owns
				// it.
				parent.CommitChanges();
				directoryEntry.CommitChanges();

				return directoryEntry;
			}
		}
	}
}
