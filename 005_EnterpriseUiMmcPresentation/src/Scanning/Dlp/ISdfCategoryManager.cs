using System;
using System.ServiceModel;
using Enterprise.Scanning.Common.Dlp;

namespace Enterprise.Scanning.Dlp
{
    /// <summary>
    /// The DLP server's manager of structured data (SDF) categories: checks and imports their CSV files as
    /// operations whose progress can be asked for and which can be cancelled.
    /// </summary>
    [ServiceContract]
    public interface ISdfCategoryManager
    {
        [OperationContract]
        Guid RegisterOperation();

        [OperationContract]
        LongOperationState GetOperationState(Guid operationId);

        [OperationContract]
        void CancelOperation(Guid operationId);

        [OperationContract]
        [FaultContract(typeof(SdfCategoryImportError))]
        [FaultContract(typeof(SdfCategoryImportFormatError))]
        void ValidateCsvFile(SdfCategoryOperationArguments arguments);

        [OperationContract]
        [FaultContract(typeof(SdfCategoryImportError))]
        [FaultContract(typeof(SdfCategoryImportFormatError))]
        void CreateOrReImportCategory(SdfCategoryOperationArguments arguments);

        [OperationContract]
        void UpdateCategorySettings(SdfCategorySettings settings);

        [OperationContract]
        void RemoveCategory(Guid categoryId);
    }
}
