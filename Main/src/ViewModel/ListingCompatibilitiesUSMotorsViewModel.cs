/*
 * Runs a cascading fitment picker for cars and trucks: choosing a make loads models, a model loads
 * years, years load trims, and a trim loads engines, each list coming from DbManager filtered by
 * _siteCode, CompatibleVehicleType and every choice above it. Each setter reloads the level
 * directly below and resets every level under that, so the chain is only consistent when filled
 * top to bottom. AddCompatibilitiesToCurrentSet then turns the current choices into one of three
 * search calls and passes any result table to MergeCompatibilities, which combines it with the
 * compatibilities already in use.
 */
using Main.Helper;
using Main.View;
using System;
using System.Data;
using System.Linq;

namespace Main.ViewModel
{
    /// <summary>
    /// View model for US cars and trucks fitment: make, model, years, trim and engine, where an
    /// "All" entry widens the search at the trim and engine levels.
    /// </summary>
    public class ListingCompatibilitiesUSMotorsViewModel : ListingCompatibilitiesBaseViewModel
    {
        #region Commands
        
        private RelayCommand _addCompatibilitiesCommand;
        /// <summary>
        /// The command is created on first read and then reused, and the empty setter ignores any
        /// assignment, so bindings always get the same instance.
        /// </summary>
        public RelayCommand AddCompatibilitiesCommand { get { return _addCompatibilitiesCommand ?? (_addCompatibilitiesCommand = new RelayCommand(param => AddCompatibilitiesToCurrentSet())); } set { } }

        private RelayCommand _clearAllCompatibilitiesCommand;
        /// <summary>
        /// ClearAllCompatibilities comes from the base class; this view model only exposes it as a
        /// command.
        /// </summary>
        public RelayCommand ClearAllCompatibilitiesCommand { get { return _clearAllCompatibilitiesCommand ?? (_clearAllCompatibilitiesCommand = new RelayCommand(param => ClearAllCompatibilities())); } set { } }

        #endregion

        private Common.MyObservableCollection<String> _listOfMakes;
        public Common.MyObservableCollection<String> ListOfMakes 
        { 
            get { return _listOfMakes;}
            set {_listOfMakes = value; OnPropertyChanged("ListOfMakes"); }
        }

        private string _selectedMake; 
        public string SelectedMake 
        {
            get { return _selectedMake; }
            set 
            {
                // Changing the make resets every level below it so that no stale combination stays
                // selected.
                _selectedMake = value;
                OnPropertyChanged("SelectedMake");
                PopulateModels();
                // Assigning null runs the SelectedModel setter, which takes its empty branch and
                // already clears years, trims and engines, so the clears below repeat that work.
                SelectedModel = null;
                // These clears are not null-checked; they rely on the constructor creating every
                // list.
                ListOfYears.Clear();
                OnPropertyChanged("ListOfYears");
                // Clear changes the existing collection in place and does not run the
                // SelectedYears setter, so PopulateTrims is not triggered here.
                SelectedYears.Clear();
                ListOfTrims.Clear();
                OnPropertyChanged("ListOfTrims");
                // Assigning null runs the SelectedTrim setter, which empties the engine list and
                // resets SelectedEngine before the lines below do the same.
                SelectedTrim = null;
                ListOfEngines.Clear();
                OnPropertyChanged("ListOfEngines");
                SelectedEngine = null;
            }
        }

        private Common.MyObservableCollection<String> _listOfModels;
        public Common.MyObservableCollection<String> ListOfModels 
        { 
            get { return _listOfModels; }
            set { _listOfModels = value; OnPropertyChanged("ListOfModels"); }
        }
        
        private string _selectedModel;
        public string SelectedModel 
        {
            get { return _selectedModel; }
            set
            {
                _selectedModel = value;
                OnPropertyChanged("SelectedModel");

                // PopulateYears reads ListOfYears[0], so it runs only when a model is set.
                if (!string.IsNullOrWhiteSpace(_selectedModel))
                {
                    // Avoids an error when changing make back to NONE
                    PopulateYears();
                }
                else
                {
                    ListOfYears.Clear();
                    OnPropertyChanged("ListOfYears");
                }

                // Like in the make setter, this in-place clear bypasses the SelectedYears setter,
                // so no trim lookup happens as a side effect.
                SelectedYears.Clear();
                ListOfTrims.Clear();
                OnPropertyChanged("ListOfTrims");
                SelectedTrim = null;
                ListOfEngines.Clear();
                OnPropertyChanged("ListOfEngines");
                SelectedEngine = null;
            }
        }

