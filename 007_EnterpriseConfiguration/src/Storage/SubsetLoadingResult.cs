using System;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// What a storage loaded: the subset, or the fact that the storage holds none.
	/// </summary>
	public sealed class SubsetLoadingResult
	{
		public static readonly SubsetLoadingResult SubsetIsUnavailable = new SubsetLoadingResult(false, () => null);

		public SubsetLoadingResult(object subset)
			: this(true, () => subset)
		{
		}

		/// <summary>
		/// The subset is made by <paramref name="getSubset"/> only when it is asked for.
		/// </summary>
		public SubsetLoadingResult(bool isSubsetAvailable, Func<object> getSubset)
		{
			IsSubsetAvailable = isSubsetAvailable;
			_getSubset = getSubset;
		}

		public bool IsSubsetAvailable { get; }

		public object Subset
		{
			get { return _getSubset(); }
		}

		private readonly Func<object> _getSubset;
	}
}
