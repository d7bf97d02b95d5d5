/*
 * Saves and loads DLP incident filters through the DLP filters subset of the configuration
 * manager. The base class helpers CreateFilterItemSettings and CreateFilterExpressionViewModel
 * convert between filter view items and stored settings, so this class only selects the subset and
 * how its item list is written and read.
 */
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Collections;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;
using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;
using PostSharp.Patterns.Contracts;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Сериализатор для фильтров DLP-инцедентов.
    /// </summary>
    public sealed class DlpFiltersSerializer : FiltersSerializerBase<IDlpFilterItemSettings>
    {
        /// <summary>
        /// Создает экземпляр класса с заданными параметрами.
        /// </summary>
        /// <param name="configurationManager"> Менеджер конфигурации. </param>
        /// <param name="objectCreator"> Объектный формирователь. </param>
        /// <param name="filterExpressionFactory"> Фабрика выражений для фильтров. </param>
        public DlpFiltersSerializer(
            IConfigurationManager configurationManager,
            IObjectCreator objectCreator,
            IFilterExpressionFactory filterExpressionFactory)
            : base(configurationManager, objectCreator, filterExpressionFactory)
        {
        }

        /// <inheritdoc/>
        public override void Serialize(IEnumerable<FiltersSerializingItem> filters)
        {
            // The subset is edited only inside the delegate passed to Modify, which receives the
            // subset from the configuration manager.
            ConfigurationManager.Modify<IDlpFiltersSubset>(
                filtersSubset =>
                {
                    // The stored item list is replaced by the converted input rather than merged
                    // with it, so an empty filter sequence leaves no stored filters.
                    filtersSubset.FilterItems.ReplaceContentWithRange(
                        filters.Select(CreateFilterItemSettings));
                });
        }

        /// <inheritdoc/>
        [return: NotNull]
        public override IEnumerable<FiltersSerializingItem> Deserialize()
        {
            // The subset is loaded on every call, so the result reflects the configuration at the
            // time of the call.
            IDlpFiltersSubset filtersSubset =
                ConfigurationManager.Load<IDlpFiltersSubset>();

            // Select is lazy: each stored item is converted only when the caller enumerates the
            // result, and again on every further enumeration.
            return filtersSubset.FilterItems.Select(CreateFilterExpressionViewModel);
        }
    }
}
