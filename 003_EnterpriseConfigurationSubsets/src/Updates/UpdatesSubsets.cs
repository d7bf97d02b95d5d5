namespace Enterprise.Configuration.Subsets.Updates
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IUpdaterConnectionSettingsSubset2
    {
        bool UseProxy { get; set; }
        int ConnectionTimeout { get; set; }
    }
    public interface IAntivirusUpdateStatusSubset
    {
        bool IsConsistent { get; set; }
        int NumberOfRecords { get; set; }
    }
}
