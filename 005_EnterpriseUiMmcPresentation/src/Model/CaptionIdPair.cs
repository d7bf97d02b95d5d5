/*
 * An immutable pairing of a display caption with an identifier of any type, set once by the
 * constructor.
 */
namespace Enterprise.Ui.Mmc.Presentation.Model
{
    public sealed class CaptionIdPair<T> : ICaptionIdPair<T>
    {
        public CaptionIdPair(string caption, T id)
        {
            Caption = caption;
            Id = id;
        }

        public string Caption { get; private set; }

        public T Id { get; private set; }
    }
}
