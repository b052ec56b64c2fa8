/*
 * Drives the dialog that creates, edits, renames or deletes a folder of products, listings or
 * sales, where a rule-based folder is defined by a list of SQL conditions. Each condition is built
 * by the type-specific query view model and checked by GenerateSQL with a trial count query.
 * ParseSqlAndAddToDataTable and ExtractUnarySql then split it into a display row in
 * AvailableConditions and a matching string in listOfSearchSqls; the row at index i and the string
 * at index i describe the same condition. SaveFolder joins those strings into one SQL fragment,
 * and DecodeSQL turns a stored fragment back into rows when an existing folder is edited. Deleting
 * removes the folder together with all its descendants.
 */
using Main.Helper;
using Main.DataObject;
using Common;
using System.Data;
using Main.DatabaseManager;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;

namespace Main.ViewModel
{
    public class FolderEditorViewModel : BaseViewModel
    {
        #region Command handlers

        /// <summary>
        /// Created on first read and reused, so every binding gets the same command instance; the
        /// command parameter is ignored.
        /// </summary>
        private RelayCommand _addConditionCommand;
        public RelayCommand AddConditionCommand
        {
            get
            {
                if (_addConditionCommand == null)
                    _addConditionCommand = new RelayCommand((p) => AddCondition());

                return _addConditionCommand;
            }
        }        

        private RelayCommand _removeConditionCommand;
        public RelayCommand RemoveConditionCommand
        {
            get
            {
                if (_removeConditionCommand == null)
                    _removeConditionCommand = new RelayCommand((p) => RemoveCondition());

                return _removeConditionCommand;
            }
        }              

        private RelayCommand _saveFolderCommand;
        public RelayCommand SaveFolderCommand
        {
            get
            {
                if (_saveFolderCommand == null)
                    _saveFolderCommand = new RelayCommand((p) => SaveFolder());

                return _saveFolderCommand;
            }
        }      

        #endregion

        #region Properties

        /// <summary>
        /// Grid source of the parsed conditions. The parse methods and RemoveCondition replace it
        /// with a fresh view over the same table after changing rows.
        /// </summary>
        private DataView _availableConditions;
        public DataView AvailableConditions
        {
            get { return _availableConditions; }
            private set
            {
                this.SetNotifyingProperty(() => this.AvailableConditions, ref _availableConditions, value);
            }
        }

        /// <summary>
        /// Rows chosen in the grid; RemoveCondition looks up each row of AvailableConditions in
        /// this list.
        /// </summary>
        private List<DataRowView> _selectedConditions;
        public List<DataRowView> SelectedConditions
        {
            get { return _selectedConditions; }
            set
            {
                this.SetNotifyingProperty(() => this.SelectedConditions, ref _selectedConditions, value);
            }
        }              

        /// <summary>
        /// Besides its own change, the setter announces IsTitleReadOnly and
        /// FolderQueryPanelVisibility, because both getters read _commandName.
        /// </summary>
        private CommandNameEnum _commandName;
        public CommandNameEnum CommandName
        {
            get { return _commandName; }
            private set
            {
                this.SetNotifyingProperty(() => this.CommandName, ref _commandName, value);
                OnPropertyChanged("IsTitleReadOnly");
                OnPropertyChanged("FolderQueryPanelVisibility");
            }
        }

        private FolderTypeEnum _folderType;
        public FolderTypeEnum FolderType
        {
            get { return _folderType; }
            private set
            {
                this.SetNotifyingProperty(() => this.FolderType, ref _folderType, value);
            }
        }

        /// <summary>
        /// Every assignment recomputes ParentPaths, which queries the database once per ancestor.
        /// </summary>
        private FolderDO _currentFolder;
        public FolderDO CurrentFolder
        {
            get { return _currentFolder; }
            private set
            {
                this.SetNotifyingProperty(() => this.CurrentFolder, ref _currentFolder, value);
                DisplayParentsPath();
            }
        }

        private string _parentPaths;
        public string ParentPaths
        {
            get { return _parentPaths; }
            set
            {
                this.SetNotifyingProperty(() => this.ParentPaths, ref _parentPaths, value);
            }
        }

