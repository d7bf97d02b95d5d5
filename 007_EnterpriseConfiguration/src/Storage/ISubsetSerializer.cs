namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// Turns the subsets of one type into text and back.
	/// </summary>
	public interface ISubsetSerializer
	{
		string Serialize(object subset);

		T Deserialize<T>(string serializedSubset);

		object Deserialize(string serializedSubset);
	}
}
