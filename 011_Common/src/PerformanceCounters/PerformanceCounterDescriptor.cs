/*
 * Pairs a counter name with a deferred description lookup, so the description is localized with
 * whichever resource provider is supplied at use time.
 */
using System;

using Enterprise.Common.Localizing;

using PostSharp.Patterns.Contracts;

namespace Common.PerformanceCounters
{
	public sealed class PerformanceCounterDescriptor
	{
		/// <summary>
		/// With no description given, the name itself serves as the description for any provider.
		/// </summary>
		public PerformanceCounterDescriptor([NotNull] string name)
		{
			Name = name;
			DescriptionGetter = _ => name;
		}

		public PerformanceCounterDescriptor(string name, Func<IResourceProvider, string> descriptionGetter)
		{
			Name = name;
			DescriptionGetter = descriptionGetter;
		}

		[NotNull]
		public string Name { get; private set; }

		[NotNull]
		public Func<IResourceProvider, string> DescriptionGetter { get; private set; }

		/// <summary>
		/// Yields text such as PerformanceCounterDescriptor('Name', 'Description'), running the
		/// description lookup with the given provider.
		/// </summary>
		public string ToString(IResourceProvider resourceProvider)
		{
			return string.Format("{0}('{1}', '{2}')", GetType().Name, Name, DescriptionGetter(resourceProvider));
		}
	}
}
