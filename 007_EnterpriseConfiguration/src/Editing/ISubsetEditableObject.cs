using Enterprise.Configuration.Validation;

namespace Enterprise.Configuration.Editing
{
    /// <summary>
    /// Settings edited in a dialog: the edit begins when the dialog opens, is checked on OK and then ended, or
    /// cancelled when the dialog is.
    /// </summary>
    public interface ISubsetEditableObject
    {
        ValidationResult Validate();

        void BeginEdit();

        void CancelEdit();

        void EndEdit();
    }
}
