/*
 * Supplies default subsets from a fixed list of prepared instances. A requested type is handled
 * when some instance is of that type, and the answer is whatever CloneObject returns for the first
 * such instance.
 */
using System;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Patterns;

namespace Enterprise.Configuration.Loader
{
	public sealed class DefaultSubsetsProvider : HandlerBase<Type, object>, ISubsetsProvider
	{
		public DefaultSubsetsProvider(IObjectCreator objectCreator, params Object[] defaultSubsets)
		{
			_objectCreator = objectCreator;
			_defaultSubsets = defaultSubsets;
		}


		public override Boolean CanHandle(Type subsetType)
		{
			return _defaultSubsets.Any(item => Matches(item, subsetType));
		}


		protected override Object GuardedHandle(Type subsetType)
		{
			// First throws when nothing matches, so this relies on CanHandle having accepted the
			// type. When several instances match, the earliest in the constructor arguments wins.
			return _objectCreator.CloneObject(_defaultSubsets.First(item => Matches(item, subsetType)));
		}

		private static Boolean Matches(Object subset, Type subsetInterfaceType)
		{
			// IsInstanceOfType is true for the type itself, for subclasses and for implementers of
			// an interface, and false for a null entry.
			return subsetInterfaceType.IsInstanceOfType(subset);
		}


		private readonly Object[] _defaultSubsets;
		private readonly IObjectCreator _objectCreator;
	}
}
