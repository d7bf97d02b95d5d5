using System;

namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    /// <summary>
    /// A step that runs away from the user interface's thread and tells, on that thread, that it has run or how it
    /// failed.
    /// </summary>
    public interface IAsyncCommandExecuter
    {
        void Execute(Action onCompleted, Action<Exception> onFailed);
    }
}
