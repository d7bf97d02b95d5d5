/*
 * Connects a DataGrid to an IPageableViewModel through the ViewModel attached property. Setting
 * that property detaches any earlier TargetElementContext, then attaches a new one. The context is
 * stored on the grid and subscribes to DataContextChanged, LayoutUpdated and Sorting, binds
 * ItemsSource one-way to VisibleItems, and clears the selection whenever the visible items change.
 * Layout and data-context changes push the row count from the PageSizeProvider attached property
 * into PageNavigator.ActualPageSize. Column sorting is taken over: the direction toggles, the view
 * model sorts, and navigation returns to the first page.
 */
using Enterprise.Common;
using Enterprise.Common.Helpers;
using Enterprise.Ui.Mmc.Common;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Enterprise.Ui.Mmc.Presentation.AttachedBehaviour.AttachedProperties
{
	public static class PageableDataGrid
	{
		/// <summary>
		/// Per-grid state that keeps the exact delegate instances it subscribed, because
		/// unsubscribing in Detach needs those same instances.
		/// </summary>
		private sealed class TargetElementContext
		{
			private readonly DataGrid _dataGrid;

			private readonly IPageableViewModel _pageableViewModel;

			/// <summary>
			/// Private attached property holding one context per grid, which is how Detach finds
			/// what Attach subscribed.
			/// </summary>
			private static readonly DependencyProperty ContextProperty = DependencyProperty.RegisterAttached(
				"Context",
				typeof(TargetElementContext),
				typeof(TargetElementContext),
				new PropertyMetadata(null));

			private DependencyPropertyChangedEventHandler _dataContextChangedHandler;

			private System.EventHandler _layoutUpdatedHandler;

			private DataGridSortingEventHandler _sortingHandler;

			/// <summary>
			/// The VisibleItems instance subscribed at bind time; Detach removes the handler from
			/// this same object even if the view model's property later returns another.
			/// </summary>
			private IObservableEnumerable _visibleItems;

			private System.Action _itemsChangedHandler;

			private TargetElementContext(IPageableViewModel pageableViewModel, DataGrid dataGrid)
			{
				_dataGrid = dataGrid;
				_pageableViewModel = pageableViewModel;
			}

			[PostSharp.Aspects.Advices.MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
			public static void Attach(IPageableViewModel viewModel, DataGrid dataGrid)
			{
				var context = new TargetElementContext(viewModel, dataGrid);
				// Each lambda captures the new context, so the events call back into the state of
				// this grid only.
				context._dataContextChangedHandler = new DependencyPropertyChangedEventHandler((_, __) => context.OnDataContextChanged());
				context._layoutUpdatedHandler = new System.EventHandler((_, __) => context.OnLayoutUpdated());
				context._sortingHandler = new DataGridSortingEventHandler((_, eventArgs) => context.OnSorting(eventArgs));
				dataGrid.DataContextChanged += context._dataContextChangedHandler;
				dataGrid.LayoutUpdated += context._layoutUpdatedHandler;
				dataGrid.Sorting += context._sortingHandler;
				// The context is stored on the grid before binding, so a later Detach can find and
				// release every subscription.
				dataGrid.SetValue(ContextProperty, context);
				context.BindDataGridItemsSource();
			}

			public static void Detach(DataGrid dataGrid)
			{
				var context = dataGrid.GetValue(ContextProperty) as TargetElementContext;
				// A grid that never had a view model attached has no context, and detaching it is
				// a no-op.
				if (context == null)
				{
					return;
				}

				dataGrid.DataContextChanged -= context._dataContextChangedHandler;
				dataGrid.LayoutUpdated -= context._layoutUpdatedHandler;
				dataGrid.Sorting -= context._sortingHandler;
				if (context._visibleItems != null)
				{
					context._visibleItems.ItemsChanged -= context._itemsChangedHandler;
				}
				// Clearing the stored context makes a repeated Detach on the same grid return
				// early.
				dataGrid.ClearValue(ContextProperty);
			}

			private void BindDataGridItemsSource()
			{
				// Property names come from expressions, so renaming ItemsSource or VisibleItems
				// updates these strings as well.
				string dataGridItemsSourcePropertyName = PropertyInfoExtractor<DataGrid>.GetName<System.Collections.IEnumerable>(holder => holder.ItemsSource);
				string pageableViewModelVisibleItemsPropertyName = PropertyInfoExtractor<IPageableViewModel>.GetName<IObservableEnumerable>(holder => holder.VisibleItems);
				// The Path set in the initializer replaces the constructor's path, so the binding
				// reads VisibleItems from the view model.
				var bindingDefinition = new Binding(dataGridItemsSourcePropertyName)
				{
					Source = _pageableViewModel,
					Path = new PropertyPath(pageableViewModelVisibleItemsPropertyName),
					Mode = BindingMode.OneWay
				};
				BindingOperations.SetBinding(_dataGrid, DataGrid.ItemsSourceProperty, bindingDefinition);
				// Clears the grid's selection each time the visible items raise ItemsChanged.
				_itemsChangedHandler = new System.Action(() => _dataGrid.SelectedItem = null);
				_visibleItems = _pageableViewModel.VisibleItems;
				_visibleItems.ItemsChanged += _itemsChangedHandler;
			}

			private void OnDataContextChanged()
			{
				// Reloads VisibleItems after the data context changes, then recomputes the page
				// size.
				_dataGrid.ItemsSource = _pageableViewModel.VisibleItems;
				RefreshActualPageSize();
			}

			private void OnLayoutUpdated()
			{
				RefreshActualPageSize();
			}

			private void RefreshActualPageSize()
			{
				// Uses the grid's own provider, or the shared default from the property metadata
				// when none was set.
				var pageSizeProvider = _dataGrid.GetValue<PageSizeProvider>(PageSizeProviderProperty);
				_pageableViewModel.PageNavigator.ActualPageSize = pageSizeProvider.GetActualPageSize();
			}

			private void OnSorting(DataGridSortingEventArgs eventArgs)
			{
				DataGridColumn dataGridColumn = eventArgs.Column;

				// Toggling first means the new direction is the one passed to Sort.
				ToggleColumnSortDirection(dataGridColumn);
				_pageableViewModel.Sort(dataGridColumn.SortMemberPath, dataGridColumn.SortDirection ?? System.ComponentModel.ListSortDirection.Ascending);
				_dataGrid.SelectedItem = null;
				// Marking the event handled stops the DataGrid's built-in sort, so ordering comes
				// only from the view model.
				eventArgs.Handled = true;
				// After a re-sort, the first page is shown.
				_pageableViewModel.PageNavigator.GoToFirstPageCommand.SafeExecuteIfPossible();
			}

			private static void ToggleColumnSortDirection(DataGridColumn column)
			{
				// Null becomes Ascending, Ascending becomes Descending and Descending becomes
				// Ascending, so the first click on a column sorts ascending.
				column.SortDirection = column.SortDirection == System.ComponentModel.ListSortDirection.Ascending
					? System.ComponentModel.ListSortDirection.Descending
					: System.ComponentModel.ListSortDirection.Ascending;
			}
		}

		/// <summary>
		/// Its change callback does all attaching and detaching; null only detaches.
		/// </summary>
		public static readonly DependencyProperty ViewModelProperty = DependencyProperty.RegisterAttached(
			"ViewModel",
			typeof(IPageableViewModel),
			typeof(PageableDataGrid),
			new PropertyMetadata(null, OnViewModelChanged));

		/// <summary>
		/// This default provider instance is shared by every element that does not set its own,
		/// with 16 rows for a 768-pixel and 41 for a 1280-pixel screen height.
		/// </summary>
		public static readonly DependencyProperty PageSizeProviderProperty = DependencyProperty.RegisterAttached(
			"PageSizeProvider",
			typeof(PageSizeProvider),
			typeof(PageableDataGrid),
			new PropertyMetadata(new PageSizeProvider
		{
			RowCountFor768PixelScreenHeight = 16,
			RowCountFor1280PixelScreenHeight = 41
		}));

		[PostSharp.Aspects.Advices.MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
		public static void SetViewModel(UIElement element, IPageableViewModel value)
		{
			element.SetValue(ViewModelProperty, value);
		}

		[PostSharp.Aspects.Advices.MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
		public static IPageableViewModel GetViewModel(UIElement element)
		{
			return (IPageableViewModel)element.GetValue(ViewModelProperty);
		}

		[PostSharp.Aspects.Advices.MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
		public static void SetPageSizeProvider(UIElement element, PageSizeProvider value)
		{
			element.SetValue(PageSizeProviderProperty, value);
		}

		[PostSharp.Aspects.Advices.MethodExecutionAdvice(typeof(EnterpriseMethodExecutionDebugging))]
		public static PageSizeProvider GetPageSizeProvider(UIElement element)
		{
			return (PageSizeProvider)element.GetValue(PageSizeProviderProperty);
		}

		private static void OnViewModelChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArgs)
		{
			// Setting or clearing the property first detaches the handlers attached earlier, so
			// only one set stays subscribed.
			var previousDataGrid = source as DataGrid;
			if (previousDataGrid != null)
			{
				TargetElementContext.Detach(previousDataGrid);
			}

			// A null new value leaves the grid detached, with no handlers or context.
			if (eventArgs.NewValue == null)
			{
				return;
			}

			// Fails with this message when the property is set on an element that is not a
			// DataGrid, or on a value that is not an IPageableViewModel.
			var dataGrid = Guard.GetNotNull(source as DataGrid, "PageableDataGrid.ViewModel behaviour must be set on a DataGrid objects or it's descendants.");
			var viewModel = Guard.GetNotNull(eventArgs.NewValue as IPageableViewModel, "PageableDataGrid.ViewModel must be bound to descendants of IPageableViewModel interface only.");

			TargetElementContext.Attach(viewModel, dataGrid);
		}
	}
}
