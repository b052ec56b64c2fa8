/*
 * Drives a cascading Make → Model → Year → Submodel → Variant → Engine picker for vehicle
 * compatibilities and merges matching records into the compatibilities grid. Each selection setter
 * refills the next list through a Populate method. That method sends every higher selection to
 * DbManager as a parent filter. The setter then resets the lower lists and selections, so a change
 * high in the chain empties everything beneath it. Years are a multi-select collection, and the
 * three lowest lists get a leading "All" entry. The add command runs one search from the current
 * selections. MergeCompatibilities then appends only rows whose six-field key is not already in
 * use or removed.
 */
using Common;
using Main.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows;

namespace Main.ViewModel
{
    /// <summary>
    /// Relies on inherited members (_siteCode, CompatibleVehicleType, GetPropertyNameAsUsedInDb and
    /// the in-use and removed tables). This class supplies the AU cars-and-trucks column set and
    /// selection chain.
    /// </summary>
    public class ListingCompatibilitiesAUCarsAndTrucksViewModel : ListingCompatibilitiesBaseViewModel
    {
        /// <summary>
        /// Both commands are built lazily on first read and ignore their parameter. Their setters
        /// discard any value, so the bound instance never changes.
        /// </summary>
        private RelayCommand _addCompatibilitiesCommand,
            _clearAllCompatibilitiesCommand;

        public RelayCommand AddCompatibilitiesCommand
        {
            get { if (_addCompatibilitiesCommand == null) _addCompatibilitiesCommand = new RelayCommand(param => this.AddCompatibilitiesToCurrentSet()); return _addCompatibilitiesCommand; }
            set { }
        }
        public RelayCommand ClearAllCompatibilitiesCommand
        {
            get { if (_clearAllCompatibilitiesCommand == null) _clearAllCompatibilitiesCommand = new RelayCommand(param => this.ClearAllCompatibilities()); return _clearAllCompatibilitiesCommand; }
            set { }
        }

        #region Search Criteria Properties
        #region Make
        /// <summary>
        /// Filled by PopulateMakes with no parent filter, as the top of the chain.
        /// </summary>
        private MyObservableCollection<string> _listOfMakes;
        private string _selectedMake;

        public MyObservableCollection<string> ListOfMakes
        {
            get { return _listOfMakes; }
            set { _listOfMakes = value; OnPropertyChanged("ListOfMakes"); }
        }

        /// <summary>
        /// Changing the make refetches models for it and then resets the model. Through the model
        /// setter, that empties years and every lower list; the explicit clears below then empty
        /// them again along with every lower selection. There is no blank check here, unlike the
        /// lower setters, so PopulateModels runs with whatever make was set, including null.
        /// </summary>
        public string SelectedMake
        {
            get { return _selectedMake; }
            set
            {
                _selectedMake = value;
                OnPropertyChanged("SelectedMake");
                this.PopulateModels();
                // Assigning through the property rather than the field runs the model setter's own
                // cascade.
                this.SelectedModel = null;
                this.ListOfYears.Clear();
                OnPropertyChanged("ListOfYears");
                this.SelectedYears.Clear();
                this.ListOfSubmodels.Clear();
                OnPropertyChanged("ListOfSubmodels");
                this.SelectedSubmodel = null;
                this.ListOfVariants.Clear();
                OnPropertyChanged("ListOfVariants");
                this.SelectedVariant = null;
                this.ListOfEngines.Clear();
                OnPropertyChanged("ListOfEngines");
                this.SelectedEngine = null;
            }
        }
        #endregion

        #region Models
        private MyObservableCollection<string> _listOfModels;
        private string _selectedModel;

        /// <summary>
        /// Replaced wholesale by PopulateModels each time the make changes.
        /// </summary>
        public MyObservableCollection<string> ListOfModels
        {
            get { return _listOfModels; }
            set { _listOfModels = value; OnPropertyChanged("ListOfModels"); }
        }

