using System;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;

namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    /// <summary>
    /// Makes the steps that run on the given background executer and report on the user interface's.
    /// </summary>
    public class AsyncCommandExecuterFactory
    {
        private readonly IJobExecuter _backgroundExecuter;
        private readonly IUiJobExecuter _uiJobExecuter;

        public AsyncCommandExecuterFactory(IJobExecuter backgroundExecuter, IUiJobExecuter uiJobExecuter)
        {
            _backgroundExecuter = backgroundExecuter;
            _uiJobExecuter = uiJobExecuter;
        }

        public IAsyncCommandExecuter CreateAsyncCommandExecuter(Action action)
        {
            return new AsyncCommandExecuter(action, _backgroundExecuter, _uiJobExecuter);
        }
    }
}
