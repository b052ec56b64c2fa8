/*
 * Loads every storage location from the database into a DataView so the user can pick one, and
 * exposes the chosen row's Country, PostalCode and Location columns as read-only properties. The
 * list is loaded in the constructor and reloaded whenever a StorageLocationsListChangedEventObj
 * arrives on the event bus. Each reload first clears the selection and then selects the first row.
 * SetLocationID lets a caller preselect a row by ID, and Cleanup detaches the event handler the
 * constructor attached.
 */
using System;
using System.Data;
using Common;
using Main.Helper;

namespace Main.ViewModel
{
    public class SelectStorageLocationsViewModel : BaseViewModel
    {
        #region "Fields"
        private RelayCommand _refreshStorageLocationsCommand;
        private RelayCommand _addNewLocationCommand;

        private DataView _availableStorageLocations;
        private DataRowView _selectedStorageLocation;
        #endregion

        #region "Properties"
        /// <summary>
        /// Both commands are created on first access and reused afterwards, so every binding gets
        /// the same instance.
        /// </summary>
        public RelayCommand RefreshStorageLocationsCommand
        {
            get
            {
                if (_refreshStorageLocationsCommand == null)
                {
                    _refreshStorageLocationsCommand = new RelayCommand((p) => RefreshStorageLocations());
                }
                return _refreshStorageLocationsCommand;
            }
        }

        public RelayCommand AddNewLocationCommand
        {
            get
            {
                if (_addNewLocationCommand == null)
                {
                    _addNewLocationCommand = new RelayCommand((p) => AddNewLocation());
                }
                return _addNewLocationCommand;
            }
        }

        public DataView AvailableStorageLocations
        {
            get { return _availableStorageLocations; }
            private set
            {
                if (_availableStorageLocations != value)
                {
                    _availableStorageLocations = value;
                    // Clearing the selection whenever the view is replaced stops the detail
                    // properties from reporting a row of the old view. RefreshStorageLocations
                    // then selects the first row of the new one.
                    this.SelectedStorageLocation = null;
                    this.OnPropertyChanged("AvailableStorageLocations");
                }
            }
        }

        public DataRowView SelectedStorageLocation
        {
            get { return _selectedStorageLocation; }
            set
            {
                if (_selectedStorageLocation != value)
                {
                    _selectedStorageLocation = value;
                    this.OnPropertyChanged("SelectedStorageLocation");
                    // Country, PostalCode and Location have no setters and are read from the
                    // selected row. Their change notices are raised here so bound fields follow
                    // every change of row, including a change to null.
                    this.OnPropertyChanged("Country");
                    this.OnPropertyChanged("PostalCode");
                    this.OnPropertyChanged("Location");
                }
            }
        }

        public string Country
        {
            get 
            {
                if (this.SelectedStorageLocation != null)
                {
                    // The 'as' cast returns null instead of throwing when the column holds DBNull
                    // or a non-string value.
                    return this.SelectedStorageLocation["Country"] as string;
                }
                return null;
            }
        }

        public string PostalCode
        {
            get
            {
                if (this.SelectedStorageLocation != null)
                {
                    return this.SelectedStorageLocation["PostalCode"] as string;
                }
                return null;
            }
        }

        public string Location
        {
            get
            {
                if (this.SelectedStorageLocation != null)
                {
                    return this.SelectedStorageLocation["Location"] as string;
                }
                return null;
            }
        }
        #endregion

        #region "Costructor / Destructor"
        public SelectStorageLocationsViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.RefreshStorageLocations();
            EventBus<StorageLocationsListChangedEventObj>.Instance.MessageHandler += new EventHandler<EventBusEventArgs<StorageLocationsListChangedEventObj>>(this.OnStorageLocationsListChangedEvent);
        }

        public override void Cleanup()
        {      
            base.Cleanup();
            // A new delegate built from the same method and target compares equal to the one added
            // in the constructor, so this removes that subscription.
            EventBus<StorageLocationsListChangedEventObj>.Instance.MessageHandler -= new EventHandler<EventBusEventArgs<StorageLocationsListChangedEventObj>>(this.OnStorageLocationsListChangedEvent);
        }
        #endregion

        #region "Event Handlers"
        private void OnStorageLocationsListChangedEvent(object sender, EventBusEventArgs<StorageLocationsListChangedEventObj> e)
        {
            this.RefreshStorageLocations();
        }
        #endregion

        #region "Methods"
        private void RefreshStorageLocations()
        {
            this.AvailableStorageLocations = DbManager.GetAllStorageLocations(null, null).AsDataView();
            // If the table has no rows, the selection stays null after the setter cleared it;
            // otherwise the first row becomes selected.
            if (this.AvailableStorageLocations != null && this.AvailableStorageLocations.Count > 0)
            {
                this.SelectedStorageLocation = this.AvailableStorageLocations[0];
            }
        }

        private void AddNewLocation()
        {
            // This view model is passed as owner of the new AddStorageLocationViewModel, which is
            // registered through BaseViewModel.AddViewModel with AutoCloseOnSave set.
            BaseViewModel.AddViewModel(new AddStorageLocationViewModel(this) { AutoCloseOnSave = true });
        }

        /// <summary>
        /// Selects the first row whose LocationID equals the given ID, found by a linear scan. With
        /// no rows, or with no match, the current selection is left unchanged. Example: with rows
        /// holding IDs 3 and 7, SetLocationID(7) selects the second row and SetLocationID(9)
        /// changes nothing.
        /// </summary>
        internal void SetLocationID(long storageLocationID)
        {
            if (this.AvailableStorageLocations == null || this.AvailableStorageLocations.Count == 0)
            {

            }
            else
            {
                foreach (DataRowView row in this.AvailableStorageLocations)
                {
                    // Convert.ToInt64 lets the comparison work whichever integer type the column
                    // value is boxed as.
                    if (Convert.ToInt64(row["LocationID"]) == storageLocationID)
                    {
                        this.SelectedStorageLocation = row;
                        break;
                    }
                }
            }
        }
        #endregion
    }
}
