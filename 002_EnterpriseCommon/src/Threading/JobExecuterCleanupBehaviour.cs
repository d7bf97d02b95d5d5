namespace Enterprise.Common.Threading
{
    /// <summary>
    /// What an executer does with its jobs when disposed.
    /// </summary>
    public enum JobExecuterCleanupBehaviour
    {
        /// <summary>
        /// The jobs already given still run.
        /// </summary>
        DoNotBreakAnything,

        /// <summary>
        /// The jobs that have not started are dropped.
        /// </summary>
        BreakAll
    }
}
