/*
 * Describes an updateable category, serialized as DlpUpdateableCategory. It holds an Id, one
 * description per locale and a recursive list of child categories.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Enterprise.Configuration.Subsets.Dlp.Updates
{
    [XmlType("DlpUpdateableCategory")]
    [Serializable]
    public sealed class DlpUpdateableCategoryDto
    {
        public Guid Id { get; set; }
        public List<DlpUpdateableCategoryDescriptionDto> Description { get; set; }
        /// <summary>
        /// Conversion reads only two levels of this tree, so children of children are ignored.
        /// </summary>
        public List<DlpUpdateableCategoryDto> Categories { get; set; }
    }
}
