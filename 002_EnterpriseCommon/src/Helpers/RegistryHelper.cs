using Microsoft.Win32;

namespace Enterprise.Common.Helpers
{
    /// <summary>
    /// Reads values of the registry.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// HKEY_LOCAL_MACHINE as 32-bit programs see it.
        /// </summary>
        public static RegistryKey LocalMachine32
        {
            get { return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32); }
        }

        /// <summary>
        /// The value under the key as text, or null when the key or the value is missing.
        /// </summary>
        public static string GetValue(RegistryKey baseKey, string keyPath, string valueName)
        {
            using (RegistryKey key = baseKey.OpenSubKey(keyPath, false))
            {
                object value = key?.GetValue(valueName);
                return value?.ToString();
            }
        }
    }
}
