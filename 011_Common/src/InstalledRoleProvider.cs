/*
 * Supplies a read-only settings subset that records which server roles are installed. Load creates
 * an IInstalledRoleSubset through the subset type manager and fills its edge, hub and mailbox
 * flags from the roles provider. Save always throws NotSupportedException, and CanProvideValue
 * always reports true.
 */
using System;
using Enterprise.Common;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Persistence;
using Configuration.SecurityForExchange;

namespace Common
{
    public class InstalledRoleProvider : ISubsetStorage
    {
        private readonly ISubsetTypeManager _subsetTypeManager;
        private readonly IExchangeRolesProvider _exchangeServerEnvironment;        

        public InstalledRoleProvider(ISubsetTypeManager subsetTypeManager, IExchangeRolesProvider exchangeServerEnvironment)
        {
            AdvancedGuard.CheckValuesNotNull(subsetTypeManager, exchangeServerEnvironment);
            _subsetTypeManager = subsetTypeManager;
            _exchangeServerEnvironment = exchangeServerEnvironment;
        }

        /// <summary>
        /// Nothing is cached: every call creates a new subset and queries the roles provider again.
        /// </summary>
        public SubsetLoadingResult Load()
        {
            IInstalledRoleSubset installedRoleSubset = CreateTargetSubset();
            installedRoleSubset.IsEdge = _exchangeServerEnvironment.IsEdgeTransportRoleExist;
            installedRoleSubset.IsHub = _exchangeServerEnvironment.IsHubTransportRoleExist;
            installedRoleSubset.IsMailbox = _exchangeServerEnvironment.IsMailboxRoleExist;
            return new SubsetLoadingResult(installedRoleSubset);
        }

        public void Save(object settings)
        {
            throw new NotSupportedException();
        }

        #region Exchange Components

        /// <summary>
        /// Names the settings interface this storage serves, which matches the object Load creates.
        /// </summary>
        public Type SettingsType { get { return typeof(IInstalledRoleSubset); } }

        public bool CanProvideValue()
        {
            return true;
        }

        #endregion

        private IInstalledRoleSubset CreateTargetSubset()
        {
            return _subsetTypeManager.CreateObject<IInstalledRoleSubset>();
        }
    }
}
