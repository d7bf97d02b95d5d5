/*
 * Declares the antivirus scan task types, Full and Custom, with localized display text. It also
 * declares a logger for user run and abort attempts and for task start and stop.
 */
using Enterprise.Common.Localizing;
using Enterprise.Common.Scheduling;

namespace Common.Logging
{
    /// <summary>
    /// The attribute makes AntivirusScanningTaskTypeLocalizer supply the display text for these
    /// values.
    /// </summary>
    [EnumLocalizerType(typeof(AntivirusScanningTaskTypeLocalizer))]
	public enum AntivirusScanningTaskType
	{
		Full,
		Custom,
	}

	public interface IAntivirusScanningTaskEventsLogger
	{
        void LogUserTriedToRun(string requestedUserLogin);
        void LogUserTriedToAbort(string requestedUserLogin);
        void LogTaskStarted(TaskStartReason taskStartReason);
        void LogTaskStopped();
	}
}
