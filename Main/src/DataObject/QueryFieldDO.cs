using System.Collections.Generic;
using Main.DatabaseManager;

namespace Main.DataObject
{
    /// <summary>
    /// A column that a query screen offers for searching, with its title, type and the values to
    /// pick from, if any.
    /// </summary>
    public class QueryFieldDO
    {
        public TableNamesEnum TableName { get; set; }
        public string ColumnName { get; set; }
        public string Title { get; set; }
        public DataTypeEnum DataType { get; set; }
        public Dictionary<object, object> AvailableValues { get; set; }

        /// <summary>
        /// Dates, numbers and amounts can be searched between two values.
        /// </summary>
        public bool IsRangeSupported
        {
            get { return DataType == DataTypeEnum.Date || DataType == DataTypeEnum.Number || DataType == DataTypeEnum.Amount; }
        }

        public QueryFieldDO(TableNamesEnum tableName, string columnName, string title, DataTypeEnum dataType, Dictionary<object, object> availableValues = null)
        {
            TableName = tableName;
            ColumnName = columnName;
            Title = title;
            DataType = dataType;
            AvailableValues = availableValues;
        }
    }
}
