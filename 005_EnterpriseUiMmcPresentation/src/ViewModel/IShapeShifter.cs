namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// An object that can take on the data of another one of its kind, so that it is reused in place of it.
    /// </summary>
    public interface IShapeShifter<in T>
    {
        void TakeShape(T source);
    }
}
