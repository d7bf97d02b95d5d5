/*
 * KavHost operations; Activator passes each member's ordinal as its dispatch ID, so member order
 * matters.
 */
namespace Common.Interop
{
	public enum KavHostMethodType
	{
		ActivateManifestAndCreateObject,
		ActivateManifest,
		CreateObjectFromClsid,
		GetProcessId
	}
}
