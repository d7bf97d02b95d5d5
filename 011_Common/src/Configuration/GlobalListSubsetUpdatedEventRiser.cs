/*
 * Links each global-list subset with its inner generic argument type, so that an update of either
 * one raises an update event for the other. Only descriptions that carry GlobalListSubsetTrait are
 * paired. The subscriptions are made once, in the constructor, and are held by the event source,
 * so this object keeps no state of its own.
 */
using Common.Configuration.SubsetsInformation.Traits;
using Configuration.SecurityForExchange.GlobalStorage;
using Enterprise.Configuration.SubsetTraits;
using Enterprise.Configuration.UpdateNotifications;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Configuration {
    public sealed class GlobalListSubsetUpdatedEventRiser {
        public GlobalListSubsetUpdatedEventRiser(
            IAfterSubsetUpdatedEventSource subsetUpdatedEventSource,
            ISubsetUpdatedEventRaiser subsetUpdatedEventRaiser,
            IEnumerable<SubsetDescription> subsetDescriptions) {

            var subsetPairs = subsetDescriptions
                .Where(subset => subset.HasTrait<GlobalListSubsetTrait>())
                .Select(subset => new {
                    subset = subset.Type,
                    genericArgument = GenericSubsetTypeHelper.GetGenericSubsetArgument(subset.Type, typeof(IGlobalListSubset<>))
                });

            foreach (var pair in subsetPairs) {
                // The flag is declared inside the loop, so each pair gets its own flag, shared by
                // both directions. If raising one side's event comes back synchronously into the
                // reverse handler, that handler returns at once instead of bouncing updates
                // between the two types without end.
                var isUpdating = false;

                Action<Type, Type> subscribe = (source, destination) =>
                    subsetUpdatedEventSource.SubscribeToSubsetUpdatedEvent(source, () => {
                        if (isUpdating) {
                            return;
                        }

                        // The flag is reset after the raise returns, also when the raise
                        // throws, so this pair keeps forwarding later updates.
                        isUpdating = true;
                        try {
                            subsetUpdatedEventRaiser.RaiseSubsetUpdatedEvent(destination);
                        } finally {
                            isUpdating = false;
                        }
                    });

                subscribe(pair.subset, pair.genericArgument);
                subscribe(pair.genericArgument, pair.subset);
            }
        }
    }
}
