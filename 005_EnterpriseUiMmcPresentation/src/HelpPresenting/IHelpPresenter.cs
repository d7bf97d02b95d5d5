namespace Enterprise.Ui.Mmc.HelpPresenting
{
    /// <summary>
    /// Opens the console's help at a topic.
    /// </summary>
    public interface IHelpPresenter
    {
        void ShowHelpTopic(string topicId);
    }
}
