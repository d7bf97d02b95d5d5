using System;

namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    /// <summary>
    /// A step with nothing to do: it has run as soon as it is executed.
    /// </summary>
    public sealed class EmptyAsyncCommand : IAsyncCommandExecuter
    {
        public void Execute(Action onCompleted, Action<Exception> onFailed)
        {
            onCompleted();
        }
    }
}