        private Common.MyObservableCollection<String> _listOfYears;
        public Common.MyObservableCollection<String> ListOfYears 
        { 
            get { return _listOfYears; }
            set { _listOfYears = value; OnPropertyChanged("ListOfYears"); }
        }

        private Common.MyObservableCollection<String> _selectedYears = new Common.MyObservableCollection<String>();
        public Common.MyObservableCollection<String> SelectedYears 
        {
            get { return _selectedYears; }
            set 
            { 
                _selectedYears = value;
                OnPropertyChanged("SelectedYears");
                if (_selectedYears != null && _selectedYears.Count > 0)
                {
                    // PopulateTrims reads SelectedYears, which already returns the new collection
                    // because the field was assigned above.
                    PopulateTrims();
                }
                else
                {
                    // No selected years means nothing to search trims for, so the trim list is
                    // emptied instead.
                    ListOfTrims.Clear();
                    OnPropertyChanged("ListOfTrims");
                }
                // Going through the SelectedTrim setter with null empties the engine list, so the
                // explicit clear that follows is a repeat.
                SelectedTrim = null;
                ListOfEngines.Clear();
                OnPropertyChanged("ListOfEngines");
                SelectedEngine = null;
            }
        }

        private Common.MyObservableCollection<String> _listOfTrims;
        public Common.MyObservableCollection<String> ListOfTrims 
        { 
            get { return _listOfTrims; }
            set { _listOfTrims = value; OnPropertyChanged("ListOfTrims"); }
        }
        
