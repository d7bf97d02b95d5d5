namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    /// <summary>
    /// Stub class used to implement IOperationTracker when actual tracking is not needed.
    /// </summary>
    /// <remarks>
    /// The class is left public so that someone who might need an unsophisticated tracker
    /// could use it without wrtiing new code.
    /// </remarks>
    public sealed class OperationTrackerStub : IOperationTracker
    {
        /// <summary>
        /// The total work property does absolutely nothing, 
        /// all it does is not cause any errors.
        /// </summary>
        /// <value>
        /// Total work property does absolutely nothing, all it does is not cause any errors.
        /// </value>
        public int TotalWork
        {
            // Any value written here is discarded, so callers can set a total without checking
            // which tracker they hold.
            set { }
        }

        /// <summary>
        /// Stored only so the value read back matches the last one written; nothing reacts to
        /// changes.
        /// </summary>
        private int workProcessed;
        /// <summary>
        /// Basic implementation.
        /// </summary>
        /// <value>How much of the operation has been executed</value>
        public int WorkProcessed
        {
            get
            {
                return workProcessed;
            }

            set
            {
                workProcessed = value;
            }
        }

        /// <summary>
        /// Kept only so reads return the last caption set; it is never shown.
        /// </summary>
        private string currentStageCaption;

        /// <summary>
        /// Reference value for the current stage caption.
        /// </summary>
        public string CurrentStageCaption
        {
            get
            {
                return currentStageCaption;
            }

            set
            {
                currentStageCaption = value;
            }
        }

        /// <summary>
        /// returns false
        /// </summary>
        /// <value>This class never requests stop of the work.</value>
        public bool ShouldStop
        {
            // Constant false, so an operation given this tracker runs to completion and cannot be
            // cancelled through it.
            get { return false; }
        }
    }
}
