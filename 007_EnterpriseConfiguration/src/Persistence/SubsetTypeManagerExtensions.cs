namespace Enterprise.Configuration.Persistence
{
	public static class SubsetTypeManagerExtensions
	{
		/// <summary>
		/// A new subset with the default values that its type's attributes give.
		/// </summary>
		public static T CreateObjectWithDefaultValues<T>(this ISubsetTypeManager subsetTypeManager)
		{
			var subset = subsetTypeManager.CreateObject(typeof(T));
			SubsetTypeManager.SetDefaultValues(subset, typeof(T));

			return (T)subset;
		}
	}
}
