using Main.DatabaseManager;

namespace Main.DataObject
{
    /// <summary>
    /// How one table column is shown in a grid: its title, alignment and whether it can be edited.
    /// </summary>
    public class ColumnProperyDO
    {
        public string MultiLineColumnTitle { get; set; }
        public bool IsRightAligned { get; set; }
        public bool IsEditableInGrid { get; set; }

        public ColumnProperyDO(TableNamesEnum tableName, string columnName, string columnTitle, bool isRightAligned, bool isEditableInGrid)
        {
            MultiLineColumnTitle = columnTitle;
            IsRightAligned = isRightAligned;
            IsEditableInGrid = isEditableInGrid;
        }
    }
}
