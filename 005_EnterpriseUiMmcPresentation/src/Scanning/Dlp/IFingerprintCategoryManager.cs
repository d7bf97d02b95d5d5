using System;
using Enterprise.Scanning.Common.Dlp;
using Enterprise.Scanning.Common.Dlp.Fingerprinting;

namespace Enterprise.Scanning.Dlp
{
    /// <summary>
    /// The DLP server's manager of fingerprint categories of one kind: an import of documents into a new or existing
    /// category runs as an operation that is committed or cancelled as a whole.
    /// </summary>
    public interface IFingerprintCategoryManager<in TFingerprintCategorySettings>
        where TFingerprintCategorySettings : FingerprintCategorySettings
    {
        Guid StartImportingNewCategory(TFingerprintCategorySettings settings);

        Guid StartImportingExistingCategory(TFingerprintCategorySettings settings);

        void FeedDocument(FeedDocumentOperationParameters parameters);

        void RemoveDocument(Guid operationId, string fileName);

        void CommitCategoryImport(Guid operationId);

        void CancelCategoryImport(Guid operationId);

        void UpdateCategorySettings(TFingerprintCategorySettings settings);

        void RemoveCategory(Guid categoryId);
    }
}
