using System.Windows.Forms;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.HelpPresenting
{
    /// <summary>
    /// Opens the console's help file: at a topic, or, for the help of a dialog, which names no topic, at its
    /// table of contents.
    /// </summary>
    public sealed class HelpPresenter : IHelpPresenter, IHelpExecuter
    {
        private readonly string _helpFilePath;

        /// <param name="helpFilePath">The path of the console's compiled HTML help (.chm) file.</param>
        public HelpPresenter(string helpFilePath)
        {
            _helpFilePath = helpFilePath;
        }

        /// <summary>
        /// Opens the help at the topic, whose id names its page inside the help file.
        /// </summary>
        public void ShowHelpTopic(string topicId)
        {
            Help.ShowHelp(null, _helpFilePath, HelpNavigator.Topic, topicId);
        }

        public void ExecuteHelp()
        {
            Help.ShowHelp(null, _helpFilePath, HelpNavigator.TableOfContents);
        }
    }
}
