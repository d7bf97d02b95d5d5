namespace Common.PerformanceCounters
{
	/// <summary>
	/// Scan counters kept per verdict type. Running time and thread counts use stopwatch counters,
	/// while totals and rates use accumulating counters.
	/// </summary>
	public interface IPerformanceCounterRepository<in TVerdict> where TVerdict : struct
	{
		/// <summary>
		/// Показывает общее количество проверенных объектов.
		/// </summary>
		IAccumulatingCounter TotalScanned { get; }

		/// <summary>
		/// Показывает количество объектов, проверенных ежесекундно. 
		/// </summary>
		IAccumulatingCounter ScansPerSecond { get; }

		/// <summary>
		/// Показывает количество объектов с указанным вердиктом. 
		/// </summary>
		/// <param name="verdict">Указывает вердикт проверки</param>
		IAccumulatingCounter this[TVerdict verdict] { get; }
		/// <summary>
		/// Показывает количество объектов, для которых проверка заняла времени больше, чем разрешенное время проверки.
		/// </summary>
		IAccumulatingCounter TimedOutScans { get; }

		/// <summary>
		/// Показывает среднее время, затрачиваемое на одну проверку.
		/// </summary>
		IStopwatchCounter AverageScanningTime { get; }

		/// <summary>
		/// Показывает количество потоков, одновременно выполняющих проверку объектов.
		/// </summary>
		IStopwatchCounter ActiveScanningThreads { get; }
	}
}
