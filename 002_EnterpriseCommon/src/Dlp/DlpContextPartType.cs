namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// What a piece of a detection context is: plain text, a header, the text around a term, a caption, a line
    /// break, or a term found.
    /// </summary>
    public enum DlpContextPartType
    {
        PureText,
        Header,
        AmbientText,
        Caption,
        LineBreak,
        Term
    }
}
