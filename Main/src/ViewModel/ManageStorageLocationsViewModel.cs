/*
 * Lists storage locations and hosts an embedded AddStorageLocationViewModel that edits whichever
 * location is selected, or a new one. The list is loaded from DbManager in the constructor and
 * reloaded whenever a StorageLocationsListChangedEventObj arrives on the event bus, and Cleanup
 * must run to detach that handler. Selecting a row passes its LocationID to the editor's
 * Initialize, while clearing the selection or running the add command passes 0.
 */
using Main.Helper;
using System;
using System.Data;

namespace Main.ViewModel
{
    public class ManageStorageLocationsViewModel : BaseViewModel
    {
        #region Commands
        private RelayCommand _addNewLocationCommand;
        public RelayCommand AddNewLocationCommand
        {
            get
            {
                if (_addNewLocationCommand == null)
                    _addNewLocationCommand = new RelayCommand(p => this.AddNewLocation());

                return _addNewLocationCommand;
            }
        }
        #endregion

        #region Properties
        DataView _availableStorageLocations;
        public DataView AvailableStorageLocations
        {
            get { return _availableStorageLocations; }
            private set
            {
                if (_availableStorageLocations != value)
                {
                    _availableStorageLocations = value;
                    OnPropertyChanged("AvailableStorageLocations");
                }
            }
        }

        DataRowView _selectedStorageLocation;
        public DataRowView SelectedStorageLocation
        {
            get { return _selectedStorageLocation; }
            set
            {
                if (_selectedStorageLocation != value)
                {
                    _selectedStorageLocation = value;
                    OnPropertyChanged("SelectedStorageLocation");

                    // Convert.ToInt64 accepts any numeric column type for LocationID; 0 is passed
                    // when nothing is selected.
                    if (value != null)
                        AddStorageLocationViewModelObj.Initialize(Convert.ToInt64(_selectedStorageLocation["LocationID"]));
                    else
                        AddStorageLocationViewModelObj.Initialize(0);
                }
            }
        }

        AddStorageLocationViewModel _addStorageLocationViewModelObj;
        public AddStorageLocationViewModel AddStorageLocationViewModelObj
        {
            get => _addStorageLocationViewModelObj;
            private set => _addStorageLocationViewModelObj = value;
        }

        #endregion

        public ManageStorageLocationsViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Manage Storage Locations";
            // The editor is created first, because the SelectedStorageLocation setter calls into
            // it.
            AddStorageLocationViewModelObj = new AddStorageLocationViewModel(this);
            AddStorageLocationViewModelObj.IsDisplayCloseButtonVisible = false;

            this.AvailableStorageLocations = DbManager.GetAllStorageLocations().AsDataView();

            Common.EventBus<Common.StorageLocationsListChangedEventObj>.Instance.MessageHandler += StorageLocationsListChangedEventHandler;
        }

        public override void Cleanup()
        {
            base.Cleanup();

            // Without this removal the bus keeps a reference to this instance, which then keeps
            // reloading its list.
            Common.EventBus<Common.StorageLocationsListChangedEventObj>.Instance.MessageHandler -= StorageLocationsListChangedEventHandler;
        }

        private void StorageLocationsListChangedEventHandler(object sender, Common.EventBusEventArgs<Common.StorageLocationsListChangedEventObj> e)
        {
            // A fresh DataView replaces the old one; the current selection is not reset here.
            this.AvailableStorageLocations = DbManager.GetAllStorageLocations().AsDataView();
        }

        private void AddNewLocation()
        {
            SelectedStorageLocation = null;
            // The setter calls Initialize(0) only when the selection actually changes, so this
            // call covers the case where nothing was selected already.
            AddStorageLocationViewModelObj.Initialize(0);
        }

    }
}
