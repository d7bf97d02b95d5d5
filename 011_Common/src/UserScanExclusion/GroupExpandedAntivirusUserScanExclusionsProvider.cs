using System.Collections.Generic;
using System.Linq;
using Configuration.SecurityForExchange.ScanExcludedItem;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Threading;
using Enterprise.Configuration.Subsets;

namespace Common.UserScanExclusion
{
    /// <summary>
    /// Provides ability to get structure for using it by the reputation network client
    /// </summary>
    /// <typeparam name="TUserScanExclusionSubset">Settings with user exclusion from AV scan</typeparam>
    /// <typeparam name="TGroupExpandedUserScanExclusionSubset">New settings with expanded user exclusions from AV scan</typeparam>
    [Concurrent]
    public abstract class GroupExpandedAntivirusUserScanExclusionsProvider<TUserScanExclusionSubset, TGroupExpandedUserScanExclusionSubset>
        : GroupExpandedUserScanExclusionsProviderBase<TUserScanExclusionSubset, TGroupExpandedUserScanExclusionSubset>
        where TUserScanExclusionSubset : class
        where TGroupExpandedUserScanExclusionSubset : class, IEntityListSettings<IExpandedScanExcludedItem>
    {
        /// <summary>
        /// Gets IEntityListSettings (IAntivirusSettings) from settings with user exclusion from AV scan
        /// </summary>
        /// <param name="userScanExclusionSubset">settings with user exclusion from AV scan</param>
        /// <returns>IEntityListSettings</returns>
        protected abstract IEntityListSettings<IScanExcludedItem> GetExclusionListProperty(TUserScanExclusionSubset userScanExclusionSubset);

        protected GroupExpandedAntivirusUserScanExclusionsProvider(GroupExpandedUserScanExclusionsProviderArguments<TUserScanExclusionSubset> arguments)
            : base(arguments)
        {
        }

        /// <summary>
        /// Reads the current holder value on each call, so every reload reflects the latest saved
        /// settings.
        /// </summary>
        protected override void ExpandExclusionList(TGroupExpandedUserScanExclusionSubset result)
        {
            var userScanExclusionSubset = GetExclusionListProperty(Arguments.UserScanExclusionSubsetHolder.Value);

            result.Enabled = userScanExclusionSubset.Enabled;

            // Disabled settings leave the list empty. Load never copies the list in that case.
            if (!result.Enabled)
            {
                return;
            }

            // Generate Expanded ScanExcludedItem
            //
            result.List.AddRange(userScanExclusionSubset.List.Where(excludeItem => !excludeItem.IsAdVerified())
                .Select(item => ConvertRawToScanExcludedUser(item.RawExclusionValue)));

            // Each AD-verified entry may expand to zero or more members, and SelectMany flattens
            // them all. For example, a group of 3 and a container of 5 add 8 items.
            result.List.AddRange(userScanExclusionSubset.List.Where(item => item.IsAdVerified())
                .SelectMany(item => ExpandAdItem(item.ItemGuid, item.IsContainer), (item, itemMember) => itemMember));
        }
    }
}
