/*
 * Looks up a directory user by email address and returns an ActiveDirectoryUser.
 */
using Enterprise.Common.ActiveDirectory;

namespace Common.ActiveDirectoryProviders
{
    public interface IActiveDirectoryUserProvider
    {
        ActiveDirectoryUser GetUserByEmail(string email);
    }
}
