/*
 * Presents a fingerprint-based DLP category as a list item whose settings come from the subclass
 * through GetFingerprintImportSettings. The FileNames getter and Edit both call that method on
 * each use, so they reflect the settings as they stand at that moment rather than a copy taken at
 * construction. Edit hands the settings to the UI import performer with a callback that, once
 * results arrive, builds an action that shows them and runs the success handling taken from the
 * arguments. Removal goes straight to the category manager client by category id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind;
using Enterprise.Ui.Mmc.Presentation.Helpers;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public abstract class DlpFingerprintCategoryItemViewModel<TFingerprintImportSettings>
        : DlpCategoryItemViewModelBase
        where TFingerprintImportSettings : DlpFingerprintCategoryImportSettings
    {
        protected DlpFingerprintCategoryItemViewModel(
            IDlpCategory category, 
            IEnumerable<DlpPolicyItemViewModel> dlpPolicies, 
            DlpFingerprintCategoryItemViewModelArguments<TFingerprintImportSettings> arguments, 
            IFormatProvider formatProvider, 
            ICategoryCaptionProvider categoryCaptionProvider,
            string categoryPreviewDescription,
            FingerprintOperationStatusDescriptionProvider operationStatusDescriptionProvider
            )
            : base(category, dlpPolicies, arguments, categoryCaptionProvider)
        {
            _arguments = arguments;
            _formatProvider = formatProvider;
            CategoryPreviewDescription = categoryPreviewDescription;
            _fileNames = new ObservableCollection<string>();
            _operationStatusDescriptionProvider = operationStatusDescriptionProvider;
        }

        /// <summary>
        /// The contents are rebuilt on every read, but the one readonly collection instance is
        /// kept, so a view bound to it keeps the same reference. The file names pass through
        /// CoerceItemsQuantity with 15 and the resource and format providers before they replace
        /// the contents.
        /// </summary>
        public ObservableCollection<string> FileNames
        {
            get
            {
                _fileNames.ReplaceContentWithRange(
                    GetFingerprintImportSettings()
                        .Files
                        .Select(file => file.FileName)
                        .CoerceItemsQuantity(_arguments.ResourceProvider, _formatProvider, 15)
                    );

                return _fileNames;
            }
        }

        public override void Edit()
        {
            // The callback materializes the results into an array once, so the show-results logic
            // works on a fixed set.
            _arguments.UiImportPerformer.UpdateCategory(
                GetFingerprintImportSettings(),
                results => GetShowResultsAction(results.ToArray(), _operationStatusDescriptionProvider));
        }

        /// <summary>
        /// Called on every FileNames read and every Edit, so implementations should return the
        /// current settings.
        /// </summary>
        protected abstract TFingerprintImportSettings GetFingerprintImportSettings();

        protected override void RemoveInternal()
        {
            _arguments.CategoryManagerClient.RemoveCategory(Category.Id);
        }
        
        private Action GetShowResultsAction(DlpFingerprintCategoryFileOperationResult[] results, FingerprintOperationStatusDescriptionProvider operationStatusDescriptionProvider)
        {
            // OnSuccessEdit is invoked here, when the results arrive, and what it returns is
            // passed on as the action for the success path.
            var successProcessingAction = _arguments.OnSuccessEdit();
            return results.GetShowResultsAction(successProcessingAction, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_FingerprintingEditOperationResults(_arguments.ResourceProvider), 
                    _arguments.ResourceProvider, _arguments.HelpExecuter, _arguments.DialogPresenter, operationStatusDescriptionProvider, true);
        }

        private readonly DlpFingerprintCategoryItemViewModelArguments<TFingerprintImportSettings> _arguments;
        private readonly IFormatProvider _formatProvider;
        private readonly ObservableCollection<string> _fileNames;
        private readonly FingerprintOperationStatusDescriptionProvider _operationStatusDescriptionProvider;
    }
}
