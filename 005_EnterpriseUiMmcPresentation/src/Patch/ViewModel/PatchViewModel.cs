/*
 * Backs a patch view with two commands that the constructor builds from private handlers. Running
 * OkCommand sets LogText to "ok", which the view can read. The command and LogText getters are
 * marked with EventLogAspect.
 */
using System.Windows.Input;
using Enterprise.Ui.Mmc.Common.Bootstrapping.Logging;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Patch.ViewModel
{
    public sealed class PatchViewModel : ViewModelBase 
    {
        public PatchViewModel()
        {
            // The commands are created once here, and their setters are private, so code outside
            // the class cannot replace them later.
            OkCommand = new CommandSkeleton(OnOkCommand);
            CancelCommand = new CommandSkeleton(OnCancelCommand);
        }

        private void OnOkCommand()
        {
            LogText = "ok";
        }

        private void OnCancelCommand()
        {

        }

        public ICommand OkCommand
        {
            [EventLogAspect]
            get
            {
                return _okCommand;
            }

            private set
            {
                _okCommand = value;
            }
        }

        public string LogText
        {
            [EventLogAspect]
            get
            {
                return _logText;
            }

            private set
            {
                _logText = value;
            }
        }

        public ICommand CancelCommand { [EventLogAspect] get; private set; }

        private ICommand _okCommand;
        private string _logText;
    }
}
