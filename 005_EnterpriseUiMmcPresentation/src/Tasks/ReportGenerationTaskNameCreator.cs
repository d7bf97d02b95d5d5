using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Tasks
{
    /// <summary>
    /// Names a new report generation task; the user may change the name before the task is saved.
    /// </summary>
    public sealed class ReportGenerationTaskNameCreator
    {
        private readonly IResourceProvider _resourceProvider;

        public ReportGenerationTaskNameCreator(IResourceProvider resourceProvider)
        {
            _resourceProvider = resourceProvider;
        }

        public string CreateNewTaskName()
        {
            return EnterpriseResourcesStringsResourceProviderHelper.GetString_Reports_NewTaskName(_resourceProvider);
        }
    }
}
