using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Enterprise.Configuration.Subsets.Dlp;

namespace Enterprise.Scanning.Common.Dlp.Fingerprinting
{
    /// <summary>
    /// A quote fingerprint category's settings: a text matches when it holds at least the threshold of the documents'
    /// hashes.
    /// </summary>
    [DataContract]
    public sealed class QuoteFingerprintCategorySettings : FingerprintCategorySettings
    {
        public QuoteFingerprintCategorySettings(Guid categoryId, string name, string comment, int detectionThresholdInHashesCount,
            IList<IDlpFingerprintInputFile> files)
            : base(categoryId, name, comment, files)
        {
            DetectionThresholdInHashesCount = detectionThresholdInHashesCount;
        }

        [DataMember]
        public int DetectionThresholdInHashesCount { get; private set; }
    }
}
