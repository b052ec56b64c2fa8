/*
 * Shows the listings that carry one rule and removes that rule from the listings a user selects.
 * Initialize stores the rule id and loads the matching rows into AvailableListings.
 * DeleteRuleFromSelectedListings later reads that stored id and the ListingID column of each row
 * in SelectedListings, so Initialize must run first for the delete to target a real rule.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using Main.Helper;

namespace Main.ViewModel
{
    public class ListingsWithSpecifiedRuleViewModel : BaseViewModel 
    {
        #region Constructor

        public ListingsWithSpecifiedRuleViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Listings with Specified Rule";
        }

        #endregion Constructor

        #region Properties

        #region RelayCommand

        /// <summary>
        /// Created lazily on first read and cached. The setter ignores assigned values, so the
        /// getter always returns that one instance.
        /// </summary>
        private RelayCommand _deleteRuleFromSelectedListingsCommand;
        public RelayCommand DeleteRuleFromSelectedListingsCommand
        {
            get
            {
                if (_deleteRuleFromSelectedListingsCommand == null)
                {
                    _deleteRuleFromSelectedListingsCommand = new RelayCommand(p => this.DeleteRuleFromSelectedListings());
                }

                return _deleteRuleFromSelectedListingsCommand;
            }
            set
            {
            }
        }

        #endregion RelayCommand

        #region Data Properties

        private long _ruleID;

        /// <summary>
        /// Raising NumListings along with AvailableListings keeps any bound count current, since
        /// NumListings is derived from this view and has no setter.
        /// </summary>
        private DataView _availableListings;
        public DataView AvailableListings
        {
            get { return _availableListings; }

            set
            {
                if (_availableListings != value)
                {
                    _availableListings = value;
                    this.OnPropertyChanged("AvailableListings");
                    this.OnPropertyChanged("NumListings");
                }
            }
        }

        private Collection<DataRowView> _selectedListings;
        public Collection<DataRowView> SelectedListings
        {
            get { return _selectedListings; }

            set
            {
                if (_selectedListings != value)
                {
                    _selectedListings = value;
                    this.OnPropertyChanged("SelectedListings");
                }
            }
        }

        public int NumListings
        {
            get
            {
                // Returns 0 while no listings have been loaded.
                return (_availableListings != null ? _availableListings.Count : 0);
            }
        }

        #endregion Data Properties

        #endregion Properties

        #region Delegates

        /* None */

        #endregion Delegates

        #region Methods

        #region Public

        public void Initialize(long ruleID)
        {
            _ruleID = ruleID;
            // Assigning through the property, not the field, raises the change notifications for
            // both the list and NumListings.
            AvailableListings = DbManager.GetAllListingsHavingSpecifiedRule(ruleID, null, null).AsDataView();

        }

        #endregion Public

        #region Internal

        /* None */

        #endregion Internal

        #region Private

        private void DeleteRuleFromSelectedListings()
        {
            // A null or empty selection returns before any message is shown or any database call
            // is made.
            if ((_selectedListings == null) || (_selectedListings.Count == 0))
            {
                // Nothing to delete.
                return;
            }

            Message = new Common.InfoMessageType("Deleting rule from " + _selectedListings.Count + " listings");
            Collection<long> listingIDs = new Collection<long>();

            foreach (DataRowView dataRowView in _selectedListings)
            {
                // Each selected row needs a ListingID convertible to a 64-bit integer. A DBNull
                // there makes Convert.ToInt64 throw inside the loop, before the delete call runs.
                listingIDs.Add(Convert.ToInt64(dataRowView["ListingID"]));
            } 

            DbManager.DeleteRuleFromSelectedListings(_ruleID, listingIDs, null, null); 
            // The reported number is the selection count, not a figure returned by the delete
            // call.
            Message = new Common.InfoMessageType("Rule successfully deleted from " + _selectedListings.Count + " listings");
        }

        #endregion Private

        #endregion Methods
    }
}
