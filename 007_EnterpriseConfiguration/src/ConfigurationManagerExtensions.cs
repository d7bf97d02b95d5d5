using System;

namespace Enterprise.Configuration
{
    /// <summary>
    ///   Provides changing a subset in place for <see cref="IConfigurationManager" />.
    /// </summary>
    public static class ConfigurationManagerExtensions
    {
        /// <summary>
        ///   Loads the subset, lets <paramref name="modify" /> change it and saves it.
        /// </summary>
        public static void Modify<TSubset>(this IConfigurationManager configurationManager, Action<TSubset> modify)
        {
            var subset = configurationManager.Load<TSubset>();
            modify(subset);
            configurationManager.Save(subset);
        }
    }
}
