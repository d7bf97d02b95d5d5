namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Shows errors to the user.
    /// </summary>
    public interface IErrorViewModelPresenter
    {
        void ReportError(ErrorViewModel errorViewModel);
    }
}
