/*
 * Holds whether grouping is enabled and its period in minutes; CheckForCorrectness throws only
 * when grouping is enabled with a zero period.
 */
namespace Enterprise.Logging.ComponentLogging
{
    using System;

    public class GroupingInfo
    {
        public bool IsGroupingEnabled { get; set; }

        public int GroupPeriodInMinutes { get; set; }

        public void CheckForCorrectness()
        {
            if (this.IsGroupingEnabled && this.GroupPeriodInMinutes == 0)
            {
                throw new InvalidOperationException("GroupPeriodInMinutes==0 while IsGroupingEnabled==true");
            }
        }
    }
}
