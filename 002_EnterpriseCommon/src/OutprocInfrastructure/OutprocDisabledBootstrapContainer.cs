/*
 * Bootstrap declaration that refuses use. Reading InstalledModulePaths throws
 * NotSupportedException before any factory is returned.
 */
using System;

namespace Enterprise.Common.OutprocInfrastructure
{
    public sealed class OutprocDisabledBootstrapContainer : IBootstrapContainerDeclaration
    {
        public Func<IInstalledModulePaths> InstalledModulePaths => throw new NotSupportedException("Bootstrapping is not supported.");
    }
}
