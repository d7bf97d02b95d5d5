using System;

namespace Enterprise.Configuration.Cryptography
{
	/// <summary>
	/// Refuses to encode or decode: the storage that uses it keeps no subsets of this kind.
	/// </summary>
	public sealed class NotSupportedCodec : ICodec
	{
		public byte[] Encode(byte[] data)
		{
			throw new NotSupportedException("This storage does not keep encrypted subsets.");
		}

		public byte[] Decode(byte[] data)
		{
			throw new NotSupportedException("This storage does not keep encrypted subsets.");
		}
	}
}
