namespace Common.Logging
{
	/// <summary>
	/// Matches ProductStartupEnvironment.WatchdogComponentName; the two must stay equal.
	/// </summary>
	public static class LoggingComponentIds
	{
		/// <summary>
		/// Kernel's ID, primarily used for object event logging.
		/// </summary>
		public const string Kernel = "Kernel";
	}
}
