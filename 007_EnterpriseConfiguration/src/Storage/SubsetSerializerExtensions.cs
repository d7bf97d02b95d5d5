namespace Enterprise.Configuration.Storage
{
	public static class SubsetSerializerExtensions
	{
		/// <summary>
		/// True when both subsets serialize to the same text.
		/// </summary>
		public static bool AreEqual(this ISubsetSerializer subsetSerializer, object subset, object otherSubset)
		{
			return subsetSerializer.Serialize(subset) == subsetSerializer.Serialize(otherSubset);
		}
	}
}
