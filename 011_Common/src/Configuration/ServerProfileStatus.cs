namespace Common.Configuration
{
    /// <summary>
    /// The status of the profile for the server
    /// </summary>
    public sealed class ServerProfileStatus
    {
        /// <summary>
        /// The default (not joined an profile) server profile status
        /// </summary>
        public static readonly ServerProfileStatus DisabledProfile = new ServerProfileStatus(string.Empty, string.Empty, false);

        private bool _isProfileEnabled;

        private string _profileDisplayName;

        private string _profileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerProfileStatus"/> class.
        /// </summary>
        /// <param name="profileName">Profile name the server belongs to</param>
        /// <param name="profileDisplayName">Profile Display name the server belongs to</param>
        /// <param name="isProfileEnabled">Indicator whether the profiling is enabled or not.</param>
        public ServerProfileStatus(string profileName, string profileDisplayName, bool isProfileEnabled = true)
        {
            // All values are fixed at construction through private setters, so one instance can be
            // shared safely between callers and the static default cannot be changed.
            this.ProfileName = profileName;
            this.ProfileDisplayName = profileDisplayName;
            this.IsProfileEnabled = isProfileEnabled;
        }

        /// <summary>
        /// Gets a value indicating whether is profile enabled.
        /// </summary>
        public bool IsProfileEnabled
        {
            get
            {
                return this._isProfileEnabled;
            }

            private set
            {
                 this._isProfileEnabled = value;
            }
        }

        /// <summary>
        /// Gets the profile name
        /// </summary>
        public string ProfileName
        {
            get
            {
                return this._profileName;
            }

            private set
            {
                this._profileName = value;
            }
        }

        /// <summary>
        /// Gets the profile Display name
        /// </summary>
        public string ProfileDisplayName
        {
            get
            {
                return this._profileDisplayName;
            }

            private set
            {
                 this._profileDisplayName = value;
            }
        }
    }
}
