/*
 * Shows the category picking dialog modally and reports the result through a callback. It builds a
 * new pick view model from the given categories and hosts its view in an EditingDialog with the
 * stored title and help. The continuation is called only when the dialog returns OK; otherwise the
 * edits are dropped with the view model.
 */
using System;
using System.Collections.Generic;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.View;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Patterns.Contracts;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
    public sealed class IncludedCategoriesPicker : IIncludedCategoriesPicker
    {
        public IncludedCategoriesPicker(string dialogTitle, IDialogPresenter dialogPresenter, IHelpExecuter helpExecuter)
        {
            _dialogTitle = dialogTitle;
            _dialogPresenter = dialogPresenter;
            this.helpExecuter = helpExecuter;
        }

        public void PickCategories( [Required]Action<IEnumerable<Guid>, bool> entityProvidedContinuation,
                                    [Required]IEnumerable<IDlpCategory> allCategories,
                                    [Required]IEnumerable<Guid> initialIncludedCategories,
                                    bool isAllCategoriesSelected)
        {
            var viewModel = new DlpDashboardPickCategoriesViewModel(allCategories, initialIncludedCategories, isAllCategoriesSelected);
            var dialog = new EditingDialog(_dialogTitle, new DlpDashboardPickCategoriesView { DataContext = viewModel }, helpExecuter);
            if (_dialogPresenter.ShowDialog(dialog) != System.Windows.Forms.DialogResult.OK)
                return;

            // The continuation receives the view model's own IncludedCategories list, which
            // already holds every check and uncheck made in the dialog, together with the
            // all-selected flag.
            entityProvidedContinuation(viewModel.IncludedCategories, viewModel.IsAllCategoriesSelected);
        }

        private readonly IDialogPresenter _dialogPresenter;
        private readonly string _dialogTitle;
        private readonly IHelpExecuter helpExecuter;
    }
}
