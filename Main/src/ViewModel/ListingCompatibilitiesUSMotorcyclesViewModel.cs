/*
 * Drives a cascading make, model, year and submodel picker for motorcycle fitments and merges the
 * chosen fitments into the listing's compatibility table. Each list is loaded from DbManager and
 * filtered by every choice above it. Changing a higher choice clears the lists and selections
 * below it. AddCompatibilitiesToCurrentSet fetches the matching rows for the current choices.
 * MergeCompatibilities then keys each row by make, model, year and submodel, and adds only rows
 * whose key is not already in the in-use or removed tables.
 */
using Main.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Main.ViewModel
{
    public class ListingCompatibilitiesUSMotorcyclesViewModel : ListingCompatibilitiesBaseViewModel
    {
        #region Commands

        private RelayCommand _addCompatibilitiesCommand;
        /// <summary>
        /// Both commands are created on first read and cached in their backing fields; the empty
        /// setters discard any assigned value, so bindings cannot replace them.
        /// </summary>
        public RelayCommand AddCompatibilitiesCommand { get { return _addCompatibilitiesCommand ?? (_addCompatibilitiesCommand = new RelayCommand(param => AddCompatibilitiesToCurrentSet())); } set { } }

        private RelayCommand _clearAllCompatibilitiesCommand;
        public RelayCommand ClearAllCompatibilitiesCommand { get { return _clearAllCompatibilitiesCommand ?? (_clearAllCompatibilitiesCommand = new RelayCommand(param => ClearAllCompatibilities())); } set { } }

        #endregion

        private Common.MyObservableCollection<String> _listOfMakes;
        /// <summary>
        /// Filled by PopulateMakes from the database for the current site code and vehicle type.
        /// </summary>
        public Common.MyObservableCollection<String> ListOfMakes 
        { 
            get { return _listOfMakes;}
            set {_listOfMakes = value; OnPropertyChanged("ListOfMakes"); }
        }

        private string _selectedMake; 
        /// <summary>
        /// Choosing a make reloads the models for it and resets everything below: model, year list,
        /// selected years, submodel list and submodel.
        /// </summary>
        public string SelectedMake 
        {
            get { return _selectedMake; }
            set 
            { 
                _selectedMake = value;
                OnPropertyChanged("SelectedMake");
                PopulateModels();
                // Assigning null runs the SelectedModel setter, which already clears years,
                // selected years and submodels. The clears that follow repeat that work, so the
                // make change leaves the lower levels empty.
                SelectedModel = null;
                if (ListOfYears != null)
                {
                    ListOfYears.Clear();
                }
                // The change is raised even when ListOfYears is null, so the view re-reads
                // whatever the property holds.
                OnPropertyChanged("ListOfYears");
                // Clear changes the existing collection and does not go through the SelectedYears
                // setter, so submodels are not reloaded here.
                SelectedYears.Clear();
                if (ListOfSubmodels != null)
                {
                    ListOfSubmodels.Clear();
                }
                OnPropertyChanged("ListOfSubmodels");
                SelectedSubmodel = null;
            }
        }
        
        private Common.MyObservableCollection<String> _listOfModels;
        public Common.MyObservableCollection<String> ListOfModels 
        { 
            get { return _listOfModels; }
            set { _listOfModels = value; OnPropertyChanged("ListOfModels"); }
        }
        
        private string _selectedModel;
        /// <summary>
        /// Choosing a non-blank model loads its years. A null or blank model, as when the make is
        /// reset, only empties the year list. Either way the selected years, submodels and submodel
        /// are reset afterwards.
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
                    // Avoids an error when changing make back to NONE
                    PopulateYears();
                }
                else
                {
                    if (ListOfYears != null)
                    {
                        ListOfYears.Clear();
                    }
                    OnPropertyChanged("ListOfYears");
                }

                // This runs after PopulateYears on every model change, so the selected years end
                // up empty when this setter returns.
                SelectedYears.Clear();
                if (ListOfSubmodels != null)
                {
                    ListOfSubmodels.Clear();
                }
                OnPropertyChanged("ListOfSubmodels");
                SelectedSubmodel = null;
            }
        }
        
        private Common.MyObservableCollection<String> _listOfYears;
        public Common.MyObservableCollection<String> ListOfYears 
        { 
            get { return _listOfYears; }
            set { _listOfYears = value; OnPropertyChanged("ListOfYears"); }
        }

        private Common.MyObservableCollection<String> _selectedYears = new Common.MyObservableCollection<String>();
        /// <summary>
        /// Only assigning a whole new collection triggers submodel loading. Adding to or removing
        /// from the existing collection does not run this setter.
        /// </summary>
        public Common.MyObservableCollection<String> SelectedYears 
        {
            get { return _selectedYears; }
            set 
            { 
                _selectedYears = value;
                OnPropertyChanged("SelectedYears");
                // For example, assigning a collection holding "2010" and "2011" loads the
                // submodels for both years together. Assigning null or an empty collection only
                // empties the submodel list.
                if (_selectedYears != null && _selectedYears.Count > 0)
                {
                    PopulateSubmodels();
                }
                else
                {
                    if (ListOfSubmodels != null)
                    {
                        ListOfSubmodels.Clear();
                    }
                    OnPropertyChanged("ListOfSubmodels");
                }
                // Any earlier submodel may not exist for the new set of years, so it is dropped.
                SelectedSubmodel = null;
            }
        }

        private Common.MyObservableCollection<String> _listOfSubmodels;
        public Common.MyObservableCollection<String> ListOfSubmodels { get { return _listOfSubmodels; } set { _listOfSubmodels = value; OnPropertyChanged("ListOfSubmodels"); } }
        private string _selectedSubmodel;
        public string SelectedSubmodel { get { return _selectedSubmodel; } set { _selectedSubmodel = value; OnPropertyChanged("SelectedSubmodel"); } }

        public ListingCompatibilitiesUSMotorcyclesViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Compatibilities - US Motorcycles";
        }

        /// <summary>
        /// Key columns are Make, Model, Year and Submodel, named from the enum, so rows built in
        /// MergeCompatibilities can address them by the same names.
        /// </summary>
        protected override DataTable CreateCompatibilitiesDataTable()
        {
            DataTable dtCompatibilities = new DataTable();

            DataColumn columnMake = new DataColumn(CompatibilityDisplayNamesEnum.Make.ToString());
            // A read-only DataColumn cannot change once its row is in a table. Values can still be
            // set on a detached new row before Rows.Add, which is what MergeCompatibilities does.
            columnMake.ReadOnly = true;
            dtCompatibilities.Columns.Add(columnMake);

            DataColumn columnModel = new DataColumn(CompatibilityDisplayNamesEnum.Model.ToString());
            columnModel.ReadOnly = true;
            dtCompatibilities.Columns.Add(columnModel);

            DataColumn columnYear = new DataColumn(CompatibilityDisplayNamesEnum.Year.ToString());
            columnYear.ReadOnly = true;
            dtCompatibilities.Columns.Add(columnYear);

            DataColumn columnSubmodel = new DataColumn(CompatibilityDisplayNamesEnum.Submodel.ToString());
            columnSubmodel.ReadOnly = true;
            dtCompatibilities.Columns.Add(columnSubmodel);
            
            // Notes is the only column left editable. Its Caption shows "Notes" while the column
            // name stays the enum value.
            DataColumn columnNote = new DataColumn(CompatibilityDisplayNamesEnum.FitmentComments.ToString());
            columnNote.Caption = "Notes";
            dtCompatibilities.Columns.Add(columnNote);

            return dtCompatibilities;
        }

        protected override void PopulateMakes()
        {
            // Get all the makes
            ListOfMakes = DbManager.GetAllMakes(_siteCode, CompatibleVehicleType);
        }

        private void PopulateModels()
        {
            // Filtered by site code, vehicle type and the make just chosen. A null make is passed
            // through as it is.
            ListOfModels = DbManager.GetAllModelsForMake(_siteCode, CompatibleVehicleType, SelectedMake);
        }

        private void PopulateYears()
        {
            // Years depend on both make and model, so this runs only after a non-blank model is
            // set.
            ListOfYears = DbManager.GetAllYearsForMakeAndModel(_siteCode, CompatibleVehicleType, SelectedMake, SelectedModel);
            
            SelectedYears.Clear();
            // The first returned year is preselected, if the database returns any for the make and
            // model.
            if (ListOfYears.Count > 0)
                SelectedYears.Add(ListOfYears[0]);
        }

        private void PopulateSubmodels()
        {
            // The whole SelectedYears collection is passed, so one call returns submodels across
            // every chosen year.
            ListOfSubmodels = DbManager.GetAllSubmodelsForMakeModelAndYears(_siteCode, CompatibleVehicleType, SelectedMake, SelectedModel, SelectedYears);
        }

        /// <summary>
        /// Fetches every fitment row that matches the current choices and merges it into the in-use
        /// table. Duplicates and removed rows are left out.
        /// </summary>
        internal void AddCompatibilitiesToCurrentSet()
        {
            DataTable dtCompatibilities = null;

            // With no submodel chosen, the query leaves submodel out and filters on make, model
            // and years only. Otherwise the submodel narrows it further.
            if (string.IsNullOrWhiteSpace(_selectedSubmodel))
            {
                // Get details from db
                dtCompatibilities = DbManager.GetAlleBayCompatibilitySearchValues(
                                _siteCode,
                                CompatibleVehicleType,
                                _selectedMake,
                                _selectedModel,
                                _selectedYears);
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
                                            _selectedSubmodel);
            }

            // A null result leaves the in-use table and the notifications unchanged.
            if (dtCompatibilities != null)
            {
                MergeCompatibilities(dtCompatibilities);
            }
        }

        /// <summary>
        /// Builds a key "Make||Model||Year||Submodel||" for every row in the in-use and removed
        /// tables. It then adds each incoming row whose key is not yet known. A row the user
        /// removed is therefore never added back by a later search.
        /// </summary>
        protected override void MergeCompatibilities(DataTable dtCompatibilities)
        {
            HashSet<string> compatibilitiesHash = new HashSet<string>();
            foreach (var rowObj in _compatibilitiesInUse.Rows)
            {
                DataRow dt = (DataRow)rowObj;
                StringBuilder sbCompatibilities = new StringBuilder();
                // "as string" gives null for DBNull or non-string values, and appending null adds
                // nothing. A missing value and an empty string therefore produce the same key.
                sbCompatibilities.Append(dt[CompatibilityDisplayNamesEnum.Make.ToString()] as string);
                sbCompatibilities.Append("||");
                sbCompatibilities.Append(dt[CompatibilityDisplayNamesEnum.Model.ToString()] as string);
                sbCompatibilities.Append("||");
                sbCompatibilities.Append(dt[CompatibilityDisplayNamesEnum.Year.ToString()] as string);
                sbCompatibilities.Append("||");
                sbCompatibilities.Append(dt[CompatibilityDisplayNamesEnum.Submodel.ToString()] as string);
                sbCompatibilities.Append("||");
                compatibilitiesHash.Add(sbCompatibilities.ToString());
            }

            // Removed rows go into the same set, so they block incoming rows exactly as in-use
            // rows do.
            foreach (var rowObj in _compatibilitiesRemoved.Rows)
            {
                DataRow dt = (DataRow)rowObj;
                StringBuilder sbCompatibilities = new StringBuilder();
                sbCompatibilities.Append(dt[CompatibilityDisplayNamesEnum.Make.ToString()] as string);
                sbCompatibilities.Append("||");
                sbCompatibilities.Append(dt[CompatibilityDisplayNamesEnum.Model.ToString()] as string);
                sbCompatibilities.Append("||");
                sbCompatibilities.Append(dt[CompatibilityDisplayNamesEnum.Year.ToString()] as string);
                sbCompatibilities.Append("||");
                sbCompatibilities.Append(dt[CompatibilityDisplayNamesEnum.Submodel.ToString()] as string);
                sbCompatibilities.Append("||");
                compatibilitiesHash.Add(sbCompatibilities.ToString());
            }

            foreach (var rowObj in dtCompatibilities.Rows)
            {
                DataRow dtRow = (DataRow)rowObj;
                StringBuilder sbCompatibilities = new StringBuilder();
                // Incoming columns map as PropertyValue2 to Make, PropertyValue3 to Model,
                // PropertyValue1 to Year and PropertyValue4 to Submodel. They are appended in that
                // order so the key lines up with the in-use key. For example, make A, model B,
                // year 2010 and submodel C give "A||B||2010||C||".
                sbCompatibilities.Append(dtRow["PropertyValue2"] as string);
                sbCompatibilities.Append("||");
                sbCompatibilities.Append(dtRow["PropertyValue3"] as string);
                sbCompatibilities.Append("||");
                sbCompatibilities.Append(dtRow["PropertyValue1"] as string);
                sbCompatibilities.Append("||");
                sbCompatibilities.Append(dtRow["PropertyValue4"] as string);
                sbCompatibilities.Append("||");

                if (compatibilitiesHash.Contains(sbCompatibilities.ToString()))
                {
                    // Already in the collection
                    // Do not add
                    continue;
                }
                else
                {
                    // Add it
                    compatibilitiesHash.Add(sbCompatibilities.ToString());
                    // Values are written while the row is detached, which the read-only key
                    // columns allow.
                    DataRow newRow = _compatibilitiesInUse.NewRow();
                    newRow[CompatibilityDisplayNamesEnum.Make.ToString()] = dtRow["PropertyValue2"];
                    newRow[CompatibilityDisplayNamesEnum.Model.ToString()] = dtRow["PropertyValue3"];
                    newRow[CompatibilityDisplayNamesEnum.Year.ToString()] = dtRow["PropertyValue1"];
                    newRow[CompatibilityDisplayNamesEnum.Submodel.ToString()] = dtRow["PropertyValue4"];
                    newRow[CompatibilityDisplayNamesEnum.FitmentComments.ToString()] = string.Empty;
                    // A new fitment starts with an empty note and a CompatibilityID of 0.
                    newRow[CompatibilityDisplayNamesEnum.CompatibilityID.ToString()] = 0;
                    newRow.EndEdit();
                    _compatibilitiesInUse.Rows.Add(newRow);
                }
            }

            // CompatibilitiesInUse is set to null and change notifications are raised for it and
            // for the tab header, so bound views read them again after the rows are added.
            CompatibilitiesInUse = null;
            OnPropertyChanged("CompatibilitiesInUse");
            OnPropertyChanged("CompatibilitiesInUseTabItemHeader");
        }
    }
}
