/*
 * An updateable category identified by Guid, carrying a collection of description entries.
 */
using System;
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp.Updates
{
    public interface IDlpUpdateableCategory
    {
        Guid Id { get; set; }
        ICollection<IDlpUpdateableCategoryDescription> Description { get; set; }
    }
}
