namespace Enterprise.Ui.Mmc.Presentation.Controls.Licensing.ViewModel
{
    /// <summary>
    /// The console's licence operations: each asks the user for what it needs (a key file, a confirmation) and has
    /// the server install or remove the key, which checks the key itself.
    /// </summary>
    public interface ILicensingUiServices
    {
        void ChangeActiveLicense();

        void RemoveActiveKey();

        void ChangeAdditionalKey();

        void RemoveAdditionalKey();
    }
}
