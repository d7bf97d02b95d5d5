using Microsoft.Win32;

namespace Common.ActiveDirectory
{
    /// <summary>
    /// Class that offers some method to make working ith ADAM easier.
    /// </summary>
    public static class AdamHelper
    {
        private const int DefaultAdamPort = 50389;

        /// <summary>
        /// Gets the DC address of local ADAM.
        /// </summary>
        /// <returns>Address to be used for local ADAM</returns>
        public static string GetDcName()
        {
            int port;

            if (!TryGetRegistryStoredAdamLdapPort(out port))
            {
                port = DefaultAdamPort;
            }

            return "localhost:" + port;
        }

        private static bool TryGetRegistryStoredAdamLdapPort(out int port)
        {
            port = 0;

            // The key is opened read-only. A missing key leaves port at 0, which the caller treats
            // as "not found".
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\ADAM_MSExchange\Parameters", false))
            {
                if (key != null)
                {
                    // The cast assumes the value is stored as a DWORD. A value of another registry
                    // type would throw InvalidCastException here.
                    port = (int)key.GetValue("Port LDAP", 0);
                }
            }

            // A stored port of 0 is treated the same as an absent one, so the default port is
            // used.
            return port != 0;
        }
    }
}
