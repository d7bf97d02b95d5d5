/*
 * Maps five ProductComponentState values to display strings from the given resource provider,
 * building a new dictionary on every call.
 */
using System.Collections.Generic;
using Enterprise.Common.Aop;
using Enterprise.Common.Localizing;

namespace Common.Dashboard
{
    public sealed class ProductComponentStateLocalizer : EnumLocalizer<ProductComponentState>
    {
        [DoNotSetNoErrorHandling]
        [NotDecorable]
        public override IDictionary<ProductComponentState, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
        {
            // Each call invokes all five resource getters. A state missing here has no key, so an
            // indexer lookup for it throws KeyNotFoundException, and adding a duplicate key makes
            // this initializer throw ArgumentException.
            return new Dictionary<ProductComponentState, string>
                       {
                           { ProductComponentState.NotInstalled, resourceProvider.GetString_Dashboard_ProductComponentStateNotInstalled() },
                           { ProductComponentState.TurnedOff, resourceProvider.GetString_Dashboard_ProductComponentStateTurnedOff() },
                           { ProductComponentState.Running, resourceProvider.GetString_Dashboard_ProductComponentStateRunning() },
                           { ProductComponentState.WorksWithErrors, resourceProvider.GetString_Dashboard_ProductComponentStateWorksWithErrors() },
                           { ProductComponentState.ImpossibleToInstall, resourceProvider.GetString_Dashboard_ProductComponentStateImpossibleToInstall() }
                       };
        }
    }
}
