/*
 * Splits violated DLP policies into blocking and non-blocking groups by their BlockObjects flag.
 * Each group is formatted as a comma-separated list of "Category (Policy)" entries, using the
 * supplied categories.
 */
using System.Linq;
using Enterprise.Common.Collections;

namespace Enterprise.Configuration.Subsets.Dlp
{
	public sealed class ViolatedDlpPolicies
	{
		private readonly IDlpPolicy[] _allViolatedPolicies;
		private readonly IDlpCategory[] _allCategories;

		public ViolatedDlpPolicies(IDlpPolicy[] allViolatedPolicies, IDlpCategory[] allCategories)
		{
			_allViolatedPolicies = allViolatedPolicies;
			_allCategories = allCategories;
		}

		public string BlockingPoliciesNames
		{
			get
			{
				return GetPoliciesNames(_allViolatedPolicies.Where(IsBlockingPolicy));
			}
		}

		public string NonblockingPoliciesNames
		{
			get
			{
				return GetPoliciesNames(_allViolatedPolicies.Where(policy => !IsBlockingPolicy(policy)));
			}
		}

		public bool IsAnyBlockingPolicy
		{
			get
			{
				return _allViolatedPolicies.Any(IsBlockingPolicy);
			}
		}

		private string GetPoliciesNames(System.Collections.Generic.IEnumerable<IDlpPolicy> policies)
		{
			// Single requires exactly one category whose Id matches the policy's CategoryId, and
			// it throws if the id is missing or duplicated. For example, category Finance and
			// policy Cards give "Finance (Cards)".
			return policies
				.Select(policy => string.Format("{0} ({1})", _allCategories.Single(category => category.Id == policy.CategoryId).Name, policy.Name))
				.JoinToString(", ");
		}

		private static bool IsBlockingPolicy(IDlpPolicy policy)
		{
			return policy.BlockObjects;
		}
	}
}
