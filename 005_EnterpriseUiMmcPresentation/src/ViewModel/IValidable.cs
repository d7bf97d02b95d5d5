using Enterprise.Configuration.Validation;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Data that can tell what is wrong with it, e.g. a view model edited in a dialog.
    /// </summary>
    public interface IValidable
    {
        ValidationResult ValidationInformation { get; }
    }
}
