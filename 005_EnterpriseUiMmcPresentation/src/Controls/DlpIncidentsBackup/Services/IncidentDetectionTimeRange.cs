/*
 * Holds the earliest and latest incident detection times as a pair that cannot change after
 * construction. The constructor stores both values as given.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
	using System;
	using PostSharp.Patterns.Contracts;

	public sealed class IncidentDetectionTimeRange
	{
		#region Constructors declarations.

		public IncidentDetectionTimeRange(
			DateTime minDateTime,
			DateTime maxDateTime)
		{
			this.Min = minDateTime;
			this.Max = maxDateTime;
		}
		#endregion

		#region Properties declarations.
		public DateTime Min { get; private set; }
		public DateTime Max { get; private set; }

		#endregion
	}
}
