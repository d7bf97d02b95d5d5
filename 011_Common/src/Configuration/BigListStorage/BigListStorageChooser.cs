/*
 * Decides where a big-list subset is stored and builds that storage through one of two
 * caller-supplied factory delegates. It calls the local delegate for Edge or stub installations,
 * or when Active Directory is unavailable. Otherwise it asks for an Active Directory container
 * path, keyed by server profile or by server identity. A cluster that is not a single server falls
 * back to local storage.
 */
using System;
using System.DirectoryServices;
using ClusterAwareness.Interfaces;
using Common.ActiveDirectory;
using Common.ActiveDirectoryConfigurationStorage;
using Enterprise.Common.ActiveDirectory;

namespace Common.Configuration.BigListStorage
{
	public class BigListStorageChooser : IBigListStorageChooser
	{
		public BigListStorageChooser(
			IActiveDirectoryConfigurationPartitionResolver activeDirectoryConfigurationPartitionResolver,
			IServerProfileStatusProvider serverProfileStatusProvider,
			IExchangeClusterStatusProvider exchangeClusterStatusProvider,
			IExchangeServerIdentityProvider exchangeServerIdentityProvider,
			IWellKnownActiveDirectoryPathsProvider wellKnownActiveDirectoryPathsProvider,
			bool isStubInstallation,
			bool isEdge)
		{
			_serverProfileStatusProvider = serverProfileStatusProvider;
			_exchangeClusterStatusProvider = exchangeClusterStatusProvider;
			_exchangeServerIdentityProvider = exchangeServerIdentityProvider;
			_wellKnownActiveDirectoryPathsProvider = wellKnownActiveDirectoryPathsProvider;
			_isStubInstallation = isStubInstallation;
			_activeDirectoryConfigurationPartitionResolver = activeDirectoryConfigurationPartitionResolver;
			_isEdge = isEdge;
		}

		/// <summary>
		/// The checks run in a fixed order and return on the first match, so the profile and
		/// cluster providers are never called when the first test picks local storage. Exactly one
		/// delegate is invoked, once, and its result is returned unchanged. Neither delegate is
		/// checked for null.
		/// </summary>
		public TStorage ChooseStorageForBigListSubset<TStorage>(Type subsetType, Func<TStorage> notCentralizedStorage, Func<ProductAdPath, TStorage> centralizedStorage)
		{
			TStorage result;
			if (_isEdge || _isStubInstallation || !_activeDirectoryConfigurationPartitionResolver.IsActiveDirectoryAvailable)
			{
				result = notCentralizedStorage();
			}
			else
			{
				ServerProfileStatus serverProfileStatus = _serverProfileStatusProvider.GetServerProfileStatus();
				if (serverProfileStatus.IsProfileEnabled)
				{
					// With profiles enabled, the path segments are the subset type's short Name
					// (not FullName), the profile name and a fixed literal. For a subset type
					// FooSubset and profile P1 the array is {"FooSubset", "P1", literal}.
					result = centralizedStorage(_wellKnownActiveDirectoryPathsProvider.GetSubsetContainerPath(new[] { subsetType.Name, serverProfileStatus.ProfileName, "RENVILIAProfiles" }));
				}
				else
				{
					ExchangeClusterStatus exchangeClusterStatus = _exchangeClusterStatusProvider.GetExchangeClusterStatus();
					if (exchangeClusterStatus.ClusterType == ClusterType.SingleServer)
					{
						// Without a profile, a single-server install keys the container by the
						// subset type name and this server's identifier. Each server therefore
						// gets its own container.
						result = centralizedStorage(_wellKnownActiveDirectoryPathsProvider.GetSubsetContainerPath(new[] { subsetType.Name, _exchangeServerIdentityProvider.ServerIdentifier }));
					}
					else
					{
						// Any other cluster type gets no Active Directory container and uses local
						// storage.
						result = notCentralizedStorage();
					}
				}
			}

			return result;
		}

		private readonly IServerProfileStatusProvider _serverProfileStatusProvider;
		private readonly IExchangeClusterStatusProvider _exchangeClusterStatusProvider;
		private readonly IExchangeServerIdentityProvider _exchangeServerIdentityProvider;
		private readonly IWellKnownActiveDirectoryPathsProvider _wellKnownActiveDirectoryPathsProvider;
		private readonly bool _isStubInstallation;
		private readonly bool _isEdge;
		private readonly IActiveDirectoryConfigurationPartitionResolver _activeDirectoryConfigurationPartitionResolver;
	}
}
