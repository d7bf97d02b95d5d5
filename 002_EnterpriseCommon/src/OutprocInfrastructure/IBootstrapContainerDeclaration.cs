/*
 * Exposes a factory delegate that yields installed module paths on demand.
 */
namespace Enterprise.Common.OutprocInfrastructure
{
    using System;

    public interface IBootstrapContainerDeclaration
    {
        Func<IInstalledModulePaths> InstalledModulePaths { get; }
    }
}
