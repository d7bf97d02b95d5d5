using System;

namespace Common.Configuration.SubsetsInformation
{
    /// <summary>
    /// Defines methods that allow to get subsets human-readable names by their types
    /// </summary>
    public interface ISubsetNameGetter
    {
        /// <summary>
        /// Gets subset name (human-readable representation) by its type
        /// </summary>
        /// <param name="settingsType">Type that represents a settings subset whose name will be returned</param>
        /// <returns>Human-readable representation of subset name</returns>
        string GetSubsetName(Type settingsType);
    }
}
