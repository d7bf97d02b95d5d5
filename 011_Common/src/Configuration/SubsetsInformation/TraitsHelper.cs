/*
 * Extension methods that query subset descriptions by the traits attached to them. Provider-level
 * methods either index an ISubsetDescriptionProvider by subset Type or enumerate it. They then
 * filter on whether a trait is present, or on a predicate over traits of a given type.
 * Collection-level methods narrow those sequences into shared or audit-watchable groups and
 * project them to Type arrays. Results are lazy LINQ sequences, except the Type[] methods, which
 * build their arrays at once. Obsolete subsets are dropped from the area, shared and audit
 * queries, but not from the plain trait queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration.SubsetsInformation
{
    using Enterprise.Configuration;
    using Enterprise.Common.Helpers.FlaggedEnum;

    using global::Configuration.SecurityForExchange.SubsetsClassification;

    using Common.Configuration.SubsetsInformation.Traits;

    public static class TraitsHelper
    {
        /// <summary>
        /// Wraps one trait in a single-element array, so it can be fed into sequence methods such
        /// as Concat below.
        /// </summary>
        public static IEnumerable<ISubsetTrait> ToEnumerable(this ISubsetTrait traits)
        {
            return new ISubsetTrait[] { traits };
        }

        /// <summary>
        /// Passing an array rather than the trait itself makes this call resolve to LINQ's
        /// Enumerable.Concat instead of recursing into this overload.
        /// </summary>
        public static IEnumerable<ISubsetTrait> Concat(this IEnumerable<ISubsetTrait> traits, ISubsetTrait trait)
        {
            return traits.Concat(new ISubsetTrait[] { trait });
        }

        /// <summary>
        /// Looks the description up through the provider's indexer, then asks it whether it holds a
        /// trait of type T.
        /// </summary>
        public static bool SubsetHasTrait<T>(this ISubsetDescriptionProvider subsetDescriptionProvider, Type subsetType)
                                            where T : class, ISubsetTrait
        {
            return subsetDescriptionProvider[subsetType].HasTrait<T>();
        }

        public static IEnumerable<SubsetDescription> WhereHasTrait<T>(this ISubsetDescriptionProvider subsetDescriptionProvider)
                                                                     where T : class, ISubsetTrait
        {
            return subsetDescriptionProvider.Where((subset) => subset.HasTrait<T>());
        }

        /// <summary>
        /// Keeps subsets whose area trait passes IsFlagSet for the requested area, then removes
        /// obsolete ones; for example, asking for Logging returns subsets declared with
        /// ConfigurationAreaSubsetTrait.Logging.
        /// </summary>
        public static IEnumerable<SubsetDescription> WhereBelongsToConfigurationArea(this ISubsetDescriptionProvider subsetDescriptionProvider, ConfigurationArea configurationArea)
        {
            return subsetDescriptionProvider.WhereHasTrait<ConfigurationAreaSubsetTrait>(
                                                                    (trait) => trait.ConfigurationArea.IsFlagSet(configurationArea))
                                            .ExcludeObsoleteTrait();
        }

        /// <summary>
        /// Compares SecurityGroup with ordinal string equality, so the group name must match
        /// exactly; the result is empty when nothing matches.
        /// </summary>
        public static IEnumerable<SecuritySubsetTrait> GetSecurityTraitsForGroup(this ISubsetDescriptionProvider subsetDescriptionProvider, Type subsetType, string securityGroup)
        {
            return subsetDescriptionProvider[subsetType]
                                    .Traits.OfType<SecuritySubsetTrait>()
                                    .Where((trait) => trait.SecurityGroup == securityGroup);
        }

        public static bool IsClusteredSubset(this SubsetDescription subsetDescription)
        {
            return subsetDescription.HasTrait<ClusterStoredSubsetTrait>();
        }

        public static bool IsProfilableSubset(this SubsetDescription subsetDescription)
        {
            return subsetDescription.HasTrait<ProfileStoredSubsetTrait>();
        }

        public static bool IsObsoleteSubset(this SubsetDescription subsetDescription)
        {
            return subsetDescription.HasTrait<ObsoleteSubsetTrait>();
        }

        /// <summary>
        /// Selects the shared subsets that are not obsolete and copies their Types into a new
        /// array.
        /// </summary>
        public static Type[] SharedSubsetTypes(this IEnumerable<SubsetDescription> subsetDescriptions)
        {
            return SubsetTypes(SharedSubsets(subsetDescriptions));
        }

        public static Type[] WatchableForAuditSubsetsTypes(this IEnumerable<SubsetDescription> subsetDescriptions)
        {
            return SubsetTypes(WatchableForAuditSubsets(subsetDescriptions));
        }

        /// <summary>
        /// ToArray evaluates the sequence once, so later changes to the source do not affect the
        /// returned array.
        /// </summary>
        public static Type[] SubsetTypes(this IEnumerable<SubsetDescription> subsetDescriptions)
        {
            return subsetDescriptions.Select((subset) => subset.Type)
                                     .ToArray();
        }

        /// <summary>
        /// Checks the Traits collection directly with OfType; a subset is kept only when it holds
        /// no ObsoleteSubsetTrait.
        /// </summary>
        public static IEnumerable<SubsetDescription> ExcludeObsoleteTrait(this IEnumerable<SubsetDescription> subsetDescriptions)
        {
            return subsetDescriptions.Where(subsetDescription => !subsetDescription.Traits.OfType<ObsoleteSubsetTrait>().Any());
        }

        /// <summary>
        /// Unlike the overload without a filter, a subset matches only when at least one of its
        /// traits of type T satisfies the filter; subsets with no such trait never match.
        /// </summary>
        public static IEnumerable<SubsetDescription> WhereHasTrait<T>(this ISubsetDescriptionProvider subsetDescriptionProvider, Func<T, bool> traitFilter)
                                                                      where T : class, ISubsetTrait
        {
            return subsetDescriptionProvider.Where((subset) => subset.Traits.OfType<T>().Any(traitFilter));
        }

        /// <summary>
        /// BigListSubsetTrait overrides everything else, so a big-list subset is never shared, even
        /// if it is also clustered or global. Otherwise any one of the listed traits is enough.
        /// </summary>
        private static bool IsSharedSubset(this SubsetDescription subsetDescription)
        {
            return !subsetDescription.HasTrait<BigListSubsetTrait>() &&
                   (
                    IsClusteredSubset(subsetDescription) ||
                    IsProfilableSubset(subsetDescription) ||
                    IsGlobalSubset(subsetDescription) ||
                    subsetDescription.HasTrait<ExternalSubsetTrait>() ||
                    subsetDescription.HasTrait<RegistryStoredSubsetTrait>() ||
                    subsetDescription.HasTrait<FileStoredSubsetTrait>() ||
                    subsetDescription.HasTrait<GlobalListSubsetTrait>()
                    );
        }

        private static bool IsGlobalSubset(this SubsetDescription subsetDescription)
        {
            return subsetDescription.HasTrait<GlobalSubsetTrait>();
        }

        /// <summary>
        /// Combines the shared test with the obsolete check; the sequence is evaluated only when
        /// enumerated.
        /// </summary>
        private static IEnumerable<SubsetDescription> SharedSubsets(this IEnumerable<SubsetDescription> subsetDescriptions)
        {
            return subsetDescriptions.Where(
                                (subset) => IsSharedSubset(subset) && !IsObsoleteSubset(subset)
                                           );
        }

        /// <summary>
        /// A subset must carry WatchableForAuditSubsetTrait and must not be obsolete.
        /// </summary>
        private static IEnumerable<SubsetDescription> WatchableForAuditSubsets(this IEnumerable<SubsetDescription> subsetDescriptions)
        {
            return subsetDescriptions.Where(
                                (subset) => subset.HasTrait<WatchableForAuditSubsetTrait>() && !IsObsoleteSubset(subset)
                                           );
        }
    }
}
