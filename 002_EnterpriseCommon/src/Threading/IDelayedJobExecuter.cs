using System;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Runs jobs once their delay has passed.
    /// </summary>
    public interface IDelayedJobExecuter
    {
        ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action job);
    }
}
