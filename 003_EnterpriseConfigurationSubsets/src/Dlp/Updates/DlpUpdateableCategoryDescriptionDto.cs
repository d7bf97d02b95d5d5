/*
 * Holds one locale's name and its short and full descriptions for an updateable category. XmlType
 * serializes it under the name DlpUpdateableCategoryDescription.
 */
using System;
using System.Xml.Serialization;
using Enterprise.Common.ExtensionAlgorithms;

namespace Enterprise.Configuration.Subsets.Dlp.Updates
{
    [XmlType("DlpUpdateableCategoryDescription")]
    [Serializable]
    public sealed class DlpUpdateableCategoryDescriptionDto
    {
        /// <summary>
        /// Matched against a culture name when categories are converted into compliance categories.
        /// </summary>
        public string LocaleId { get; set; }
        public string Name { get; set; }
        public string ShortDescription { get; set; }
        public string FullDescription { get; set; }
    }
}
