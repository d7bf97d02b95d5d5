/*
 * ApplicationControllerBase raises true when collection starts and false once it has finished.
 */
using System;

namespace Enterprise.InfoCollector.Services
{
    sealed public class OperationStatusChangedEventArgs : EventArgs
    {
        public OperationStatusChangedEventArgs(bool isOperationInProgress)
        {
            IsOperationInProgress = isOperationInProgress;
        }

        public bool IsOperationInProgress { get; private set; }
    }
}
