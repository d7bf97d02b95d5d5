/*
 * Chooses whether policy user verification covers all users or specific ones. All is the default
 * value, 0.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public enum DlpPolicyUserVerificationMode
    {
        All,
        Specific
    }
}
