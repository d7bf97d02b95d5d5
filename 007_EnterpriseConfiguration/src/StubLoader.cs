namespace Enterprise.Configuration
{
    /// <summary>
    ///   Provides a stub <see cref="ILoader" /> implementation.
    /// </summary>
    public sealed class StubLoader : ILoader
    {
        #region ILoader Members

        /// <summary>
        ///   Loads this instance.
        /// </summary>
        public void Load()
        {
        }

        #endregion
    }
}
