namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// A stored detection context of an incident, which an <c>IDlpDetectionContextPartsExtractor</c> cuts into parts:
    /// where the data was found (its caption) and the text around it.
    /// </summary>
    public class DlpDetectionContext
    {
        public string Caption { get; set; }

        public string Text { get; set; }
    }
}
