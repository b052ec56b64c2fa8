/*
 * Edits saved column layouts, called views, for two view types: listing and transaction. Selection
 * drives a cascade. Setting SelectedViewType loads that type's view names and selects the first
 * one. Setting SelectedViewName rebuilds the sorted list of non-hidden available columns and moves
 * the view's stored columns into SelectedViewColumns. The internal column methods move columns
 * between the two lists and reorder the selected list. SaveView stores the selected columns under
 * SaveAsViewName, reloads that view through the same cascade and publishes a ViewSavedEventObj on
 * the event bus.
 */
using System;
using Common;
using Main.DataObject;
using Main.Helper;
using System.Data;
using Main;

namespace Main.ViewModel
{
    public class ManageViewsViewModel : BaseViewModel
    {
        #region Commands
        RelayCommand _saveViewCommand;
        public RelayCommand SaveViewCommand
        {
            get
            {
                if (_saveViewCommand == null)
                    _saveViewCommand = new RelayCommand(param => this.SaveView());
                return _saveViewCommand;
            }
        }
        #endregion //Commands

        #region ViewProperties
        MyObservableCollection<string> _availableViewTypes;
        public MyObservableCollection<string> AvailableViewTypes
        {
            get { return _availableViewTypes; }
            set
            {
                if (_availableViewTypes != value)
                {
                    _availableViewTypes = value;
                    // Clearing the type when the list is replaced keeps the selection from
                    // pointing at an entry of the old list.
                    SelectedViewType = null;
                    OnPropertyChanged("AvailableViewTypes");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected View Type
        /// </summary>
        string _selectedViewType;
        public string SelectedViewType
        {
            get { return _selectedViewType; }
            set
            {
                if (_selectedViewType != value)
                {
                    _selectedViewType = value;
                    OnPropertyChanged("SelectedViewType");

                    // Runs only on an actual change, so assigning the current type again reloads
                    // nothing.
                    this.BuildListOfAvailableViewNamesForSelectedViewType();
                }
            }
        }

        MyObservableCollection<string> _availableViewNames;
        public MyObservableCollection<string> AvailableViewNames
        {
            get { return _availableViewNames; }
            set
            {
                if (_availableViewNames != value)
                {
                    _availableViewNames = value;
                    // When a name was selected before, setting it to null clears
                    // SelectedViewColumns through LoadListOfSelectedViewColumnsForSelectedView.
                    SelectedViewName = null;
                    OnPropertyChanged("AvailableViewNames");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected View
        /// </summary>
        string _selectedViewName;
        public string SelectedViewName
        {
            get { return _selectedViewName; }
            set
            {
                if (_selectedViewName != value)
                {
                    _selectedViewName = value;
                    OnPropertyChanged("SelectedViewName");

                    this.LoadListOfSelectedViewColumnsForSelectedView();
                }
            }
        }
        #endregion //ViewProperties

        #region Listing Properties

        MyObservableCollection<ViewColumnDO> _availableViewColumns;
        public MyObservableCollection<ViewColumnDO> AvailableViewColumns
        {
            get { return _availableViewColumns; }
            set
            {
                if (_availableViewColumns != value)
                {
                    _availableViewColumns = value;
                    OnPropertyChanged("AvailableViewColumns");
                }
            }
        }

        MyObservableCollection<ViewColumnDO> _selectedViewColumns;
        public MyObservableCollection<ViewColumnDO> SelectedViewColumns
        {
            get { return _selectedViewColumns; }
            set
            {
                if (_selectedViewColumns != value)
                {
                    _selectedViewColumns = value;
                    OnPropertyChanged("SelectedViewColumns");
                }
            }
        }
        #endregion //Listing Properties

        #region Save As Properties
        string _saveAsViewName;
        public string SaveAsViewName
        {
            get { return _saveAsViewName; }
            set
            {
                if (_saveAsViewName != value)
                {
                    _saveAsViewName = value;
                    OnPropertyChanged("SaveAsViewName");
                }
            }
        }
        #endregion //Save As Properties

        public ManageViewsViewModel(BaseViewModel owner = null)
            : base(owner)
        {
            this.Header = "Manage Views";

            // Both column lists must exist before SelectedViewType is set below, because that
            // assignment runs the whole cascade, which clears and fills them.
            this.AvailableViewColumns = new MyObservableCollection<ViewColumnDO>();
            this.SelectedViewColumns = new MyObservableCollection<ViewColumnDO>();

            this.AvailableViewTypes = new MyObservableCollection<string>();
            this.AvailableViewTypes.Add(ViewTypeEnum.ListingView.ToString());
            this.AvailableViewTypes.Add(ViewTypeEnum.TransactionView.ToString());
            // ListingView, the first entry, is the initial type.
            this.SelectedViewType = this.AvailableViewTypes[0];
        }

        #region ViewManagement

        private void BuildListOfAvailableViewNamesForSelectedViewType()
        {
            // The type is null only right after AvailableViewTypes is replaced, and nothing is
            // loaded then.
            if (SelectedViewType == null)
                return;

            var viewType = (ViewTypeEnum)Enum.Parse(typeof(ViewTypeEnum), SelectedViewType);

            this.AvailableViewNames = DbManager.GetListOfViewNamesForType(viewType);
            // The first name is selected automatically, so each view type needs at least one
            // stored view; an empty list makes this index throw.
            SelectedViewName = this.AvailableViewNames[0];
            
        }

        private void BuildListOfAvailableViewColumnsForView(ViewTypeEnum viewType)
        {
            MyObservableCollection<ViewColumnDO> availableColumns = new MyObservableCollection<ViewColumnDO>();

            // Any other view type leaves the list empty, so no columns are offered.
            if (viewType == ViewTypeEnum.ListingView)
                availableColumns = DbManager.GetListOfAvailableColumnsForListingView();
            else if (viewType == ViewTypeEnum.TransactionView)
                availableColumns = DbManager.GetListOfAvailableColumnsForTransactionsView();

            //Keep only the columns that are not hidden
            this.AvailableViewColumns = new MyObservableCollection<ViewColumnDO>();
            foreach (var c in availableColumns)
            {
                if (c.IsHidden == false)
                    this.AvailableViewColumns.Add(c);
            }

            //Sort the list by their column name
            ViewColumnDO[] columnsArray = new ViewColumnDO[AvailableViewColumns.Count];
            AvailableViewColumns.CopyTo(columnsArray, 0);
            Array.Sort(columnsArray, (viewColumnDO1, viewColumnDO2) =>
            {
                return viewColumnDO1.ColumnName.CompareTo(viewColumnDO2.ColumnName);
            });
            AvailableViewColumns.Clear();
            foreach (var c in columnsArray)
                AvailableViewColumns.Add(c);
        }

        private void LoadListOfSelectedViewColumnsForSelectedView()
        {
            // Cleared first, so an empty or null name leaves no columns selected.
            SelectedViewColumns.Clear();

            //The View Name is not selected yet
            if (String.IsNullOrWhiteSpace(SelectedViewName) == true)
                return;

            var viewType = (ViewTypeEnum)Enum.Parse(typeof(ViewTypeEnum), SelectedViewType);

            //First build the available columns list
            BuildListOfAvailableViewColumnsForView(viewType);

            //Build the list of selected columns
            var viewTable = DbManager.GetViewColumns(viewType, SelectedViewName);
            MyObservableCollection<ViewColumnDO> views = new MyObservableCollection<ViewColumnDO>();
            // Each stored row is matched to an available column by table and column name, and rows
            // without a match are skipped. DisplayIndex must hold an int, because a null or
            // another boxed type makes the cast throw.
            foreach (DataRow dr in viewTable.Rows)
            {
                var tableName = (DatabaseManager.TableNamesEnum)Enum.Parse(typeof(DatabaseManager.TableNamesEnum), dr["TableName"] as string);
                var columnName = dr["ColumnName"] as string;
                var displayIndex = (int)(dr["DisplayIndex"] as int?);

                foreach (var c in this.AvailableViewColumns)
                {
                    if (c.TableName.Equals(tableName) && c.ColumnName.Equals(columnName))
                    {
                        c.DisplayIndex = displayIndex;
                        // Matches are collected in the order of the stored rows, so the selected
                        // list keeps that order when they are moved below.
                        views.Add(c);
                        break;
                    }
                }
            }

            //Move these columns from the available columns to the selected columns
            AddToSelectedColumns(views);
        }
        #endregion

        #region SaveView
        private void SaveView()
        {
            // Both checks run before anything is written, so a view with no columns or no name is
            // never saved.
            if (SelectedViewColumns.Count == 0)
            {
                this.Message = new ErrorMessageType("At least one column must be selected.");
                return;
            }
            if (String.IsNullOrWhiteSpace(SaveAsViewName) == true)
            {
                this.Message = new ErrorMessageType("View Name must be entered.");
                return;
            }

            var viewType = (ViewTypeEnum)Enum.Parse(typeof(ViewTypeEnum), SelectedViewType);

            // The view is stored under SaveAsViewName, not SelectedViewName, so saving with a new
            // name keeps the selected view and creates a separate one.
            DbManager.SaveView(viewType, SaveAsViewName, false, false, false, string.Empty, this.SelectedViewColumns);
            this.Message = new InfoMessageType("View successfully saved.");

            //Let everybody know that we got a new view in our system!
            BuildListOfAvailableViewNamesForSelectedViewType();
            // The name rebuild above selects the first view; assigning the saved name then reloads
            // its columns from the database. If the saved view is that first one, this assignment
            // changes nothing and the rebuild's load stands.
            SelectedViewName = SaveAsViewName;
            FireViewSavedEvent();
        }

        private void FireViewSavedEvent()
        {
            // Subscribers get the view type text and the name now selected, which is the saved
            // name.
            ViewSavedEventObj arg = new ViewSavedEventObj(this._selectedViewType, this.SelectedViewName);
            Common.EventBus<ViewSavedEventObj>.Instance.SendMessage(this, arg);
        }
        #endregion //SaveView

        #region ColumnsManagement

        /// <summary>
        /// Columns are appended to the end of the selected list in the order given and removed from
        /// the available list; this side is not re-sorted.
        /// </summary>
        internal void AddToSelectedColumns(MyObservableCollection<ViewColumnDO> selectedColumns)
        {
            foreach (var currentViewColumnDO in selectedColumns)
            {
                this.SelectedViewColumns.Add(currentViewColumnDO);
                this.AvailableViewColumns.Remove(currentViewColumnDO);
            }
        }

        /// <summary>
        /// The reverse move: columns are appended to the available list, which is then re-sorted by
        /// name to match the order BuildListOfAvailableViewColumnsForView produces.
        /// </summary>
        internal void AddToAvailableColumns(MyObservableCollection<ViewColumnDO> selectedColumns)
        {
            foreach (var currentViewColumnDO in selectedColumns)
            {
                this.SelectedViewColumns.Remove(currentViewColumnDO);
                this.AvailableViewColumns.Add(currentViewColumnDO);
            }

            //Sort the list by their column name
            ViewColumnDO[] columnsArray = new ViewColumnDO[AvailableViewColumns.Count];
            AvailableViewColumns.CopyTo(columnsArray, 0);
            Array.Sort(columnsArray, (cp1, cp2) =>
            {
                return cp1.ColumnName.CompareTo(cp2.ColumnName);
            });
            AvailableViewColumns.Clear();
            foreach (var c in columnsArray)
                AvailableViewColumns.Add(c);
        }

        /// <summary>
        /// Indices are sorted ascending so each column moves above its neighbour in order; a block
        /// at the top stays put because an index equal to its place in the sorted selection is
        /// skipped. For selected indexes 1 and 2, each moves up one, giving 0 and 1.
        /// </summary>
        internal void MoveUpSelectedColumns(MyObservableCollection<ViewColumnDO> selectedColumns)
        {
            int[] selectedIndexes = new int[selectedColumns.Count];
            int iii = 0;
            foreach (ViewColumnDO obj in selectedColumns)
            {
                selectedIndexes[iii++] = this.SelectedViewColumns.IndexOf(obj);
            }
            Array.Sort(selectedIndexes);
            for (int x = 0; x <= selectedIndexes.Length - 1; x += 1)
            {
                var index = selectedIndexes[x];
                if (index > x)
                {
                    var tmp = SelectedViewColumns[index];
                    // Removing the column and reinserting it one place higher swaps it with its
                    // upper neighbour.
                    SelectedViewColumns.RemoveAt(index);
                    SelectedViewColumns.Insert(index - 1, tmp);
                }
            }
        }

        internal void MoveDownSelectedColumns(MyObservableCollection<ViewColumnDO> selectedColumns)
        {
            int[] selectedIndexes = new int[selectedColumns.Count];
            int iii = 0;
            foreach (ViewColumnDO obj in selectedColumns)
            {
                selectedIndexes[iii++] = this.SelectedViewColumns.IndexOf(obj);
            }
            Array.Sort(selectedIndexes);
            // Walks from the bottom up so that adjacent selected columns don't swap with each
            // other; a block at the bottom stays put.
            for (int x = selectedIndexes.Length - 1; x >= 0; x += -1)
            {
                var index = selectedIndexes[x];
                // A column moves only if enough room is left below it for the selected columns
                // after it. With 5 columns and selected indexes 3 and 4, the checks 4 < 4 and 3 <
                // 3 both fail, so nothing moves; with only index 2 selected, 2 < 4 holds and the
                // column moves to index 3.
                if (index < SelectedViewColumns.Count - (selectedIndexes.Length - x))
                {
                    var tmp = SelectedViewColumns[index];
                    SelectedViewColumns.RemoveAt(index);
                    SelectedViewColumns.Insert(index + 1, tmp);
                }
            }
        }
        #endregion //ColumnsManagement
    }
}
