using Enterprise.Common.Localizing;

namespace Enterprise.Common.Scheduling
{
    /// <summary>
    /// What started a task: an administrator, its schedule, or an on-demand scan request (Odn).
    /// </summary>
    [EnumLocalizerType(typeof(TaskStartReasonLocalizer))]
    public enum TaskStartReason
    {
        Manual,
        Scheduled,
        Odn
    }
}
