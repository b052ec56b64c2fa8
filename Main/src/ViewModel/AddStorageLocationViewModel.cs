/*
 * Lets the user add a storage location or edit an existing one, identified by country, postal
 * code, location and an optional name. The constructor fills the country list from the first
 * configured site. Initialize then loads a location's fields and selects its country from that
 * list, so it must run after the list exists. SaveLocation validates the fields, rejects a
 * duplicate of another location, saves, broadcasts a list-changed event and then either closes or
 * resets the form for a new entry. RefreshListOfCountries reloads site details and rebuilds the
 * country list, which clears the selection.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Main.Helper;

namespace Main.ViewModel
{
    public class AddStorageLocationViewModel : BaseViewModel
    {
        #region - Data members -

        /// <summary>
        /// Both commands are created on the first read of their property and then reused, so
        /// bindings get the same instance each time.
        /// </summary>
        private RelayCommand _saveLocationCommand;
        private RelayCommand _refreshListOfCountriesCommand;

        private Common.MyObservableCollection<DataObject.NameValueDOType> _availableCountries;
        private DataObject.NameValueDOType _selectedCountry;

        private string _postalCode;
        private string _location;
        private string _locationName;

        /// <summary>
        /// ID of the location being edited; 0 means a new location is added on save. Initialize
        /// sets it, and SaveLocation reads it for the duplicate check and for the saved object.
        /// </summary>
        private long _locationID;

        #endregion

        #region - Public properties -

        public RelayCommand SaveLocationCommand
        {
            get
            {
                if (_saveLocationCommand == null)
                {
                    _saveLocationCommand = new RelayCommand((p) => this.SaveLocation());
                }
                return _saveLocationCommand;
            }
        }

        public RelayCommand RefreshListOfCountriesCommand
        {
            get
            {
                if (_refreshListOfCountriesCommand == null)
                {
                    _refreshListOfCountriesCommand = new RelayCommand((p) => this.RefreshListOfCountries());
                }
                return _refreshListOfCountriesCommand;
            }
        }

        public Common.MyObservableCollection<DataObject.NameValueDOType> AvailableCountries
        {
            get
            {
                return _availableCountries;
            }

            set
            {
                // Assigning a different collection clears SelectedCountry, since the old selection
                // may not be an item of the new list; both changes are announced.
                if (_availableCountries != value)
                {
                    _availableCountries = value;

                    this.SelectedCountry = null;

                    this.OnPropertyChanged("AvailableCountries");
                    this.OnPropertyChanged("SelectedCountry");
                }
            }
        }

        public DataObject.NameValueDOType SelectedCountry
        {
            get
            {
                return _selectedCountry;
            }

            set
            {
                if (_selectedCountry != value)
                {
                    _selectedCountry = value;
                    this.OnPropertyChanged("SelectedCountry");
                }
            }
        }

        public string PostalCode
        {
            get
            {
                return _postalCode;
            }

            set
            {
                if (_postalCode != value)
                {
                    _postalCode = value;
                    this.OnPropertyChanged("PostalCode");
                }
            }
        }

        public string Location
        {
            get
            {
                return _location;
            }

            set
            {
                if (_location != value)
                {
                    _location = value;
                    this.OnPropertyChanged("Location");
                }
            }
        }

        public string LocationName
        {
            get
            {
                return _locationName;
            }

            set
            {
                if (_locationName != value)
                {
                    _locationName = value;
                    this.OnPropertyChanged("LocationName");
                }
            }
        }

        /// <summary>
        /// No change notification is raised here; the value is only read after a save, to choose
        /// between closing and resetting the form.
        /// </summary>
        private bool _autoCloseOnSave;
        public bool AutoCloseOnSave
        {
            get
            {
                return _autoCloseOnSave;
            }
            set
            {
                _autoCloseOnSave = value;
            }
        }

        #endregion

        #region - Constructor -

        public AddStorageLocationViewModel(BaseViewModel owner): base(owner)
        {
            this.PopulateListOfCountries();
        }

        #endregion

        #region - Private methods -

        /// <summary>
        /// Only the first configured site decides the country list. With no sites an error message
        /// is shown and AvailableCountries is left as it was.
        /// </summary>
        private void PopulateListOfCountries()
        {
            string[] sitesConfigured = DbManager.GetSitesConfigured();

            if (sitesConfigured.Length == 0)
            {
                this.Message = new Common.ErrorMessageType("No eBay sites have been configured.");
                return;
            }

            // Enum.Parse throws if the stored site string does not name a SiteCodeType member.
            eBayAPIManager.ebaySvc.SiteCodeType siteConfigured = (eBayAPIManager.ebaySvc.SiteCodeType)Enum.Parse(typeof(eBayAPIManager.ebaySvc.SiteCodeType), sitesConfigured[0]);

            this.AvailableCountries = DbManager.GetListOfCountries(siteConfigured);            
        }

        #endregion

        #region - Public methods -

        /// <summary>
        /// Initialize with default values if locationID = 0, or with values for the specified locationID.
        /// </summary>
        /// <param name="locationID">If locationID = 0 default values are initialized. Otherwise, values for the specified locationID are initialized.</param>
        public void Initialize(long locationID)
        {
            // A null table leaves every field and _locationID unchanged.
            DataTable dtStorageLocation = DbManager.GetStorageLocationByID(locationID, null, null);
            if (dtStorageLocation == null)
            {
                return;
            }

            DataRow drLocation = null;
            if (dtStorageLocation.Rows.Count > 0)
            {
                drLocation = dtStorageLocation.Rows[0];
            }
            else
            {
                // With no matching row, a new empty row is used instead; its columns hold DBNull,
                // so each "as string" below yields null and the fields are cleared. This is how
                // Initialize(0) blanks the form.
                drLocation = dtStorageLocation.NewRow();
            }

            _locationID = locationID;

            this.LocationName = drLocation["LocationName"] as string;
            string selectedCountry = drLocation["Country"] as string;
            this.PostalCode = drLocation["PostalCode"] as string;
            this.Location = drLocation["Location"] as string;
            // The country is selected last; a null or blank country leaves the current selection
            // in place.
            this.SelectCountry(selectedCountry);
            
        }

        /// <summary>
        /// Picks the first item of AvailableCountries whose Value equals the given string. If the
        /// list is null, the string is blank or nothing matches, SelectedCountry keeps its current
        /// value.
        /// </summary>
        private void SelectCountry(string countryToSelect)
        {
            if (this.AvailableCountries == null || string.IsNullOrWhiteSpace(countryToSelect))
            {
                return;
            }

            foreach(DataObject.NameValueDOType country in this.AvailableCountries)
            {
                if (country.Value.Equals(countryToSelect))
                {
                    this.SelectedCountry = country;
                    break;
                }
            }

        }

        private void SaveLocation()
        {
            if (this.SelectedCountry == null)
            {
                this.Message = new Common.ErrorMessageType("Country must be selected.");
                return;
            }

            // At least one of the two must have text; for example, a postal code with a blank
            // location passes.
            if (string.IsNullOrWhiteSpace(this.PostalCode) && string.IsNullOrWhiteSpace(this.Location))
            {
                this.Message = new Common.ErrorMessageType("Both the postal code and the location can not be left empty.");
                return;
            }

            // The duplicate lookup uses country, postal code and location only, so two locations
            // that differ only by name count as the same.
            DataTable dtStorageLocation = DbManager.GetStorageLocation(this.SelectedCountry.Value, this.PostalCode, this.Location, null, null);
            
            if (_locationID == 0)
            {
                if (dtStorageLocation != null && dtStorageLocation.Rows.Count > 0)
                {
                    this.Message = new Common.ErrorMessageType("A location with the exact same details already exists.");
                    return;
                }
            }
            else
            {
                // When editing, only the first matching row is compared: if it is the location
                // being edited, e.g. ID 5 against _locationID 5, saving goes on; any other ID is
                // rejected as a duplicate.
                if (dtStorageLocation != null && dtStorageLocation.Rows.Count > 0)
                {
                    if (Convert.ToInt64(dtStorageLocation.Rows[0]["LocationID"]) != _locationID)
                    {
                        this.Message = new Common.ErrorMessageType("A location with the exact same details already exists.");
                        return;
                    }
                }
            }

            DataObject.StorageLocationDO sl = new DataObject.StorageLocationDO();
            sl.LocationID = _locationID;
            sl.LocationName = this.LocationName;
            sl.Country = this.SelectedCountry.Value;
            sl.PostalCode = this.PostalCode;
            sl.Location = this.Location;

            DbManager.SaveStorageLocation(sl, null, null);
            
            Common.StorageLocationsListChangedEventObj eventObj = new Common.StorageLocationsListChangedEventObj();
            // Sent after the save so that listeners can reload their storage location lists.
            Common.EventBus<Common.StorageLocationsListChangedEventObj>.Instance.SendMessage(this, eventObj);

            // The text is chosen from _locationID before Initialize(0) below resets it, and
            // Initialize does not clear Message, so the success text stays visible.
            if (_locationID == 0)
            {
                this.Message = new Common.InfoMessageType("Storage location successfully added.");
            }
            else
            {
                this.Message = new Common.InfoMessageType("Storage location details successfully updated.");
            }

            // When AutoCloseOnSave is off, the form is reset through Initialize(0) for another new
            // location; the selected country stays when the loaded row has no country.
            if (this.AutoCloseOnSave)
            {
                this.CloseCommand.Execute(null);
            }
            else
                this.Initialize(0);
        }

        /// <summary>
        /// Shows a wait message, asks the refresh handler to reload site details, then rebuilds the
        /// country list from the database and clears the message. Rebuilding replaces
        /// AvailableCountries, which clears SelectedCountry.
        /// </summary>
        private void RefreshListOfCountries()
        {
            this.Message = new Common.InfoMessageType("Refreshing eBay details from eBay. Please stand by...");
            UseCaseHandlers.RefresheBayDetailsUseCaseHandler useCaseHandler = new UseCaseHandlers.RefresheBayDetailsUseCaseHandler();
            useCaseHandler.RefresheBayDetails(null, false, null);
            this.PopulateListOfCountries();
            this.Message = null;
        }
        #endregion

    }
}
