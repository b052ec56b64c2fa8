/*
 * Holds one folder record as a set of change-notifying properties and builds it from a database
 * row through Init. Init converts each column and chooses a table prefix from the folder type.
 * When the row's filter texts are blank, it substitutes a default condition that matches on this
 * folder's ID. SubFolders lets folders form a tree. Setting ItemCount also signals the derived
 * FolderCountVisibility, so bound views can show or hide the count.
 */
using Common;
using Main.DatabaseManager;
using System;
using System.Data;

namespace Main.DataObject
{
    /// <summary>
    /// Every property setter goes through the base class's SetNotifyingProperty, with a lambda that
    /// names the property being changed.
    /// </summary>
    public class FolderDO : Common.DataObject.BaseDOType
    {
        long _folderID;
        public long FolderID
        {
            get { return _folderID; }
            set { SetNotifyingProperty(() => FolderID, ref _folderID, value); }
        }

        string _title;
        public string Title
        {
            get { return _title; }
            set { SetNotifyingProperty(() => Title, ref _title, value); }
        }

        FolderTypeEnum _folderType;
        public FolderTypeEnum FolderType
        {
            get { return _folderType; }
            set { SetNotifyingProperty(() => FolderType, ref _folderType, value); }
        }

        /// <summary>
        /// Init leaves this null when the ParentFolderID column holds DBNull.
        /// </summary>
        long? _parentFolderID;
        public long? ParentFolderID
        {
            get { return _parentFolderID; }
            set { SetNotifyingProperty(() => ParentFolderID, ref _parentFolderID, value); }
        }

        bool _isSystem;
        public bool IsSystem
        {
            get { return _isSystem; }
            set { SetNotifyingProperty(() => IsSystem, ref _isSystem, value); }
        }

        bool _isRuleBased;
        public bool IsRuleBased
        {
            get { return _isRuleBased; }
            set { SetNotifyingProperty(() => IsRuleBased, ref _isRuleBased, value); }
        }

        int _displayOrder;
        public int DisplayOrder
        {
            get { return _displayOrder; }
            set { SetNotifyingProperty(() => DisplayOrder, ref _displayOrder, value); }
        }

        /// <summary>
        /// After Init this is never blank, because a blank column is replaced by the default
        /// FolderID condition.
        /// </summary>
        string _sqlStatement;
        public string SQLStatement
        {
            get { return _sqlStatement; }
            set { SetNotifyingProperty(() => SQLStatement, ref _sqlStatement, value); }
        }

        string _countSQLStatement;
        public string CountSQLStatement
        {
            get { return _countSQLStatement; }
            set { SetNotifyingProperty(() => CountSQLStatement, ref _countSQLStatement, value); }
        }

        DateTime _dateCreated;
        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set { SetNotifyingProperty(() => DateCreated, ref _dateCreated, value); }
        }

        long? _btFolderID;
        public long? BTFolderID
        {
            get { return _btFolderID; }
            set { SetNotifyingProperty(() => BTFolderID, ref _btFolderID, value); }
        }

        /// <summary>
        /// The constructor creates this collection, so a new instance starts with an empty list
        /// instead of null.
        /// </summary>
        MyObservableCollection<FolderDO> _subFolders;
        public MyObservableCollection<FolderDO> SubFolders
        {
            get { return _subFolders; }
            set { SetNotifyingProperty(() => SubFolders, ref _subFolders, value); }
        }

        /// <summary>
        /// Starts as an empty string, so FolderCountVisibility reports Collapsed until a count is
        /// set.
        /// </summary>
        string _itemCount = "";
        public string ItemCount
        {
            get { return _itemCount; }
            set
            {
                SetNotifyingProperty(() => ItemCount, ref _itemCount, value);
                // FolderCountVisibility has no backing field, so its change has to be raised by
                // hand whenever ItemCount changes.
                OnPropertyChanged("FolderCountVisibility");
            }
        }

        /// <summary>
        /// Returns the enum name as text, either "Collapsed" or "Visible". A count that is only
        /// whitespace also counts as empty.
        /// </summary>
        public string FolderCountVisibility
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ItemCount))
                {
                    return System.Windows.Visibility.Collapsed.ToString();
                }
                else
                {
                    return System.Windows.Visibility.Visible.ToString();
                }
            }
        }

        public FolderDO()
        {
            SubFolders = new MyObservableCollection<FolderDO>();
        }

        internal void Init(DataRow drFolder)
        {
            FolderID = Convert.ToInt64(drFolder["FolderID"]);
            Title = drFolder["Title"] as string;
            // Enum.Parse is case-sensitive here and throws if the column text does not match a
            // FolderTypeEnum name.
            FolderType = (FolderTypeEnum)Enum.Parse(typeof(FolderTypeEnum), drFolder["FolderType"] as string);
            
            // For any folder type other than these three, the prefix stays empty and the default
            // filter starts with ".FolderID".
            var prefix = string.Empty;
            if (this.FolderType == FolderTypeEnum.Products)
            {
                prefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Products);
            }
            else if (this.FolderType == FolderTypeEnum.Listings)
            {
                prefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Listing);
            }
            else if (this.FolderType == FolderTypeEnum.Sales)
            {
                prefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Transactions);
            }
            
            // The nullable property keeps its current value when the column is DBNull.
            if (drFolder["ParentFolderID"] != DBNull.Value)
            {
                ParentFolderID = Convert.ToInt64(drFolder["ParentFolderID"]);
            }
            IsSystem = Convert.ToBoolean(drFolder["IsSystem"]);
            IsRuleBased = Convert.ToBoolean(drFolder["IsRuleBased"]);
            DisplayOrder = Convert.ToInt32(drFolder["DisplayOrder"]);
            SQLStatement = drFolder["SQLStatement"] as string;
            // For example, a Products folder with ID 42 and prefix P gets "P.FolderID = 42".
            if (string.IsNullOrWhiteSpace(SQLStatement))
            {
                SQLStatement = prefix + ".FolderID = " + FolderID;
            }
            // CountSQLStatement falls back to the same default condition as SQLStatement.
            CountSQLStatement = drFolder["CountSQLStatement"] as string;
            if (string.IsNullOrWhiteSpace(CountSQLStatement))
            {
                CountSQLStatement = prefix + ".FolderID = " + FolderID;
            }
            // DateTime.ToLocalTime treats a value of Unspecified kind as UTC when it converts it.
            DateCreated = Convert.ToDateTime(drFolder["DateCreated"]).ToLocalTime();
            if (drFolder["BTFolderID"] != DBNull.Value)
            {
                BTFolderID = Convert.ToInt64(drFolder["BTFolderID"]);
            }
        }

    }
}
