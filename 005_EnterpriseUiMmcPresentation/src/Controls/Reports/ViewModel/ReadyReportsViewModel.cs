/*
 * Keeps the sortable list of ready reports and the view, delete and save commands that act on the
 * current selection. Assigning Settings rebuilds the items from a settings subset. It then puts a
 * snapshot of the new item view models on a blocking queue for other consumers. Item view models
 * come from the factory delegate passed in. Viewing a report loads its body through the data
 * provider only inside the presenter's callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Threading;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Statistics;
using Enterprise.Statistics.Reports;
using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Model;
using Enterprise.Ui.Mmc.Presentation.Presenters;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel
{
    public class ReadyReportsViewModel<TViewModel, TReadyReport> : IdentifiableViewModelItemCollection<TViewModel, TReadyReport> where TReadyReport : class, IReadyReport where TViewModel : IReadyReportViewModel<TReadyReport>, IModelBased<TReadyReport>
    {
        public ReadyReportsViewModel(ColumnDefinition[] columnDefinitions, SortDescription sortDescription, IReportPresenter reportPresenter,
                                     IReportDataProvider reportDataProvider, ReportsDeleter reportsDeleter, ReportFileSaver reportFileSaver,
                                     Func<TReadyReport, TViewModel> createReportViewModel, IBlockingQueue<TViewModel[]> reportsRefreshedEventsQueue)
            :
                base(columnDefinitions, sortDescription)
        {
            _reportPresenter = reportPresenter;
            _reportDataProvider = reportDataProvider;
            _createReportViewModel = createReportViewModel;
            _reportsRefreshedEventsQueue = reportsRefreshedEventsQueue;

            _viewCommand = CreateActiveOnSingleItemCommand(ShowReport);
            // Delete and save are enabled only while at least one item is selected. The selection
            // is read when a command runs or is queried, not when it is built.
            _deleteCommand = new CommandSkeleton(() => reportsDeleter.DeleteReports(SelectedItems.Select(item => item.Id).ToArray()), () => SelectedItems.Any());
            // The models of the selected items are handed to the saver as a sequence of IReport.
            _saveCommand = new CommandSkeleton(() => reportFileSaver.Save(SelectedItems.Select(item => item.Model).StaticCast<TReadyReport, IReport>()), () => SelectedItems.Any());
        }

        public IItemsSubset<TReadyReport> Settings
        {
            set
            {
                // Items are refreshed before the enqueue, so the snapshot below holds the new view
                // models. A null value throws here.
                RefreshItems(value.Items.ToArray());
                // ToArray copies the current items, so later refreshes do not change the array
                // already queued.
                _reportsRefreshedEventsQueue.Enqueue(Items.ToArray());
            }
        }

        public ICommand ViewCommand
        {
            get { return _viewCommand; }
        }

        public ICommand DeleteCommand
        {
            get { return _deleteCommand; }
        }

        public ICommand SaveCommand
        {
            get { return _saveCommand; }
        }

        protected override IEnumerable<ICommand> AllCommands
        {
            // A new array is returned on each read, with the commands in the order view, delete,
            // save.
            get { return new[] { ViewCommand, DeleteCommand, SaveCommand }; }
        }

        protected override TViewModel CreateItemViewModel(TReadyReport itemModel)
        {
            return _createReportViewModel(itemModel);
        }


        private void ShowReport(TViewModel report)
        {
            // The body is fetched inside the lambda, so GetReportBody runs only if and when the
            // presenter calls the factory.
            _reportPresenter.TryPresentReport(() => new Enterprise.Statistics.Report(report.ReportName, _reportDataProvider.GetReportBody(report.Id)));
        }


        readonly ICommand _viewCommand;
        readonly ICommand _deleteCommand;
        readonly ICommand _saveCommand;

        readonly IReportPresenter _reportPresenter;
        readonly IReportDataProvider _reportDataProvider;
        readonly Func<TReadyReport, TViewModel> _createReportViewModel;
        readonly IBlockingQueue<TViewModel[]> _reportsRefreshedEventsQueue;
    }
}
