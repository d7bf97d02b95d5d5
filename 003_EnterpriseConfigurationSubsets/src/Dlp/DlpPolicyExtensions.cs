/*
 * Turns a DLP policy's blocking flag into a localized description of its action by choosing one of
 * two resource strings.
 */
using Enterprise.Common.Localizing;

namespace Enterprise.Configuration.Subsets.Dlp
{
    public static class DlpPolicyExtensions
    {
        public static string DescribePolicyAction(this IDlpPolicy dlpPolicy, IResourceProvider resourceProvider)
        {
            // A policy that does not block objects is described as skipping them.
            if (!dlpPolicy.BlockObjects)
            {
                return EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpPolicy_SkipObjects(resourceProvider);
            }
            else
            {
                return EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpPolicy_BlockObjectsAction(resourceProvider);
            }
        }
    }
}
