/*
 * Keeps a list of the stored return policy profiles for one site and seller, lets the user pick
 * one, and writes the pick into an item that is being listed or revised. Initialize reads the
 * listing's site, seller and current profile ID, loads the profiles from the database and selects
 * the current one. When the database has none, RefreshProfiles fetches them through
 * GetSellerProfilesUseCaseHandler and loads them again. Each reload replaces the DataView, which
 * clears the selection, so every reload path first captures the selected ProfileID and then
 * restores it with SetProfileID. A ReturnPolicyProfilesChangedEventObj on the event bus triggers
 * the same refresh until Cleanup unsubscribes.
 */
using System.Data;
using eBayAPIManager.ebaySvc;
using Main.Helper;
using Main.UseCaseHandlers;
using Common;

namespace Main.ViewModel
{
    /// <summary>
    /// View model for choosing a stored return policy profile for a listing (as
    /// SelectPaymentProfileViewModel does for payment profiles).
    /// </summary>
    public class SelectReturnPolicyProfileViewModel : BaseViewModel
    {
        RelayCommand _refreshProfilesCommand;
        RelayCommand _manageProfilesCommand;

        public RelayCommand RefreshProfilesCommand
        {
            get { return _refreshProfilesCommand ?? (_refreshProfilesCommand = new RelayCommand(p => RefreshProfiles())); }
        }
        public RelayCommand ManageProfilesCommand
        {
            get { return _manageProfilesCommand ?? (_manageProfilesCommand = new RelayCommand(p => AddViewModel(new ManageProfilesViewModel(this)))); }
        }

        DataView _availableReturnPolicyProfiles;
        public DataView AvailableReturnPolicyProfiles
        {
            get { return _availableReturnPolicyProfiles; }
            set
            {
                _availableReturnPolicyProfiles = value;
                // Rows of the previous view belong to the old table, so a new list starts with no
                // selection. Callers that want to keep the choice must restore it by ID
                // afterwards.
                SelectedReturnPolicyProfile = null;
                OnPropertyChanged("AvailableReturnPolicyProfiles");
            }
        }

        DataRowView _selectedReturnPolicyProfile;
        public DataRowView SelectedReturnPolicyProfile
        {
            get { return _selectedReturnPolicyProfile; }
            set
            {
                _selectedReturnPolicyProfile = value;
                OnPropertyChanged("SelectedReturnPolicyProfile");
            }
        }

        private SiteCodeType _siteCode;
        private string _eBayUserID;
        /// <summary>
        /// The ReturnProfileID the listing had when it was loaded, or 0 when that column was null.
        /// UpdateItem compares the selection with it so that an unchanged profile is skipped on
        /// revise.
        /// </summary>
        private long _originalProfileID;

        public SelectReturnPolicyProfileViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Select Return Policy Profile";
            // The handler stays subscribed until Cleanup removes it, so any change to the stored
            // profiles reloads this list.
            EventBus<ReturnPolicyProfilesChangedEventObj>.Instance.MessageHandler += OnReturnPolicyProfilesChangedEvent;
        }

        public override void Cleanup()
        {
            base.Cleanup();
            EventBus<ReturnPolicyProfilesChangedEventObj>.Instance.MessageHandler -= OnReturnPolicyProfilesChangedEvent;
        }

        private void OnReturnPolicyProfilesChangedEvent(object sender, EventBusEventArgs<ReturnPolicyProfilesChangedEventObj> e)
        {
            RefreshProfiles();
        }

        internal void Initialize(ListingModesEnum listingMode, DataRow drListing)
        {
            if (drListing == null)
            {
                return;
            }
            // A null ReturnProfileID becomes 0. SetProfileID then selects a row only if some row
            // has ProfileID 0.
            _originalProfileID = drListing["ReturnProfileID"] != System.DBNull.Value ? System.Convert.ToInt64(drListing["ReturnProfileID"]) : 0;
            // Site holds the name of a SiteCodeType member, and Enum.Parse throws if it does not.
            SetSiteAndCategory((SiteCodeType)System.Enum.Parse(typeof(SiteCodeType), drListing["Site"] as string), drListing["PrimaryCategoryID"] as string, drListing["eBayUserID"] as string);
            // SetSiteAndCategory restored the earlier selection, which was none yet (-1). This
            // call selects the listing's own profile.
            SetProfileID(_originalProfileID);
        }

