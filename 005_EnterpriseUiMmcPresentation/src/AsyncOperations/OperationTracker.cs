namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    /// <summary>
    /// Holds what a background operation tells of its progress, for the progress dialog to read on the user
    /// interface's thread, and the user's request to stop.
    /// </summary>
    public sealed class OperationTracker : IOperationTracker
    {
        private volatile int _totalWork;
        private volatile int _workProcessed;
        private volatile string _currentStageCaption;
        private volatile bool _shouldStop;

        public int TotalWork
        {
            get { return _totalWork; }
            set { _totalWork = value; }
        }

        public int WorkProcessed
        {
            get { return _workProcessed; }
            set { _workProcessed = value; }
        }

        public string CurrentStageCaption
        {
            get { return _currentStageCaption; }
            set { _currentStageCaption = value; }
        }

        public bool ShouldStop
        {
            get { return _shouldStop; }
        }

        /// <summary>
        /// Asks the operation to stop.
        /// </summary>
        public void Stop()
        {
            _shouldStop = true;
        }
    }
}
