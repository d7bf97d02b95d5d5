/*
 * Reports the server's profile status as a single ServerProfileStatus value.
 */
namespace Common.Configuration
{
    public interface IServerProfileStatusProvider
    {
        ServerProfileStatus GetServerProfileStatus();
    }
}
