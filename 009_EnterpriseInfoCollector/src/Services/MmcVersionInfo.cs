using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Enterprise.InfoCollector.Services
{
	/// <summary>
	/// MMC's COM class that reports its version; the runtime forwards its member to the COM object.
	/// </summary>
	[ComImport]
	[Guid("D6FEDB1D-CF21-4BD9-AF3B-C5468E9C6684")]
	public class MmcVersionInfo : IMmcVersionInfo
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetMmcVersion(ref int versionMajor, ref int versionMinor);
	}
}
