using System;
using Microsoft.Win32;

namespace Enterprise.Common
{
    /// <summary>
    /// The state of User Account Control, as the registry sets it.
    /// </summary>
    public sealed class UacEnvironment
    {
        private const string PoliciesRegistryPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System";

        /// <summary>
        /// True when EnableLUA is set to a value other than 0.
        /// </summary>
        public bool IsUacEnabled
        {
            get
            {
                using (RegistryKey policiesKey = Registry.LocalMachine.OpenSubKey(PoliciesRegistryPath, false))
                {
                    object enableLua = policiesKey?.GetValue("EnableLUA");
                    return enableLua != null && Convert.ToInt32(enableLua) != 0;
                }
            }
        }
    }
}
