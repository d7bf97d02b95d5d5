namespace Enterprise.Configuration.SubsetTraits
{
	/// <summary>
	/// A mark attached to a subset description; its type, and any data it carries, tell how the
	/// subset is stored, who may access it and how it is audited.
	/// </summary>
	public interface ISubsetTrait
	{
	}
}
