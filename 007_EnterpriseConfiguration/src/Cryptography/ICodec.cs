namespace Enterprise.Configuration.Cryptography
{
	/// <summary>
	/// Encodes the bytes of a stored subset and decodes them back.
	/// </summary>
	public interface ICodec
	{
		byte[] Encode(byte[] data);

		byte[] Decode(byte[] data);
	}
}
