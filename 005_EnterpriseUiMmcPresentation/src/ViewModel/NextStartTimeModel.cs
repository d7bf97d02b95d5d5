using System;
using Enterprise.Common;
using Enterprise.Common.Scheduling.NextTimeCalculators;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// A task's next start, in the time of its schedule's zone. A task without a calculator (a disabled one) has no
    /// next start: it shows nothing and sorts after all others.
    /// </summary>
    public sealed class NextStartTimeModel
    {
        private readonly DateTime? _nextStartTime;
        private readonly CommonServices _commonServices;

        public NextStartTimeModel(ICurrentTimeProvider scheduleTimeProvider, INextTimeCalculator nextTimeCalculator, CommonServices commonServices)
        {
            _commonServices = commonServices;
            _nextStartTime = nextTimeCalculator == null
                ? (DateTime?)null
                : nextTimeCalculator.GetNextTime(scheduleTimeProvider.GetCurrentLocalTime());
        }

        public DateTime TimeForSorting
        {
            get { return _nextStartTime ?? DateTime.MaxValue; }
        }

        public override string ToString()
        {
            return _nextStartTime.HasValue ? _nextStartTime.Value.ToString("g", _commonServices.FormatProvider) : string.Empty;
        }
    }
}
