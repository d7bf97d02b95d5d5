using System;
using Enterprise.Common.Logging;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Polls something each period, the first time one period after <see cref="StartJob"/>, until it is disposed.
    /// A failed poll is written to the logger, when there is one, and the next poll runs as planned.
    /// </summary>
    public abstract class Daemon : IDisposable
    {
        private readonly object _sync = new object();
        private readonly IDelayedJobExecuter _delayedJobExecuter;
        private readonly IComponentLogger _logger;
        private readonly string _name;
        private ICancelableDelayedJob _job;
        private bool _isDisposed;

        protected Daemon(IDelayedJobExecuter delayedJobExecuter)
            : this(delayedJobExecuter, null, string.Empty)
        {
        }

        protected Daemon(IDelayedJobExecuter delayedJobExecuter, IComponentLogger logger, string name)
        {
            Guard.CheckNotNull(delayedJobExecuter, "delayedJobExecuter");
            _delayedJobExecuter = delayedJobExecuter;
            _logger = logger;
            _name = name;
        }

        /// <summary>
        /// The time between two polls.
        /// </summary>
        protected abstract TimeSpan PollPeriod { get; }

        public void Dispose()
        {
            lock (_sync)
            {
                if (_isDisposed)
                {
                    return;
                }

                _isDisposed = true;
                if (_job != null)
                {
                    _job.Cancel();
                }
            }

            OnDisposed();
        }

        /// <summary>
        /// Starts polling; a daemon polls once started only, and is started once.
        /// </summary>
        protected void StartJob()
        {
            lock (_sync)
            {
                Guard.CheckFalse(_job != null, "The daemon is started already");
                if (!_isDisposed)
                {
                    _job = _delayedJobExecuter.StartPeriodicJob(PollPeriod, PollSafely);
                }
            }
        }

        protected abstract void Poll();

        /// <summary>
        /// Called once the daemon is disposed and polls no more.
        /// </summary>
        protected virtual void OnDisposed()
        {
        }

        private void PollSafely()
        {
            if (_logger == null)
            {
                Poll();
                return;
            }

            ExceptionHandling.CriticalExceptionSafeHandle(
                Poll,
                exception => _logger.Write(EventSeverity.Error, string.Format("{0} poll failed: {1}", string.IsNullOrEmpty(_name) ? GetType().Name : _name, ExceptionHandling.ConvertToString(exception))));
        }
    }
}
