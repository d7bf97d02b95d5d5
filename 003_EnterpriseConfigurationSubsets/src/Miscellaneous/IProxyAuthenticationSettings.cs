/*
 * Proxy credentials; both the login and the password carry the SensitiveInformation attribute.
 */
using Enterprise.Common;

namespace Enterprise.Configuration.Subsets.Miscellaneous
{
    public interface IProxyAuthenticationSettings
    {
        [SensitiveInformation]
        string Login { get; set; }
        [SensitiveInformation]
        string Password { get; set; }
    }
}
