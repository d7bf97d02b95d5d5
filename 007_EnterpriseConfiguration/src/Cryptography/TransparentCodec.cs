namespace Enterprise.Configuration.Cryptography
{
	/// <summary>
	/// Stores subsets as they are: the bytes pass through unchanged.
	/// </summary>
	public sealed class TransparentCodec : ICodec
	{
		public byte[] Encode(byte[] data)
		{
			return data;
		}

		public byte[] Decode(byte[] data)
		{
			return data;
		}
	}
}
