/*
 * Drives the dialog-based editing of a single keywords DLP category. It gives its base requester
 * three things: a WPF view, a view model built around the proposed category, and a way to read the
 * edited category back. The constructor sends the caption, the edits queue and the dialog
 * presenter to the base and keeps the other services for building the view model.
 * DlpKeywordsCategoryList is mutable state that is read only when a view model is created, so it
 * must be assigned before a request reaches that point. If it is never assigned, the view model
 * receives null.
 */
using System.Windows;
using Enterprise.Common;
using Enterprise.Common.Threading;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.HelpPresenting;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    public sealed class DlpKeywordsCategorySettingsRequester
        : DialogBasedRequesterBase<IDlpKeywordsCategory, DlpKeywordsCategorySettingsViewModel>
    {
        /// <summary>
        /// Not readonly, unlike the other fields, because callers replace it through
        /// DlpKeywordsCategoryList between requests.
        /// </summary>
        private IDlpKeywordsCategoryListSubset _dlpKeywordsCategoryList;
        private readonly IDlpSettingsContainer _dlpSettingsContainer;
        private readonly IXmlSubsetSerializerProvider _xmlSubsetSerializerProvider;
        private readonly IObjectCreator _objectCreator;
        private readonly IHelpPresenter _helpPresenter;
        private readonly IResourceProvider _resourceProvider;

        public DlpKeywordsCategorySettingsRequester(string dialogCaption,
                                                    IResourceProvider resourceProvider,
                                                    IHelpPresenter helpPresenter,
                                                    IDlpSettingsContainer dlpSettingsContainer,
                                                    IXmlSubsetSerializerProvider xmlSubsetSerializerProvider,
                                                    IObjectCreator objectCreator,
                                                    IDataEditDialogPresenter dataEditDialogPresenter,
                                                    IBlockingQueue<EditingViewModel<DlpKeywordsCategorySettingsViewModel>> editsQueue)
            : base(dialogCaption, editsQueue, dataEditDialogPresenter)
        {
            _helpPresenter = helpPresenter;
            _dlpSettingsContainer = dlpSettingsContainer;
            _xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
            _objectCreator = objectCreator;
            _resourceProvider = resourceProvider;
        }

        /// <summary>
        /// Plain pass-through to the field. The value is captured into each new view model at
        /// creation time, so a later reassignment does not affect a view model that already exists.
        /// </summary>
        public IDlpKeywordsCategoryListSubset DlpKeywordsCategoryList
        {
            get { return _dlpKeywordsCategoryList; }
            set { _dlpKeywordsCategoryList = value; }
        }

        protected override FrameworkElement CreateView()
        {
            return new DlpKeywordsCategorySettingsView();
        }

        /// <summary>
        /// The proposed category may be null, which is also the default. The view model gets it
        /// together with the current category list and the stored services.
        /// </summary>
        protected override DlpKeywordsCategorySettingsViewModel CreateViewModel(
            [NullIsOk] IDlpKeywordsCategory proposedEntityObject = null)
        {
            return new DlpKeywordsCategorySettingsViewModel(
                proposedEntityObject, 
                DlpKeywordsCategoryList, 
                _resourceProvider,
                _helpPresenter, 
                _dlpSettingsContainer, 
                _xmlSubsetSerializerProvider,
                _objectCreator);
        }

        /// <summary>
        /// The result is whatever Category the view model holds when the dialog succeeds, which is
        /// the category as edited in the dialog.
        /// </summary>
        protected override IDlpKeywordsCategory GetSuccessResult(DlpKeywordsCategorySettingsViewModel viewModel)
        {
            return viewModel.Category;
        }
    }
}
