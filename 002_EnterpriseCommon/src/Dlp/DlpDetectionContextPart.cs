namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// A piece of a detection context: its kind, its text and, for a term, the subcategories it was found for.
    /// </summary>
    public class DlpDetectionContextPart
    {
        public DlpContextPartType DlpContextPartType { get; set; }

        public string Text { get; set; }

        public string DetectedSubcategories { get; set; }
    }
}
