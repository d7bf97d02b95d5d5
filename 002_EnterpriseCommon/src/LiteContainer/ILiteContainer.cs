using System;

namespace Enterprise.Common.LiteContainer
{
    /// <summary>
    /// A container of objects: disposing it disposes the objects that it made.
    /// </summary>
    public interface ILiteContainer : ILiteContainerContentManager, IDisposable
    {
    }
}
