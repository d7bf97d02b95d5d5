namespace Enterprise.Ui.Mmc.Presentation.AttributeBasedAspects
{
    /// <summary>
    /// What the console's aspects do with an exception of the member they mark, once it is logged.
    /// </summary>
    public enum AspectPostSharpExceptionStrategy
    {
        /// <summary>The exception is swallowed and the call returns.</summary>
        DoNothing,

        /// <summary>The exception is thrown on to the caller.</summary>
        ThrowExceptionAfterPostSharpLogging
    }
}
