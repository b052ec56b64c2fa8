/*
 * Drives a cascading picker for boat fitments: choosing a make loads engine types, an engine type
 * loads years and preselects the first, a year selection loads engines, and a specific engine
 * loads models. Each lookup goes through BaseViewModel.DbManager and filters by every choice above
 * it. Each setter resets the levels below it, so a stale choice never survives a change higher up.
 * Once a make or engine type has been chosen, the engine and model lists hold "All" at index 0
 * after every reset or load. The add command turns the current choices into one search and merges
 * the returned rows into the compatibilities in use.
 */
using Common;
using Main.Helper;
using System;
using System.Data;
using System.Windows;

namespace Main.ViewModel
{
    /// <summary>
    /// Boat fitments narrow in this order: make, engine type, years, engine, model. Levels below
    /// engine type start with only "All" in their list.
    /// </summary>
    public class ListingCompatibilitiesUSBoatsViewModel : ListingCompatibilitiesBaseViewModel
    {
        #region Fields

        /// <summary>
        /// Created lazily by the command getters below and kept for the life of the view model.
        /// </summary>
        RelayCommand _addCompatibilitiesCommand;
        RelayCommand _clearAllCompatibilitiesCommand;

        MyObservableCollection<string> _listOfMakes;
        private string _selectedMake;

        MyObservableCollection<string> _listOfEngineTypes;
        private string _selectedEngineType;

        MyObservableCollection<string> _listOfYears;
        /// <summary>
        /// Starts as an empty collection so PopulateYears and the make reset can clear and add to
        /// it in place before any assignment; years are a multi-selection, not one value.
        /// </summary>
        private MyObservableCollection<string> _selectedYears = new MyObservableCollection<string>();

        MyObservableCollection<string> _listOfEngines;
        private string _selectedEngine;

        MyObservableCollection<string> _listOfModels;
        private string _selectedModel;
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
            // Assignments are ignored; the getter builds the command once on first read and
            // returns that instance afterwards.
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

        public string SelectedMake
        {
            get { return _selectedMake; }
            set
            {
                _selectedMake = value;
                OnPropertyChanged("SelectedMake");

                // Engine types are loaded for the new make before the engine type is reset,
                // because the old engine type may not exist in the new list.
                PopulateEngineTypes();

                // A null engine type passes through PopulateYears without a query and leaves
                // ListOfYears cleared below.
                SelectedEngineType = null;

                ListOfYears.Clear();
                OnPropertyChanged("ListOfYears");

                SelectedYears.Clear();

                // The engine and model lists always keep "All" at index 0, so reading [0] after a
                // reset is always valid.
                ListOfEngines.Clear();
                ListOfEngines.Add("All");
                OnPropertyChanged("ListOfEngines");

                // Assigning "All" runs the engine setter, which takes its else branch and resets
                // the models to "All" as well.
                SelectedEngine = ListOfEngines[0];

                ListOfModels.Clear();
                ListOfModels.Add("All");
                OnPropertyChanged("ListOfModels");

                SelectedModel = ListOfModels[0];
            }
        }

        public MyObservableCollection<string> ListOfEngineTypes
        {
            get
            {
                return _listOfEngineTypes;
            }
            set
            {
                _listOfEngineTypes = value;
                OnPropertyChanged("ListOfEngineTypes");
            }
        }

