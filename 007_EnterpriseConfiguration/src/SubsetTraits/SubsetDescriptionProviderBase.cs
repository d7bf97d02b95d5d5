using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Configuration.SubsetTraits
{
	/// <summary>
	/// Builds the catalogue once, on first use, from the descriptions the product lists.
	/// </summary>
	public abstract class SubsetDescriptionProviderBase : ISubsetDescriptionProvider
	{
		private readonly Lazy<SubsetDescription[]> _subsetDescriptions;

		protected SubsetDescriptionProviderBase()
		{
			_subsetDescriptions = new Lazy<SubsetDescription[]>(() => GetSubsetDescriptions().ToArray());
		}

		/// <summary>
		/// A type with no description, or with several, throws.
		/// </summary>
		public SubsetDescription this[Type subsetType]
		{
			get
			{
				SubsetDescription[] descriptions = _subsetDescriptions.Value.Where(description => description.Type == subsetType).ToArray();
				if (descriptions.Length != 1)
				{
					throw new ArgumentException(string.Format("Subset type {0} has {1} descriptions instead of one.", subsetType, descriptions.Length), "subsetType");
				}

				return descriptions[0];
			}
		}

		public IEnumerator<SubsetDescription> GetEnumerator()
		{
			return ((IEnumerable<SubsetDescription>)_subsetDescriptions.Value).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		protected abstract IEnumerable<SubsetDescription> GetSubsetDescriptions();
	}
}
