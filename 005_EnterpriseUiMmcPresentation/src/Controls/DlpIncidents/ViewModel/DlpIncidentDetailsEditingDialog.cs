using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Patterns.Contracts;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Диалог для редактирования инцидента.
    /// </summary>
    /// <typeparam name="TIncident">Тип инцидента.</typeparam>
    /// <typeparam name="TIncidentViewModel">Тип модели представления инцидента.</typeparam>
    public sealed class DlpIncidentDetailsEditingDialog<TIncident, TIncidentViewModel> :
        EditingDialog
        where TIncident : DlpIncidentBase
        where TIncidentViewModel : DlpIncidentViewModelBase<TIncident>
    {
        /// <summary>
        /// All edits are checked and committed through this details view model; the dialog holds no
        /// copy of the incident.
        /// </summary>
        private readonly DlpIncidentDetailsViewModelBase<TIncident, TIncidentViewModel> _incidentViewModel;

        /// <summary>
        /// Создает экземпляр класса с заданными параметрами.
        /// </summary>
        /// <param name="resourceProvider">Поставщик ресурсов.</param>
        /// <param name="incidentViewModel">Представление инцидента.</param>
        /// <param name="dialogView">Представление диалога.</param>
        /// <param name="helpExecuter">Исполнитель команды вызова раздела справки.</param>
        public DlpIncidentDetailsEditingDialog(
            [NotNull] IResourceProvider resourceProvider,
            [NotNull] DlpIncidentDetailsViewModelBase<TIncident, TIncidentViewModel> incidentViewModel,
            [NotNull] System.Windows.FrameworkElement dialogView,
            [NotNull] IHelpExecuter helpExecuter)
            : base(
                EnterpriseResourcesStringsResourceProviderHelper
                    .GetString_DlpIncidents_IncidentDetailsFormTitle(resourceProvider),
                dialogView,
                helpExecuter)
        {
            _incidentViewModel = incidentViewModel;
            // Enter confirms the dialog, but only while OkCommandCanExecute returns true.
            IsOkDefaultButton = true;
            // OK is enabled only when the incident has changed and the data is valid. Because of
            // short-circuiting, validation and the error message are not refreshed while nothing
            // has changed.
            OkCommandCanExecute = () => _incidentViewModel.IsIncidentChanged && ValidateViewModel();
        }

        /// <inheritdoc/>
        protected override void OnOkCommanded()
        {
            // Changes are written to the incident before the base handler closes the dialog, so a
            // failure here leaves the dialog open and nothing saved.
            _incidentViewModel.UpdateIncident();
            base.OnOkCommanded();
        }

        /// <summary>
        /// Выполняет проверку данных модели представления.
        /// </summary>
        /// <returns><c>true</c>, если модель представления корректна или <c>false</c>, иначе.</returns>
        private bool ValidateViewModel()
        {
            // Called from the can-execute check, so the message can be refreshed many times while
            // the user types.
            var validation = _incidentViewModel.Validation;
            // Always sets the current error text, so errors that have been fixed disappear from
            // the dialog.
            SetValidationErrorMessage(validation.ErrorString);

            // Valid means no validation errors; the error text alone does not decide this.
            return !validation.HasValidationErrors;
        }
    }
}