        /// <summary>
        /// True only for DeleteFolder, so the title is shown but cannot be changed before deletion.
        /// </summary>
        public bool IsTitleReadOnly
        {
            get
            {
                if (_commandName == CommandNameEnum.DeleteFolder)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returned as the text of a Visibility value. The query panel shows only for a rule-based
        /// folder that is being created or edited, and stays collapsed for a rename or delete.
        /// </summary>
        public string FolderQueryPanelVisibility
        {
            get
            {
                if (!CurrentFolder.IsRuleBased)
                    return System.Windows.Visibility.Collapsed.ToString();
                else if (_commandName == CommandNameEnum.DeleteFolder || _commandName == CommandNameEnum.RenameFolder)
                    return System.Windows.Visibility.Collapsed.ToString();
                else
                    return System.Windows.Visibility.Visible.ToString();
            }
        }

        private AbstractMessageType _operationMessage;
        public AbstractMessageType OperationMessage
        {
            get { return _operationMessage; }
            set
            {
                this.SetNotifyingProperty(() => this.OperationMessage, ref _operationMessage, value);
            }
        }


        private BaseViewModel _searchViewModelObj;
        public BaseViewModel SearchViewModelObj
        {
            get { return _searchViewModelObj; }
            set
            {
                this.SetNotifyingProperty(() => this.SearchViewModelObj, ref _searchViewModelObj, value);
            }
        }

        private bool _matchAllConditions;
        public bool MatchAllConditions
        {
            get { return _matchAllConditions; }
            set
            {
                this.SetNotifyingProperty(() => this.MatchAllConditions, ref _matchAllConditions, value);
            }
        }

        /// <summary>
        /// Mirrors listOfSearchSqls.Count and is reassigned after each add, remove or decode.
        /// </summary>
        private int _numConditions;
        public int NumConditions
        {
            get { return _numConditions; }
            set
            {
                this.SetNotifyingProperty(() => this.NumConditions, ref _numConditions, value);
            }
        }

        #endregion


        /// <summary>
        /// SQL text of each condition, in the same order as the rows of AvailableConditions.Table.
        /// SaveFolder builds the folder's SQL only from this list, never from the grid.
        /// </summary>
        List<string> listOfSearchSqls = new List<string>();

        /// <summary>
        /// The column names double as the keys the parse methods use to write row values.
        /// </summary>
        DataColumn dcFieldName = new DataColumn("Field name", typeof(string));
        DataColumn dcOperator = new DataColumn("Operator", typeof(string));
        DataColumn dcValue1 = new DataColumn("Starting Value", typeof(string));
        DataColumn dcValue2 = new DataColumn("Ending Value", typeof(string));

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="folderType"></param>
        /// <param name="commandName">Indicates whether a user is trying to create a new folder, or edit an existing folder</param>
        /// <param name="folderDO">If user is trying to edit an existing folder, then this parameter will have the details of the folder that is
        /// being edited, else it will be null</param>
        public FolderEditorViewModel(BaseViewModel owner, FolderTypeEnum folderType, CommandNameEnum commandName, FolderDO folderDO)
            : base(owner)
        {
            this.Header = "Folder Editor";            

            // FolderType must be set before InitializeSearchViewModelObj, which picks the query
            // view model from _folderType.
            this.FolderType = folderType;
            this.CommandName = commandName;

            this.InitializeSearchViewModelObj();

            // CreateRuleBasedFolder matches none of these branches, so it leaves OperationMessage
            // unset.
            if (_commandName == CommandNameEnum.Unknown || _commandName == CommandNameEnum.CreateUserManagedFolder)
            {
                OperationMessage = new InfoMessageType("You are creating a new root folder");
            }
            else if (_commandName == CommandNameEnum.CreateSubFolder)
            {
                // A passed folder with a FolderID above 0 is the parent; otherwise the new folder
                // is announced, and later built, as a root folder.
                if (folderDO.FolderID > 0)
                    OperationMessage = new InfoMessageType("You are creating a new sub folder");
                else
                    OperationMessage = new InfoMessageType("You are creating a new root folder");
            }
            else if (_commandName == CommandNameEnum.EditFolder)
                OperationMessage = new InfoMessageType("You are editing a folder");
            else if (_commandName == CommandNameEnum.RenameFolder)
                OperationMessage = new InfoMessageType("You are renaming a folder");
            else if (_commandName == CommandNameEnum.DeleteFolder)
                OperationMessage = new ErrorMessageType("Deleting a folder will also delete all its children, grand children etc.");


            // Create commands get a fresh FolderDO, and a sub folder inherits IsRuleBased plus,
            // when the passed folder has a positive ID, its parent link. Every other command,
            // Unknown included, works on folderDO itself, so edits change the caller's object.
            if (_commandName == CommandNameEnum.CreateRuleBasedFolder)
            {
                this.CurrentFolder = new FolderDO();
                this.CurrentFolder.IsRuleBased = true;
            }
            else if (_commandName == CommandNameEnum.CreateUserManagedFolder)
            {
                this.CurrentFolder = new FolderDO();
                this.CurrentFolder.IsRuleBased = false;
            }
            else if (_commandName == CommandNameEnum.CreateSubFolder)
            {
                FolderDO subFolder = new FolderDO();
                if (folderDO.FolderID > 0)
                    subFolder.ParentFolderID = folderDO.FolderID;
                subFolder.IsRuleBased = folderDO.IsRuleBased;

                this.CurrentFolder = subFolder;
            }
            else
                this.CurrentFolder = folderDO;

            // New folders default to joining conditions with AND; DecodeSQL may overwrite this.
            MatchAllConditions = true;

            // The table must exist before DecodeSQL runs, because the parse methods add rows
            // through AvailableConditions.AddNew.
            DataTable dataTable = new DataTable();

            dataTable.Columns.Add(dcFieldName);
            dataTable.Columns.Add(dcOperator);
            dataTable.Columns.Add(dcValue1);
            dataTable.Columns.Add(dcValue2);

            AvailableConditions = dataTable.AsDataView();
            AvailableConditions.AllowNew = true;

            // Only an edit reloads the stored conditions. A rename or delete keeps SQLStatement as
            // it is and leaves the list empty.
            if (_commandName == CommandNameEnum.EditFolder && !string.IsNullOrWhiteSpace(CurrentFolder.SQLStatement))
                DecodeSQL(CurrentFolder.SQLStatement);

            NumConditions = listOfSearchSqls.Count;

        }

        #endregion



        #region Private methods

        /// <summary>
        /// Any other folder type leaves SearchViewModelObj null.
        /// </summary>
        private void InitializeSearchViewModelObj()
        {
            if (_folderType == FolderTypeEnum.Products)
                this.SearchViewModelObj = new ProductQueryViewModel(this);
            else if (_folderType == FolderTypeEnum.Listings)
                this.SearchViewModelObj = new ListingQueryViewModel(this);
            else if (_folderType == FolderTypeEnum.Sales)
                this.SearchViewModelObj = new SalesQueryViewModel(this);
        }

        /// <summary>
        /// Builds a root-first chain of ancestor titles that excludes the current folder. It walks
        /// ParentFolderID upward with one lookup per level and stops at a missing row or at a
        /// ParentFolderID that is not a long value, such as DBNull. Example: a parent titled Shoes
        /// whose parent Apparel has no parent yields Apparel -&gt; Shoes.
        /// </summary>
        private void DisplayParentsPath()
        {
            ParentPaths = string.Empty;
            if (CurrentFolder == null)
                return;

            if (!CurrentFolder.ParentFolderID.HasValue)
                return;

            long? thisFolderID = CurrentFolder.ParentFolderID.Value;
            List<string> parentPathInReverseList = new List<string>();

            DataTable dataTable;
            while (thisFolderID.HasValue)
            {
                dataTable = DbManager.GetFolderByID(thisFolderID.Value, null, null);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    parentPathInReverseList.Add(dataTable.Rows[0]["Title"] as string);
                    thisFolderID = dataTable.Rows[0]["ParentFolderID"] as long?;
                }
                else
                    break;
            }

            parentPathInReverseList.Reverse();
            foreach (var item in parentPathInReverseList)
            {
                if (this.ParentPaths.Length > 0)
                    this.ParentPaths += " -> ";
                this.ParentPaths += item;
            }

        }

        /// <summary>
        /// Clears the owner's message first. When GenerateSQL rejects the condition it sets a new
        /// message and returns an empty string, and nothing is added.
        /// </summary>
        private void AddCondition()
        {

            if (this.Owner != null)
                this.Owner.Message = null;

            string sqlFirstCondition = GenerateSQL();

            if (string.IsNullOrWhiteSpace(sqlFirstCondition))
                return;

            ParseSqlAndAddToDataTable(sqlFirstCondition);

            this.NumConditions = this.listOfSearchSqls.Count;
        }

        private void RemoveCondition()
        {
            if (SelectedConditions == null || SelectedConditions.Count == 0)
            {
                if (this.Owner != null)
                    this.Owner.Message = new ErrorMessageType("Select at least one condition that is to be removed.");
                return;
            }

            // Indexes are gathered as table positions because listOfSearchSqls is indexed the same
            // way.
            List<int> indexList = new List<int>();

            foreach (DataRowView dataRowView in this.AvailableConditions)
            {
                if (SelectedConditions.Contains(dataRowView))
                    indexList.Add(AvailableConditions.Table.Rows.IndexOf(dataRowView.Row));
            }

            // Removing from the highest index down keeps the lower indexes valid. With rows 1 and
            // 3 selected, row 3 goes first, and index 1 still points at the same row.
            indexList.Sort();
            indexList.Reverse();

            foreach (int index in indexList)
            {
                // The table row and the SQL string are removed together to keep the two in step.
                AvailableConditions.Table.Rows.RemoveAt(index);
                listOfSearchSqls.RemoveAt(index);
            }

            this.NumConditions = this.listOfSearchSqls.Count;

            AvailableConditions = AvailableConditions.Table.AsDataView();
        }

        /// <summary>
        /// Reverses the join done in SaveFolder. For (a.X = 1) OR (a.Y &gt; 2), the first loop
        /// takes characters 0 to 8, (a.X = 1), then continues from index 13, past the five
        /// characters of ') OR ', with (a.Y &gt; 2). The second loop does the same for ') AND ',
        /// skipping six characters.
        /// </summary>
        private void DecodeSQL(string sqlStatement)
        {
            string sqlLeftover = sqlStatement;

            int leftParenIndex = 0;
            int rightParenIndex = 0;
            string parenthesizedtext = string.Empty;

            // Any ' OR ' in the statement marks it as match-any; otherwise the conditions were
            // joined with AND, or there is only one.
            this.MatchAllConditions = sqlLeftover.IndexOf(" OR ") == -1;

            while (true)
            {
                leftParenIndex = sqlLeftover.IndexOf("(");
                rightParenIndex = sqlLeftover.IndexOf(") OR ");

                parenthesizedtext = string.Empty;

                // Search for a (...) OR (...) pattern, if I find one, then extract the condition and send it for processing
                if (leftParenIndex != -1 && rightParenIndex != -1)
                {
                    parenthesizedtext = sqlLeftover.Substring(leftParenIndex, rightParenIndex - leftParenIndex + 1);
                    ParseSqlAndAddToDataTable(parenthesizedtext);
                    sqlLeftover = sqlLeftover.Substring(rightParenIndex + 5);
                }
                else
                    break;
            }

            while (true)
            {
                leftParenIndex = sqlLeftover.IndexOf("(");
                rightParenIndex = sqlLeftover.IndexOf(") AND ");

                parenthesizedtext = string.Empty;

                // Search for a (...) AND (...) pattern, if I find one, then extract the condition and send it for processing
                if (leftParenIndex != -1 && rightParenIndex != -1)
                {
                    parenthesizedtext = sqlLeftover.Substring(leftParenIndex, rightParenIndex - leftParenIndex + 1);
                    ParseSqlAndAddToDataTable(parenthesizedtext);
                    sqlStatement.TrimStart("(".ToCharArray());
                    sqlStatement.TrimEnd(")".ToCharArray());
                    sqlLeftover = sqlLeftover.Substring(rightParenIndex + 6);
                }
                else
                    break;
            }

            // The text after the last separator, or the whole statement when there is no
            // separator, is the final condition.
            ParseSqlAndAddToDataTable(sqlLeftover);
        }

        /// <summary>
        /// The entire search SQL string is parsed to a DataTable table, so that it is easier to display the search criteria
        /// </summary>
        /// <param name="sqlCondition"></param>
        private void ParseSqlAndAddToDataTable(string sqlCondition)
        {
            // A condition that starts with a parenthesis loses all its leading ( and trailing )
            // characters. Inside it, ' AND ' marks a Between range, which is stored as one row and
            // one list entry.
            string condition = sqlCondition.Trim();

            if (condition.StartsWith("("))
            {
                condition = condition.TrimStart("(".ToCharArray());
                condition = condition.TrimEnd(")".ToCharArray());

                if (condition.Contains(" AND "))
                {
                    // Example for p.Price >= 1 AND p.Price <= 5: the first dot is at 1 and >= is
                    // at 8, so the field is characters 2 to 7, Price. Value1 is characters 10 to
                    // 12 before AND at 13, which gives 1. Value2 is everything after <= at 25,
                    // which gives 5.
                    int dotPosition = condition.IndexOf(".");

                    int greaterEqualToPosition = condition.IndexOf(">=");
                    int andPosition = condition.IndexOf("AND");
                    int lessEqualToPosition = condition.IndexOf("<=");

                    DataRowView dataRowView = AvailableConditions.AddNew();

                    dataRowView[dcOperator.ColumnName] = OperationEnum.Between.ToString();
                    dataRowView[dcFieldName.ColumnName] = condition.Substring(dotPosition + 1, (greaterEqualToPosition - 1) - (dotPosition + 1) + 1).Trim();
                    dataRowView[dcValue1.ColumnName] = condition.Substring(greaterEqualToPosition + 2, (andPosition - 1) - (greaterEqualToPosition + 2) + 1).Trim();
                    dataRowView[dcValue2.ColumnName] = condition.Substring(lessEqualToPosition + 2).Trim();

                    // The stored text is the condition without its parentheses; SaveFolder adds
                    // them back when joining.
                    this.listOfSearchSqls.Add(condition);

                    dataRowView.EndEdit();
                }
                else
                {
                    ExtractUnarySql(condition);
                }
            }
            else
            {
                // Without parentheses, the text is split at the first ' AND ' into two separate
                // unary conditions, giving two rows and two list entries.
                if (condition.Contains(" AND "))
                {
                    int andPosition = condition.IndexOf(" AND ");

                    string leftCondition = condition.Substring(0, andPosition);
                    string rightCondition = condition.Substring(andPosition + 5);

                    ExtractUnarySql(leftCondition);
                    ExtractUnarySql(rightCondition);
                }
                else
                {
                    ExtractUnarySql(condition);
                }
            }

            // Replaces the grid source with a new view over the same table, so the property setter
            // runs after rows were added.
            this.AvailableConditions = AvailableConditions.Table.AsDataView();

        }

        /// <summary>
        /// Turns one comparison into a grid row and appends the passed text to listOfSearchSqls.
        /// The field name lies between the first dot and the operator. The value follows the
        /// operator, with quotes and % signs removed.
        /// </summary>
        private void ExtractUnarySql(string sqlCondition)
        {
            DataRowView dataRowView = this.AvailableConditions.AddNew();

            int dotPosition = 0;
            int startPosition = 0;
            int numberOfCharactersInOperator = 1;

            dotPosition = sqlCondition.IndexOf(".");
            // Two-character operators are tested before =, > and <, and NOT LIKE before LIKE,
            // because each shorter operator also occurs inside the longer one.
            if (sqlCondition.Contains(">="))
            {
                numberOfCharactersInOperator = 2;
                startPosition = sqlCondition.IndexOf(">=");
                dataRowView[dcOperator.ColumnName] = OperationEnum.GreaterThanEqualTo.ToString();
            }
            else if (sqlCondition.Contains("<="))
            {
                numberOfCharactersInOperator = 2;
                startPosition = sqlCondition.IndexOf("<=");
                dataRowView[dcOperator.ColumnName] = OperationEnum.LessThanEqualTo.ToString();
            }
            else if (sqlCondition.Contains("!="))
            {
                numberOfCharactersInOperator = 2;
                startPosition = sqlCondition.IndexOf("!=");
                dataRowView[dcOperator.ColumnName] = OperationEnum.NotEqualTo.ToString();
            }
            else if (sqlCondition.Contains("="))
            {
                startPosition = sqlCondition.IndexOf("=");
                dataRowView[dcOperator.ColumnName] = OperationEnum.EqualTo.ToString();
            }
            else if (sqlCondition.Contains(">"))
            {
                startPosition = sqlCondition.IndexOf(">");
                dataRowView[dcOperator.ColumnName] = OperationEnum.GreaterThan.ToString();
            }
            else if (sqlCondition.Contains("<"))
            {
                startPosition = sqlCondition.IndexOf("<");
                dataRowView[dcOperator.ColumnName] = OperationEnum.LessThan.ToString();
            }
            else if (sqlCondition.Contains("NOT LIKE"))
            {
                numberOfCharactersInOperator = 8;
                startPosition = sqlCondition.IndexOf("NOT LIKE");

                // Wildcards decide the kind of match. A leading '% together with a closing %' is a
                // contains test, only '% is an ends-with test, and only %' is a starts-with test;
                // the same holds here in negated form and under LIKE below.
                int processedStartPosition = sqlCondition.IndexOf("'%");
                int processedEndPosition = sqlCondition.IndexOf("%'", processedStartPosition + 2);

                if (processedStartPosition != -1 && processedEndPosition != -1)
                    dataRowView[dcOperator.ColumnName] = OperationEnum.DoesNotContain.ToString();
                else if (processedStartPosition != -1)
                    dataRowView[dcOperator.ColumnName] = OperationEnum.NotEndingWith.ToString();
                else if (processedEndPosition != -1)
                    dataRowView[dcOperator.ColumnName] = OperationEnum.NotStartingWith.ToString();
            }
            else if (sqlCondition.Contains("LIKE"))
            {
                numberOfCharactersInOperator = 4;
                startPosition = sqlCondition.IndexOf("LIKE");

                int processedStartPosition = sqlCondition.IndexOf("'%");
                int processedEndPosition = sqlCondition.IndexOf("%'", processedStartPosition + 2);

                if (processedStartPosition != -1 && processedEndPosition != -1)
                    dataRowView[dcOperator.ColumnName] = OperationEnum.Contains.ToString();
                else if (processedStartPosition != -1)
                    dataRowView[dcOperator.ColumnName] = OperationEnum.EndingWith.ToString();
                else if (processedEndPosition != -1)
                    dataRowView[dcOperator.ColumnName] = OperationEnum.StartingWith.ToString();

            }

            // Example p.Qty >= 3: the dot is at 1 and the operator at 6, so the field is
            // characters 2 to 5, Qty, and the value is the text after index 8, which is 3. For
            // p.Name LIKE '%ab%' the value becomes ab.
            dataRowView[dcFieldName.ColumnName] = sqlCondition.Substring(dotPosition + 1, (startPosition - 1) - (dotPosition + 1) + 1).Trim();

            string value = sqlCondition.Substring(startPosition + numberOfCharactersInOperator).Trim();
            value = value.Replace("'", "");
            value = value.Replace("%", "");
            dataRowView[dcValue1.ColumnName] = value;

            dataRowView.EndEdit();

            sqlCondition.TrimStart("(".ToCharArray());
            sqlCondition.TrimEnd(")".ToCharArray());

            this.listOfSearchSqls.Add(sqlCondition);
        }

        /// <summary>
        /// Validates the folder, then writes it. A delete is routed to DeleteFolder. Otherwise a
        /// title is required and must not belong to another folder of this type, and a rule-based
        /// folder needs at least one condition unless it is being renamed.
        /// </summary>
        private void SaveFolder()
        {
            if (_commandName == CommandNameEnum.DeleteFolder)
            {
                DeleteFolder();
                return;
            }

            if (this.Owner != null)
                this.Owner.Message = new InfoMessageType("Saving folder. Please stand by...");

            if (string.IsNullOrWhiteSpace(CurrentFolder.Title))
            {
                if (this.Owner != null)
                    this.Owner.Message = new ErrorMessageType("Folder title must be entered.");
                return;
            }

            // Ensure that a folder with this name does not already exists
            DataTable dataTable = DbManager.GetFolderByTitle(FolderType, CurrentFolder.Title, null, null);
            // A null table, unlike an empty one, means the lookup itself failed.
            if (dataTable == null)
            {
                if (this.Owner != null)
                    this.Owner.Message = new ErrorMessageType("An error occurred while accessing the database. Please ensure that this computer can access the computer hosting the database.");
                return;
            }

            DataRow dataRow = null;

            if (dataTable.Rows.Count > 0)
            {
                dataRow = dataTable.Rows[0];
                // For these create commands, any existing folder with the title is a clash. For
                // other commands, the match is accepted only when its FolderID equals that of the
                // folder being saved.
                if (_commandName == CommandNameEnum.Unknown || _commandName == CommandNameEnum.CreateUserManagedFolder || _commandName == CommandNameEnum.CreateSubFolder)
                {
                    if (this.Owner != null)
                        this.Owner.Message = new ErrorMessageType("There is already a folder by this tile.");
                    return;
                }
                else
                {
                    long thisFolderID = Convert.ToInt64(dataRow["FolderID"]);
                    if (CurrentFolder.FolderID != thisFolderID)
                    {
                        if (this.Owner != null)
                            this.Owner.Message = new ErrorMessageType("There is already a folder by this tile.");
                        return;
                    }
                }

            }

            // Rule based folders always need an SQL statement
            if (CurrentFolder.IsRuleBased && CommandName != CommandNameEnum.RenameFolder && this.listOfSearchSqls.Count == 0)
            {
                if (this.Owner != null)
                    this.Owner.Message = new ErrorMessageType("At least one condition must be added");
                return;
            }

            CurrentFolder.FolderType = this.FolderType;

            // Prefix of the folder type's main table; it is used only to build the SQL of a new
            // user-managed folder.
            string tablesNamePrefix = string.Empty;
            if (this.FolderType == FolderTypeEnum.Products)
                tablesNamePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Products);
            else if (this.FolderType == FolderTypeEnum.Listings)
                tablesNamePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Listing);
            else if (this.FolderType == FolderTypeEnum.Sales)
                tablesNamePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Transactions);


