namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    /// <summary>
    /// Runs an operation in the background while the console shows its progress, then runs the action that
    /// the operation returns on the UI thread.
    /// </summary>
    public interface ITrackableAsyncOperationPerformer
    {
        void Execute(AsyncOperation operation);
    }
}
