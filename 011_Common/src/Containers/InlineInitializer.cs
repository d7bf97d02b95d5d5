/*
 * Runs a setup delegate on a value, then returns that value for chaining.
 */
using System;

namespace Common.Containers
{
	public static class InlineInitializer
	{
		public static T Initialize<T>(this T t, Action<T> initialize)
		{
			initialize(t);

			return t;
		}
	}
}
