using System.Collections.Generic;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// The detection contexts stored with an incident, and whether some were left out.
    /// </summary>
    public class DlpDetectionContexts
    {
        public List<DlpDetectionContext> DetectionContexts { get; set; } = new List<DlpDetectionContext>();

        public List<DlpFingerprintDetectionContext> FingerprintDetectionContexts { get; set; } = new List<DlpFingerprintDetectionContext>();

        public bool NotAllDetectionContextsAreStored { get; set; }
    }
}
