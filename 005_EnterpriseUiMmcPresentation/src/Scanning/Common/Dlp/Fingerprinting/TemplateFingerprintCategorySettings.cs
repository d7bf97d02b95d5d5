using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Enterprise.Configuration.Subsets.Dlp;

namespace Enterprise.Scanning.Common.Dlp.Fingerprinting
{
    /// <summary>
    /// A template fingerprint category's settings: a document matches when it resembles a template by a share between
    /// the two percentages.
    /// </summary>
    [DataContract]
    public sealed class TemplateFingerprintCategorySettings : FingerprintCategorySettings
    {
        public TemplateFingerprintCategorySettings(Guid categoryId, string name, string comment, int matchingMinPercent,
            int matchingMaxPercent, IList<IDlpFingerprintInputFile> files)
            : base(categoryId, name, comment, files)
        {
            MatchingMinPercent = matchingMinPercent;
            MatchingMaxPercent = matchingMaxPercent;
        }

        [DataMember]
        public int MatchingMinPercent { get; private set; }

        [DataMember]
        public int MatchingMaxPercent { get; private set; }
    }
}
