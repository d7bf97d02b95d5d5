using System;

namespace Enterprise.Pelnelix.Interfaces
{
    /// <summary>
    /// Provides access to memory allocator.
    /// </summary>
    public interface IPelnelixAllocatorFactory
    {
        /// <summary>
        /// Returns pointer to native allocator factory.
        /// </summary>
        /// <returns>Pointer to native allocator factory.</returns>
        IntPtr GetNativeAllocatorFactory();
    }
}
