namespace Common.Configuration
{
    using System;

    using global::Configuration.SecurityForExchange.Profiles;

    using Enterprise.Configuration.Persistence;
    using Enterprise.Configuration.Storage;

    /// <summary>
    /// Provides profile centralization subset to other modules
    /// </summary>
    public sealed class ProfileCentralizationSubsetProvider : ISubsetStorage
    {
        private readonly IServerProfileStatusProvider _profileStatusProvider;

        private readonly ISubsetTypeManager _subsetTypeManager;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="subsetTypeManager">Subset type manager</param>
        /// <param name="profileStatusProvider">Profile status provider</param>
        public ProfileCentralizationSubsetProvider(ISubsetTypeManager subsetTypeManager, IServerProfileStatusProvider profileStatusProvider)
        {
            this._subsetTypeManager = subsetTypeManager;
            this._profileStatusProvider = profileStatusProvider;
        }

        /// <summary>
        /// Loads and returns the subset with profile data.
        /// </summary>
        /// <returns>The subset with profile data.</returns>
        public SubsetLoadingResult Load()
        {
            // A fresh subset object is built on every load, so the result always reflects the
            // current profile status and never a cached one.
            var profileCentralizationSubset = this._subsetTypeManager.CreateObject<IProfileCentralizationSubset>();

            var serverProfileStatus = this._profileStatusProvider.GetServerProfileStatus();

            // A member server reports the display name rather than the internal profile name. A
            // server outside a profile gets the shared standalone value, and its empty names are
            // never read.
            profileCentralizationSubset.ProfileEnvironment = serverProfileStatus.IsProfileEnabled
                                                                 ? ProfileCentralizationEnvironment.CreateMemberOfProfile(
                                                                     serverProfileStatus.ProfileDisplayName)
                                                                 : ProfileCentralizationEnvironment.StandaloneServer;

            return new SubsetLoadingResult(profileCentralizationSubset);
        }

        /// <summary>
        /// Saves the subset with provided data.
        /// </summary>
        /// <param name="settings">The subset data.</param>
        public void Save(object settings)
        {
            // This subset is derived from profile status and has no stored form, so any attempt to
            // save it throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the subset type implemented by this storage.
        /// </summary>
        public Type SettingsType
        {
            get
            {
                return typeof(IProfileCentralizationSubset);
            }
        }
    }
}
