/*
 * Makes sure this server has a backup release-as-is RSA key pair. The public key is kept in the
 * shared list under the server id, and the private key in its own subset. A missing list entry is
 * created, and a fresh pair is generated when either key is empty.
 */
using System.Linq;
using Configuration.SecurityForExchange.Backup;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Logging;
using Enterprise.Configuration;

namespace Common.Helpers
{
	public sealed class ReleaseAsIsKeysInitializer
	{
		private readonly IConfigurationManager _configurationManager;
		private readonly IObjectCreator _objectCreator;
		private readonly IComponentLogger _logger;
		private readonly string _serverId;

		public ReleaseAsIsKeysInitializer(IConfigurationManager configurationManager, IObjectCreator objectCreator, IComponentLogger logger, string serverId)
		{
			_configurationManager = configurationManager;
			_objectCreator = objectCreator;
			_logger = logger;
			_serverId = serverId;
		}

		public void Initialize()
		{
			IBackupReleaseAsIsPublicKeyListSubset releaseAsIsPublicKeyListSubset =
				_configurationManager.Load<IBackupReleaseAsIsPublicKeyListSubset>();
			IBackupReleaseAsIsPublicKey serverPublicKey =
				releaseAsIsPublicKeyListSubset.Items.SingleOrDefault(key => key.ServerId.EqualsIgnoreCase(_serverId));
			if (serverPublicKey == null)
			{
				serverPublicKey = _objectCreator.CreateObject<IBackupReleaseAsIsPublicKey>();
				serverPublicKey.ServerId = _serverId;
				releaseAsIsPublicKeyListSubset.Items.Add(serverPublicKey);
			}

			IBackupReleaseAsIsPrivateKeySubset privateKeySubset =
				_configurationManager.Load<IBackupReleaseAsIsPrivateKeySubset>();
			// Both halves are replaced even when only one is empty, which keeps the listed public
			// key paired with the stored private key.
			if (serverPublicKey.Key.IsEmpty() || privateKeySubset.Key.IsEmpty())
			{
				RsaKeys keys = RsaSignatureManager.CreateKeys();

				serverPublicKey.Key.ReplaceContentWithRange(keys.PublicKey);
				privateKeySubset.Key.ReplaceContentWithRange(keys.PrivateKey);

				// The subsets are saved only in this branch, so a run that finds both keys in
				// place writes nothing.
				_configurationManager.Save(releaseAsIsPublicKeyListSubset);
				_configurationManager.Save(privateKeySubset);

				_logger.WriteInformation("Backup release as is keys were updated.");
			}
		}
	}
}
