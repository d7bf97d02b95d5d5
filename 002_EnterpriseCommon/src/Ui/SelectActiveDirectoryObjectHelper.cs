using System;
using System.Linq;
using Enterprise.Common.Interop.Interfaces;

namespace Enterprise.Common.Ui
{
    /// <summary>
    /// Reads what the product keeps of an object chosen in the directory object picker.
    /// </summary>
    public static class SelectActiveDirectoryObjectHelper
    {
        /// <summary>
        /// The directory classes whose objects hold others (a group its members, an organizational unit its objects).
        /// </summary>
        private static readonly string[] ContainerClasses = { "group", "organizationalUnit" };

        public static Guid GetGuid(ObjectSelection selection)
        {
            return selection.ObjectGuid;
        }

        public static bool IsContainer(ObjectSelection selection)
        {
            return ContainerClasses.Contains(selection.ObjectClass, StringComparer.OrdinalIgnoreCase);
        }
    }
}
