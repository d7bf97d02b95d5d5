using System;
using Enterprise.Configuration.Subsets.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Настройки импорта Sdf из csv-файла
    /// </summary>
    public sealed class DlpSdfCategoryImportSettings : DlpCategoryImportSettingsBase
    {
        /// <summary>
        /// Defaults of 2 rows, 2 columns, an empty path and a comma apply to a new category; the
        /// category-based constructor replaces both thresholds.
        /// </summary>
        private int _rowsDetectThreshold = 2;
        private int _columnsDetectThreshold = 2;
        private string _csvFilePath = string.Empty;
        private char? _columnsDelimiter = ',';

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DlpSdfCategoryImportSettings"/>. 
        /// </summary>
        /// <param name="category">Sdf категория</param>
        public DlpSdfCategoryImportSettings(IDlpSdfCategory category)
            : base(category.Id)
        {
            // CsvFilePath and ColumnsDelimiter keep their defaults here, so importing into an
            // existing category still starts with no file and a comma delimiter.
            Name = category.Name;
            RowsDetectThreshold = category.RowsDetectThreshold;
            ColumnsDetectThreshold = category.ColumnsDetectThreshold;
            CategoryId = category.Id;
            Comment = category.Comment;
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DlpSdfCategoryImportSettings"/>. 
        /// </summary>
        /// <param name="categoryId">Идентификатор Sdf категории</param>
        public DlpSdfCategoryImportSettings(Guid categoryId)
            : base(categoryId)
        {
            // Only this constructor marks the settings as creating a new category; Name and
            // Comment are left unset.
            IsCreatingNewCategory = true;
        }

        /// <summary>
        /// Количество колонок в строке таблицы, при котором строка будет считаться частью базы.
        /// </summary>
        public int RowsDetectThreshold
        {
            get { return _rowsDetectThreshold; }
            set { _rowsDetectThreshold = value; }
        }

        /// <summary>
        /// Количество колонок в таблице, при котором таблица будет считаться частью базы.
        /// </summary>
        public int ColumnsDetectThreshold
        {
            get { return _columnsDetectThreshold; }
            set { _columnsDetectThreshold = value; }
        }

        /// <summary>
        /// Путь к csv-файлу
        /// </summary>
        public string CsvFilePath
        {
            get { return _csvFilePath; }
            set { _csvFilePath = value; }
        }

        /// <summary>
        /// Разделитель столбцов в csv-файле. Если null, то файл не будет считаться csv-файлом и будет загружен как plain-text
        /// </summary>
        public char? ColumnsDelimiter
        {
            get { return _columnsDelimiter; }
            set { _columnsDelimiter = value; }
        }
    }
}
