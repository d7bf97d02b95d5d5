namespace Enterprise.Configuration.Subsets.Licensing
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface ILicensingDataSubset { }
    public interface IDlpLicensingDataSubset { }
    public interface ILicensingDebuggingSettingsSubset { }
}
