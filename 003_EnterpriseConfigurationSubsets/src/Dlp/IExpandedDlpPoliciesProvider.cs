/*
 * Returns expanded policies. The out variance lets a provider of a derived policy type be used
 * where a base type is expected.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IExpandedDlpPoliciesProvider<out TExpandedPolicy>
    {
        TExpandedPolicy[] GetExpandedPolicies();
    }
}
