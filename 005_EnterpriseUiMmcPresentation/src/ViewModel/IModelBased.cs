namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// A view model that shows a model object, which may be replaced with a fresh copy of it.
    /// </summary>
    public interface IModelBased<T>
    {
        T Model { get; set; }
    }
}
