using System;

namespace Enterprise.Automation.TestFacades
{
    /// <summary>
    /// Moves the clock of the product's service, which the autotests drive by hand, forward.
    /// </summary>
    public interface IServiceManualTimeController
    {
        void ShiftServiceTime(TimeSpan shift);

        /// <summary>
        /// Moves the clock forward letting the service's jobs that fall due on the way run.
        /// </summary>
        void ShiftServiceTimeGracefully(TimeSpan shift);
    }
}
