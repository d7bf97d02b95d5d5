namespace Enterprise.Ui.Mmc.Presentation.AttachedBehaviour
{
    /// <summary>
    /// What a list column shows: the view model property, the header, whether the user may sort by it and
    /// by which member of the item it sorts, whether it is shown by default, and the cell template's name
    /// when the cell is not plain text.
    /// </summary>
    public sealed class PermanentColumnSettings
    {
        public PermanentColumnSettings(string propertyName, string header, bool canUserSort, bool isDefault,
            string sortMemberPath = null, string cellTemplateName = null)
        {
            PropertyName = propertyName;
            Header = header;
            CanUserSort = canUserSort;
            IsDefault = isDefault;
            SortMemberPath = sortMemberPath ?? propertyName;
            CellTemplateName = cellTemplateName;
        }

        public string PropertyName { get; private set; }

        public string Header { get; private set; }

        public bool CanUserSort { get; private set; }

        public bool IsDefault { get; private set; }

        public string SortMemberPath { get; private set; }

        public string CellTemplateName { get; private set; }
    }
}
