/*
 * Disposable context whose Activate call returns a handle that undoes the activation.
 */
namespace Enterprise.Common.SideBySide
{
    using System;

    public interface IActivationContext : IDisposable
    {
        IActivatedContext Activate();
    }
}
