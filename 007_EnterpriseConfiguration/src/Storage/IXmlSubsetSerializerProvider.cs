using System;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// Turns subsets into XML text and back.
	/// </summary>
	public interface IXmlSubsetSerializerProvider
	{
		string SerializeSubset(object subset);

		object DeserializeSubset(Type subsetType, string serializedSubset);

		ISubsetSerializer CreateSubsetSerializer(Type subsetType);
	}
}
