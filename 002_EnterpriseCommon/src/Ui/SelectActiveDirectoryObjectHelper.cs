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

        /// <summary>
        /// Opens the picker and passes on the user chosen in it (the first, when several were); nothing is passed on
        /// when the picker was cancelled.
        /// </summary>
        public static void SelectAdUser(IAdObjectPicker adObjectPicker, Action<ObjectSelection> userSelected)
        {
            ObjectSelection user = adObjectPicker.PickObjects().FirstOrDefault();
            if (user != null)
            {
                userSelected(user);
            }
        }
    }
}
