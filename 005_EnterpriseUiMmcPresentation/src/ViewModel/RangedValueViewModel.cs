namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// An integer edited within its bounds.
    /// </summary>
    public abstract class RangedValueViewModel : ViewModelBase
    {
        public abstract int Value { get; set; }
    }
}