        /// <summary>
        /// Reloads the profiles of the site and seller, keeping the selected one where it is still there.
        /// </summary>
        internal void SetSiteAndCategory(SiteCodeType siteCode, string categoryID, string eBayUserID)
        {
            _siteCode = siteCode;
            _eBayUserID = eBayUserID;
            // Captured before the reload because assigning AvailableReturnPolicyProfiles sets the
            // selection to null. The value -1 is used when nothing is selected.
            long id = SelectedReturnPolicyProfile != null ? System.Convert.ToInt64(SelectedReturnPolicyProfile["ProfileID"]) : -1;
            AvailableReturnPolicyProfiles = DbManager.GetAllReturnPolicyProfiles(_siteCode, _eBayUserID, false).AsDataView();
            if (AvailableReturnPolicyProfiles.Count == 0)
            {
                // An empty local list triggers a fetch from eBay, and RefreshProfiles reloads the
                // list itself.
                RefreshProfiles();
            }
            SetProfileID(id);
        }

        /// <summary>
        /// Fetches the profiles from eBay, then reloads them from the database.
        /// </summary>
        public void RefreshProfiles()
        {
            UseCaseResponseType response = new GetSellerProfilesUseCaseHandler().GetSellerProfiles(null, _siteCode, this);
            // The database is reloaded whether or not the fetch succeeds, so a failed fetch still
            // shows the stored profiles next to the error.
            Message = response.IsSuccessful() ? (AbstractMessageType)new InfoMessageType("Profiles successfully refreshed") : new ErrorMessageType(response.GetFirstErrorMessage);

            long id = SelectedReturnPolicyProfile != null ? System.Convert.ToInt64(SelectedReturnPolicyProfile["ProfileID"]) : -1;
            AvailableReturnPolicyProfiles = DbManager.GetAllReturnPolicyProfiles(_siteCode, _eBayUserID, false).AsDataView();
            SetProfileID(id);
        }

        internal void SetProfileID(long selectedProfileID)
        {
            if (AvailableReturnPolicyProfiles == null)
            {
                return;
            }
            // A linear search by ProfileID in which the first match wins. With no match the
            // selection is left as it was, which right after a reload is null.
            foreach (DataRowView row in AvailableReturnPolicyProfiles)
            {
                if (System.Convert.ToInt64(row["ProfileID"]) == selectedProfileID)
                {
                    SelectedReturnPolicyProfile = row;
                    break;
                }
            }
        }

        /// <summary>
        /// On revise an unchanged profile is not sent.
        /// </summary>
        internal void UpdateItem(ItemType item, ListingModesEnum listingMode)
        {
            // No selection counts as 0, the same value Initialize uses for a listing without a
            // profile. For example, on revise an original of 12 with 12 selected returns at once,
            // while 34 selected sends ReturnProfileID 34.
            long selectedProfileID = SelectedReturnPolicyProfile != null ? System.Convert.ToInt64(SelectedReturnPolicyProfile["ProfileID"]) : 0;
            if (listingMode == ListingModesEnum.Revise && _originalProfileID == selectedProfileID)
            {
                return;
            }
            if (item.SellerProfiles == null)
            {
                // Past the revise check, item.SellerProfiles is non-null after this method even
                // when nothing is selected.
                item.SellerProfiles = new SellerProfilesType();
            }
            if (SelectedReturnPolicyProfile != null)
            {
                item.SellerProfiles.SellerReturnProfile = new SellerReturnProfileType();
                item.SellerProfiles.SellerReturnProfile.ReturnProfileID = selectedProfileID;
                // ReturnProfileIDSpecified must be true for the XML serializer to include the long
                // value in the request.
                item.SellerProfiles.SellerReturnProfile.ReturnProfileIDSpecified = true;
            }
        }
    }
}
