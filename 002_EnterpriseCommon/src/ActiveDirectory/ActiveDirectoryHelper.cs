using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;

using Enterprise.Common.Logging;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Reads of Active Directory objects that work on <see cref="DirectoryEntry"/> directly.
    /// </summary>
    public static class ActiveDirectoryHelper
    {
        /// <summary>
        /// Gets the access rules of the entry's discretionary ACL, explicit and inherited, with
        /// the accounts as names where they resolve and as SIDs otherwise. Empty when the security
        /// descriptor cannot be read: the current account may not read it, or, under Mono,
        /// System.DirectoryServices does not implement reading it.
        /// </summary>
        public static IEnumerable<ActiveDirectoryAccessRule> GetPermissions(DirectoryEntry entry)
        {
            // ObjectSecurity is null when the directory does not return the security descriptor.
            var security = ReadObjectSecurity(entry);
            if (security == null)
            {
                return Enumerable.Empty<ActiveDirectoryAccessRule>();
            }

            return security.GetAccessRules(true, true, typeof(NTAccount)).Cast<ActiveDirectoryAccessRule>().ToArray();
        }

        /// <summary>
        /// Gets the entry's security descriptor; null where Mono's DirectoryEntry, which throws
        /// NotImplementedException for it, cannot read it.
        /// </summary>
        private static ActiveDirectorySecurity ReadObjectSecurity(DirectoryEntry entry)
        {
            try
            {
                return entry.ObjectSecurity;
            }
            catch (NotImplementedException)
            {
                return null;
            }
        }

        /// <summary>
        /// Tells whether the domain controller of the resolver answers: its RootDSE is bound and
        /// read. A controller that cannot be bound is logged as a warning and is not available.
        /// </summary>
        public static bool IsDcAvailable(ILdapDcResolver ldapDcResolver, IComponentLogger logger)
        {
            try
            {
                using (var rootDse = ldapDcResolver.ResolveDc("RootDSE".ToLdapPath()))
                {
                    rootDse.RefreshCache();
                    return true;
                }
            }
            catch (Exception exception) when (exception is COMException || exception.GetType().Namespace == "Novell.Directory.Ldap")
            {
                logger.WriteWarning("The domain controller is not available: " + exception.GetType().Name + ": " + exception.Message);
                return false;
            }
        }

        /// <summary>
        /// Escapes a value to stand in a distinguished name, as in "CN=" + value (RFC 4514): the
        /// characters , + " \ &lt; &gt; ; = and a leading space or # and a trailing space get a
        /// backslash.
        /// </summary>
        public static string EscapeLdapString(this string value)
        {
            var escaped = new System.Text.StringBuilder(value.Length);
            for (var i = 0; i < value.Length; i++)
            {
                var character = value[i];
                if (",+\"\\<>;=".IndexOf(character) >= 0
                    || (i == 0 && (character == ' ' || character == '#'))
                    || (i == value.Length - 1 && character == ' '))
                {
                    escaped.Append('\\');
                }

                escaped.Append(character);
            }

            return escaped.ToString();
        }
    }
}
