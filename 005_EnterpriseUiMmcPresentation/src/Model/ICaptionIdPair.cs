namespace Enterprise.Ui.Mmc.Presentation.Model
{
    /// <summary>
    /// An item shown by its caption and known by its identifier.
    /// </summary>
    public interface ICaptionIdPair<T>
    {
        string Caption { get; }

        T Id { get; }
    }
}
