/*
 * Creates an instance of a named type from one fixed optional assembly, or returns null.
 */
using System;

using Enterprise.Common;

namespace Common.Containers
{
	public static class OptionalContainerLoader
	{
		[return: NullIsOk]
		public static object Load(string optionalContainerTypeName, params object[] containerConstructorArguments)
		{
			var type = Type.GetType(optionalContainerTypeName + ", Renvilia.Containers.ReactiveTests.Optional, Version=0.0.0.0, Culture=neutral, PublicKeyToken=b7b31c87874abe07");
			// If the assembly or type is not found, Type.GetType returns null, so the result is
			// null.
			if (type == null)
			{
				return null;
			}
			// Activator picks the constructor that matches the given arguments.
			return Activator.CreateInstance(type, containerConstructorArguments);
		}
	}
}
