/*
 * Carries one progress report: a progress value and the description of the collector now running,
 * both fixed at construction.
 */
using System;

namespace Enterprise.InfoCollector.Services
{
    sealed public class OperationProgressChangedEventArgs : EventArgs
    {
        public OperationProgressChangedEventArgs(int progressPercentage, string currentTaskDescription)
        {
            ProgressPercentage = progressPercentage;
            CurrentTaskDescription = currentTaskDescription;
        }

        public int ProgressPercentage { get; private set; }

        public string CurrentTaskDescription { get; private set; }
    }
}
