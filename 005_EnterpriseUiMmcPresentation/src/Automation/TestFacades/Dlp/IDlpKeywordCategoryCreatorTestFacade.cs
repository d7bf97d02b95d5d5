using System;
using System.ServiceModel;

namespace Enterprise.Automation.TestFacades.Dlp
{
    /// <summary>
    /// The autotests' facade that makes DLP keyword categories.
    /// </summary>
    [ServiceContract]
    public interface IDlpKeywordCategoryCreatorTestFacade
    {
        /// <summary>
        /// Makes a category that detects the keyword; returns its id.
        /// </summary>
        [OperationContract]
        Guid CreateKeywordCategory(string keyword);
    }
}
