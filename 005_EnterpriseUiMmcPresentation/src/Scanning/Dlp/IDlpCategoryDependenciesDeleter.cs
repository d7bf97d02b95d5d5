using System;
using System.ServiceModel;

namespace Enterprise.Scanning.Dlp
{
    /// <summary>
    /// Deletes what depends on a DLP category (its policies) once the category is removed.
    /// </summary>
    [ServiceContract]
    public interface IDlpCategoryDependenciesDeleter
    {
        [OperationContract]
        void DeleteDependencies(Guid categoryId);
    }
}
