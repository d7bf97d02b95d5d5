using System;
using System.Runtime.InteropServices;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace Enterprise.Common.Interop
{
    /// <summary>
    /// The COM IStream interface, with its counts as the unsigned values of the native declaration and its flags
    /// as enums. The members stand in their native order.
    /// </summary>
    [ComImport]
    [Guid("0000000c-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStream
    {
        void Read([Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] buffer, uint count, out uint bytesRead);

        void Write([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] buffer, uint count, IntPtr bytesWrittenPtr);

        void Seek(long offset, uint origin, IntPtr newPositionPtr);

        void SetSize(long value);

        void CopyTo(IStream stream, long count, IntPtr bytesReadPtr, IntPtr bytesWrittenPtr);

        void Commit(StorageCommitConditions commitFlags);

        void Revert();

        void LockRegion(long offset, long count, uint lockType);

        void UnlockRegion(long offset, long count, uint lockType);

        void Stat(out STATSTG statstg, StorageStatisticalDataFlag statFlag);

        void Clone(out IStream stream);
    }

    /// <summary>
    /// The STGC flags: how <see cref="IStream.Commit"/> commits.
    /// </summary>
    [Flags]
    public enum StorageCommitConditions : uint
    {
        Default = 0,
        Overwrite = 1,
        OnlyIfCurrent = 2,
        DangerouslyCommitMerelyToDiskCache = 4,
        Consolidate = 8
    }

    /// <summary>
    /// The STATFLAG values: whether <see cref="IStream.Stat"/> fills in the name.
    /// </summary>
    public enum StorageStatisticalDataFlag : uint
    {
        Default = 0,
        NoName = 1,
        NoOpen = 2
    }
}
