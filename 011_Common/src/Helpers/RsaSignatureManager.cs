/*
 * Signs data and checks signatures with 2048-bit RSA over SHA-512, using keys exported as CSP
 * blobs by CreateKeys. Each call imports the given blob into a fresh provider, so no key is kept
 * between calls. Only the shared SHA-512 instance lives with the object, and Dispose releases it.
 */
using System;
using System.Security.Cryptography;
using Enterprise.Common;

namespace Common.Helpers
{
	public sealed class RsaSignatureManager : IDisposable
	{
		private const int KeySize = 2048;
		private readonly SHA512CryptoServiceProvider _sha512CryptoServiceProvider = new SHA512CryptoServiceProvider();

		public byte[] GetSignature(byte[] data, byte[] privateKey)
		{
			using (var rsa = new RSACryptoServiceProvider(KeySize))
			{
				rsa.ImportCspBlob(privateKey);
				return rsa.SignData(data, _sha512CryptoServiceProvider);
			}
		}

		public bool IsValid(byte[] data, byte[] signature, byte[] publicKey)
		{
			using (var rsa = new RSACryptoServiceProvider(KeySize))
			{
				rsa.ImportCspBlob(publicKey);
				return rsa.VerifyData(data, _sha512CryptoServiceProvider, signature);
			}
		}

		public static RsaKeys CreateKeys()
		{
			using (var rsa = new RSACryptoServiceProvider(KeySize))
			{
				byte[] publicKey = rsa.ExportCspBlob(false);
				// The private blob (true) also carries the public parameters, so it can sign; the
				// public blob (false) can only verify.
				byte[] privateKey = rsa.ExportCspBlob(true);
				return new RsaKeys(publicKey, privateKey);
			}
		}

		public void Dispose()
		{
			_sha512CryptoServiceProvider?.Dispose();
		}
	}
}
