/*
 * Drives a cascading vehicle-compatibility picker and merges the matching database rows into the
 * in-use compatibility table. Choosing a make, model, years, submodel or variant queries the
 * distinct values of the next level, filtered by every choice above it, and resets all levels
 * below. AddCompatibilitiesToCurrentSet turns the current choices into a filter dictionary and
 * fetches all matching rows. MergeCompatibilities then appends only those rows not already present
 * in the in-use or removed tables. The inherited _siteCode and CompatibleVehicleType scope every
 * query.
 */
using Common;
using Main.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Main.ViewModel
{
    /// <summary>
    /// The six pickers map to six database properties in this fixed order: makes to Marke, models
    /// to Modell, years to Plattform, submodels to Typ, variants to Motor and engines to Baujahr.
    /// Each filter dictionary is built from this same order.
    /// </summary>
    public class ListingCompatibilitiesDECarsAndTrucksViewModel : ListingCompatibilitiesBaseViewModel
    {
        #region Fields

        /// <summary>
        /// Both commands are created on first read and reused after that, so every binding shares
        /// one instance.
        /// </summary>
        RelayCommand _addCompatibilitiesCommand;
        RelayCommand _clearAllCompatibilitiesCommand;

        /// <summary>
        /// Each option list is paired with the selection made from it. The setters of the
        /// selections rebuild the list of the next level down.
        /// </summary>
        MyObservableCollection<string> _listOfMakes;
        private string _selectedMake;

        MyObservableCollection<string> _listOfModels;
        private string _selectedModel;

        MyObservableCollection<string> _listOfYears;
        /// <summary>
        /// Years are the only level with a multi-value selection. The whole collection is passed as
        /// the Plattform filter, not a single string.
        /// </summary>
        private MyObservableCollection<string> _selectedYears = new MyObservableCollection<string>();

        MyObservableCollection<string> _listOfSubmodels;
        private string _selectedSubmodel;

        MyObservableCollection<string> _listOfVariants;
        private string _selectedVariant;

        MyObservableCollection<string> _listOfEngines;
        private string _selectedEngine;

        #endregion //Fields

        #region Commands

        public RelayCommand AddCompatibilitiesCommand
        {
            get
            {
                if (_addCompatibilitiesCommand == null)
                    _addCompatibilitiesCommand = new RelayCommand(param => AddCompatibilitiesToCurrentSet());
                return _addCompatibilitiesCommand;
            }
            // The empty setter ignores assignments, so the cached command can never be replaced.
            set { }
        }

        public RelayCommand ClearAllCompatibilitiesCommand
        {
            get
            {
                if (_clearAllCompatibilitiesCommand == null)
                    _clearAllCompatibilitiesCommand = new RelayCommand(param => ClearAllCompatibilities());
                return _clearAllCompatibilitiesCommand;
            }
            set { }
        }

        #endregion //Commands

        #region Properties

        public MyObservableCollection<string> ListOfMakes
        {
            get
            {
                return _listOfMakes;
            }
            set
            {
                _listOfMakes = value;
                OnPropertyChanged("ListOfMakes");
            }
        }

        /// <summary>
        /// Top of the cascade. A new make reloads models and then clears every lower list and
        /// selection, so a model or submodel chosen under the old make cannot be combined with the
        /// new one.
        /// </summary>
        public string SelectedMake
        {
            get { return _selectedMake; }
            set
            {
                _selectedMake = value;
                OnPropertyChanged("SelectedMake");

                // The models list is reloaded before SelectedModel is reset. This way the reset
                // runs against the new list rather than the old one.
                PopulateModels();

                // Assigning through the property, rather than the field, runs the SelectedModel
                // setter and its own chain of resets.
                SelectedModel = null;

                ListOfYears.Clear();
                OnPropertyChanged("ListOfYears");

                SelectedYears.Clear();

                ListOfSubmodels.Clear();
                OnPropertyChanged("ListOfSubmodels");

                SelectedSubmodel = null;

                ListOfVariants.Clear();
                OnPropertyChanged("ListOfVariants");

                SelectedVariant = null;

                ListOfEngines.Clear();
                OnPropertyChanged("ListOfEngines");

                SelectedEngine = null;
            }
        }

        public MyObservableCollection<string> ListOfModels
        {
            get
            {
                return _listOfModels;
            }
            set
            {
                _listOfModels = value;
                OnPropertyChanged("ListOfModels");
            }
        }

        /// <summary>
        /// A model that is not blank loads the Plattform values for the make and model. A null or
        /// blank model only empties the years list. Either way, everything below years is reset.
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
                    PopulateYears();
                }
                else
                {
                    ListOfYears.Clear();
                    OnPropertyChanged("ListOfYears");
                }

                SelectedYears.Clear();

                ListOfSubmodels.Clear();
                OnPropertyChanged("ListOfSubmodels");

                SelectedSubmodel = null;

                ListOfVariants.Clear();
                OnPropertyChanged("ListOfVariants");

                SelectedVariant = null;

                ListOfEngines.Clear();
                OnPropertyChanged("ListOfEngines");

                SelectedEngine = null;
            }
        }

        public MyObservableCollection<string> ListOfYears
        {
            get
            {
                return _listOfYears;
            }
            set
            {
                _listOfYears = value;
                OnPropertyChanged("ListOfYears");
            }
        }

        /// <summary>
        /// Submodels reload only when a new collection is assigned here. Adding or removing items
        /// in the existing collection raises no reload. Assigning null clears the submodels list
        /// instead.
        /// </summary>
        public MyObservableCollection<string> SelectedYears
        {
            get { return _selectedYears; }
            set
            {
                _selectedYears = value;
                OnPropertyChanged("SelectedYears");

                if (_selectedYears != null)
                {
                    PopulateSubmodels();
                }
                else
                {
                    ListOfSubmodels.Clear();
                    OnPropertyChanged("ListOfSubmodels");
                }

                SelectedSubmodel = null;

                ListOfVariants.Clear();
                OnPropertyChanged("ListOfVariants");

                SelectedVariant = null;

                ListOfEngines.Clear();
                OnPropertyChanged("ListOfEngines");

                SelectedEngine = null;
            }
        }

        public MyObservableCollection<string> ListOfSubmodels
        {
            get
            {
                return _listOfSubmodels;
            }
            set
            {
                _listOfSubmodels = value;
                OnPropertyChanged("ListOfSubmodels");
            }
        }

        /// <summary>
        /// A chosen submodel loads the Motor values into ListOfVariants. The "All" entry counts as
        /// a real choice here, because only null or blank values skip the query.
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
                    PopulateVariants();
                }
                else
                {
                    ListOfVariants.Clear();
                    OnPropertyChanged("ListOfVariants");
                }

                SelectedVariant = null;
            }
        }

        public MyObservableCollection<string> ListOfVariants
        {
            get
            {
                return _listOfVariants;
            }
            set
            {
                _listOfVariants = value;
                OnPropertyChanged("ListOfVariants");
            }
        }

        /// <summary>
        /// A chosen variant loads the Baujahr values into ListOfEngines. The engine selection is
        /// reset in both branches.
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
                    PopulateEngines();
                }
                else
                {
                    ListOfEngines.Clear();
                    OnPropertyChanged("ListOfEngines");
                }

                SelectedEngine = null;
            }
        }

        public MyObservableCollection<string> ListOfEngines
        {
            get
            {
                return _listOfEngines;
            }
            set
            {
                _listOfEngines = value;
                OnPropertyChanged("ListOfEngines");
            }
        }

        /// <summary>
        /// The last level, so nothing cascades from it. AddCompatibilitiesToCurrentSet reads it
        /// only when both the submodel and the variant are specific values.
        /// </summary>
        public string SelectedEngine
        {
            get
            {
                return _selectedEngine;
            }
            set
            {
                _selectedEngine = value;
                OnPropertyChanged("SelectedEngine");
            }
        }

        #endregion // Properties

        #region Constructors

        /// <summary>
        /// All six lists are created empty here, so the setters above can call Clear on them
        /// without a null check.
        /// </summary>
        public ListingCompatibilitiesDECarsAndTrucksViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Compatibilities - DE Cars & Trucks";
            _listOfMakes = new MyObservableCollection<string>();
            _listOfModels = new MyObservableCollection<string>();
            _listOfYears = new MyObservableCollection<string>();
            _listOfSubmodels = new MyObservableCollection<string>();
            _listOfVariants = new MyObservableCollection<string>();
            _listOfEngines = new MyObservableCollection<string>();
        }

        #endregion //Constructors

        #region Methods        

        /// <summary>
        /// The six read-only columns are in the same order as PropertyValue1 to PropertyValue6,
        /// which MergeCompatibilities copies into them. Only the notes column stays editable.
        /// </summary>
        protected override DataTable CreateCompatibilitiesDataTable()
        {
            DataTable dt = new DataTable();
            DataColumn dc;

            dc = new DataColumn(CompatibilityDisplayNamesEnum.Marke.ToString());
            dc.ReadOnly = true;
            dt.Columns.Add(dc);

            dc = new DataColumn(CompatibilityDisplayNamesEnum.Modell.ToString());
            dc.ReadOnly = true;
            dt.Columns.Add(dc);

            dc = new DataColumn(CompatibilityDisplayNamesEnum.Plattform.ToString());
            dc.ReadOnly = true;
            dt.Columns.Add(dc);

            dc = new DataColumn(CompatibilityDisplayNamesEnum.Typ.ToString());
            dc.ReadOnly = true;
            dt.Columns.Add(dc);

            dc = new DataColumn(CompatibilityDisplayNamesEnum.Motor.ToString());
            dc.ReadOnly = true;
            dt.Columns.Add(dc);

            dc = new DataColumn(CompatibilityDisplayNamesEnum.Baujahr.ToString());
            dc.ReadOnly = true;
            dt.Columns.Add(dc);

            // The column keeps its enum name as its key, while the grid can show the caption
            // "Notes".
            dc = new DataColumn(CompatibilityDisplayNamesEnum.FitmentComments.ToString());
            dc.Caption = "Notes";
            dt.Columns.Add(dc);

            return dt;
        }

        /// <summary>
        /// The make query has no filters at all, so it returns every distinct Marke value for the
        /// site and vehicle type.
        /// </summary>
        protected override void PopulateMakes()
        {
            string propertyNameAsUsedInDB = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Marke);
            ListOfMakes = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(_siteCode, CompatibleVehicleType, propertyNameAsUsedInDB, null, null, null);
        }

        /// <summary>
        /// Filters only by the selected make, wrapped in a one-item collection because every filter
        /// value is a collection.
        /// </summary>
        private void PopulateModels()
        {
            string propertyNameAsUsedInDB = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Modell);

            Dictionary<string, MyObservableCollection<string>> searchParamsByValue = new Dictionary<string, MyObservableCollection<string>>();
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Marke), new MyObservableCollection<string> { SelectedMake });

            ListOfModels = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(_siteCode, CompatibleVehicleType, propertyNameAsUsedInDB, searchParamsByValue, null, null);
        }

        /// <summary>
        /// Fills the years list with distinct Plattform values for the chosen make and model.
        /// </summary>
        private void PopulateYears()
        {
            string propertyNameAsUsedInDB = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Plattform);

            Dictionary<string, MyObservableCollection<string>> searchParamsByValue = new Dictionary<string, MyObservableCollection<string>>();
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Marke), new MyObservableCollection<string> { SelectedMake });
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Modell), new MyObservableCollection<string> { SelectedModel });

            ListOfYears = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(_siteCode, CompatibleVehicleType, propertyNameAsUsedInDB, searchParamsByValue, null, null);

            SelectedYears.Clear();
            // Preselects the first year when there is one; a model with no years leaves the
            // selection empty. Because the item is added to the existing collection rather than
            // assigned, the SelectedYears setter does not run and submodels are not loaded from
            // this call.
            if (ListOfYears.Count > 0)
                SelectedYears.Add(ListOfYears[0]);
        }

        /// <summary>
        /// The years filter uses the live SelectedYears collection itself. Every selected year is
        /// therefore sent as one entry under the Plattform key.
        /// </summary>
        private void PopulateSubmodels()
        {
            string propertyNameAsUsedInDB = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Typ);

            Dictionary<string, MyObservableCollection<string>> searchParamsByValue = new Dictionary<string, MyObservableCollection<string>>();
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Marke), new MyObservableCollection<string> { SelectedMake });
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Modell), new MyObservableCollection<string> { SelectedModel });
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Plattform), SelectedYears);

            ListOfSubmodels = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(_siteCode, CompatibleVehicleType, propertyNameAsUsedInDB, searchParamsByValue, null, null);
            // "All" is inserted at index 0, after the database values are loaded, so it always
            // appears first. AddCompatibilitiesToCurrentSet treats it as having no Typ filter.
            ListOfSubmodels.Insert(0, "All");
        }

        /// <summary>
        /// The variants list holds Motor values filtered by every level above it. "All" is
        /// prepended to this list in the same way as for submodels.
        /// </summary>
        private void PopulateVariants()
        {
            string propertyNameAsUsedInDB = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Motor);

            Dictionary<string, MyObservableCollection<string>> searchParamsByValue = new Dictionary<string, MyObservableCollection<string>>();
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Marke), new MyObservableCollection<string> { SelectedMake });
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Modell), new MyObservableCollection<string> { SelectedModel });
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Plattform), SelectedYears);
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Typ), new MyObservableCollection<string> { SelectedSubmodel });

            ListOfVariants = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(_siteCode, CompatibleVehicleType, propertyNameAsUsedInDB, searchParamsByValue, null, null);
            ListOfVariants.Insert(0, "All");
        }

        /// <summary>
        /// The engines list holds Baujahr values filtered by all five choices above it. "All" again
        /// heads the list.
        /// </summary>
        private void PopulateEngines()
        {
            string propertyNameAsUsedInDB = GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Baujahr);

            Dictionary<string, MyObservableCollection<string>> searchParamsByValue = new Dictionary<string, MyObservableCollection<string>>();
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Marke), new MyObservableCollection<string> { SelectedMake });
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Modell), new MyObservableCollection<string> { SelectedModel });
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Plattform), SelectedYears);
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Typ), new MyObservableCollection<string> { SelectedSubmodel });
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Motor), new MyObservableCollection<string> { SelectedVariant });

            ListOfEngines = BaseViewModel.DbManager.GetDistincteBayCompatibilitySearchValuesForProperty(_siteCode, CompatibleVehicleType, propertyNameAsUsedInDB, searchParamsByValue, null, null);
            ListOfEngines.Insert(0, "All");
        }

        /// <summary>
        /// Make, model and years are always sent as filters. Each lower level is added only while
        /// every level above it is a specific value.
        /// </summary>
        internal void AddCompatibilitiesToCurrentSet()
        {
            DataTable dtCompatibilities = null;

            Dictionary<string, MyObservableCollection<string>> searchParamsByValue = new Dictionary<string, MyObservableCollection<string>>();
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Marke), new MyObservableCollection<string> { SelectedMake });
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Modell), new MyObservableCollection<string> { SelectedModel });
            searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Plattform), SelectedYears);

            // For example, if the submodel is "All" and the variant is X, the filter still holds
            // only make, model and years. The variant is ignored because its check is nested
            // inside the submodel branch. Null, blank and any casing of "All" all count as no
            // filter.
            if (!string.IsNullOrWhiteSpace(SelectedSubmodel) && !SelectedSubmodel.Equals("All", StringComparison.InvariantCultureIgnoreCase))
            {
                searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Typ), new MyObservableCollection<string> { SelectedSubmodel });

                if (!string.IsNullOrWhiteSpace(SelectedVariant) && !SelectedVariant.Equals("All", StringComparison.InvariantCultureIgnoreCase))
                {
                    searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Motor), new MyObservableCollection<string> { SelectedVariant });

                    if (!string.IsNullOrWhiteSpace(SelectedEngine) && !SelectedEngine.Equals("All", StringComparison.InvariantCultureIgnoreCase))
                    {
                        searchParamsByValue.Add(GetPropertyNameAsUsedInDb(CompatibilityDisplayNamesEnum.Baujahr), new MyObservableCollection<string> { SelectedEngine });
                    }
                }
            }

            // Fetches every matching row, not distinct values. MergeCompatibilities expects
            // PropertyValue1 to PropertyValue6 columns in the same order as the picker levels.
            dtCompatibilities = BaseViewModel.DbManager.GetAlleBayCompatibilitySearchValues(_siteCode, CompatibleVehicleType, searchParamsByValue);

            // A null result adds nothing, and the in-use table is left untouched.
            if (dtCompatibilities != null)
            {
                MergeCompatibilities(dtCompatibilities);
            }
        }

        /// <summary>
        /// Removes duplicates using a string key built from the six property values, each followed
        /// by "||". For example, values A, B, C, D, E, F give "A||B||C||D||E||F||". A DBNull cell
        /// becomes null through "as string" and appends nothing, so it produces the same key as an
        /// empty string.
        /// </summary>
        protected override void MergeCompatibilities(DataTable dtCompatibilities)
        {
            HashSet<string> hsCompatibilities = new HashSet<string>();

            // Rows already in use are entered first, so fetched rows that match them are skipped.
            foreach (DataRow dr in _compatibilitiesInUse.Rows)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(dr[CompatibilityDisplayNamesEnum.Marke.ToString()] as string);
                sb.Append("||");
                sb.Append(dr[CompatibilityDisplayNamesEnum.Modell.ToString()] as string);
                sb.Append("||");
                sb.Append(dr[CompatibilityDisplayNamesEnum.Plattform.ToString()] as string);
                sb.Append("||");
                sb.Append(dr[CompatibilityDisplayNamesEnum.Typ.ToString()] as string);
                sb.Append("||");
                sb.Append(dr[CompatibilityDisplayNamesEnum.Motor.ToString()] as string);
                sb.Append("||");
                sb.Append(dr[CompatibilityDisplayNamesEnum.Baujahr.ToString()] as string);
                sb.Append("||");
                hsCompatibilities.Add(sb.ToString());
            }

            // Removed rows are also entered in the set, so a merge cannot bring back a
            // compatibility the user has already removed.
            foreach (DataRow dr in _compatibilitiesRemoved.Rows)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(dr[CompatibilityDisplayNamesEnum.Marke.ToString()] as string);
                sb.Append("||");
                sb.Append(dr[CompatibilityDisplayNamesEnum.Modell.ToString()] as string);
                sb.Append("||");
                sb.Append(dr[CompatibilityDisplayNamesEnum.Plattform.ToString()] as string);
                sb.Append("||");
                sb.Append(dr[CompatibilityDisplayNamesEnum.Typ.ToString()] as string);
                sb.Append("||");
                sb.Append(dr[CompatibilityDisplayNamesEnum.Motor.ToString()] as string);
                sb.Append("||");
                sb.Append(dr[CompatibilityDisplayNamesEnum.Baujahr.ToString()] as string);
                sb.Append("||");
                hsCompatibilities.Add(sb.ToString());
            }

            // Incoming rows are read by their PropertyValue position rather than by name. Their
            // order must match Marke, Modell, Plattform, Typ, Motor, Baujahr, or the keys will not
            // line up with the existing rows.
            foreach (DataRow dr in dtCompatibilities.Rows)
            {
                StringBuilder sb = new StringBuilder();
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

                if (hsCompatibilities.Contains(sb.ToString()))
                {
                    continue;
                }

                // Adding the key here also drops duplicate rows within the fetched table itself,
                // so only the first of them is kept.
                hsCompatibilities.Add(sb.ToString());

                DataRow drNew = _compatibilitiesInUse.NewRow();
                drNew[CompatibilityDisplayNamesEnum.Marke.ToString()] = dr["PropertyValue1"];
                drNew[CompatibilityDisplayNamesEnum.Modell.ToString()] = dr["PropertyValue2"];
                drNew[CompatibilityDisplayNamesEnum.Plattform.ToString()] = dr["PropertyValue3"];
                drNew[CompatibilityDisplayNamesEnum.Typ.ToString()] = dr["PropertyValue4"];
                drNew[CompatibilityDisplayNamesEnum.Motor.ToString()] = dr["PropertyValue5"];
                drNew[CompatibilityDisplayNamesEnum.Baujahr.ToString()] = dr["PropertyValue6"];
                // New rows start with empty notes rather than DBNull.
                drNew[CompatibilityDisplayNamesEnum.FitmentComments.ToString()] = string.Empty;

                // New rows get 0 in the CompatibilityID column. The table in _compatibilitiesInUse
                // must therefore have that column, which CreateCompatibilitiesDataTable does not
                // define, or this assignment throws.
                drNew[CompatibilityDisplayNamesEnum.CompatibilityID.ToString()] = 0;

                drNew.EndEdit();

                _compatibilitiesInUse.Rows.Add(drNew);
            }

            // Runs after all rows are added, and raises change notifications for the in-use data
            // and its tab header so bound views refresh once per merge.
            this.CompatibilitiesInUse = null;
            OnPropertyChanged("CompatibilitiesInUse");
            OnPropertyChanged("CompatibilitiesInUseTabItemHeader");
        }
        #endregion // Methods
    }
}
