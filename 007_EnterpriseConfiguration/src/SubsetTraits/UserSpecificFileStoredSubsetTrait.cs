namespace Enterprise.Configuration.SubsetTraits
{
	/// <summary>
	/// A marker trait with no data: the subset is stored in a file of the current user.
	/// </summary>
	public sealed class UserSpecificFileStoredSubsetTrait : ISubsetTrait
	{
	}
}
