using System;
using Enterprise.Common.Patterns;

namespace Enterprise.Configuration.Loader
{
	/// <summary>
	/// Gives a subset for the subset types it can handle.
	/// </summary>
	public interface ISubsetsProvider : IHandler<Type, object>
	{
	}
}
