using System;

namespace Enterprise.Scanning.Dlp
{
    /// <summary>
    /// Deletes what depends on a DLP category (its policies) once the category is removed.
    /// </summary>
    public interface IDlpCategoryDependenciesDeleter
    {
        void DeleteDependencies(Guid categoryId);
    }
}
