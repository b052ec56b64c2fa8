using Main.DatabaseManager;

namespace Main.DataObject
{
    /// <summary>
    /// One column of a view (ViewColumns table): its table, name and place in the grid.
    /// </summary>
    public class ViewColumnDO
    {
        public TableNamesEnum TableName { get; set; }
        public string ColumnName { get; set; }
        public int DisplayIndex { get; set; }
        public bool IsHidden { get; set; }

        public ViewColumnDO()
        {
        }

        public ViewColumnDO(TableNamesEnum tableName, string columnName, int displayIndex)
        {
            TableName = tableName;
            ColumnName = columnName;
            DisplayIndex = displayIndex;
        }
    }
}
