using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Disposal of objects known by an interface that may or may not be disposable.
    /// </summary>
    public static class DisposableExtensions
    {
        /// <summary>
        /// Disposes the object when it implements <see cref="IDisposable"/>; does nothing otherwise.
        /// </summary>
        public static void DisposeIfDisposable(this object value)
        {
            var disposable = value as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
