using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Enterprise.Configuration.Subsets.Dlp;

namespace Enterprise.Scanning.Common.Dlp.Fingerprinting
{
    /// <summary>
    /// The settings of a fingerprint category that the console sends to the DLP server: its name, comment and the
    /// documents it was made from.
    /// </summary>
    [DataContract]
    public abstract class FingerprintCategorySettings
    {
        protected FingerprintCategorySettings(Guid categoryId, string name, string comment, IList<IDlpFingerprintInputFile> files)
        {
            CategoryId = categoryId;
            Name = name;
            Comment = comment;
            Files = files;
        }

        [DataMember]
        public Guid CategoryId { get; private set; }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public string Comment { get; private set; }

        [DataMember]
        public IList<IDlpFingerprintInputFile> Files { get; private set; }
    }
}
