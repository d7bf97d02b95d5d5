namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    /// <summary>
    /// How the user can end a background operation before it completes.
    /// </summary>
    public enum OperationCancellationMode
    {
        /// <summary>
        /// The operation is left at once; what it returns is not run.
        /// </summary>
        Immediate,

        /// <summary>
        /// The operation is asked to stop through <see cref="IOperationTracker.ShouldStop"/> and ends itself.
        /// </summary>
        Stoppable,

        /// <summary>
        /// The user may cancel the operation while it runs.
        /// </summary>
        Cancelable
    }
}
