namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// A stored detection context of an incident, which an <c>IDlpDetectionContextPartsExtractor</c> cuts into parts;
    /// the copy gives none of its fields.
    /// </summary>
    public class DlpDetectionContext
    {
    }
}
