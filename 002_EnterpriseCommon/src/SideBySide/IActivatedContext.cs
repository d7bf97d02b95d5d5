/*
 * Handle for an active context that can be deactivated or disposed.
 */
namespace Enterprise.Common.SideBySide
{
    using System;

    public interface IActivatedContext : IDisposable
    {
        void Deactivate();
    }
}
