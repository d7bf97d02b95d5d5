namespace Enterprise.Common.Utilities
{
    /// <summary>
    /// Sizes in binary units.
    /// </summary>
    public static class BytesCalculator
    {
        public static long ConvertMegabytesToBytes(int megabytes)
        {
            return megabytes * 1024L * 1024L;
        }
    }
}
