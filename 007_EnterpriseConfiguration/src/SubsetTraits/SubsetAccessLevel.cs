namespace Enterprise.Configuration.SubsetTraits
{
	/// <summary>
	/// The access a security group is granted to a subset.
	/// </summary>
	public enum SubsetAccessLevel
	{
		Read,
		Write
	}
}
