using System;
using System.Diagnostics;

namespace Enterprise.Common
{
    /// <summary>
    /// Measures the time since it was created.
    /// </summary>
    public sealed class ExecutionTimer
    {
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public TimeSpan ElapsedTime
        {
            get { return _stopwatch.Elapsed; }
        }
    }
}
