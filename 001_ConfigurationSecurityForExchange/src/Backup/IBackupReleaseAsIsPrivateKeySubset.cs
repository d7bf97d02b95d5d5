using System.Collections.Generic;

namespace Configuration.SecurityForExchange.Backup
{
	/// <summary>
	/// This server's private key, that signs the backup messages released as is.
	/// </summary>
	public interface IBackupReleaseAsIsPrivateKeySubset
	{
		IList<byte> Key { get; set; }
	}
}
