/*
 * Holds the user's choices for one restore run: backup file path, whether to restore everything or
 * only the From–To range, and a cancel flag. Defaults are an empty path, restore everything, and
 * both dates set to today.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
	using System;

	public sealed class DlpIncidentsRestoreContext
	{
		#region Constructors declarations.

		public DlpIncidentsRestoreContext()
		{
			this.BackupFilePath = String.Empty;
			this.RestoreEverything = true;
			// DateTime.Today is local midnight, so From and To start equal, for example both at
			// today's 00:00.
			this.From = DateTime.Today;
			this.To = DateTime.Today;
		}

		#endregion

		#region Properties declarations.

		public bool RestoreEverything { get; set; }
		public string BackupFilePath { get; set; }
		public DateTime From { get; set; }
		public DateTime To { get; set; }
		public bool CancelOperationRequested { get; set; }

		#endregion
	}
}
