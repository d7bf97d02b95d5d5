/*
 * Trait carrying a subset name, fixed at construction by a getter-only property.
 */
namespace Enterprise.Configuration.SubsetTraits
{
	public class SubsetAuditNameTrait : ISubsetTrait
	{
		public SubsetAuditNameTrait(string subsetName)
		{
			SubsetName = subsetName;
		}


		public string SubsetName { get; }
	}
}
