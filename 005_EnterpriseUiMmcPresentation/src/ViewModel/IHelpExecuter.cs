namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Shows the help topic of the screen or dialog that the user is in.
    /// </summary>
    public interface IHelpExecuter
    {
        void ExecuteHelp();
    }
}
