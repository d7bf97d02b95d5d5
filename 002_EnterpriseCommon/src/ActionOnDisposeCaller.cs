using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Calls the given action when disposed.
    /// </summary>
    public sealed class ActionOnDisposeCaller : IDisposable
    {
        private readonly Action _action;

        public ActionOnDisposeCaller(Action action)
        {
            _action = action;
        }

        public void Dispose()
        {
            _action();
        }
    }
}
