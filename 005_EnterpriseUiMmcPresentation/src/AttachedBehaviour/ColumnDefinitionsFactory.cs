using System.Linq;

namespace Enterprise.Ui.Mmc.Presentation.AttachedBehaviour
{
    /// <summary>
    /// Makes the columns of a list from their settings, shown in the order given, each as wide as its content.
    /// </summary>
    public static class ColumnDefinitionsFactory
    {
        public static ColumnDefinition[] CreateColumnDefinitions(PermanentColumnSettings[] columnSettings)
        {
            return columnSettings.Select((settings, index) => new ColumnDefinition(settings, index, double.NaN)).ToArray();
        }
    }
}
