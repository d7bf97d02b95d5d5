/*
 * Upgrades a subset through a ConfigurationUpgrader and exposes the destination subset types as an
 * array.
 */
using System;

namespace Common.Configuration.ConfigurationVersioning
{
    public interface ISubsetUpgrader
    {
        void UpgradeSubset(ConfigurationUpgrader configurationUpgrader);

        Type[] DestinationSubsets { get; }
    }
}
