namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// A stored detection context of a fingerprint category's incident, which an
    /// <c>IDlpDetectionContextPartsExtractor</c> cuts into parts: the fingerprinted document matched (its caption) and
    /// the matching text.
    /// </summary>
    public class DlpFingerprintDetectionContext
    {
        public string Caption { get; set; }

        public string Text { get; set; }
    }
}
