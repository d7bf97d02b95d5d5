using System;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Runs the jobs given to it, in its own time and on its own threads.
    /// </summary>
    public interface IJobExecuter : IDisposable
    {
        void Add(Job job);
    }
}
