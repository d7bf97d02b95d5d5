namespace Common.ActiveDirectory
{
    using System.DirectoryServices;

    using Enterprise.Common;
    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.Localizing;
    using Enterprise.Common.Logging;

    using PostSharp.Patterns.Diagnostics;

    /// <summary>
    ///     Implementation of <see cref="ILdapDcResolver" /> which can work with both Active Directory and ADAM/LDS.
    ///     <para>
    ///         It could be used in ADAM/LDS based installation of EFS - <param name="adamLdapDcResolver" /> is used, and
    ///         also in AD
    ///         based installation where both
    ///         AD and ADAM configuration storages are used.
    ///     </para>
    /// </summary>
    public class LdapDcResolverWithAdamSupport : ILdapDcResolverWithAvailabilitySelector
    {
        /// <summary>
        ///     Value indicating whether ADAM or normal AD LDAP DC resolver is used.
        /// </summary>
        private readonly bool _isLdapDcAdamResolverSelected;

        /// <summary>
        ///     Selected LDAP DC resolver - either AD or ADAM.
        /// </summary>
        private readonly ILdapDcResolver _selectedLdapDcResolver;

        /// <summary>
        ///     The value indicating whether it is possible to ask AD for new controller name.
        /// </summary>
        private readonly bool _isDomainControllerRediscoverAvailable;

        /// <summary>
        ///     Domain controller selector which has the same behavior as the selected ldap resolver.
        /// </summary>
        private readonly IDomainControllerSelector _domainControllerSelector;

        /// <summary>
        ///     Initializes a new instance of the <see cref="LdapDcResolverWithAdamSupport" /> class.
        /// </summary>
        /// <param name="adamLdapDcResolver">
        ///     The ADAM LDAP DC resolver.
        /// </param>
        /// <param name="adLdapDcResolver">
        ///     The AD LDAP DC resolver.
        /// </param>
        /// <param name="logger">
        ///     The logger.
        /// </param>
        /// <param name="resourceProvider"></param>
        /// <param name="isStubInstallation">
        ///     The value indicating whether AD and ADAM are unavailable because of stub installation.
        /// </param>
        /// <exception cref="DsaNameResolutionFailedException">Selected LDAP path is invalid.</exception>
        public LdapDcResolverWithAdamSupport(
            ILdapDcResolver adamLdapDcResolver,
            ILdapDcResolverWithAvailabilitySelector adLdapDcResolver,
            IComponentLogger logger,
            IResourceProvider resourceProvider,
            bool isStubInstallation)
        {
            // The selector always wraps the AD resolver, even when ADAM is chosen; rediscovery is
            // gated by a flag instead, so it never runs against ADAM.
            _domainControllerSelector = adLdapDcResolver;

            // AD is probed first and wins whenever both are reachable; ADAM is only a fallback, so
            // swapping these branches changes which store an AD-based installation writes to.
            if (ActiveDirectoryHelper.IsDcAvailable(adLdapDcResolver, logger))
            {
                _selectedLdapDcResolver = adLdapDcResolver;
                // Only the AD branch sets this, so SelectAvailableDomainController is a no-op for
                // ADAM and for the stub case.
                _isDomainControllerRediscoverAvailable = true;
                logger.WriteInformation(
                    string.Format(
                        "{0} selected {1}: {2}",
                        "LdapDcResolverWithAdamSupport",
                        "adLdapDcResolver",
                        adLdapDcResolver.DcName));
            }
            else if (ActiveDirectoryHelper.IsDcAvailable(adamLdapDcResolver, logger))
            {
                _selectedLdapDcResolver = adamLdapDcResolver;
                // Set only here; the stub branch leaves it false, so IsAdamModeEnabled reports AD
                // mode even though no server answered.
                _isLdapDcAdamResolverSelected = true;
                logger.WriteInformation(
                    string.Format(
                        "{0} selected {1}: {2}",
                        "LdapDcResolverWithAdamSupport",
                        "adamLdapDcResolver",
                        adamLdapDcResolver.DcName));
            }
            else
            {
                // Without a reachable server the constructor either falls back to the AD resolver
                // for stub installations or throws, leaving no half-built instance.
                if (isStubInstallation)
                {
                    // In stub installation AD is unavailable, but startup is expected to succeed.    
                    _selectedLdapDcResolver = adLdapDcResolver;
                    logger.WriteInformation(
                        string.Format(
                            "{0} selected {1} because of stub installation.",
                            "LdapDcResolverWithAdamSupport",
                            "adLdapDcResolver"));    
                }
                else
                {
                    logger.WriteError(EnterpriseResourcesStringsResourceProviderHelper.GetString_ServiceCannotBeStarted_AdIsUnavailable(resourceProvider));
                    // The same localized text is logged and thrown, so the log shows why startup
                    // stopped even if the exception is swallowed higher up.
                    throw new HumanReadableException(EnterpriseResourcesStringsResourceProviderHelper.GetString_ServiceCannotBeStarted_AdIsUnavailable(resourceProvider));
                } 
            }
        }

        /// <summary>
        ///     Gets a value indicating whether ADAM based LDAP DC resolver is selected.
        /// </summary>
        public bool IsAdamModeEnabled
        {
            get
            {
                return _isLdapDcAdamResolverSelected;
            }
        }

        /// <summary>
        ///     Resolves the LDAP path to a <see cref="DirectoryEntry" />.
        /// </summary>
        /// <param name="path">
        ///     The LDAP path to resolve.
        /// </param>
        /// <returns>
        ///     Resolved domain controller.
        /// </returns>
        /// <exception cref="DsaNameResolutionFailedException">Selected domain controller does not resolve.</exception>
        public DirectoryEntry ResolveDc(string path)
        {
            // Every call goes to the resolver picked in the constructor; the choice is fixed for
            // the lifetime of this instance.
            return _selectedLdapDcResolver.ResolveDc(path);
        }

        /// <summary>
        ///     Gets name of the domain controller to which this instance has bound.
        /// </summary>
        public string DcName
        {
            get
            {
                return _selectedLdapDcResolver.DcName;
            }
        }

        /// <summary>
        ///     Selects the domain controller which is suitable to read and write configuration information.
        /// </summary>
        /// <param name="forceRediscovery">
        ///     A value indicating whether new controller is searched even if current LDAP dc resolver has a valid domain controller.
        /// </param>
        public void SelectAvailableDomainController(bool forceRediscovery = false)
        {
            // Skipped when ADAM or stub mode was selected, because the selector belongs to the AD
            // resolver.
            if (_isDomainControllerRediscoverAvailable)
            {
                _domainControllerSelector.SelectAvailableDomainController(forceRediscovery);
            }
        }
    }
}
