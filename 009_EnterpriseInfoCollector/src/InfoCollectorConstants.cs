/*
 * Single shared constant, ArchiveRoot, naming the root location inside an archive.
 */
namespace Enterprise.InfoCollector
{
	public static class InfoCollectorConstants
	{
		public const string ArchiveRoot = "";
	}
}
