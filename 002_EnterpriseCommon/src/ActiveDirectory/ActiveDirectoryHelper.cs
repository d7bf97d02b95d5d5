using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Security.Principal;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Reads of Active Directory objects that work on <see cref="DirectoryEntry"/> directly.
    /// </summary>
    public static class ActiveDirectoryHelper
    {
        /// <summary>
        /// Gets the access rules of the entry's discretionary ACL, explicit and inherited, with
        /// the accounts as names where they resolve and as SIDs otherwise. Empty when the current
        /// account may not read the security descriptor.
        /// </summary>
        public static IEnumerable<ActiveDirectoryAccessRule> GetPermissions(DirectoryEntry entry)
        {
            // ObjectSecurity is null when the directory does not return the security descriptor.
            var security = entry.ObjectSecurity;
            if (security == null)
            {
                return Enumerable.Empty<ActiveDirectoryAccessRule>();
            }

            return security.GetAccessRules(true, true, typeof(NTAccount)).Cast<ActiveDirectoryAccessRule>().ToArray();
        }
    }
}
