namespace Enterprise.Ui.Mmc.InputServices
{
    /// <summary>
    /// Shows the user a message.
    /// </summary>
    public interface IUserNotifier
    {
        void ShowError(string message);

        void Warn(string message);

        void Inform(string message);
    }
}
