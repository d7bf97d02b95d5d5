/*
 * Base for filter serializers that convert between filter view models and settings objects of type
 * TFilterSettings. Derived classes implement Serialize and Deserialize. To save, they call
 * CreateFilterItemSettings, which gets an empty settings object from ObjectCreator and lets the
 * view model write into it. To load, they call CreateFilterExpressionViewModel, which finds the
 * descriptor for the stored field name, builds a new view model from it and loads the settings
 * back.
 */
using System.Linq;
using System.Collections.Generic;

using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
	public abstract class FiltersSerializerBase<TFilterSettings>: IFiltersSerializer
		where TFilterSettings: class, IFilterItemSettings
	{
		private readonly IFilterExpressionFactory _filterExpressionFactory;
		protected readonly IObjectCreator ObjectCreator;

		protected FiltersSerializerBase(IConfigurationManager configurationManager, IObjectCreator objectCreator, IFilterExpressionFactory filterExpressionFactory)
		{
			ConfigurationManager = configurationManager;
			ObjectCreator = objectCreator;
			_filterExpressionFactory = filterExpressionFactory;
		}

		public abstract void Serialize(IEnumerable<FiltersSerializingItem> filters);
		public abstract IEnumerable<FiltersSerializingItem> Deserialize();

		protected IConfigurationManager ConfigurationManager { get; private set; }

		protected TFilterSettings CreateFilterItemSettings(FiltersSerializingItem serializingItem)
		{
			TFilterSettings settings = ObjectCreator.CreateObject<TFilterSettings>();
			serializingItem.ViewModel.SaveSettings(settings);
			return settings;
		}

		protected FiltersSerializingItem CreateFilterExpressionViewModel(TFilterSettings settings)
		{
			// Single throws when the stored field name matches no descriptor or several. Saved
			// settings must name exactly one field the factory knows.
			FilterExpressionDescriptor descriptor = _filterExpressionFactory.FilterDescriptors.Single(d => d.FieldName == settings.FieldName);
			FilterExpressionViewModelBase filterExpressionViewModel = _filterExpressionFactory.CreateFilterExpressionViewModel(descriptor);
			filterExpressionViewModel.LoadSettings(settings);
			return new FiltersSerializingItem(descriptor, filterExpressionViewModel);
		}
	}
}
