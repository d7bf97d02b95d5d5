using System;
using System.Collections.Generic;

namespace Enterprise.Configuration.SubsetTraits
{
	/// <summary>
	/// The catalogue of subset descriptions, one per subset interface.
	/// </summary>
	public interface ISubsetDescriptionProvider : IEnumerable<SubsetDescription>
	{
		SubsetDescription this[Type subsetType] { get; }
	}
}
