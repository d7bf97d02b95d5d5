using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using Enterprise.Common;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Scanning.Common.Dlp;
using Enterprise.Scanning.Common.Dlp.Fingerprinting;
using Enterprise.Scanning.Dlp;

namespace ServerStandIn
{
    /// <summary>
    /// The DLP categories part of the server's services. Stands in for the product server's managers of structured data
    /// (SDF) and fingerprint categories, whose detection databases the DLP engine builds: the stand-in builds none. An
    /// SDF category's CSV file is checked (not empty, each row with the first row's number of columns) and its rows
    /// counted; a fingerprint category keeps the documents fed to it, each with its number of distinct non-blank
    /// lines as its hashes. Each category is kept in its centralized list subset through the server's configuration,
    /// where the console loads the lists.
    /// </summary>
    public sealed partial class ServerServices : ISdfCategoryManager, IQuoteFingerprintingCategoryManager,
        IFingerprintCategoryManager<TemplateFingerprintCategorySettings>
    {
        private const char DefaultCsvDelimiter = ',';

        private readonly ConcurrentDictionary<Guid, LongOperationState> _sdfOperations = new ConcurrentDictionary<Guid, LongOperationState>();
        private readonly ConcurrentDictionary<Guid, FingerprintImport> _fingerprintImports = new ConcurrentDictionary<Guid, FingerprintImport>();
        private readonly object _categoryListsLock = new object();
        private IConfigurationManager _categoryLists;
        private IObjectCreator _objectCreator;

        /// <summary>
        /// Keeps the categories in the lists of the server's configuration, whose items the object creator makes.
        /// </summary>
        public void KeepDlpCategoriesIn(IConfigurationManager configurationManager, IObjectCreator objectCreator)
        {
            _categoryLists = configurationManager;
            _objectCreator = objectCreator;
        }

        public Guid RegisterOperation()
        {
            var operationId = Guid.NewGuid();
            _sdfOperations[operationId] = new LongOperationState { CurrentStageCaption = string.Empty };
            return operationId;
        }

        public LongOperationState GetOperationState(Guid operationId)
        {
            return GetSdfOperation(operationId);
        }

        /// <summary>
        /// The operation ends: an import that has not stored its category yet does not store it.
        /// </summary>
        public void CancelOperation(Guid operationId)
        {
            LongOperationState state;
            _sdfOperations.TryRemove(operationId, out state);
        }

        public void ValidateCsvFile(SdfCategoryOperationArguments arguments)
        {
            int rows = CountCsvRows(arguments);
            Console.WriteLine("DLP: the CSV file {0} holds {1} rows.", arguments.FileName, rows);
        }

        public void CreateOrReImportCategory(SdfCategoryOperationArguments arguments)
        {
            LongOperationState state = GetSdfOperation(arguments.OperationId);
            int rows = CountCsvRows(arguments);
            state.TotalWork = rows;
            state.WorkProcessed = rows;
            if (!_sdfOperations.ContainsKey(arguments.OperationId))
            {
                throw new FaultException<SdfCategoryImportError>(new SdfCategoryImportError(), "The import was cancelled.");
            }

            SdfCategorySettings settings = arguments.CategorySettings;
            ModifyCategory<IDlpSdfCentralizedCategoryListSubset, IDlpSdfCategory>(settings.CategoryId, true, category => ApplySdfSettings(category, settings));
            _sdfOperations.TryRemove(arguments.OperationId, out state);
            Console.WriteLine("DLP: imported the SDF category \"{0}\" from {1} rows of {2}.", settings.Name, rows, arguments.FileName);
        }

        public void UpdateCategorySettings(SdfCategorySettings settings)
        {
            ModifyCategory<IDlpSdfCentralizedCategoryListSubset, IDlpSdfCategory>(settings.CategoryId, false, category => ApplySdfSettings(category, settings));
        }

        void ISdfCategoryManager.RemoveCategory(Guid categoryId)
        {
            RemoveCategory<IDlpSdfCentralizedCategoryListSubset, IDlpSdfCategory>(categoryId);
        }

        public Guid StartImportingNewCategory(QuoteFingerprintCategorySettings settings)
        {
            return StartFingerprintImport(settings, true);
        }

        public Guid StartImportingExistingCategory(QuoteFingerprintCategorySettings settings)
        {
            return StartFingerprintImport(settings, false);
        }

        public Guid StartImportingNewCategory(TemplateFingerprintCategorySettings settings)
        {
            return StartFingerprintImport(settings, true);
        }

        public Guid StartImportingExistingCategory(TemplateFingerprintCategorySettings settings)
        {
            return StartFingerprintImport(settings, false);
        }

        /// <summary>
        /// Takes a document into the import: a document without text gives no hashes and is refused.
        /// </summary>
        public void FeedDocument(FeedDocumentOperationParameters parameters)
        {
            FingerprintImport import = GetFingerprintImport(parameters.OperationId);
            int hashesCount;
            using (var reader = new StreamReader(parameters.SourceContent, Encoding.UTF8))
            {
                hashesCount = ReadLines(reader).Where(line => line.Trim().Length != 0).Select(line => line.Trim()).Distinct().Count();
            }

            if (hashesCount == 0)
            {
                throw new FaultException<FingerprintingCategoryOperationErrorDescription>(
                    new FingerprintingCategoryOperationErrorDescription(FingerprintCategoryOperationStatus.NotEnoughDataError), "The document holds no text.");
            }

            lock (import)
            {
                import.Files.RemoveAll(file => string.Equals(file.FileName, parameters.FileName, StringComparison.OrdinalIgnoreCase));
                var file = _objectCreator.CreateObject<IDlpFingerprintInputFile>();
                file.FileName = parameters.FileName;
                file.HashesCount = hashesCount;
                import.Files.Add(file);
            }

            Console.WriteLine("DLP: took the document {0} ({1} hashes) into \"{2}\".", parameters.FileName, hashesCount, import.Settings.Name);
        }

        public void RemoveDocument(Guid operationId, string fileName)
        {
            FingerprintImport import = GetFingerprintImport(operationId);
            lock (import)
            {
                if (import.Files.RemoveAll(file => string.Equals(file.FileName, fileName, StringComparison.OrdinalIgnoreCase)) == 0)
                {
                    throw new FaultException<FingerprintingCategoryOperationErrorDescription>(
                        new FingerprintingCategoryOperationErrorDescription(FingerprintCategoryOperationStatus.FileAccessError), "The category has no such document.");
                }
            }
        }

        /// <summary>
        /// Stores the category with the documents that the import holds.
        /// </summary>
        public void CommitCategoryImport(Guid operationId)
        {
            FingerprintImport import = GetFingerprintImport(operationId);
            var quote = import.Settings as QuoteFingerprintCategorySettings;
            if (quote != null)
            {
                ModifyCategory<IDlpQuoteFingerprintingCentralizedCategoryListSubset, IDlpQuoteFingerprintingCategory>(quote.CategoryId, import.IsNew, category =>
                {
                    ApplyFingerprintSettings(category, quote);
                    category.DetectionThresholdInHashesCount = quote.DetectionThresholdInHashesCount;
                    ReplaceFiles(category, import.Files);
                });
            }
            else
            {
                var template = (TemplateFingerprintCategorySettings)import.Settings;
                ModifyCategory<IDlpTemplateFingerprintingCentralizedCategoryListSubset, IDlpTemplateFingerprintingCategory>(template.CategoryId, import.IsNew, category =>
                {
                    ApplyFingerprintSettings(category, template);
                    category.MatchingMinPercent = template.MatchingMinPercent;
                    category.MatchingMaxPercent = template.MatchingMaxPercent;
                    ReplaceFiles(category, import.Files);
                });
            }

            _fingerprintImports.TryRemove(operationId, out import);
            Console.WriteLine("DLP: stored the fingerprint category \"{0}\" with {1} documents.", import.Settings.Name, import.Files.Count);
        }

        public void CancelCategoryImport(Guid operationId)
        {
            FingerprintImport import;
            _fingerprintImports.TryRemove(operationId, out import);
        }

        public void UpdateCategorySettings(QuoteFingerprintCategorySettings settings)
        {
            ModifyCategory<IDlpQuoteFingerprintingCentralizedCategoryListSubset, IDlpQuoteFingerprintingCategory>(settings.CategoryId, false, category =>
            {
                ApplyFingerprintSettings(category, settings);
                category.DetectionThresholdInHashesCount = settings.DetectionThresholdInHashesCount;
            });
        }

        public void UpdateCategorySettings(TemplateFingerprintCategorySettings settings)
        {
            ModifyCategory<IDlpTemplateFingerprintingCentralizedCategoryListSubset, IDlpTemplateFingerprintingCategory>(settings.CategoryId, false, category =>
            {
                ApplyFingerprintSettings(category, settings);
                category.MatchingMinPercent = settings.MatchingMinPercent;
                category.MatchingMaxPercent = settings.MatchingMaxPercent;
            });
        }

        void IFingerprintCategoryManager<QuoteFingerprintCategorySettings>.RemoveCategory(Guid categoryId)
        {
            RemoveCategory<IDlpQuoteFingerprintingCentralizedCategoryListSubset, IDlpQuoteFingerprintingCategory>(categoryId);
        }

        void IFingerprintCategoryManager<TemplateFingerprintCategorySettings>.RemoveCategory(Guid categoryId)
        {
            RemoveCategory<IDlpTemplateFingerprintingCentralizedCategoryListSubset, IDlpTemplateFingerprintingCategory>(categoryId);
        }

        private LongOperationState GetSdfOperation(Guid operationId)
        {
            LongOperationState state;
            if (!_sdfOperations.TryGetValue(operationId, out state))
            {
                throw new FaultException<SdfCategoryImportError>(new SdfCategoryImportError(), "No such operation is registered.");
            }

            return state;
        }

        private FingerprintImport GetFingerprintImport(Guid operationId)
        {
            FingerprintImport import;
            if (!_fingerprintImports.TryGetValue(operationId, out import))
            {
                throw new FaultException<FingerprintingCategoryOperationErrorDescription>(
                    new FingerprintingCategoryOperationErrorDescription(FingerprintCategoryOperationStatus.ServerError), "No such import is started.");
            }

            return import;
        }

        private Guid StartFingerprintImport(FingerprintCategorySettings settings, bool isNew)
        {
            var import = new FingerprintImport(settings, isNew);
            if (!isNew)
            {
                import.Files.AddRange(GetAllCategories().OfType<IDlpFingerprintCategory>().Single(category => category.Id == settings.CategoryId).Files);
            }

            var operationId = Guid.NewGuid();
            _fingerprintImports[operationId] = import;
            return operationId;
        }

        private IEnumerable<IDlpCategory> GetAllCategories()
        {
            return _categoryLists.Load<IDlpQuoteFingerprintingCentralizedCategoryListSubset>().Items.Cast<IDlpCategory>()
                .Concat(_categoryLists.Load<IDlpTemplateFingerprintingCentralizedCategoryListSubset>().Items);
        }

        /// <summary>
        /// Counts the CSV file's rows: the file must hold a row, and each row as many columns as the first.
        /// </summary>
        private static int CountCsvRows(SdfCategoryOperationArguments arguments)
        {
            char delimiter = arguments.ColumnsDelimiter ?? DefaultCsvDelimiter;
            List<int> columns;
            using (var reader = new StreamReader(arguments.OwnedSourceContent, Encoding.UTF8))
            {
                columns = ReadLines(reader).Where(line => line.Trim().Length != 0).Select(line => line.Split(delimiter).Length).ToList();
            }

            if (columns.Count == 0 || columns.Any(count => count != columns[0]))
            {
                throw new FaultException<SdfCategoryImportFormatError>(new SdfCategoryImportFormatError(),
                    "The CSV file holds no rows, or rows of different numbers of columns.");
            }

            return columns.Count;
        }

        private static IEnumerable<string> ReadLines(TextReader reader)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                yield return line;
            }
        }

        private static void ApplySdfSettings(IDlpSdfCategory category, SdfCategorySettings settings)
        {
            category.Name = settings.Name;
            category.Comment = settings.Comment;
            category.ColumnsDetectThreshold = settings.ColumnsDetectThreshold;
            category.RowsDetectThreshold = settings.RowsDetectThreshold;
        }

        private static void ApplyFingerprintSettings(IDlpFingerprintCategory category, FingerprintCategorySettings settings)
        {
            category.Name = settings.Name;
            category.Comment = settings.Comment;
        }

        private static void ReplaceFiles(IDlpFingerprintCategory category, IEnumerable<IDlpFingerprintInputFile> files)
        {
            category.Files.Clear();
            foreach (IDlpFingerprintInputFile file in files)
            {
                category.Files.Add(file);
            }
        }

        /// <summary>
        /// Changes the category in its list and saves the list; a new category is added to the list first.
        /// </summary>
        private void ModifyCategory<TListSubset, TCategory>(Guid categoryId, bool canAdd, Action<TCategory> modify)
            where TListSubset : IItemsSubset<TCategory>
            where TCategory : IDlpCategory
        {
            lock (_categoryListsLock)
            {
                var list = _categoryLists.Load<TListSubset>();
                TCategory category = list.Items.SingleOrDefault(item => item.Id == categoryId);
                if (category == null)
                {
                    if (!canAdd)
                    {
                        throw new FaultException<FingerprintingCategoryOperationErrorDescription>(
                            new FingerprintingCategoryOperationErrorDescription(FingerprintCategoryOperationStatus.ServerError), "The category is not there.");
                    }

                    category = _objectCreator.CreateObject<TCategory>();
                    category.Id = categoryId;
                    list.Items.Add(category);
                }

                modify(category);
                _categoryLists.Save(list);
            }
        }

        private void RemoveCategory<TListSubset, TCategory>(Guid categoryId)
            where TListSubset : IItemsSubset<TCategory>
            where TCategory : IDlpCategory
        {
            lock (_categoryListsLock)
            {
                var list = _categoryLists.Load<TListSubset>();
                foreach (TCategory category in list.Items.Where(item => item.Id == categoryId).ToArray())
                {
                    list.Items.Remove(category);
                    Console.WriteLine("DLP: removed the category \"{0}\".", category.Name);
                }

                _categoryLists.Save(list);
            }
        }

        /// <summary>
        /// A fingerprint category's import: its settings and the documents it will hold once committed.
        /// </summary>
        private sealed class FingerprintImport
        {
            public FingerprintImport(FingerprintCategorySettings settings, bool isNew)
            {
                Settings = settings;
                IsNew = isNew;
                Files = new List<IDlpFingerprintInputFile>();
            }

            public FingerprintCategorySettings Settings { get; private set; }

            public bool IsNew { get; private set; }

            public List<IDlpFingerprintInputFile> Files { get; private set; }
        }
    }
}
