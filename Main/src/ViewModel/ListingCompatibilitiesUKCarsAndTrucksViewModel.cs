/*
 * Drives a cascading vehicle picker for UK cars and trucks: Make, Model, Variant, Bodystyle, Type,
 * Years and Engine each narrow the distinct values the database returns for the next level. Each
 * selection setter reloads the list below it and resets the next selection to null, so one change
 * ripples down and clears every lower level. AddCompatibilitiesToCurrentSet turns the current
 * selections into a filter dictionary and fetches every matching row. MergeCompatibilities then
 * appends the new rows to the in-use table, keyed on their seven joined values so that rows
 * already in use or already removed are not added again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using Common;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// Adds the seven-level UK picker to the base compatibility view model. The DataTable built by
    /// CreateCompatibilitiesDataTable and the key built in MergeCompatibilities both keep the order
    /// Make, Model, Variant, Bodystyle, Type, Year, Engine.
    /// </summary>
    public class ListingCompatibilitiesUKCarsAndTrucksViewModel : ListingCompatibilitiesBaseViewModel
    {
        #region Members
        /// <summary>
        /// Each command is created on the first read of its property and reused after that.
        /// </summary>
        RelayCommand _addCompatibilitiesCommand;
        RelayCommand _clearAllCompatibilitiesCommand;

        /// <summary>
        /// Each list and selection pair below is one picker level. The constructor creates every
        /// list empty, and query results later replace a list as a whole.
        /// </summary>
        MyObservableCollection<string> _listOfMakes;
        string _selectedMake;
        MyObservableCollection<string> _listOfModels;
        string _selectedModel;
        MyObservableCollection<string> _listOfVariants;
        string _selectedVariant;
        MyObservableCollection<string> _listOfBodystyles;
        string _selectedBodystyle;
        MyObservableCollection<string> _listOfTypes;
        string _selectedType;
        MyObservableCollection<string> _listOfYears;
        /// <summary>
        /// Years are a multi-value selection that is passed unchanged as the Year filter. Unlike
        /// the other selections it starts as an empty collection, but the SelectedType setter can
        /// later set it to null.
        /// </summary>
        MyObservableCollection<string> _selectedYears = new MyObservableCollection<string>();
        MyObservableCollection<string> _listOfEngines;
        string _selectedEngine;
        #endregion

        #region Properties
        public RelayCommand AddCompatibilitiesCommand
        {
            get
            {
                // Lazy creation means one command instance per view model; the empty setter
                // discards any assignment.
                if (_addCompatibilitiesCommand == null)
                    _addCompatibilitiesCommand = new RelayCommand((param) => AddCompatibilitiesToCurrentSet());
                return _addCompatibilitiesCommand;
            }
            set { }
        }

        public RelayCommand ClearAllCompatibilitiesCommand
        {
            get
            {
                // Same lazy pattern; the handler runs ClearAllCompatibilities, which the shown
                // code does not define in this class.
                if (_clearAllCompatibilitiesCommand == null)
                    _clearAllCompatibilitiesCommand = new RelayCommand((param) => ClearAllCompatibilities());
                return _clearAllCompatibilitiesCommand;
            }
            set { }
        }

        public MyObservableCollection<string> ListOfMakes
        {
            get { return _listOfMakes; }
            set { _listOfMakes = value; OnPropertyChanged("ListOfMakes"); }
        }

        /// <summary>
        /// There is no blank check here, so PopulateModels runs even when the make is cleared and
        /// queries with a null Make value.
        /// </summary>
        public string SelectedMake
        {
            get { return _selectedMake; }
            set 
            { 
                _selectedMake = value; 
                OnPropertyChanged("SelectedMake");

                PopulateModels();
                // Resetting the model starts the chain: SelectedModel clears Variants and nulls
                // SelectedVariant, which clears Bodystyles, and so on down to SelectedEngine. No
                // lower selection outlives a changed make.
                SelectedModel = null;
            }
        }

        public MyObservableCollection<string> ListOfModels
        {
            get { return _listOfModels; }
            set { _listOfModels = value; OnPropertyChanged("ListOfModels"); }
        }

        public string SelectedModel
        {
            get { return _selectedModel; }
            set 
            { 
                _selectedModel = value; 
                OnPropertyChanged("SelectedModel");
                // A blank or whitespace model empties the variant list in place instead of
                // querying. The notification is raised by hand because Clear does not go through
                // the ListOfVariants setter.
                if (!string.IsNullOrWhiteSpace(_selectedModel))
                {
                    PopulateVariants();
                }
                else
                {
                    // Clear list.
                    ListOfVariants.Clear();
                    OnPropertyChanged("ListOfVariants");
                }
                // This reset runs whether or not the variants were reloaded, so a stale variant
                // cannot survive a model change.
                SelectedVariant = null;
            }
        }

        public MyObservableCollection<string> ListOfVariants
        {
            get { return _listOfVariants; }
            set { _listOfVariants = value; OnPropertyChanged("ListOfVariants"); }
        }

        public string SelectedVariant
        {
            get { return _selectedVariant; }
            set 
            { 
                _selectedVariant = value; 
                OnPropertyChanged("SelectedVariant");
                // Same pattern one level down: a real variant reloads the bodystyles, and a blank
                // one empties them.
                if(!string.IsNullOrWhiteSpace(_selectedVariant))
                {
                    PopulateBodystyles();
                }
                else
                {
                    // Clear list
                    ListOfBodystyles.Clear();
                    OnPropertyChanged("ListOfBodystyles");
                }
                // Carries the reset on down to Type, Years and Engine.
                SelectedBodystyle = null;
            }
        }

        public MyObservableCollection<string> ListOfBodystyles
        {
            get { return _listOfBodystyles; }
            set { _listOfBodystyles = value; OnPropertyChanged("ListOfBodystyles"); }
        }

        public string SelectedBodystyle
        {
            get { return _selectedBodystyle; }
            set 
            { 
                _selectedBodystyle = value; 
                OnPropertyChanged("SelectedBodystyle");
                // A blank bodystyle empties the type list rather than running a query with an
                // empty filter value.
                if(!string.IsNullOrWhiteSpace(_selectedBodystyle))
                {
                    PopulateTypes();
                }
                else
                {
                    // Clear list
                    ListOfTypes.Clear();
                    OnPropertyChanged("ListOfTypes");
                }
                SelectedType = null;
            }
        }

        public MyObservableCollection<string> ListOfTypes
        {
            get { return _listOfTypes; }
            set { _listOfTypes = value; OnPropertyChanged("ListOfTypes"); }
        }

        public string SelectedType
        {
            get { return _selectedType; }
            set 
            { 
                _selectedType = value; 
                OnPropertyChanged("SelectedType");
                // When a type is chosen, PopulateYears fills ListOfYears and puts the first year
                // into SelectedYears. The assignment after this block then sets SelectedYears to
                // null, which empties ListOfEngines and clears SelectedEngine.
                if(!string.IsNullOrWhiteSpace(_selectedType))
                {
                    PopulateYears();
                }
                else
                {
                    // Clear list.
                    ListOfYears.Clear();
                    OnPropertyChanged("ListOfYears");
                }
                SelectedYears = null;
            }
        }

        public MyObservableCollection<string> ListOfYears
        {
            get { return _listOfYears; }
            set { _listOfYears = value; OnPropertyChanged("ListOfYears"); }
        }

        /// <summary>
        /// The setter replaces the whole collection. Changing the items of the current collection
        /// does not run this setter, so it does not reload the engines.
        /// </summary>
        public MyObservableCollection<string> SelectedYears
        {
            get { return _selectedYears; }
            set 
            { 
                _selectedYears = value; 
                OnPropertyChanged("SelectedYears");
                // Unlike the string levels, this tests for null rather than blank. An empty but
                // non-null collection still runs PopulateEngines, with an empty Year filter.
                if(_selectedYears != null)
                {
                    PopulateEngines();
                }
                else
                {
                    // Clear list
                    ListOfEngines.Clear();
                    OnPropertyChanged("ListOfEngines");
                }
                // Engine is the last level, so its own setter only raises the notification.
                SelectedEngine = null;
            }
        }

        public MyObservableCollection<string> ListOfEngines
        {
            get { return _listOfEngines; }
            set { _listOfEngines = value; OnPropertyChanged("ListOfEngines"); }
        }

        public string SelectedEngine
        {
            get { return _selectedEngine; }
            set { _selectedEngine = value; OnPropertyChanged("SelectedEngine"); }
        }
        #endregion

        #region Constructor
        public ListingCompatibilitiesUKCarsAndTrucksViewModel(BaseViewModel owner)
            : base(owner)
        {
            // Header is set here, and every list starts as an empty collection, so the Clear calls
            // in the setters never find a null list before the first query.
            Header = "Compatibilities - UK Cars & Trucks";
            _listOfMakes = new MyObservableCollection<string>();
            _listOfModels = new MyObservableCollection<string>();
            _listOfVariants = new MyObservableCollection<string>();
            _listOfBodystyles= new MyObservableCollection<string>();
            _listOfTypes = new MyObservableCollection<string>();
            _listOfYears = new MyObservableCollection<string>();
            _listOfEngines = new MyObservableCollection<string>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the grid schema. The seven vehicle columns are read-only and named from the enum.
        /// Only the notes column can be edited.
        /// </summary>
        protected override DataTable CreateCompatibilitiesDataTable()
        {
            DataTable dt = new DataTable();
            DataColumn column = new DataColumn(CompatibilityDisplayNamesEnum.Make.ToString());
            column.ReadOnly = true;
            dt.Columns.Add(column);
            column = new DataColumn(CompatibilityDisplayNamesEnum.Model.ToString());
            column.ReadOnly = true;
            dt.Columns.Add(column);
            column = new DataColumn(CompatibilityDisplayNamesEnum.Variant.ToString());
            column.ReadOnly = true;
            dt.Columns.Add(column);
            column = new DataColumn(CompatibilityDisplayNamesEnum.Bodystyle.ToString());
            column.ReadOnly = true;
            dt.Columns.Add(column);
            column = new DataColumn(CompatibilityDisplayNamesEnum.Type.ToString());
            column.ReadOnly = true;
            dt.Columns.Add(column);
            column = new DataColumn(CompatibilityDisplayNamesEnum.Year.ToString());
            column.ReadOnly = true;
            dt.Columns.Add(column);
            column = new DataColumn(CompatibilityDisplayNamesEnum.Engine.ToString());
            column.ReadOnly = true;
            dt.Columns.Add(column);
            // FitmentComments keeps its enum name as the column name but shows the caption
            // "Notes".
            column = new DataColumn(CompatibilityDisplayNamesEnum.FitmentComments.ToString());
            column.Caption = "Notes";
            dt.Columns.Add(column);
            return dt;
        }

        protected override void PopulateMakes()
        {
            var eBayPropertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make);
            // Makes are the top level, so no dependent filters are passed. The other two nulls are
            // passed the same way in every query in this class.
            ListOfMakes = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(this._siteCode, this.CompatibleVehicleType, eBayPropertyName, null, null, null);
        }

        private void PopulateModels()
        {
            var eBayPropertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model);
            var dependentProperties = new Dictionary<string, MyObservableCollection<string>>();
            // Each dependent value is wrapped in a one-item collection because the query takes one
            // collection per property name; only Years supplies several values.
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string>() { SelectedMake });
            ListOfModels = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(this._siteCode, this.CompatibleVehicleType, eBayPropertyName, dependentProperties, null, null);
        }

        private void PopulateVariants()
        {
            // Variants are filtered by both Make and Model, which are the two levels above.
            var eBayPropertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Variant);
            var dependentProperties = new Dictionary<string, MyObservableCollection<string>>();
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string>() { SelectedMake });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model), new MyObservableCollection<string>() { SelectedModel });
            ListOfVariants = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(this._siteCode, this.CompatibleVehicleType, eBayPropertyName, dependentProperties, null, null);
        }
    
        private void PopulateBodystyles()
        {
            // Bodystyles are filtered by Make, Model and Variant, keyed by the database property
            // names from GetPropertyNameAsUsedInDb.
            var eBayPropertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Bodystyle);
            var dependentProperties = new Dictionary<string, MyObservableCollection<string>>();
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string>() { SelectedMake });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model), new MyObservableCollection<string>() { SelectedModel });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Variant), new MyObservableCollection<string>() { SelectedVariant });
            ListOfBodystyles = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(this._siteCode, this.CompatibleVehicleType, eBayPropertyName, dependentProperties, null, null);

        }

        private void PopulateTypes()
        {
            // Types are filtered by the four levels above them, Make through Bodystyle.
            var eBayPropertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Type);
            var dependentProperties = new Dictionary<string, MyObservableCollection<string>>();
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string>() { SelectedMake });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model), new MyObservableCollection<string>() { SelectedModel });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Variant), new MyObservableCollection<string>() { SelectedVariant });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Bodystyle), new MyObservableCollection<string>() { SelectedBodystyle });
            ListOfTypes = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(this._siteCode, this.CompatibleVehicleType, eBayPropertyName, dependentProperties, null, null);
        }

        private void PopulateYears()
        {
            // Years are filtered by the five levels above them, Make through Type.
            var eBayPropertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Year);
            var dependentProperties = new Dictionary<string, MyObservableCollection<string>>();
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string>() { SelectedMake });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model), new MyObservableCollection<string>() { SelectedModel });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Variant), new MyObservableCollection<string>() { SelectedVariant });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Bodystyle), new MyObservableCollection<string>() { SelectedBodystyle });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Type), new MyObservableCollection<string>() { SelectedType });
            ListOfYears = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(this._siteCode, this.CompatibleVehicleType, eBayPropertyName, dependentProperties, null, null);
            // Set the 1st year in list as the default.
            if (_selectedYears == null)
                _selectedYears = new MyObservableCollection<string>();
            // The null check above matters because the SelectedType setter assigns null to
            // SelectedYears, so the field can be null when a later type choice calls this method.
            // Clear and Add go through the getter, so the SelectedYears setter, and with it
            // PopulateEngines, does not run from here.
            SelectedYears.Clear();
            // The first year, if the query returned any, becomes the default selection, so Engines
            // can be fetched straight away without the user picking a year.
            if (ListOfYears.Count > 0)
                SelectedYears.Add(ListOfYears[0]);
        }

        private void PopulateEngines()
        {
            // Engines are filtered by every level above them, including all selected years.
            var eBayPropertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Engine);
            var dependentProperties = new Dictionary<string, MyObservableCollection<string>>();
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string>() { SelectedMake });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model), new MyObservableCollection<string>() { SelectedModel });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Variant), new MyObservableCollection<string>() { SelectedVariant });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Bodystyle), new MyObservableCollection<string>() { SelectedBodystyle });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Type), new MyObservableCollection<string>() { SelectedType });
            // The whole year collection is passed as is, so every selected year goes into the Year
            // filter at once.
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Year), this.SelectedYears);
            ListOfEngines = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(this._siteCode, this.CompatibleVehicleType, eBayPropertyName, dependentProperties, null, null);
            // "All" is put in front after the query. AddCompatibilitiesToCurrentSet treats that
            // value, in any letter case, as no Engine filter.
            ListOfEngines.Insert(0, "All");
        }

        /// <summary>
        /// Builds a filter from the selections, nesting each level inside the one above. A level is
        /// added only when every level above it is set and not "All". Make and Model are always
        /// added, even when null.
        /// </summary>
        internal void AddCompatibilitiesToCurrentSet()
        {
            DataTable dtCompatibilities = null;
            // Always add the Make and Model .
            var dependentProperties = new Dictionary<string, MyObservableCollection<string>>();
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string>() { SelectedMake });
            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model), new MyObservableCollection<string>() { SelectedModel });
            // Check if "All" option was selected for Variants. If it wasn't fetch subset of compatibilities for variants.
            if (!string.IsNullOrWhiteSpace(SelectedVariant) && !SelectedVariant.Equals("All", StringComparison.InvariantCultureIgnoreCase))
            {
                dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Variant), new MyObservableCollection<string>() { SelectedVariant });
                // Check if "All" option was selected for Bodystyle. If it wasn' fetch subset of compatibilities for Bodystyle.
                if (!string.IsNullOrWhiteSpace(SelectedBodystyle) && !SelectedBodystyle.Equals("All", StringComparison.InvariantCultureIgnoreCase))
                {
                    dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Bodystyle), new MyObservableCollection<string>() { SelectedBodystyle });
                    // Check if "All" option was selected for Type. If it wasn' fetch subset of compatibilities for Type.
                    if (!string.IsNullOrWhiteSpace(SelectedType) && !SelectedType.Equals("All", StringComparison.InvariantCultureIgnoreCase))
                    {
                        dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Type), new MyObservableCollection<string>() { SelectedType });
                        // Check if Years are selected, Because right now Years don't have 'All' option.
                        if (SelectedYears != null && SelectedYears.Count > 0)
                        {
                            dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Year), this.SelectedYears);
                            // Check if "All" option was selected for Engines. If it wasn't fetch subset of compatibilities for Engines.
                            if (!string.IsNullOrWhiteSpace(SelectedEngine) && !SelectedEngine.Equals("All", StringComparison.InvariantCultureIgnoreCase))
                            {
                                dependentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Engine), new MyObservableCollection<string>() { SelectedEngine });
                            }
                        }
                    }
                }
            }
            // Example: Make A, Model B, Variant V and Bodystyle "All" give a filter of Make, Model
            // and Variant only. Type, Years and Engine are left out even if they are set.
            dtCompatibilities = BaseViewModel.DbManager.GetAlleBayCompatibilitySearchValues(this._siteCode, this.CompatibleVehicleType, dependentProperties, null, null);
            // A null result merges nothing and leaves the in-use grid unchanged.
            if (dtCompatibilities != null)
            {
                MergeCompatibilities(dtCompatibilities);
            }
        }

        /// <summary>
        /// Merges the fetched rows into _compatibilitiesInUse. Each row is keyed as its seven
        /// values, each followed by "||", so a row with values A to G gives
        /// "A||B||C||D||E||F||G||".
        /// </summary>
        protected override void MergeCompatibilities(DataTable dtCompatibilities)
        {
            HashSet<string> distinctCompatibilities = new HashSet<string>();
            // Check if any compatibilities are already in the "CompatiblilitiesInUse" or "CompatibilitiesRemoved" Tables,
            // and if so do not replace them in the new table(technically new compatibilites are merged in the currently active "CompatibilitiesInUse" table)
            foreach (DataRow dr in _compatibilitiesInUse.Rows)
            {
                // The "as string" cast turns DBNull or non-string values into null, and
                // Append(null) adds nothing, so such a cell and an empty string give the same part
                // of the key.
                StringBuilder sb = new StringBuilder();
                sb.Append((dr[CompatibilityDisplayNamesEnum.Make.ToString()] as string));
                sb.Append("||");
                sb.Append((dr[CompatibilityDisplayNamesEnum.Model.ToString()] as string));
                sb.Append("||");
                sb.Append((dr[CompatibilityDisplayNamesEnum.Variant.ToString()] as string));
                sb.Append("||");
                sb.Append((dr[CompatibilityDisplayNamesEnum.Bodystyle.ToString()] as string));
                sb.Append("||");
                sb.Append((dr[CompatibilityDisplayNamesEnum.Type.ToString()] as string));
                sb.Append("||");
                sb.Append((dr[CompatibilityDisplayNamesEnum.Year.ToString()] as string));
                sb.Append("||");
                sb.Append((dr[CompatibilityDisplayNamesEnum.Engine.ToString()] as string));
                sb.Append("||");
                distinctCompatibilities.Add(sb.ToString());
            }
            // Removed rows join the key set too, so an add does not bring back a compatibility
            // that is in the removed table.
            foreach (DataRow dr in _compatibilitiesRemoved.Rows)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append((dr[CompatibilityDisplayNamesEnum.Make.ToString()] as string));
                sb.Append("||");
                sb.Append((dr[CompatibilityDisplayNamesEnum.Model.ToString()] as string));
                sb.Append("||");
                sb.Append((dr[CompatibilityDisplayNamesEnum.Variant.ToString()] as string));
                sb.Append("||");
                sb.Append((dr[CompatibilityDisplayNamesEnum.Bodystyle.ToString()] as string));
                sb.Append("||");
                sb.Append((dr[CompatibilityDisplayNamesEnum.Type.ToString()] as string));
                sb.Append("||");
                sb.Append((dr[CompatibilityDisplayNamesEnum.Year.ToString()] as string));
                sb.Append("||");
                sb.Append((dr[CompatibilityDisplayNamesEnum.Engine.ToString()] as string));
                sb.Append("||");
                distinctCompatibilities.Add(sb.ToString());
            }

            foreach (DataRow dr in dtCompatibilities.Rows)
            {
                StringBuilder sb = new StringBuilder();
                // PropertyValue1 to PropertyValue7 are read in the same order as the display
                // columns, Make through Engine, so keys from the fetched table match keys from the
                // stored tables.
                sb.Append(dr["PropertyValue1"] as string);
                sb.Append("||");
                sb.Append(dr["PropertyValue2"] as string);
                sb.Append("||");
                sb.Append(dr["PropertyValue3"] as string);
                sb.Append("||");
                sb.Append(dr["PropertyValue4"] as string);
                sb.Append("||");
                sb.Append(dr["PropertyValue5"] as string);
                sb.Append("||");
                sb.Append(dr["PropertyValue6"] as string);
                sb.Append("||");
                sb.Append(dr["PropertyValue7"] as string);
                sb.Append("||");
                // Each new key is added to the set when it is first seen, so a row repeated within
                // the fetched table is inserted only once.
                if (!distinctCompatibilities.Contains(sb.ToString()))
                {
                    distinctCompatibilities.Add(sb.ToString());
                    DataRow newRow = _compatibilitiesInUse.NewRow();
                    newRow[CompatibilityDisplayNamesEnum.Make.ToString()] = dr["PropertyValue1"];
                    newRow[CompatibilityDisplayNamesEnum.Model.ToString()] = dr["PropertyValue2"];
                    newRow[CompatibilityDisplayNamesEnum.Variant.ToString()] = dr["PropertyValue3"];
                    newRow[CompatibilityDisplayNamesEnum.Bodystyle.ToString()] = dr["PropertyValue4"];
                    newRow[CompatibilityDisplayNamesEnum.Type.ToString()] = dr["PropertyValue5"];
                    newRow[CompatibilityDisplayNamesEnum.Year.ToString()] = dr["PropertyValue6"];
                    newRow[CompatibilityDisplayNamesEnum.Engine.ToString()] = dr["PropertyValue7"];
                    // New rows start with empty notes and a CompatibilityID of 0. The fetched
                    // table carries no notes or ID, and 0 sets these rows apart from rows that
                    // already carry an ID.
                    newRow[CompatibilityDisplayNamesEnum.FitmentComments.ToString()] = string.Empty;
                    newRow[CompatibilityDisplayNamesEnum.CompatibilityID.ToString()] = 0;
                    // The row is filled in full before it is added to the in-use table.
                    newRow.EndEdit();
                    _compatibilitiesInUse.Rows.Add(newRow);
                }
            }
            // Refresh the compatibilities grid.
            CompatibilitiesInUse = null;
            // After the rows are added, change notifications are raised for the table and for the
            // tab header, so the bound grid and its header are read again.
            OnPropertyChanged("CompatibilitiesInUse");
            OnPropertyChanged("CompatibilitiesInUseTabItemHeader");
        }
        #endregion
    }
}
