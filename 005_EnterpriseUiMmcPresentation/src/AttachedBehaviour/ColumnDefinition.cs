namespace Enterprise.Ui.Mmc.Presentation.AttachedBehaviour
{
    /// <summary>
    /// A column of a list: what it shows, its position among the columns and its width.
    /// </summary>
    public sealed class ColumnDefinition
    {
        public ColumnDefinition(PermanentColumnSettings settings, int displayIndex, double width)
        {
            Settings = settings;
            DisplayIndex = displayIndex;
            Width = width;
        }

        public PermanentColumnSettings Settings { get; private set; }

        public int DisplayIndex { get; private set; }

        public double Width { get; private set; }
    }
}
