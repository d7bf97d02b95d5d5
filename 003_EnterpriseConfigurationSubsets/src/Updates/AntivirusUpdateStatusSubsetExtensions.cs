/*
 * Returns the record count for display only when the status is consistent, and null otherwise.
 */
namespace Enterprise.Configuration.Subsets.Updates
{
	public static class AntivirusUpdateStatusSubsetExtensions
	{
		public static int? GetNumberOfRecordsForUi(this IAntivirusUpdateStatusSubset status)
		{
			if (!status.IsConsistent)
			{
				return null;
			}
			
			return status.NumberOfRecords;
		}
	}
}
