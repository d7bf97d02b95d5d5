namespace Enterprise.Common.Utilities
{
    using System.Runtime.InteropServices;

    /// <summary>Represents a FILETIME.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct FileTime
    {
        /// <summary>Specifies the time's lower 32 bits.</summary>
        public uint LowDateTime;
        /// <summary>Specifies the time's higher 32 bits.</summary>
        public uint HighDateTime;
    }
}
