/*
 * Stores named byte arrays in the directory: each subset name maps to an object of class
 * msDS-App-Configuration directly under the base path, and the bytes live in that object's
 * msDS-ByteArray attribute. The three public methods build the same LdapObject path from those
 * parts. Reads open it with CreationFlag.Open, while writes use OpenOrCreate, so the first write
 * of a name is what makes its object. A COMException from the directory layer is rethrown as
 * ActiveDirectoryException with the original as inner exception; other exceptions pass through
 * unchanged.
 */
using ClusterAwareness.ActiveDirectory;
using ClusterAwareness.ActiveDirectoryServices;
using Enterprise.Common;
using System;
using System.DirectoryServices;
using System.Runtime.InteropServices;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public class ActiveDirectoryNamedDataStorage : IActiveDirectoryNamedDataStorage
    {
        protected const string StorageClassName = "msDS-App-Configuration";
        protected const string StorageAttributeName = "msDS-ByteArray";

        public ActiveDirectoryNamedDataStorage(string baseObjectPath, IActiveDirectoryServices activeDirectoryServices)
        {
            Guard.CheckNotEmpty(baseObjectPath, "baseObjectPath");
            Guard.CheckNotNull(activeDirectoryServices, "activeDirectoryServices");

            BaseObjectPath = baseObjectPath;
            ActiveDirectoryServices = activeDirectoryServices;
        }

        public bool HasSubset(string subsetName)
        {
            try
            {
                var path = new LdapObject(BaseObjectPath, StorageClassName, subsetName);
                var existingObject = ActiveDirectoryServices.GetObject(path, CreationFlag.Open);
                object _;
                // True only when the byte attribute is present, so an object that exists without
                // it still counts as no subset; the value itself is discarded.
                return existingObject.Attributes.TryGetValue(StorageAttributeName, out _);
            }
            catch (COMException exception)
            {
                throw ConvertExceptionToActiveDirectoryException(exception);
            }
        }

        public byte[] GetSubsetData(string subsetName)
        {
            try
            {
                var path = new LdapObject(BaseObjectPath, StorageClassName, subsetName);
                var existingObject = ActiveDirectoryServices.GetObject(path, CreationFlag.Open);
                // A missing attribute raises InvalidOperationException inside this call, which is
                // not a COMException and so reaches the caller without being rewrapped.
                return GetDataFromObjectItself(existingObject);
            }
            catch (COMException exception)
            {
                throw ConvertExceptionToActiveDirectoryException(exception);
            }
        }

        public void SetSubsetData(string subsetName, byte[] value)
        {
            try
            {
                var path = new LdapObject(BaseObjectPath, StorageClassName, subsetName);
                var existingObject = ActiveDirectoryServices.GetObject(path, CreationFlag.OpenOrCreate);
                existingObject.Attributes[StorageAttributeName] = value;
            }
            catch (COMException exception)
            {
                throw ConvertExceptionToActiveDirectoryException(exception);
            }
        }

        protected string BaseObjectPath { get; private set; }

        protected IActiveDirectoryServices ActiveDirectoryServices { get; private set; }

        /// <summary>
        /// Protected so derived classes can read bytes from a directory object they already hold.
        /// The stored value is cast directly, so a value of any other type throws
        /// InvalidCastException.
        /// </summary>
        protected static byte[] GetDataFromObjectItself(IActiveDirectoryObject activeDirectoryStorage)
        {
            object value;
            if (activeDirectoryStorage.Attributes.TryGetValue(StorageAttributeName, out value) == false)
            {
                throw new InvalidOperationException("can't find object in object store");
            }

            return (byte[])value;
        }

        private static ActiveDirectoryException ConvertExceptionToActiveDirectoryException(Exception exception)
        {
            // The directory message text is copied and the original exception kept as
            // InnerException, so the COM error details stay reachable.
            return new ActiveDirectoryException(exception.Message, exception);
        }
    }
}
