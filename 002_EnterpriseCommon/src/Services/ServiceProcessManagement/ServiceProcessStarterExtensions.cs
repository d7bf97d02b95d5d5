/*
 * Extension that gets a process from the starter, hooks an exit callback to it, and then has the
 * starter start it.
 */
using System;
using System.Diagnostics;

namespace Enterprise.Common.Services.ServiceProcessManagement
{
    public static class ServiceProcessStarterExtensions
    {
        public static Process Start(this IServiceProcessStarter processStarter, Action onProcessExited)
        {
            var process = processStarter.InitializeProcess();
            // Subscribes before Start so an early exit is not missed. Exited is raised only if
            // EnableRaisingEvents is set on the process.
            process.Exited += (__, _) => onProcessExited();
            processStarter.Start(process);

            return process;
        }
    }
}
