using System;
using System.DirectoryServices;
using System.Linq;
using System.Reflection;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Reads the values of an attribute as the bytes that the directory holds, over the LDAP client
    /// that Mono's System.DirectoryServices is built on. Mono's DirectoryEntry decodes every value as
    /// UTF-8 text, which loses bytes of octet strings such as msDS-ByteArray (the byte-order mark of
    /// a UTF-16 subset, for one). The client ships with Mono only, so it is loaded by name.
    /// </summary>
    internal static class MonoLdapValuesReader
    {
        private const string LdapClientAssemblyName = "Novell.Directory.Ldap, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";

        /// <summary>
        /// Reads the values of the attribute of the entry's object from the server of the entry's
        /// path, bound anonymously as Mono binds an entry with no user name and password, which is
        /// how <see cref="DirectoryEntryFactory"/> creates them; an attribute the object lacks has
        /// no values.
        /// </summary>
        public static byte[][] ReadBytes(DirectoryEntry entry, string propertyName)
        {
            Assembly ldapClient = Assembly.Load(LdapClientAssemblyName);
            dynamic url = Activator.CreateInstance(ldapClient.GetType("Novell.Directory.Ldap.LdapUrl"), entry.Path);
            dynamic connection = Activator.CreateInstance(ldapClient.GetType("Novell.Directory.Ldap.LdapConnection"));
            try
            {
                connection.Connect(url.Host, url.Port);
                dynamic attribute = connection.Read(url.getDN(), new[] { propertyName }).getAttribute(propertyName);
                return attribute == null
                    ? new byte[0][]
                    : ((sbyte[][])attribute.ByteValueArray).Select(value => Array.ConvertAll(value, octet => (byte)octet)).ToArray();
            }
            finally
            {
                connection.Disconnect();
            }
        }
    }
}
