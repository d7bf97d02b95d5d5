using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Controls.CommandFlatComboButton;
using Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// Предоставляет методы для отображения истории инцидентов.
    /// </summary>
    public interface IDlpIncidentsPaneViewModel
    {
        /// <summary>
        /// Модель страниц инцидентов.
        /// </summary>
        IPageableViewModel Pages { get; }
        
        /// <summary>
        /// Показать диалог деталей инцидента.
        /// </summary>
        IRaisableCommand ShowIncidentDetailsCommand { get; }
        
        /// <summary>
        /// Перезагрузить список инцидентов
        /// </summary>
        IRaisableCommand RefreshCommand { get; }
        
        /// <summary>
        /// Перенести выбранные инциденты в архив.
        /// </summary>
        IRaisableCommand ArchiveCommand { get; }
        
        /// <summary>
        /// Восстановить инциденты из архива.
        /// </summary>
        IRaisableCommand RestoreArchiveCommand { get; }
        
        /// <summary>
        /// Удалить архивные инциденты.
        /// </summary>
        IRaisableCommand DeleteArchivedIncidentsCommand { get; }
        
        /// <summary>
        /// Изменить статус инцидента.
        /// </summary>
        IRaisableCommand ChangeSelectedItemsCommand { get; }

        /// <summary>
        /// Изменить статус для всех инцидентов на одинаковый.
        /// </summary>
        IRaisableCommand UpdateAllIncidentsStatusesCommand { get; }
        
        /// <summary>
        /// Изменить статус для выбранных инцидентов на одинаковый.
        /// </summary>
        IRaisableCommand UpdateSelectedIncidentsStatusesCommand { get; }

        /// <summary>
        /// Элементы контекстного меню для одного выбранного инцидента
        /// </summary>
        MenuItemViewModel[] SingleIncidentContextMenuItems { get; }
        
        /// <summary>
        /// Существуют ине в списке инциденты.
        /// </summary>
        bool IncidentsExist { get; }
        
        /// <summary>
        /// Существуют ли выбранные инциденты.
        /// </summary>
        bool SelectedIncidentsExist { get; }
        
        /// <summary>
        /// Выбран ли ровно один инцидент.
        /// </summary>
        bool IsSingleIncidentSelected { get; }
        
        /// <summary>
        /// Выбрано ли несколько инцидентов.
        /// </summary>
        bool AreMultipleIncidentsSelected { get; }
        
        /// <summary>
        /// Определения столбцов.
        /// </summary>
        IEnumerable<ColumnDefinition> ColumnDefinitions { get; }

        /// <summary>
        /// Информация о количестве инцидентов, включенных в фильтр: количество, общее для фильтра и созданные за сегодня (макс. допустимую).
        /// Пример: Всего 9 (сегодня: 3).
        /// </summary>
        string IncidentsStatistics { get; }

        /// <summary>
        /// Модель фильтра по объекту MDS.
        /// </summary>
        IFiltersViewModel FiltersViewModel { get; }
    }
}
