/*
 * Serializable shape that DlpUpdateDescriptionProvider deserializes from the update description
 * XML. It holds a version, the updateable categories, and the package and module file names.
 */
using System;
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp.Updates
{
    [Serializable]
    public class DlpUpdateDescription
    {
        public int Version { get; set; }
        public List<DlpUpdateableCategoryDto> Categories { get; set; }
        public string[] PackageFileNames { get; set; }
        public string[] ModuleFileNames { get; set; }
    }
}
