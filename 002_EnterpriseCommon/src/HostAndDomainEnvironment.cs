using System.Net.NetworkInformation;

namespace Enterprise.Common
{
    /// <summary>
    /// Names of this machine and of its domain.
    /// </summary>
    public static class HostAndDomainEnvironment
    {
        /// <summary>
        /// The fully qualified name of the machine: its host name, followed by its domain when it has one.
        /// </summary>
        public static string FullMachineName
        {
            get
            {
                IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
                return properties.DomainName.IsNotBlank() && properties.DomainName != "(none)"
                    ? properties.HostName + "." + properties.DomainName
                    : properties.HostName;
            }
        }
    }
}
