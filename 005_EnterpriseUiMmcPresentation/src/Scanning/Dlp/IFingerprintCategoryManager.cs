using System;
using System.ServiceModel;
using Enterprise.Scanning.Common.Dlp;
using Enterprise.Scanning.Common.Dlp.Fingerprinting;

namespace Enterprise.Scanning.Dlp
{
    /// <summary>
    /// The DLP server's manager of fingerprint categories of one kind: an import of documents into a new or existing
    /// category runs as an operation that is committed or cancelled as a whole.
    /// </summary>
    [ServiceContract]
    public interface IFingerprintCategoryManager<in TFingerprintCategorySettings>
        where TFingerprintCategorySettings : FingerprintCategorySettings
    {
        [OperationContract]
        Guid StartImportingNewCategory(TFingerprintCategorySettings settings);

        [OperationContract]
        Guid StartImportingExistingCategory(TFingerprintCategorySettings settings);

        [OperationContract]
        [FaultContract(typeof(FingerprintingCategoryOperationErrorDescription))]
        void FeedDocument(FeedDocumentOperationParameters parameters);

        [OperationContract]
        [FaultContract(typeof(FingerprintingCategoryOperationErrorDescription))]
        void RemoveDocument(Guid operationId, string fileName);

        [OperationContract]
        void CommitCategoryImport(Guid operationId);

        [OperationContract]
        void CancelCategoryImport(Guid operationId);

        [OperationContract]
        [FaultContract(typeof(FingerprintingCategoryOperationErrorDescription))]
        void UpdateCategorySettings(TFingerprintCategorySettings settings);

        [OperationContract]
        void RemoveCategory(Guid categoryId);
    }
}
