using System.Diagnostics;
using System.Linq;
using Enterprise.Common.Threading;

namespace Common.Cytazo
{
	public sealed class AverageScanTimeSamplesCalculator : IAverageScanTimeSamplesCalculator, IAverageScanTimeSamplesCollector
	{
		private const int HoursInDay = 24;

		// We can get the number of scans per last day in one second if from 25 samples (one sample each 1 hour) 
		// we calculate the number of scans. 1st sample - 06:00PM 01/01/2010, 25th sample - 06:00PM 02/01/2010.
		private const int SampleCount = HoursInDay + 1;

		private readonly object _locker = new object();

		private readonly LimitedQueue<CounterSample> _samples = new LimitedQueue<CounterSample>(SampleCount);

		public float GetAverageScanTimePerLastDay()
		{
			CounterSample[] samples = GetSamplesCopy();

			// Until the queue has filled (the first 24 hours after start), every figure reports 0
			// rather than a partial-day value.
			if (samples.Length != SampleCount)
			{
				return 0;
			}

			// An AverageTimer32 average over the whole window comes from the first and last
			// samples alone, since the counter is cumulative.
			return CounterSample.Calculate(samples.First(), samples.Last());
		}

		public long GetScanCountPerLastDay()
		{
			CounterSample[] samples = GetSamplesCopy();

			if (samples.Length != SampleCount)
			{
				return 0;
			}

			return samples.Last().BaseValue - samples.First().BaseValue;
		}

		public long GetMaxScanCountPerHourDuringLastDay()
		{
			CounterSample[] samples = GetSamplesCopy();

			if (samples.Length != SampleCount)
			{
				return 0;
			}

			// Differences of consecutive cumulative counts; with 25 samples this yields 24 hourly
			// totals and takes the largest.
			return Enumerable.Range(0, samples.Length).Skip(1).Select(index => samples[index].BaseValue - samples[index - 1].BaseValue).Max();
		}

		public void AddNextHourSample(CounterSample sample)
		{
			lock (_locker)
			{
				_samples.Enqueue(sample);
			}
		}

		/// <summary>
		/// Snapshot taken under the lock so the calculations never see the queue change mid-read.
		/// </summary>
		private CounterSample[] GetSamplesCopy()
		{
			lock (_locker)
			{
				return _samples.ToArray();
			}
		}
	}
}
