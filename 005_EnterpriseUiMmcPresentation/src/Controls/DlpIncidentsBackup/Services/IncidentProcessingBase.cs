/*
 * Base class for incident processing that keeps running counts of processed and failed incidents
 * and gathers failure messages into ErrorMessage. Only the first five failures reported through
 * CountIncidentProcessingException are logged and recorded. The failure count keeps rising after
 * that.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
	using System;
	using System.Text;
	using Enterprise.Common.Logging;

	public abstract class IncidentProcessingBase
	{
		#region Readonly variables declarations.

		private readonly IComponentLogger _logger;
		private readonly StringBuilder _failedToProcessMessages = new StringBuilder();

		#endregion
		#region Variables declarations.

		private int _alreadyDisplayedErrors;

		#endregion

		#region Constructors declarations.

		protected IncidentProcessingBase(IComponentLogger logger)
		{
			_logger = logger;
		}

		#endregion

		#region Properties declarations.

		/// <summary>
		/// Both counters are uint and are only ever incremented by one.
		/// </summary>
		public uint ProcessedIncidentsCount { get; private set; }
		public uint FailedToProcessIncidentsCount { get; private set; }

		public String ErrorMessage { get { return _failedToProcessMessages.ToString(); } }
		
		#endregion

		#region Methods and Static methods declarations.
		internal void CountIncidentProcessingException(Exception exception)
		{
			this.FailedToProcessIncidentsCount++;
			// Example: on the sixth failure the count becomes 6, but the method returns here, so
			// nothing is logged and ErrorMessage keeps five lines.
			if (_alreadyDisplayedErrors >= 5)
			{
				return;
			}
			
			_alreadyDisplayedErrors++;
			this.LogException(exception);
		}
		/// <summary>
		/// Direct calls skip the five-error limit, so every exception passed here adds a line to
		/// ErrorMessage and a log entry.
		/// </summary>
		internal void LogException(Exception exception)
		{
			_failedToProcessMessages.AppendLine(exception.Message);
			_logger.WriteException(exception);
		}

		internal void CountProcessedIncident()
		{
			this.ProcessedIncidentsCount++;
		}

		#endregion
	}
}
