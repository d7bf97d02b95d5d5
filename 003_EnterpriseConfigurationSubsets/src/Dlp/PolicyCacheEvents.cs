/*
 * Names cache events. The only one is the reset of the policy cache.
 */
using Enterprise.Configuration.Subsets;

namespace Enterprise.Configuration.Subsets.Dlp
{
    public enum PolicyCacheEvents
    {
        PolicyCacheWasReset
    }
}
