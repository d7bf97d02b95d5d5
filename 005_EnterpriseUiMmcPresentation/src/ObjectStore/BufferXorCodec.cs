namespace Enterprise.ObjectStore
{
    /// <summary>
    /// Codes a buffer by XOR with a key byte; coding twice gives the buffer back, so the one method both encodes
    /// and decodes. The product's key is not in the copy: streams coded here are read back here.
    /// </summary>
    public sealed class BufferXorCodec
    {
        private const byte Key = 0x5A;

        public void Code(byte[] buffer, int offset, int count)
        {
            for (var i = offset; i < offset + count; i++)
            {
                buffer[i] ^= Key;
            }
        }
    }
}
