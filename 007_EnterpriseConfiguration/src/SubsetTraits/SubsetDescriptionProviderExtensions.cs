/*
 * Finds the subset type whose short Type.Name matches the given name under EqualsIgnoreCase.
 * Single throws when no description matches, or when two types share that short name even in
 * different namespaces.
 */
using System;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.ExtensionAlgorithms;

namespace Enterprise.Configuration.SubsetTraits
{
	public static class SubsetDescriptionProviderExtensions
	{
		public static Type GetSubsetType(this SubsetDescriptionProviderBase subsetDescriptionProvider, String typeName)
		{
			return subsetDescriptionProvider.Single(subsetDescription => subsetDescription.Type.Name.EqualsIgnoreCase(typeName)).Type;
		}
	}
}
