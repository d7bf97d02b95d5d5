namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Base of the view models that show a model object; bound views are told when the model is replaced.
    /// </summary>
    public abstract class ModelBasedViewModel<T> : ViewModelBase, IModelBased<T>
    {
        private T _model;

        public T Model
        {
            get { return _model; }
            set
            {
                _model = value;
                InvokePropertyChanged(() => Model);
            }
        }
    }
}