            // A FolderID of 0 marks a folder not yet stored in the database.
            if (CurrentFolder.FolderID == 0)
            {
                CurrentFolder.IsSystem = false;
                CurrentFolder.DisplayOrder = 0;
            }

            // Example: conditions p.A = 1 and p.B > 2 with MatchAllConditions give (p.A = 1) AND
            // (p.B > 2), which is the form DecodeSQL reads back. A rename leaves the stored SQL
            // untouched.
            if (CurrentFolder.IsRuleBased && CommandName != CommandNameEnum.RenameFolder)
            {
                string fullSqlStatement = string.Empty;
                foreach (string item in this.listOfSearchSqls)
                {
                    if (!string.IsNullOrWhiteSpace(fullSqlStatement))
                    {
                        if (MatchAllConditions)
                            fullSqlStatement += " AND ";
                        else
                            fullSqlStatement += " OR ";
                    }

                    fullSqlStatement += "(" + item + ")";
                }

                CurrentFolder.SQLStatement = fullSqlStatement;
                CurrentFolder.CountSQLStatement = fullSqlStatement;
            }

            // Set only for a new user-managed folder, whose SQL needs the FolderID that the first
            // save assigns.
            bool updateIsSystemFolderID = false;

            if (!CurrentFolder.IsRuleBased)
            {
                // This means the folder is not rule based, and we need to set the SQL staement as below,
                // do that later, but first set flag for later action
                if (CurrentFolder.FolderID == 0)
                    updateIsSystemFolderID = true;
            }


