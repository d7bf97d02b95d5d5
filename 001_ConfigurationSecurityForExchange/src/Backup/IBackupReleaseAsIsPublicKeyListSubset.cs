using Enterprise.Configuration.Subsets;

namespace Configuration.SecurityForExchange.Backup
{
	/// <summary>
	/// The public keys of the servers' signatures of the backup messages released as is.
	/// </summary>
	public interface IBackupReleaseAsIsPublicKeyListSubset : IItemsSubset<IBackupReleaseAsIsPublicKey>
	{
	}
}
