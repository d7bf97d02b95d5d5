using System.Diagnostics;

namespace Enterprise.Common.Services
{
    /// <summary>
    /// Ends a process.
    /// </summary>
    public interface IProcessKiller
    {
        void Kill(Process process);
    }
}
