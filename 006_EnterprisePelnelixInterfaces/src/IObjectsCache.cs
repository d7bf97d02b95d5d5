using System;

namespace Enterprise.Pelnelix.Interfaces
{
    /// <summary>
    /// Object cache with binary keys and values.
    /// </summary>
    public interface IObjectsCache
    {
        /// <summary>
        /// Sets the object value to the object key.
        /// </summary>
        /// <param name="key">Object's key.</param>
        /// <param name="value">Object's value.</param>
        /// <param name="secondsToLive">TTL in seconds. Zero means object lifetime is limited by virtue of object cache lifetime.</param>
        void Set(byte[] key, byte[] value, uint secondsToLive);

        /// <summary>
        /// Gets the value by the key.
        /// </summary>
        /// <param name="key">Object's key.</param>
        /// <param name="value">Object's value. Caller must ensure it's safe to write to.</param>
        /// <returns>True if an item with key exists. False if an item with key does not exist.</returns>
        bool Get(byte[] key, out byte[] value);

        /// <summary>
        /// If an item with key exists, the item is deleted from the cache.
        /// </summary>
        /// <param name="key">Key of object to remove.</param>
        void Delete(byte[] key);
    }
}
