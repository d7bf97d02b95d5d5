/*
 * Reports ServerProfileStatus.DisabledProfile on every call, holding no state and reading no
 * configuration.
 */
namespace Common.Configuration
{
	public sealed class AlwaysOutOfProfileStatusProvider : IServerProfileStatusProvider
	{
		public ServerProfileStatus GetServerProfileStatus()
		{
			return ServerProfileStatus.DisabledProfile;
		}
	}
}
