/*
 * Declares a callback invoked when Active Directory becomes available.
 */
namespace Common.ActiveDirectoryConfigurationStorage
{
	public interface IActiveDirectoryStatusManager
	{
		void OnActiveDirectoryBecameAvailable();
	}
}