        private string _selectedTrim;
        public string SelectedTrim 
        { 
            get { return _selectedTrim; }
            set 
            {
                _selectedTrim = value;
                OnPropertyChanged("SelectedTrim");
                // "All" is not whitespace, so choosing the "All" trim still calls PopulateEngines
                // and passes "All" as the trim to the engine query.
                if (!string.IsNullOrWhiteSpace(_selectedTrim))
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
        
        private Common.MyObservableCollection<String> _listOfEngines;
        public Common.MyObservableCollection<String> ListOfEngines { get { return _listOfEngines; } set { _listOfEngines = value; OnPropertyChanged("ListOfEngines"); } }
        private string _selectedEngine;
        /// <summary>
        /// Engine is the last level of the chain, so its setter only raises the change notification
        /// and reloads nothing.
        /// </summary>
        public string SelectedEngine 
        { 
            get { return _selectedEngine; } 
            set 
            { 
                _selectedEngine = value; 
                OnPropertyChanged("SelectedEngine"); 
            } 
        }

        /// <summary>
        /// The base constructor runs first with the owner, and Header is set before any list is
        /// created.
        /// </summary>
        public ListingCompatibilitiesUSMotorsViewModel(BaseViewModel owner) : base(owner) 
        {
            Header = "Compatibilities - US Cars & Trucks";
            // The lists are created up front because the setters above call Clear without checking
            // for null.
            _listOfMakes = new Common.MyObservableCollection<string>();
            _listOfModels = new Common.MyObservableCollection<string>();
            _listOfYears = new Common.MyObservableCollection<string>();
            _listOfTrims = new Common.MyObservableCollection<string>();
            _listOfEngines = new Common.MyObservableCollection<string>();
        }

        protected override void PopulateMakes()
        {
            // Get all the makes
            ListOfMakes = DbManager.GetAllMakes(_siteCode, CompatibleVehicleType);
        }

        private void PopulateModels()
        {
            ListOfModels = DbManager.GetAllModelsForMake(_siteCode, CompatibleVehicleType, SelectedMake);
        }

        private void PopulateYears()
        {
            // The property setter replaces the whole collection, so the view rebinds to the new
            // list instead of seeing individual item changes.
            ListOfYears = DbManager.GetAllYearsForMakeAndModel(_siteCode, CompatibleVehicleType, SelectedMake, SelectedModel);
            
            // Adding the first year goes into the existing collection in place, which does not run
            // the SelectedYears setter or load trims.
            SelectedYears.Clear();
            if (ListOfYears.Count > 0)
                SelectedYears.Add(ListOfYears[0]);
        }

        private void PopulateTrims()
        {
            // The collection returned by the database call is modified directly by the Insert
            // below, so "All" becomes index 0 and real trims shift up by one.
            ListOfTrims = DbManager.GetAllTrimsForMakeModelAndYears(_siteCode, CompatibleVehicleType, SelectedMake, SelectedModel, SelectedYears);
            // "All" is placed first and is not a real trim; AddCompatibilitiesToCurrentSet treats
            // it the same as having no trim selected.
            ListOfTrims.Insert(0, "All");
        }

        private void PopulateEngines()
        {
            ListOfEngines = DbManager.GetAllEnginesForMakeModelYearsAndTrim(_siteCode, CompatibleVehicleType, SelectedMake, SelectedModel, SelectedYears, SelectedTrim);
            // As with trims, "All" sits at index 0 of the engine list;
            // AddCompatibilitiesToCurrentSet treats it as no engine restriction.
            ListOfEngines.Insert(0, "All");
        }

        internal void AddCompatibilitiesToCurrentSet()
        {
            // Example: with trim "LX" and engine "All", the first test fails, the second matches,
            // and the search runs by make, model, years and trim only.
            DataTable dtCompatibilities = null;

            // The most specific query is chosen from what is selected. An empty or "All" trim
            // ignores the engine entirely; a specific trim with an empty or "All" engine searches
            // by trim only.
            if (string.IsNullOrWhiteSpace(_selectedTrim) || (_selectedTrim.Equals("All")))
            {
                // Get details from db
                dtCompatibilities = DbManager.GetAlleBayCompatibilitySearchValues(
                                _siteCode, 
                                CompatibleVehicleType, 
                                _selectedMake, 
                                _selectedModel, 
                                _selectedYears);
            }
            else if ((string.IsNullOrWhiteSpace(_selectedEngine)) || (_selectedEngine.Equals("All")))
            {
                // Get details from db
                dtCompatibilities = DbManager.GetAlleBayCompatibilitySearchValues(
                                            _siteCode, 
                                            CompatibleVehicleType, 
                                            _selectedMake, 
                                            _selectedModel, 
                                            _selectedYears,
                                            _selectedTrim);
            }
            else
            {
                // Get details from db
                dtCompatibilities = DbManager.GetAlleBayCompatibilitySearchValues(
                                                _siteCode,
                                                CompatibleVehicleType,
                                                _selectedMake,
                                                _selectedModel,
                                                _selectedYears,
                                                _selectedTrim,
                                                _selectedEngine);
            }

            // A null result leaves the in-use set unchanged; only a returned table is merged.
            if (dtCompatibilities != null)
            {
                MergeCompatibilities(dtCompatibilities);
            }
        }

        /// <summary>
        /// Puts the identifying columns first in the order Make, Model, Year, Trim, Engine; any
        /// other columns keep their relative order after these.
        /// </summary>
        protected override void ReOrderColumns(DataTable dtCompatibilities)
        {
            // Each SetOrdinal call shifts the other columns, so the calls run from position 0
            // upward to keep earlier placements fixed. Example: [Notes, Year, Make, Model, Trim,
            // Engine] becomes [Make, Notes, Year, Model, Trim, Engine], then [Make, Model, Notes,
            // Year, Trim, Engine], and finally [Make, Model, Year, Trim, Engine, Notes]. The table
            // must contain all five columns, because the name indexer returns null for a missing
            // one.
            dtCompatibilities.Columns[CompatibilityDisplayNamesEnum.Make.ToString()].SetOrdinal(0);
            dtCompatibilities.Columns[CompatibilityDisplayNamesEnum.Model.ToString()].SetOrdinal(1);
            dtCompatibilities.Columns[CompatibilityDisplayNamesEnum.Year.ToString()].SetOrdinal(2);
            dtCompatibilities.Columns[CompatibilityDisplayNamesEnum.Trim.ToString()].SetOrdinal(3);
            dtCompatibilities.Columns[CompatibilityDisplayNamesEnum.Engine.ToString()].SetOrdinal(4);
        }
    }
}
