namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    /// <summary>
    /// What a background operation tells of its progress, and whether the user asked it to stop.
    /// </summary>
    public interface IOperationTracker
    {
        int TotalWork { set; }

        int WorkProcessed { get; set; }

        string CurrentStageCaption { set; }

        bool ShouldStop { get; }
    }
}