        /// <summary>
        /// A non-blank model refetches years for the current make and model, while a blank one only
        /// empties the year list. Either way, the picked years and the submodel, variant and engine
        /// lists and selections are reset below.
        /// </summary>
        public string SelectedModel
        {
            get { return _selectedModel; }
            set
            {
                _selectedModel = value;
                OnPropertyChanged("SelectedModel");
                if (!string.IsNullOrWhiteSpace(_selectedModel))
                {
                    this.PopulateYears();
                }
                else
                {
                    this.ListOfYears.Clear();
                    OnPropertyChanged("ListOfYears");
                }
                this.SelectedYears.Clear();
                this.ListOfSubmodels.Clear();
                OnPropertyChanged("ListOfSubmodels");
                this.SelectedSubmodel = null;
                this.ListOfVariants.Clear();
                OnPropertyChanged("ListOfVariants");
                this.SelectedVariant = null;
                this.ListOfEngines.Clear();
                OnPropertyChanged("ListOfEngines");
                this.SelectedEngine = null;
            }
        }

        #endregion

        #region Years
        /// <summary>
        /// _listOfYears holds the choices. _selectedYears holds the user's picks, which may be
        /// several years and are sent as one collection in every lower filter.
        /// </summary>
        private MyObservableCollection<string> _listOfYears, _selectedYears = new MyObservableCollection<string>();

        public MyObservableCollection<string> ListOfYears
        {
            get { return _listOfYears; }
            set { _listOfYears = value; OnPropertyChanged("ListOfYears"); }
        }

