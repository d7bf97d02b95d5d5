using System.Collections.Generic;

namespace Configuration.SecurityForExchange.Backup
{
	/// <summary>
	/// The public key of a server's signatures of the backup messages released as is.
	/// </summary>
	public interface IBackupReleaseAsIsPublicKey
	{
		string ServerId { get; set; }

		IList<byte> Key { get; set; }
	}
}
