using System;

namespace Enterprise.Common.Scheduling.NextTimeCalculators
{
    /// <summary>
    /// Works out when a task runs next.
    /// </summary>
    public interface INextTimeCalculator
    {
        /// <summary>
        /// The first start after <paramref name="currentTime"/>, told in the same time as it.
        /// </summary>
        DateTime GetNextTime(DateTime currentTime);
    }
}
