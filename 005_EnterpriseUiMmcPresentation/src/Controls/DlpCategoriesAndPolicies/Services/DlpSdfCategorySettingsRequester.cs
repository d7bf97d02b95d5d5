using System;
using System.Windows.Forms;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Enterprise.Ui.Mmc.HelpPresenting;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// Class for creating DlpSdfCategorySettingsFormRequester
    /// </summary>
    public sealed class DlpSdfCategorySettingsRequester : IEntityRequester<DlpSdfCategoryImportSettings>
    {
    	/// <summary>
    	/// Dependencies are stored as given and passed on to the form; none is checked for null
    	/// here.
    	/// </summary>
    	private readonly IResourceProvider _resourceProvider;
        private readonly IFilePathRequester _filePathRequester;
        private readonly HelpPresenting.IHelpPresenter _helpPresenter;
        private readonly IHelpExecuter _helpExecuter;
        private readonly IDialogPresenter _dialogPresenter;
        private readonly IDlpSettingsContainer _dlpSettingsContainer;
        private readonly ISdfCategorySettingsTestEvents _testEvents; 

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resourceProvider">wrapped resource object provider</param>
        /// <param name="filePathRequester">may not be null</param>
        /// <param name="helpPresenter">may not be null</param>
        /// <param name="helpExecuter">may not be null</param>
        /// <param name="dialogPresenter">may not be null</param>
        /// <param name="dlpSettingsContainer">may not be null</param> 
        /// <param name="testEvents">may not be null</param>
        public DlpSdfCategorySettingsRequester(IResourceProvider resourceProvider, 
                                               IFilePathRequester filePathRequester, 
                                               HelpPresenting.IHelpPresenter helpPresenter, 
                                               IHelpExecuter helpExecuter, IDialogPresenter dialogPresenter,
                                               IDlpSettingsContainer dlpSettingsContainer,
                                               ISdfCategorySettingsTestEvents testEvents)
        {
            _resourceProvider = resourceProvider;
            _filePathRequester = filePathRequester;
            _helpPresenter = helpPresenter;
            _helpExecuter = helpExecuter;
            _dialogPresenter = dialogPresenter;
            _dlpSettingsContainer = dlpSettingsContainer;           
            _testEvents = testEvents;  
        }

        /// <summary>
        /// Request DLPSdfFormRequester
        /// </summary>
        /// <param name="entityProvidedContinuation">what to do to entity provided</param>
        /// <param name="proposedEntityObject">proposed entity object, may be null, which is the default</param>          
        public void Request(Action<DlpSdfCategoryImportSettings> entityProvidedContinuation, DlpSdfCategoryImportSettings proposedEntityObject = null)
        {
            // The form is created per request and disposed when the dialog closes, so the settings
            // must be read from it inside this block.
            using (DlpSdfCategorySettingsForm requestForm = new DlpSdfCategorySettingsForm(proposedEntityObject, _filePathRequester, _helpPresenter, _helpExecuter, _resourceProvider, _dlpSettingsContainer, _testEvents))
            {
                var dialogResult = _dialogPresenter.ShowDialog(requestForm);

                // The continuation runs only on OK; Cancel or any other result leaves the caller
                // with nothing, and it is never called with a null proposal substituted.
                if (dialogResult == System.Windows.Forms.DialogResult.OK)
                    entityProvidedContinuation(requestForm.DlpSdfCategoryImportSettings);
            }
        }
    }
}