        /// <summary>
        /// Only replacing the whole collection runs this setter. Add or Clear on the current
        /// collection, as used by PopulateYears and the make and model setters, changes the picks
        /// without refetching submodels.
        /// </summary>
        public MyObservableCollection<string> SelectedYears
        {
            get { return _selectedYears; }
            set
            {
                // The swap runs synchronously on the application's dispatcher thread before the
                // change notice is raised.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    _selectedYears = value;
                }
                );
                OnPropertyChanged("SelectedYears");
                // Unlike the string setters, an empty but non-null collection still refetches
                // submodels; only null skips the query.
                if (_selectedYears != null)
                {
                    this.PopulateSubmodels();
                }
                else
                {
                    this.ListOfSubmodels.Clear();
                    OnPropertyChanged("ListOfSubmodels");
                }
                this.SelectedSubmodel = null;
                this.ListOfVariants.Clear();
                OnPropertyChanged("ListOfVariants");
                this.SelectedVariant = null;
                this.ListOfEngines.Clear();
                OnPropertyChanged("ListOfEngines");
                this.SelectedEngine = null;
            }
        }

        #endregion

        #region Submodels
        private MyObservableCollection<string> _listOfSubmodels;
        private string _selectedSubmodel;

        /// <summary>
        /// Replaced by PopulateSubmodels, which always puts "All" first.
        /// </summary>
        public MyObservableCollection<string> ListOfSubmodels
        {
            get { return _listOfSubmodels; }
            set { _listOfSubmodels = value; OnPropertyChanged("ListOfSubmodels"); }
        }

        /// <summary>
        /// A non-blank submodel, including "All", refetches variants filtered by it, and "All" is
        /// passed literally as the filter value. A blank submodel empties the variant list.
        /// Resetting the variant then empties the engine list through the variant setter.
        /// </summary>
        public string SelectedSubmodel
        {
            get { return _selectedSubmodel; }
            set
            {
                _selectedSubmodel = value;
                OnPropertyChanged("SelectedSubmodel");
                if (!string.IsNullOrWhiteSpace(_selectedSubmodel))
                {
                    this.PopulateVariants();
                }
                else
                {
                    this.ListOfVariants.Clear();
                    OnPropertyChanged("ListOfVariants");
                }
                this.SelectedVariant = null;
            }
        }

        #endregion

        #region Variants
        private MyObservableCollection<string> _listOfVariants;
        private string _selectedVariant;

        public MyObservableCollection<string> ListOfVariants
        {
            get { return _listOfVariants; }
            set { _listOfVariants = value; OnPropertyChanged("ListOfVariants"); }
        }

        /// <summary>
        /// Same pattern one level down: a non-blank variant refetches engines, a blank one empties
        /// them, and the engine selection is always reset.
        /// </summary>
        public string SelectedVariant
        {
            get { return _selectedVariant; }
            set
            {
                _selectedVariant = value;
                OnPropertyChanged("SelectedVariant");
                if (!string.IsNullOrWhiteSpace(_selectedVariant))
                {
                    this.PopulateEngines();
                }
                else
                {
                    this.ListOfEngines.Clear();
                    OnPropertyChanged("ListOfEngines");
                }
                this.SelectedEngine = null;
            }
        }

        #endregion

        #region Engines
        private MyObservableCollection<string> _listOfEngines;
        private string _selectedEngine;

        public MyObservableCollection<string> ListOfEngines
        {
            get { return _listOfEngines; }
            set { _listOfEngines = value; OnPropertyChanged("ListOfEngines"); }
        }

        /// <summary>
        /// Leaf of the chain: setting it triggers no query and clears nothing.
        /// </summary>
        public string SelectedEngine
        {
            get { return _selectedEngine; }
            set { _selectedEngine = value; OnPropertyChanged("SelectedEngine"); }
        }

        #endregion
        #endregion

        /// <summary>
        /// Passes only the owner to the base. It then creates every list on the dispatcher thread,
        /// so the getters and the Clear calls in the setters find a collection. The list of makes
        /// is left empty here.
        /// </summary>
        public ListingCompatibilitiesAUCarsAndTrucksViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Compatibilities - AU Cars & Trucks";
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Replaces the collection already created by the field initializer.
                _selectedYears = new MyObservableCollection<string>();
                _listOfMakes = new MyObservableCollection<string>();
                _listOfModels = new MyObservableCollection<string>();
                _listOfYears = new MyObservableCollection<string>();
                _listOfSubmodels = new MyObservableCollection<string>();
                _listOfVariants = new MyObservableCollection<string>();
                _listOfEngines = new MyObservableCollection<string>();
            });
        }

        /// <summary>
        /// Builds the grid schema: six read-only key columns named after the enum values in
        /// make-to-engine order, plus one comments column captioned Notes. MergeCompatibilities
        /// reads and writes rows using these same names.
        /// </summary>
        protected override DataTable CreateCompatibilitiesDataTable()
        {
            DataTable dtCompatibilities = new DataTable();
            DataColumn dcCompatibilities = new DataColumn(CompatibilityDisplayNamesEnum.Make.ToString());
            dcCompatibilities.ReadOnly = true;
            dtCompatibilities.Columns.Add(dcCompatibilities);
            dcCompatibilities = new DataColumn(CompatibilityDisplayNamesEnum.Model.ToString());
            dcCompatibilities.ReadOnly = true;
            dtCompatibilities.Columns.Add(dcCompatibilities);
            dcCompatibilities = new DataColumn(CompatibilityDisplayNamesEnum.Year.ToString());
            dcCompatibilities.ReadOnly = true;
            dtCompatibilities.Columns.Add(dcCompatibilities);
            dcCompatibilities = new DataColumn(CompatibilityDisplayNamesEnum.Submodel.ToString());
            dcCompatibilities.ReadOnly = true;
            dtCompatibilities.Columns.Add(dcCompatibilities);
            dcCompatibilities = new DataColumn(CompatibilityDisplayNamesEnum.Variant.ToString());
            dcCompatibilities.ReadOnly = true;
            dtCompatibilities.Columns.Add(dcCompatibilities);
            dcCompatibilities = new DataColumn(CompatibilityDisplayNamesEnum.Engine.ToString());
            dcCompatibilities.ReadOnly = true;
            dtCompatibilities.Columns.Add(dcCompatibilities);
            // The only column left writable, so the fitment note can be edited per row.
            dcCompatibilities = new DataColumn(CompatibilityDisplayNamesEnum.FitmentComments.ToString());
            dcCompatibilities.Caption = "Notes";
            dtCompatibilities.Columns.Add(dcCompatibilities);
            return dtCompatibilities;
        }

        /// <summary>
        /// Top of the chain: a null parent dictionary sends no filter, so only site code and
        /// vehicle type narrow the makes.
        /// </summary>
        protected override void PopulateMakes()
        {
            string propertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make);
            ListOfMakes = DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(_siteCode, CompatibleVehicleType, propertyName, null);
        }

        /// <summary>
        /// Each Populate method maps database property names to allowed values, with one entry per
        /// higher level. Single selections are wrapped in one-item collections, while years pass
        /// the shared SelectedYears collection itself.
        /// </summary>
        private void PopulateModels()
        {
            string propertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model);
            var parentProperties = new Dictionary<string, MyObservableCollection<string>>();
            // SelectedMake is wrapped even when null, giving a one-item collection that contains
            // null.
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string> { SelectedMake });
            ListOfModels = DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(_siteCode, CompatibleVehicleType, propertyName, parentProperties);
        }

        private void PopulateYears()
        {
            string propertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Year);
            var parentProperties = new Dictionary<string, MyObservableCollection<string>>();
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string> { SelectedMake });
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model), new MyObservableCollection<string> { SelectedModel });
            // Years are replaced wholesale, then the first year is preselected. An empty result
            // leaves no year preselected.
            ListOfYears = DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(_siteCode, CompatibleVehicleType, propertyName, parentProperties);
            // Clears and adds to the existing collection rather than assigning a new one, so the
            // SelectedYears setter and its submodel refetch do not run here.
            this.SelectedYears.Clear();
            if (this.ListOfYears.Count > 0)
                this.SelectedYears.Add(this.ListOfYears[0]);
        }

        private void PopulateSubmodels()
        {
            string propertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Submodel);
            var parentProperties = new Dictionary<string, MyObservableCollection<string>>();
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string> { SelectedMake });
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model), new MyObservableCollection<string> { SelectedModel });
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Year), this.SelectedYears);
            ListOfSubmodels = DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(_siteCode, CompatibleVehicleType, propertyName, parentProperties);
            // "All" is inserted at index 0 after the query, so it is the first choice even when
            // the query finds nothing. AddCompatibilitiesToCurrentSet treats it as no filter at
            // this level.
            this.ListOfSubmodels.Insert(0, "All");
        }

        private void PopulateVariants()
        {
            string propertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Variant);
            var parentProperties = new Dictionary<string, MyObservableCollection<string>>();
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string> { SelectedMake });
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model), new MyObservableCollection<string> { SelectedModel });
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Year), this.SelectedYears);
            // A chosen "All" submodel is passed literally as the filter value here.
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Submodel), new MyObservableCollection<string> { SelectedSubmodel });
            ListOfVariants = DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(_siteCode, CompatibleVehicleType, propertyName, parentProperties);
            // Same leading "All" entry as the submodel list.
            this.ListOfVariants.Insert(0, "All");
        }

        private void PopulateEngines()
        {
            string propertyName = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Engine);
            var parentProperties = new Dictionary<string, MyObservableCollection<string>>();
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string> { SelectedMake });
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model), new MyObservableCollection<string> { SelectedModel });
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Year), this.SelectedYears);
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Submodel), new MyObservableCollection<string> { SelectedSubmodel });
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Variant), new MyObservableCollection<string> { SelectedVariant });
            ListOfEngines = DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(_siteCode, CompatibleVehicleType, propertyName, parentProperties);
            // Engines get the leading "All" too, which makes each of the lower three levels
            // optional in the final search.
            this.ListOfEngines.Insert(0, "All");
        }

        /// <summary>
        /// Runs one search from the current selections and merges the result. Make, model and years
        /// are always sent. Each lower level is added only when it holds something other than blank
        /// or "All" (any case), and only if every level above it was added. Example: submodel "X",
        /// variant "All" and engine "E" send make, model, years and submodel X, so engine E is
        /// ignored.
        /// </summary>
        internal void AddCompatibilitiesToCurrentSet()
        {
            DataTable dtCompatibilities = null;
            //do massive search
            var parentProperties = new Dictionary<string, MyObservableCollection<string>>();
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Make), new MyObservableCollection<string> { SelectedMake });
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Model), new MyObservableCollection<string> { SelectedModel });
            parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Year), this.SelectedYears);
            if (!string.IsNullOrWhiteSpace(SelectedSubmodel) && !SelectedSubmodel.Equals("All", StringComparison.InvariantCultureIgnoreCase))
            {
                parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Submodel), new MyObservableCollection<string> { SelectedSubmodel });
                if (!string.IsNullOrWhiteSpace(SelectedVariant) && !SelectedVariant.Equals("All", StringComparison.InvariantCultureIgnoreCase))
                {
                    parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Variant), new MyObservableCollection<string> { SelectedVariant });
                    if (!string.IsNullOrWhiteSpace(SelectedEngine) && !SelectedEngine.Equals("All", StringComparison.InvariantCultureIgnoreCase))
                    {
                        parentProperties.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Engine), new MyObservableCollection<string> { SelectedEngine });
                    }
                }
            }
            // A null table merges nothing and raises no change notice.
            dtCompatibilities = DbManager.GetAlleBayCompatibilitySearchValues(_siteCode, CompatibleVehicleType, parentProperties);
            if (dtCompatibilities != null)
            {
                this.MergeCompatibilities(dtCompatibilities);
            } 
        }
        
        /// <summary>
        /// Appends the search rows that are new. Each key is the six key fields, each followed by
        /// "||"; for example, make M, model N, year 2010 and blank rest give "M||N||2010||||||||".
        /// Keys from both the in-use and removed tables go into one set, so a removed row is not
        /// brought back and a repeated search adds nothing twice.
        /// </summary>
        protected override void MergeCompatibilities(DataTable dtCompatibilities)
        {
            var existingIDs = new HashSet<string>();
            foreach (var item in _compatibilitiesInUse.Rows)
            {
                var row = (DataRow)item;
                // A DBNull cell becomes null through "as string", and StringBuilder appends
                // nothing for null, so null and empty values produce the same key.
                var strMake = row[CompatibilityDisplayNamesEnum.Make.ToString()] as string;
                var strModel = row[CompatibilityDisplayNamesEnum.Model.ToString()] as string;
                var strYear = row[CompatibilityDisplayNamesEnum.Year.ToString()] as string;
                var strSubmodel = row[CompatibilityDisplayNamesEnum.Submodel.ToString()] as string;
                var strVariant = row[CompatibilityDisplayNamesEnum.Variant.ToString()] as string;
                var strEngine = row[CompatibilityDisplayNamesEnum.Engine.ToString()] as string;
                var sb = new StringBuilder();
                sb.Append(strMake);
                sb.Append("||");
                sb.Append(strModel);
                sb.Append("||");
                sb.Append(strYear);
                sb.Append("||");
                sb.Append(strSubmodel);
                sb.Append("||");
                sb.Append(strVariant);
                sb.Append("||");
                sb.Append(strEngine);
                sb.Append("||");
                existingIDs.Add(sb.ToString());
            }
            // Removed rows feed the same set, which stops a removed compatibility from being added
            // again.
            foreach (var item in _compatibilitiesRemoved.Rows)
            {
                var row = (DataRow)item;
                var strMake = row[CompatibilityDisplayNamesEnum.Make.ToString()] as string;
                var strModel = row[CompatibilityDisplayNamesEnum.Model.ToString()] as string;
                var strYear = row[CompatibilityDisplayNamesEnum.Year.ToString()] as string;
                var strSubmodel = row[CompatibilityDisplayNamesEnum.Submodel.ToString()] as string;
                var strVariant = row[CompatibilityDisplayNamesEnum.Variant.ToString()] as string;
                var strEngine = row[CompatibilityDisplayNamesEnum.Engine.ToString()] as string;
                var sb = new StringBuilder();
                sb.Append(strMake);
                sb.Append("||");
                sb.Append(strModel);
                sb.Append("||");
                sb.Append(strYear);
                sb.Append("||");
                sb.Append(strSubmodel);
                sb.Append("||");
                sb.Append(strVariant);
                sb.Append("||");
                sb.Append(strEngine);
                sb.Append("||");
                existingIDs.Add(sb.ToString());
            }
            foreach (var item in dtCompatibilities.Rows)
            {
                var row = (DataRow)item;
                // Search rows use numbered PropertyValue columns, with year in PropertyValue1
                // ahead of make and model. The key is assembled in the grid's order rather than
                // column order so it matches the keys built above.
                var strKeyComponent1 = row["PropertyValue2"] as string; //make
                var strKeyComponent2 = row["PropertyValue3"] as string; //model
                var strKeyComponent3 = row["PropertyValue1"] as string; //year
                var strKeyComponent4 = row["PropertyValue4"] as string; //submodel
                var strKeyComponent5 = row["PropertyValue5"] as string; //variant
                var strKeyComponent6 = row["PropertyValue6"] as string; //engine
                var sb = new StringBuilder();
                sb.Append(strKeyComponent1);
                sb.Append("||");
                sb.Append(strKeyComponent2);
                sb.Append("||");
                sb.Append(strKeyComponent3);
                sb.Append("||");
                sb.Append(strKeyComponent4);
                sb.Append("||");
                sb.Append(strKeyComponent5);
                sb.Append("||");
                sb.Append(strKeyComponent6);
                sb.Append("||");
                // The key is added to the set after this check, so a repeat within the same search
                // result is skipped after its first row.
                if (existingIDs.Contains(sb.ToString()))
                    continue;
                existingIDs.Add(sb.ToString());
                // New rows get an empty note and a CompatibilityID of 0. The raw cell objects are
                // copied, not the string forms used for the key.
                var newRow = _compatibilitiesInUse.NewRow();
                newRow[CompatibilityDisplayNamesEnum.Make.ToString()] = row["PropertyValue2"];
                newRow[CompatibilityDisplayNamesEnum.Model.ToString()] = row["PropertyValue3"];
                newRow[CompatibilityDisplayNamesEnum.Year.ToString()] = row["PropertyValue1"];
                newRow[CompatibilityDisplayNamesEnum.Submodel.ToString()] = row["PropertyValue4"];
                newRow[CompatibilityDisplayNamesEnum.Variant.ToString()] = row["PropertyValue5"];
                newRow[CompatibilityDisplayNamesEnum.Engine.ToString()] = row["PropertyValue6"];
                newRow[CompatibilityDisplayNamesEnum.FitmentComments.ToString()] = string.Empty;
                newRow[CompatibilityDisplayNamesEnum.CompatibilityID.ToString()] = 0;
                newRow.EndEdit();
                _compatibilitiesInUse.Rows.Add(newRow);
            }
            // Assigns null to CompatibilitiesInUse, then raises notices for it and the tab header
            // so bindings re-read both after rows were added.
            CompatibilitiesInUse = null;
            OnPropertyChanged("CompatibilitiesInUse");
            OnPropertyChanged("CompatibilitiesInUseTabItemHeader");
        }
    }
}
