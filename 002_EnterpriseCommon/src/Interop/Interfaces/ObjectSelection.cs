using System;

namespace Enterprise.Common.Interop.Interfaces
{
    /// <summary>
    /// One object chosen in the directory object picker: its name, its directory class and its GUID.
    /// </summary>
    public sealed class ObjectSelection
    {
        public ObjectSelection(string name, string objectClass, Guid objectGuid)
        {
            Name = name;
            ObjectClass = objectClass;
            ObjectGuid = objectGuid;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The object's directory class, e.g. "user" or "group".
        /// </summary>
        public string ObjectClass { get; private set; }

        public Guid ObjectGuid { get; private set; }
    }
}
