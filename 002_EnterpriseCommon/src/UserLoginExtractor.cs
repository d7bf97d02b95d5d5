using System.Security.Principal;
using System.ServiceModel;

namespace Enterprise.Common
{
    /// <summary>
    /// The login of the user on whose behalf the code runs.
    /// </summary>
    public static class UserLoginExtractor
    {
        /// <summary>
        /// The login of the caller of the current WCF operation: its Windows account when it was authenticated by
        /// Windows, else its primary identity; outside a WCF operation, the account of this process.
        /// </summary>
        public static string GetWcfUserLogin()
        {
            ServiceSecurityContext securityContext = ServiceSecurityContext.Current;
            if (securityContext == null)
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    return identity.Name;
                }
            }

            return securityContext.WindowsIdentity != null && !securityContext.WindowsIdentity.IsAnonymous
                ? securityContext.WindowsIdentity.Name
                : securityContext.PrimaryIdentity.Name;
        }

        /// <summary>
        /// The login of the Windows account that the current thread runs as (the impersonated one, if any).
        /// </summary>
        public static string GetCurrentWindowsIdentityLogin()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                return identity.Name;
            }
        }
    }
}
