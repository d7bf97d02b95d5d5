namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IDlpIncidentsBasedReportGenerationTaskSettingsSubset : IItemsSubset<IDlpIncidentsBasedReportGenerationTaskSettings> { }
    public interface IDlpKpiReportGenerationTaskSettingsSubset : IItemsSubset<IDlpKpiReportGenerationTaskSettings> { }
    public interface IDlpReadyReportSubset : IItemsSubset<IDlpReadyReport> { }
}
