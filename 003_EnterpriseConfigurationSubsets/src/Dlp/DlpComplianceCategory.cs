/*
 * Holds a compliance category's id, name and short and full descriptions, and the sealed subclass
 * adds a collection of child categories, so categories can nest.
 */
using System;
using System.Collections.ObjectModel;

namespace Enterprise.Configuration.Subsets.Dlp
{
	public sealed class DlpSubcategorizedComplianceCategory :
		DlpComplianceCategory
	{
		public DlpSubcategorizedComplianceCategory(Guid id, string name, string shortDescription, string fullDescription)
			: base(id, name, shortDescription, fullDescription)
		{
			// Starts as an empty collection, so callers can add children without a null check. The
			// private setter means outside code cannot replace the collection instance.
			this.Subcategories = new Collection<DlpComplianceCategory>();
		}

		public System.Collections.Generic.ICollection<DlpComplianceCategory> Subcategories { get; private set; }
	}

	public class DlpComplianceCategory : IDlpCategory
	{
		public DlpComplianceCategory(Guid id, string name, string shortDescription, string fullDescription)
		{
			this.Id = id;
			this.Name = name;
			this.ShortDescription = shortDescription;
			this.FullDescription = fullDescription;
		}

		public string ShortDescription { get; private set; }

		public string FullDescription { get; private set; }

		/// <summary>
		/// Unlike the two descriptions, Id and Name can still be changed after construction.
		/// </summary>
		public System.Guid Id { get; set; }

		public string Name { get; set; }
	}
}
