namespace Enterprise.Ui.Mmc.InputServices
{
    /// <summary>
    /// The button of a confirmation that Enter presses.
    /// </summary>
    public enum ConfirmationDefaultMessageBoxButton
    {
        Yes,
        No
    }
}
