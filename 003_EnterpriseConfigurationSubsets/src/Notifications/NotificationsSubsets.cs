namespace Enterprise.Configuration.Subsets.Notifications
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface ICommonSystemEventsNotificationsSettings : ISystemEventsNotificationsSettings { }
    public interface ISystemEventsNotificationsSettings
    {
        bool DoSendToAdministrator { get; set; }
        bool DoSaveToEventLog { get; set; }
        bool DoSendToAdditionalAddresses { get; set; }
        string AdditionalAddresses { get; set; }
    }
}