            // A FolderID still 0 after this call is treated as a failed insert.
            DbManager.SaveFolder(CurrentFolder, null, null);

            if (CurrentFolder.FolderID == 0)
            {
                if (this.Owner != null)
                    this.Owner.Message = new ErrorMessageType("An error occurred while saving the folder. Please try again after some time. If the error persists, please contact support.");
                return;
            }

            // The SQL matches rows whose FolderID column equals this folder's ID; with ID 42 the
            // text ends in .FolderID = 42.
            if (updateIsSystemFolderID)
            {
                CurrentFolder.SQLStatement = tablesNamePrefix + ".FolderID = " + CurrentFolder.FolderID;
                CurrentFolder.CountSQLStatement = tablesNamePrefix + ".FolderID = " + CurrentFolder.FolderID;
            }

            // The second save stores the SQL set above. It runs on every successful path, not only
            // for new user-managed folders.
            DbManager.SaveFolder(CurrentFolder, null, null);

            if (this.Owner != null)
                this.Owner.Message = new InfoMessageType("Folder details successfully saved.");

            CloseCommand.Execute(true);
        }

        /// <summary>
        /// Collects the folder and all its descendants breadth-first. The for loop rereads Count,
        /// so children appended during the walk are visited too. Example: folder 5 with children 7
        /// and 8, where 7 has child 9, gives 5, 7, 8, 9.
        /// </summary>
        private void DeleteFolder()
        {
            if (this.Owner != null)
                this.Owner.Message = new InfoMessageType("Deleting folder. Please stand by...");

            List<long> folderIDsToDeletedList = new List<long>();

            folderIDsToDeletedList.Add(CurrentFolder.FolderID);

            // now we need to look for children folders and add them to the delete list
            for (int i = 0; i < folderIDsToDeletedList.Count; i++)
            {
                DataTable dataTable = DbManager.GetAllSubFoldersByParentFolderID(folderIDsToDeletedList[i], null, null);
                if (dataTable == null || dataTable.Rows.Count == 0)
                    continue;

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    folderIDsToDeletedList.Add(Convert.ToInt64(dataRow["FolderID"]));
                }
            }

            // Now, for each of the folders, remove them and move their items to the holding folder
            foreach (var item in folderIDsToDeletedList)
            {
                // Folders are processed in collection order, so each parent comes before its
                // descendants.
                DbManager.DeleteFolder(item);
                DbManager.MoveFolderItems(this.FolderType, item, null);
            }

            if (this.Owner != null)
                this.Owner.Message = new InfoMessageType("Folder successfully deleted.");

            CloseCommand.Execute(true);
        }

        /// <summary>
        /// Reads the field, operator and two values from the query view model for the current
        /// folder type. QueryViewModel.GenerateSearchSqlCondition then builds the condition text; a
        /// non-empty message from it is shown and the method returns an empty string.
        /// </summary>
        private string GenerateSQL()
        {
            string condition = string.Empty;
            QueryFieldDO selectedQueryField = null;
            QueryOperator selectedQueryOperator = null;
            object value1 = null;
            object value2 = null;

            if (FolderType == FolderTypeEnum.Products)
            {
                ProductQueryViewModel productQueryViewModel = SearchViewModelObj as ProductQueryViewModel;

                selectedQueryField = productQueryViewModel.SelectedQueryField;
                selectedQueryOperator = productQueryViewModel.SelectedOperator;
                value1 = productQueryViewModel.Value1ToSearch;
                value2 = productQueryViewModel.Value2ToSearch;
            }
            else if (FolderType == FolderTypeEnum.Listings)
            {
                ListingQueryViewModel listingQueryViewModel = SearchViewModelObj as ListingQueryViewModel;

                selectedQueryField = listingQueryViewModel.SelectedQueryField;
                selectedQueryOperator = listingQueryViewModel.SelectedOperator;
                value1 = listingQueryViewModel.Value1ToSearch;
                value2 = listingQueryViewModel.Value2ToSearch;
            }
            else if (FolderType == FolderTypeEnum.Sales)
            {
                SalesQueryViewModel transactionViewModel = SearchViewModelObj as SalesQueryViewModel;

                selectedQueryField = transactionViewModel.SelectedQueryField;
                selectedQueryOperator = transactionViewModel.SelectedOperator;
                value1 = transactionViewModel.Value1ToSearch;
                value2 = transactionViewModel.Value2ToSearch;
            }

            string message = QueryViewModel.GenerateSearchSqlCondition(selectedQueryField, selectedQueryOperator, value1,
                value2, out condition);

            // If an error message), display and exit
            if (!string.IsNullOrWhiteSpace(message))
            {
                if (this.Owner != null)
                    this.Owner.Message = new ErrorMessageType(message);
                return string.Empty;
            }


            // The condition is then tried in a real count query, built as the base count SQL plus
            // ' AND ' plus the condition, so values the database rejects are caught before the
            // condition is stored. Any exception counts as invalid input and returns an empty
            // string.
            string countSQLStatement = string.Empty;

            if (FolderType == FolderTypeEnum.Products)
            {
                // Product conditions that refer to the description table's prefix need the count
                // SQL that includes descriptions.
                string productDescriptionTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.ProductsDescription);
                bool descriptionIsInvolved = false;
                if (condition.Contains(productDescriptionTablePrefix + "."))
                    descriptionIsInvolved = true;

                if (descriptionIsInvolved)
                    countSQLStatement = DbManager.GetProductsViewWithDescriptionCountSQL() + " AND " + condition;
                else
                    countSQLStatement = DbManager.GetProductsViewCountSQL() + " AND " + condition;
            }
            else if (FolderType == FolderTypeEnum.Listings)
                countSQLStatement = DbManager.GetListingsViewCountSQL() + " AND " + condition;
            else
                countSQLStatement = DbManager.GetTransactionsViewCountSQL(null, false) + " AND " + condition;

            try
            {
                // Every folder type other than products and listings is counted with the
                // transactions count SQL.
                DbManager.ExecuteCountSQL(countSQLStatement, null, null, null, true);
            }
            catch (Exception)
            {
                if (this.Owner != null)
                    this.Owner.Message = new ErrorMessageType("Invalid search value(s).");
                return string.Empty;
            }

            return condition;
        }

        #endregion
    }
}
