using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Enterprise.Common.Threading;

namespace Enterprise.Common.Ui
{
    /// <summary>
    /// Runs jobs on the thread that created it (in the console, the snap-in's thread) through that thread's
    /// synchronization context. A thread that has none yet, or a Windows Forms one, gets a control of its own, which
    /// runs the jobs while the thread pumps its messages (Mono's Windows Forms context sends every job to the thread of
    /// the process's first control).
    /// </summary>
    public sealed class UiJobExecuter : IUiJobExecuter
    {
        private readonly Thread _uiThread;
        private readonly SynchronizationContext _context;
        private readonly ControlSynchronizationContext _ownContext;
        private volatile bool _isDisposed;

        public UiJobExecuter()
        {
            _uiThread = Thread.CurrentThread;
            _context = SynchronizationContext.Current;
            if (_context == null || _context is WindowsFormsSynchronizationContext)
            {
                _context = _ownContext = new ControlSynchronizationContext();
            }
        }

        /// <summary>
        /// Queues the job on the user interface's thread; an exception from it goes up on that thread.
        /// </summary>
        public void Add(Job job)
        {
            ThrowIfDisposed();
            _context.Post(state => job.Action(), null);
        }

        /// <summary>
        /// Runs the action at once on the user interface's thread, or waits there for it; an exception from it
        /// goes up to the caller.
        /// </summary>
        public void Await(Action action)
        {
            ThrowIfDisposed();
            if (Thread.CurrentThread == _uiThread)
            {
                action();
                return;
            }

            _context.Send(state => action(), null);
        }

        /// <summary>
        /// The awaiter, called off the user interface's thread, waits until the action has run and throws what it
        /// threw.
        /// </summary>
        public Action GetJobAwaiter(Action action)
        {
            ThrowIfDisposed();
            var done = new ManualResetEvent(false);
            Exception failure = null;
            _context.Post(state =>
            {
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
                finally
                {
                    done.Set();
                }
            }, null);

            return () =>
            {
                done.WaitOne();
                if (failure != null)
                {
                    ExceptionDispatchInfo.Capture(failure).Throw();
                }
            };
        }

        /// <summary>
        /// Takes no more jobs, and frees the synchronization context that it made itself.
        /// </summary>
        public void Dispose()
        {
            _isDisposed = true;
            if (_ownContext != null)
            {
                _ownContext.Dispose();
            }
        }

        private void ThrowIfDisposed()
        {
            if (_isDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Runs the callbacks on the thread that made it, through a control made there.
        /// </summary>
        private sealed class ControlSynchronizationContext : SynchronizationContext, IDisposable
        {
            private readonly Control _control = new Control();

            public ControlSynchronizationContext()
            {
                _control.CreateControl();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _control.BeginInvoke(d, new[] { state });
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                _control.Invoke(d, new[] { state });
            }

            public void Dispose()
            {
                _control.Dispose();
            }
        }
    }
}
