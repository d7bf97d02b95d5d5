using Enterprise.Configuration;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Base of the view models of list items known by their model's identifier.
    /// </summary>
    public abstract class IdentifiableViewModelItem<T> : ModelBasedViewModel<T>, IIdentifiable where T : class, IIdentifiable
    {
        public string Id
        {
            get { return Model.Id; }
            set { Model.Id = value; }
        }
    }
}
