namespace Enterprise.Configuration.Subsets.Ui.Mmc.Presentation
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IBackupViewAspectSubset { }
    public interface IAntispamWhitelistViewAspectSubset { }
    public interface IAntispamBlacklistViewAspectSubset { }
    public interface IDlpIncidentsStoredColumnSettingsListSubset { }
}
