namespace Enterprise.Configuration.Subsets.Logging
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface ILoggerSettingsSubset2 { }
    public interface ILoggerFolderSettingsSubset { }
    public interface IExternalComponentsLoggerFolderSettingsSubset { }
}
