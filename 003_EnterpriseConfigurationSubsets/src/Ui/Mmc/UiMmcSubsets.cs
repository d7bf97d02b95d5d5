namespace Enterprise.Configuration.Subsets.Ui.Mmc
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IMmcLoggerSubset { }
    public interface IConnectedServerDetailsList { }
    public interface ISendClaimNotSpamSettingsSubset { }
}
