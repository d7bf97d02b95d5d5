/*
 * Marker trait with no members; it carries meaning only through its type.
 */
namespace Enterprise.Configuration.SubsetTraits
{
	public sealed class ExplicitlyStoredSubsetTrait : ISubsetTrait
	{
	}
}
