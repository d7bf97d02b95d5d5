/*
 * COM interface bound by its GUID over IUnknown; GetMmcVersion returns the major and minor version
 * through ref integers.
 */
using System;
using System.Runtime.InteropServices;

namespace Enterprise.InfoCollector.Services
{

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("A8D2C5FE-CDCB-4b9d-BDE5-A27343FF54BC")]
	public interface IMmcVersionInfo
	{
		void GetMmcVersion(ref int versionMajor, ref int versionMinor);
	}
}
