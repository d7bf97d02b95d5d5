using Microsoft.Win32;

namespace Enterprise.Common
{
    /// <summary>
    /// Reads the registration of one Windows service.
    /// </summary>
    public sealed class ServiceManager
    {
        private const string ServicesRegistryPath = @"SYSTEM\CurrentControlSet\Services\";
        private readonly string _serviceName;

        public ServiceManager(string serviceName)
        {
            _serviceName = serviceName;
        }

        /// <summary>
        /// Gives the account that the service runs under; false when no such service is registered.
        /// </summary>
        public bool TryGetServiceAccountLogin(out string serviceAccountLogin)
        {
            using (RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(ServicesRegistryPath + _serviceName, false))
            {
                serviceAccountLogin = serviceKey?.GetValue("ObjectName") as string;
                return serviceAccountLogin != null;
            }
        }
    }
}
