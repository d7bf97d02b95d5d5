using System;
using Enterprise.Scanning.Common.Dlp;

namespace Enterprise.Scanning.Dlp
{
    /// <summary>
    /// The DLP server's manager of structured data (SDF) categories: checks and imports their CSV files as
    /// operations whose progress can be asked for and which can be cancelled.
    /// </summary>
    public interface ISdfCategoryManager
    {
        Guid RegisterOperation();

        LongOperationState GetOperationState(Guid operationId);

        void CancelOperation(Guid operationId);

        void ValidateCsvFile(SdfCategoryOperationArguments arguments);

        void CreateOrReImportCategory(SdfCategoryOperationArguments arguments);

        void UpdateCategorySettings(SdfCategorySettings settings);

        void RemoveCategory(Guid categoryId);
    }
}
