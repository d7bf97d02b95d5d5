/*
 * Holds a public and a private RSA key as byte arrays, in the form produced by
 * RsaSignatureManager.CreateKeys.
 */
namespace Common.Helpers
{
	public sealed class RsaKeys
	{
		public RsaKeys(byte[] publicKey, byte[] privateKey)
		{
			PublicKey = publicKey;
			PrivateKey = privateKey;
		}

		public byte[] PublicKey { get; }

		public byte[] PrivateKey { get; }
	}
}
