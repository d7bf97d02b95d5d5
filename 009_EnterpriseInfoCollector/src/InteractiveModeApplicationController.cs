/*
 * Shows collection behind a modal WPF window whose view model receives the settings and this
 * controller. ExecuteInternal blocks in ShowDialog, so Execute reads the error flags only after
 * the window is closed. User messages appear as information message boxes.
 */
using System.Windows;
using Enterprise.InfoCollector.GUI;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector
{
    sealed internal class InteractiveModeApplicationController : ApplicationControllerBase
    {
        private readonly InfoCollectorView _view;

        public InteractiveModeApplicationController(ITaskGroupsFactory taskGroupsFactory,
            InfoCollectorSettings settings, InfoCollectorLogger logger)
            :base(taskGroupsFactory, settings, logger)
        {
            var viewModel = new InfoCollectorViewModel(settings, this);
            _view = new InfoCollectorView {DataContext = viewModel};
        }

        protected override void ExecuteInternal()
        {
            _view.ShowDialog();
        }

        protected override void InformUser(string caption, string message)
        {
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