        public string SelectedEngineType
        {
            get { return _selectedEngineType; }
            set
            {
                _selectedEngineType = value;
                OnPropertyChanged("SelectedEngineType");

                // Loads years for the make and this engine type and preselects the first; a null
                // or blank engine type loads nothing and leaves the previous years in the list.
                PopulateYears();

                ListOfEngines.Clear();
                ListOfEngines.Add("All");
                OnPropertyChanged("ListOfEngines");

                SelectedEngine = ListOfEngines[0];

                ListOfModels.Clear();
                ListOfModels.Add("All");
                OnPropertyChanged("ListOfModels");

                // After this setter, engine and model both read "All", whatever they were before.
                SelectedModel = ListOfModels[0];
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

        public MyObservableCollection<string> SelectedYears
        {
            get { return _selectedYears; }
            set
            {
                _selectedYears = value;
                OnPropertyChanged("SelectedYears");

                // Here an empty year collection, as well as null, skips the engine query.
                if (_selectedYears != null && _selectedYears.Count >0)
                {
                    // Queries engines with the make, the engine type and this year collection,
                    // then puts "All" first.
                    PopulateEngines();
                }
                else
                {
                    ListOfEngines.Clear();
                    ListOfEngines.Add("All");
                    OnPropertyChanged("ListOfEngines");
                }

                // SelectedEngine "All" runs its setter, which resets the models, so the model
                // reset that follows repeats it.
                SelectedEngine = ListOfEngines[0];

                ListOfModels.Clear();
                ListOfModels.Add("All");
                OnPropertyChanged("ListOfModels");

                SelectedModel = ListOfModels[0];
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

                // This comparison is case-sensitive, unlike the checks in the cars and trucks view
                // model.
                if (!string.IsNullOrWhiteSpace(_selectedEngine) && !_selectedEngine.Equals("All"))
                {
                    // Loads models for the make, engine type, years and this engine, with "All" at
                    // index 0.
                    PopulateModels();
                }
                else
                {
                    ListOfModels.Clear();
                    ListOfModels.Add("All");
                    OnPropertyChanged("ListOfModels");
                }

                // Index 0 is "All" in both branches, so every engine change resets the model to
                // "All".
                SelectedModel = ListOfModels[0];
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

        public string SelectedModel
        {
            get { return _selectedModel; }
            set
            {
                _selectedModel = value;
                // No cascade here: model is the last level and is read only when compatibilities
                // are added.
                OnPropertyChanged("SelectedModel");
            }
        }

        #endregion // Properties

        #region Constructors

        public ListingCompatibilitiesUSBoatsViewModel(BaseViewModel owner)
            : base(owner)
        {
            // The lists start empty; "All" first appears in the engine and model lists when a make
            // or engine type is selected.
            this.Header = "Compatibilities - US Boats";
            _listOfMakes = new MyObservableCollection<string>();
            _listOfEngineTypes = new MyObservableCollection<string>();
            _listOfYears = new MyObservableCollection<string>();
            _listOfEngines = new MyObservableCollection<string>();
            _listOfModels = new MyObservableCollection<string>();
        }

        #endregion //Constructors

        #region Methods        

        protected override void PopulateMakes()
        {
            // Makes have no parent filter: the lookup takes only the site code and vehicle type.
            ListOfMakes = BaseViewModel.DbManager.GetAllMakesForUSBoats(_siteCode, CompatibleVehicleType, null, null);
        }

        private void PopulateEngineTypes()
        {
            ListOfEngineTypes = BaseViewModel.DbManager.GetAllEngineTypesForMake(_siteCode, CompatibleVehicleType, SelectedMake, null, null);
        }

        private void PopulateYears()
        {
            // A blank engine type leaves both ListOfYears and SelectedYears untouched; the callers
            // clear them where needed.
            if (string.IsNullOrWhiteSpace(SelectedEngineType))
            {
            }
            else
            {
                ListOfYears = BaseViewModel.DbManager.GetAllYearsForMakeAndEngineType(_siteCode, CompatibleVehicleType, SelectedMake, SelectedEngineType, null, null);

                // Cleared in place rather than replaced, so this same instance is what later goes
                // to the engine, model and compatibility queries.
                SelectedYears.Clear();
                // An empty result for the make and engine type leaves no year preselected.
                // The add does not run the SelectedYears setter, so engines stay at "All" until
                // the year selection is assigned again.
                if (ListOfYears.Count > 0)
                    SelectedYears.Add(ListOfYears[0]);
            }
        }

        private void PopulateEngines()
        {
            // With no years the engine list is left as it is; callers have already reset it to
            // "All".
            if (SelectedYears == null || SelectedYears.Count == 0)
            {

            }
            else
            {
                // The whole year selection is passed as the filter, together with the make and
                // engine type.
                ListOfEngines = BaseViewModel.DbManager.GetAllEnginesForMakeEngineTypeAndYears(_siteCode, CompatibleVehicleType, SelectedMake, SelectedEngineType, SelectedYears, null, null);
                // "All" goes in after the query, so it never comes from the database and later
                // stands for no engine filter.
                ListOfEngines.Insert(0, "All");
            }
        }

        private void PopulateModels()
        {
            // Uses the same case-sensitive "All" test as the engine setter; on "All" or blank the
            // list is left for that setter to reset.
            if (string.IsNullOrWhiteSpace(SelectedEngine) || SelectedEngine.Equals("All"))
            {
            }
            else
            {
                ListOfModels = BaseViewModel.DbManager.GetAllModelsForMakeEngineTypeYearsAndEngine(_siteCode, CompatibleVehicleType, SelectedMake, SelectedEngineType, SelectedYears, SelectedEngine, null, null);

                ListOfModels.Insert(0, "All");
            }
        }

        internal void AddCompatibilitiesToCurrentSet()
        {
            DataTable dtCompatibilities = null;

            // The search narrows with the engine, and with the model only when an engine is also
            // set. Example: model chosen but engine "All" leaves both out.
            if (string.IsNullOrWhiteSpace(SelectedEngine) || SelectedEngine.Equals("All"))
            {
                // Make, engine type and years are sent as they stand, even when null or empty.
                dtCompatibilities = BaseViewModel.DbManager.GetAlleBayCompatibilitySearchValuesForUSBoats(_siteCode, CompatibleVehicleType, _selectedMake, _selectedEngineType, _selectedYears);
            }
            else
            {
                if (string.IsNullOrWhiteSpace(SelectedModel) || SelectedModel.Equals("All"))
                {
                    dtCompatibilities = BaseViewModel.DbManager.GetAlleBayCompatibilitySearchValuesForUSBoats(_siteCode, CompatibleVehicleType, _selectedMake, _selectedEngineType, _selectedYears, _selectedEngine);
                }
                else
                {
                    // All five levels filter the search only when both engine and model are
                    // specific values.
                    dtCompatibilities = BaseViewModel.DbManager.GetAlleBayCompatibilitySearchValuesForUSBoats(_siteCode, CompatibleVehicleType, _selectedMake, _selectedEngineType, _selectedYears, _selectedEngine, _selectedModel);
                }
            }

            // A null table leaves the compatibilities in use unchanged; otherwise
            // MergeCompatibilities adds the returned rows.
            if(dtCompatibilities != null)
            {
                MergeCompatibilities(dtCompatibilities);
            }
        }
        #endregion // Methods
    }
}
