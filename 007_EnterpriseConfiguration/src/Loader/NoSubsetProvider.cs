/*
 * Provider that declines every type; its GuardedHandle throws NotSupportedException if it is ever
 * invoked.
 */
using System;
using Enterprise.Common.Patterns;

namespace Enterprise.Configuration.Loader
{
	public sealed class NoSubsetProvider : HandlerBase<Type, object>, ISubsetsProvider
	{
		public override Boolean CanHandle(Type item)
		{
			return false;
		}

		protected override object GuardedHandle(Type item)
		{
			throw new NotSupportedException();
		}
	}
}
