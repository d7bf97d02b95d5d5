using System.Runtime.InteropServices;

namespace Enterprise.InfoCollector.Services
{
	/// <summary>
	/// MMC's COM class that reports its version through <see cref="IMmcVersionInfo"/>.
	/// </summary>
	[ComImport]
	[Guid("D6FEDB1D-CF21-4BD9-AF3B-C5468E9C6684")]
	public class MmcVersionInfo
	{
	}
}
