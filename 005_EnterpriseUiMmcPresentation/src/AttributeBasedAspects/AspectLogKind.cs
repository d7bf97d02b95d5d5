namespace Enterprise.Ui.Mmc.Presentation.AttributeBasedAspects
{
    /// <summary>
    /// Whether the console's aspects write the calls and exceptions of the members they mark to the log.
    /// </summary>
    public enum AspectLogKind
    {
        None,
        Logging
    }
}
