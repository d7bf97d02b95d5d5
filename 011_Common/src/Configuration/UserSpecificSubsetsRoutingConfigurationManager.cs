/*
 * Load and Save both pick their target manager through GetConfigurationManager, which decides by
 * subset interface. Save first maps the subset object's runtime type back to the interface it
 * implements, so an object is always saved by the same manager that loads its interface.
 */
using System;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration
{
	/// <summary>
	/// Loads and saves the subsets kept for the console's user (<see cref="UserSpecificFileStoredSubsetTrait"/>) through
	/// the console's own manager, and all others through the server's.
	/// </summary>
	public sealed class UserSpecificSubsetsRoutingConfigurationManager : IConfigurationManager
	{
		private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;
		private readonly ISubsetTypeManager _subsetTypeManager;
		private readonly IConfigurationManager _consoleConfigurationManager;
		private readonly IConfigurationManager _serverConfigurationManager;

		public UserSpecificSubsetsRoutingConfigurationManager(ISubsetDescriptionProvider subsetDescriptionProvider, ISubsetTypeManager subsetTypeManager,
			IConfigurationManager consoleConfigurationManager, IConfigurationManager serverConfigurationManager)
		{
			_subsetDescriptionProvider = subsetDescriptionProvider;
			_subsetTypeManager = subsetTypeManager;
			_consoleConfigurationManager = consoleConfigurationManager;
			_serverConfigurationManager = serverConfigurationManager;
		}

		public object Load(Type subsetInterface)
		{
			return GetConfigurationManager(subsetInterface).Load(subsetInterface);
		}

		public void Save(object subset)
		{
			// Trait descriptions are keyed by interface, not by the implementing type, so the
			// interface is looked up first; a null subset throws at GetType before any manager is
			// reached.
			GetConfigurationManager(_subsetTypeManager.GetImplementedInterface(subset.GetType())).Save(subset);
		}

		private IConfigurationManager GetConfigurationManager(Type subsetInterface)
		{
			// Only this trait decides the route; every subset without it, whatever else its
			// description holds, goes to the server manager.
			return _subsetDescriptionProvider[subsetInterface].HasTrait<UserSpecificFileStoredSubsetTrait>()
				? _consoleConfigurationManager
				: _serverConfigurationManager;
		}
	}
}
