/*
 * Declares interop types that match the Windows ACTCTX structure for creating side-by-side
 * activation contexts: a flags enum, a processor enum and the sequential struct.
 */
namespace Enterprise.Common.SideBySide
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Flags combine bitwise; each Valid bit tells native code to read the matching struct field.
    /// </summary>
    [Flags]
    internal enum ContextFlag : uint
    {
        NoneValid = 0,
        ProcessorArchitectureValid = 1,
        LangIdValid = 2,
        AssemblyDirectoryValid = 4,
        ResourceNameValid = 8,
        SetProcessDefault = 16,
        ApplicationNameValid = 32,
        HModuleValid = 128
    }

    internal enum Processor : ushort
    {
        Intel = 0,
        Mips = 1,
        Alpha = 2,
        Ppc = 3,
        Unknown = 4
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct UnmanagedActivationContext
    {
        /// <summary>
        /// CbSize must be set to the struct's marshaled size before native use.
        /// </summary>
        public int CbSize;
        public ContextFlag DwFlags;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string LpSource;
        public Processor WProcessorArchitecture;
        public ushort WLangId;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string LpAssemblyDirectory;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string LpResourceName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string LpApplicationName;
        public IntPtr HModule;
    }
}
