namespace Renvilia.InfoCollector
{
	/// <summary>
	/// A class that defines Active Directory constants for RENVILIA.
	/// </summary>
	internal static class ActiveDirectoryConstants
	{
		#region Fields

		/// <summary>
		/// Names of the directory containers that hold the RENVILIA settings, kept here so every lookup
		/// uses the same spelling.
		/// </summary>
		public const string ExchangeContainerName = "Microsoft Exchange";
		public const string RootContainerName = "DaldarioLab";
		public const string StorageContainerName = "RENVILIA8.0";
		
		#endregion
	}
}
