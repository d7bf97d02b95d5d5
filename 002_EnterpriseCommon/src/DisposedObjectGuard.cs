using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Makes an owner's Dispose run its cleanup once, and rejects calls on the owner after that.
    /// </summary>
    public sealed class DisposedObjectGuard
    {
        private readonly object _owner;
        private readonly bool _throwOnRepeatedDispose;
        private readonly object _syncRoot = new object();
        private bool _isDisposed;

        public DisposedObjectGuard(object owner, bool throwOnRepeatedDispose)
        {
            _owner = owner;
            _throwOnRepeatedDispose = throwOnRepeatedDispose;
        }

        /// <summary>
        /// Throws <see cref="ObjectDisposedException"/> once the owner is disposed.
        /// </summary>
        public void CheckDisposedObjectAccess()
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(_owner.GetType().FullName);
            }
        }

        /// <summary>
        /// Runs the cleanup on the first call only; a later call throws when the guard was made
        /// with throwOnRepeatedDispose, and does nothing otherwise.
        /// </summary>
        public void DisposeOnce(Action dispose)
        {
            lock (_syncRoot)
            {
                if (_isDisposed)
                {
                    if (_throwOnRepeatedDispose)
                    {
                        throw new ObjectDisposedException(_owner.GetType().FullName, "The object is already disposed.");
                    }
                    return;
                }
                _isDisposed = true;
            }
            dispose();
        }
    }
}
