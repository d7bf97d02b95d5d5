using System;
using System.Threading;
using Enterprise.Common.Ui;
using Enterprise.Configuration;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Loads data off the user interface's thread, then applies it on that thread.
    /// </summary>
    public abstract class AsyncDataLoaderBase : ILoader
    {
        private readonly IUiJobExecuter _uiJobExecuter;

        protected AsyncDataLoaderBase(IUiJobExecuter uiJobExecuter)
        {
            _uiJobExecuter = uiJobExecuter;
        }

        /// <summary>
        /// Starts loading on a pool thread; the applier that the load returns is given to the user interface's thread.
        /// </summary>
        public void Load()
        {
            ThreadPool.QueueUserWorkItem(_ => _uiJobExecuter.Add(GetDataApplier()));
        }

        /// <summary>
        /// Loads the data and returns what applies it; the returned action runs on the user interface's thread.
        /// </summary>
        protected abstract Action GetDataApplier();
    }
}
