using System;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Configuration.SubsetTraits
{
	/// <summary>
	/// A subset interface with the traits attached to it.
	/// </summary>
	public sealed class SubsetDescription
	{
		/// <summary>
		/// The trait lists are joined in the given order and read once, here.
		/// </summary>
		public SubsetDescription(Type type, params IEnumerable<ISubsetTrait>[] traits)
		{
			Type = type;
			Traits = traits.SelectMany(traitList => traitList).ToArray();
		}


		public Type Type { get; }

		public ISubsetTrait[] Traits { get; }

		public bool HasTrait<T>() where T : class, ISubsetTrait
		{
			return Traits.OfType<T>().Any();
		}
	}
}
