/*
 * Lets the user choose the seller account and eBay site for a listing, and writes them into an
 * ItemType when a listing is not a revision. Accounts come from the database as a DataView and
 * sites from GetSitesConfigured. Every change of the selected account or site is broadcast on the
 * event bus so other parts of the listing can react. Initialize decides what can be edited: both
 * for new listings, everything except the site when a listing row is given, and neither for
 * revisions. Bus messages about changed account or site lists reload them and try to keep the
 * current choice.
 */
using System;
using System.Data;
using System.Globalization;

using Common;

using eBayAPIManager.ebaySvc;

using Main.Helper;

namespace Main.ViewModel
{
    public class SelectSiteAndSellerAccountViewModel : BaseViewModel
    {
        #region Instance Variables

        private RelayCommand _manageeBayAccountsCommand;
        private RelayCommand _manageSitesCommand;

        private RelayCommand _refresheBayAccountsCommand;
        private RelayCommand _refreshSitesCommand;

        private DataView _availableeBayAccounts;
        private DataRowView _selectedeBayAccount;
        private bool _isAccountSelectable;

        private MyObservableCollection<SiteCodeType> _availableSites;
        private bool _isSiteSelectable;
        private DataRow _drListing;
        #endregion

        #region Public Properties

        public RelayCommand ManageeBayAccountsCommand
        {
            get
            {
                if (_manageeBayAccountsCommand == null)
                    _manageeBayAccountsCommand = new RelayCommand((p) => ManageeBayAccounts());
                return _manageeBayAccountsCommand;
            }
        }

        public RelayCommand ManageSitesCommand
        {
            get
            {
                if (_manageSitesCommand == null)
                    _manageSitesCommand = new RelayCommand((p) => ManageSites());
                return _manageSitesCommand;
            }
        }

        public RelayCommand RefresheBayAccountsCommand
        {
            get
            {
                if (_refresheBayAccountsCommand == null)
                    _refresheBayAccountsCommand = new RelayCommand((p) => RefresheBayAccounts());
                return _refresheBayAccountsCommand;
            }
        }

        public RelayCommand RefreshSitesCommand
        {
            get
            {
                if (_refreshSitesCommand == null)
                    _refreshSitesCommand = new RelayCommand((p) => RefreshSites());
                return _refreshSitesCommand;
            }
        }

        public DataView AvailableeBayAccounts
        {
            get
            {
                return _availableeBayAccounts;
            }
            private set
            {
                if (_availableeBayAccounts != value)
                {
                    _availableeBayAccounts = value;
                    OnPropertyChanged("AvailableeBayAccounts");
                }
            }
        }

        public DataRowView SelectedeBayAccount
        {
            get { return _selectedeBayAccount; }
            set
            {
                if (_selectedeBayAccount != value)
                {
                    _selectedeBayAccount = value;
                    OnPropertyChanged("SelectedeBayAccount");
                    // The event carries the new account's UserID, or an empty string when the
                    // selection is set to null.
                    FireSellerChangedEvent();
                }
            }
        }

        public bool IsAccountSelectable
        {
            get { return _isAccountSelectable; }
            private set
            {
                if (_isAccountSelectable != value)
                {
                    _isAccountSelectable = value;
                    OnPropertyChanged("IsAccountSelectable");
                }
            }
        }

        public MyObservableCollection<SiteCodeType> AvailableSites
        {
            get
            {
                return _availableSites;
            }
            private set
            {
                // There is no equality check, so every assignment, even of the same list, raises
                // the change notification.
                _availableSites = value;
                OnPropertyChanged("AvailableSites");
            }
        }

        /// <summary>
        /// CustomCode stands for "no site chosen yet". Initialize replaces it with the first
        /// available site only while it still holds this value.
        /// </summary>
        private SiteCodeType _selectedSite = SiteCodeType.CustomCode;
        public SiteCodeType SelectedSite
        {
            get
            {
                return _selectedSite;
            }
            set
            {
                if (_selectedSite != value)
                {
                    _selectedSite = value;
                    OnPropertyChanged("SelectedSite");
                    // Only a real change fires the site event, so reassigning the same site, as
                    // the list-changed handler may do, broadcasts nothing.
                    FireSiteChangedEvent();
                }
            }
        }

        public bool IsSiteSelectable
        {
            get { return _isSiteSelectable; }
            private set
            {
                if (_isSiteSelectable != value)
                {
                    _isSiteSelectable = value;
                    OnPropertyChanged("IsSiteSelectable");
                }
            }
        }

        // This is a convenient property to directly get/set the UserID instead of getting the UserID from SelectedeBayAccount and setting the SelectedeBayAccount
        public string eBayUserID
        {
            get
            {
                // Returns an empty string when no account is selected.
                if(SelectedeBayAccount==null)
                {
                    return string.Empty;
                }
                return SelectedeBayAccount["UserID"] as string;
            }
            // Selects the first row whose UserID matches the value, ignoring case under the
            // current culture, so "Seller1" matches "seller1". When nothing matches, including for
            // an empty string, the first row is selected instead. The fallback reads row 0 of the
            // view, so the view must hold at least one row.
            set
            {
                bool matchFound = false;
                foreach(DataRowView drw in AvailableeBayAccounts)
                {
                    if((drw["UserID"] as string).Equals(value,StringComparison.CurrentCultureIgnoreCase))
                    {
                        SelectedeBayAccount = drw;
                        matchFound = true;
                        break;
                    }
                }

                if (!matchFound)
                {
                    SelectedeBayAccount = AvailableeBayAccounts[0];
                }
            }
        }
        

        #endregion

        public SelectSiteAndSellerAccountViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Select Site & Seller Account";


            // Both handlers stay attached until Cleanup removes them. They ignore any message
            // whose sender is not owned by this instance.
            EventBus<ListOfSellerAccountsChangedEventObj>.Instance.MessageHandler += OnListOfSellerAccountsChangedEvent;
            EventBus<ListOfSitesChangedEventObj>.Instance.MessageHandler += OnListOfSitesChangedEvent;

            // do all initializations
            AvailableeBayAccounts = DbManager.GetAllSellerAccounts(null).AsDataView();
            // Sites are loaded only when at least one account exists. With no accounts,
            // AvailableSites stays null, which is why Initialize checks it for null.
            if (AvailableeBayAccounts == null || AvailableeBayAccounts.Count == 0)
            {
                Message = new ErrorMessageType("No ebay seller accounts have been configured. You must configure at least one eBay seller account to use.");
            }
            else
            {
                AvailableSites = GetSitesConfigured();
                if (AvailableSites == null || AvailableSites.Count == 0)// We would not encounter this condition because default sites  are configured in DB by DB script
                {
                    Message = new ErrorMessageType("No ebay sites have been configured. You must configure at least one eBay site to use.");
                }
                else
                {
                    // all good
                }
            }
        }

        /// <summary>
        /// Runs when a view model owned by this instance reports a changed account list. The
        /// selected UserID is saved before the reload. Assigning it back reselects the same account
        /// by name or falls back to the first row.
        /// </summary>
        private void OnListOfSellerAccountsChangedEvent(object sender, EventBusEventArgs<ListOfSellerAccountsChangedEventObj> e)
        {
            // Messages from every instance arrive on the same bus, so only those whose sender's
            // Owner is this instance are handled, such as a manager opened by ManageeBayAccounts.
            if (!Object.Equals((sender as BaseViewModel).Owner, this))
                return;
            
            //store selected user name
            string selectedUseName = eBayUserID;

            AvailableeBayAccounts = DbManager.GetAllSellerAccounts(null).AsDataView();
            if (AvailableeBayAccounts == null || AvailableeBayAccounts.Count == 0)
            {
                Message = new ErrorMessageType("No ebay seller accounts have been configured. You must configure at least one eBay seller account to use.");
            }
            else
            {
                // The rows come from a new view, so the reselected row is a different object and
                // the seller event fires even when the same account is chosen again.
                eBayUserID = selectedUseName;                
            }
        }

        private void OnListOfSitesChangedEvent(object sender, EventBusEventArgs<ListOfSitesChangedEventObj> e)
        {
            if (!Object.Equals((sender as BaseViewModel).Owner, this)) //since the bus is common to all the instances of this class, it intercepts messages that are sent in other contexts.
                return;
            
            //Update the available sites
            SiteCodeType selectedSite = SelectedSite;
            // The current site is saved first so it can be kept if it is still in the reloaded
            // list.
            AvailableSites = GetSitesConfigured();
            if (AvailableSites == null || AvailableSites.Count == 0) // We would not encounter this condition because default sites  are configured in DB by DB script
            {
                Message = new ErrorMessageType("No ebay sites have been configured. You must configure at least one eBay site to use.");
            }
            else
            {
                bool matchFound = false;
                foreach(SiteCodeType site in AvailableSites)
                {
                    if(site==selectedSite)
                    {
                        matchFound = true;
                        break;
                    }
                }

                if (!matchFound)  //If selected site was removed, then select the first one
                {
                    SelectedSite = AvailableSites[0];
                }
                else  //If selected site still exists then select it
                {
                    // The setter ignores an unchanged value, so no site event fires when the
                    // current choice is still available.
                    SelectedSite = selectedSite;
                }
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();
            EventBus<ListOfSellerAccountsChangedEventObj>.Instance.MessageHandler -= OnListOfSellerAccountsChangedEvent;
            EventBus<ListOfSitesChangedEventObj>.Instance.MessageHandler -= OnListOfSitesChangedEvent;
        }

        /// <summary>
        /// Prepares the choices for a listing mode. Without a row (new item or relist), it keeps
        /// any current account and site, otherwise selects the first of each, and leaves both
        /// editable. With a row, it always locks the site but locks the account only for Revise,
        /// then selects the row's user and site. A non-revise call with a row can therefore still
        /// change the account.
        /// </summary>
        public void Initialize(ListingModesEnum listingMode, DataRow drListing = null)
        {
            // Reset first so an instance that was set up for a revision becomes editable again.
            IsAccountSelectable = true;
            _drListing = drListing;
            if (drListing == null) //In case of new item or relist
            {
                //Select the first account by default
                if (SelectedeBayAccount==null && AvailableeBayAccounts.Count > 0)
                {
                    SelectedeBayAccount = AvailableeBayAccounts[0];
                }

                //Site is selectable
                IsSiteSelectable = true;
                
                //Select default site
                if (SelectedSite == SiteCodeType.CustomCode && AvailableSites != null && AvailableSites.Count > 0)
                {
                    SelectedSite = AvailableSites[0];
                }
            }
            else
            {
                //Revise case, account shouldn't change
                if (listingMode == ListingModesEnum.Revise)
                {
                    IsAccountSelectable = false;                    
                }

                IsSiteSelectable = false;

                // Goes through the eBayUserID setter, so an account missing from the list falls
                // back to the first row. The Enum.Parse below throws when the Site column is not a
                // SiteCodeType name.
                eBayUserID = drListing["eBayUserID"] as string;

                //Select the respective site
                SelectedSite = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drListing["Site"] as string);
            }            
        }

        /// <summary>
        /// Both Fire methods send this instance as the sender. The seller event carries the UserID
        /// and the site event the enum name, for example "UK" for SiteCodeType.UK.
        /// </summary>
        private void FireSellerChangedEvent()
        {
            SellerChangedEventObj eventObj = new SellerChangedEventObj(eBayUserID);
            EventBus<SellerChangedEventObj>.Instance.SendMessage(this, eventObj);
        }

        private void FireSiteChangedEvent()
        {
            SiteChangedEventObj eventObj = new SiteChangedEventObj(_selectedSite.ToString());
            EventBus<SiteChangedEventObj>.Instance.SendMessage(this, eventObj);
        }

        private void ManageeBayAccounts()
        {
            // The manager gets this instance as its owner, so the ownership check in the
            // list-changed handlers passes when the manager is the sender.
            ManageeBayAccountsViewModel manageeBayAccountsViewModel = new ManageeBayAccountsViewModel(this);
            AddViewModel(manageeBayAccountsViewModel);
        }

        private void ManageSites()
        {
            ManageSitesViewModel manageSitesViewModel = new ManageSitesViewModel(this);
            AddViewModel(manageSitesViewModel);
        }

        public void RefresheBayAccounts()
        {
            //store selected user name
            string selectedUseName = eBayUserID;

            // The selection is only restored when accounts exist, since the fallback in the
            // eBayUserID setter needs at least one row.
            AvailableeBayAccounts = DbManager.GetAllSellerAccounts(null).AsDataView();
            if (AvailableeBayAccounts != null && AvailableeBayAccounts.Count > 0)
                eBayUserID = selectedUseName;

        }

        public void RefreshSites()
        {
            // Only reloads the list; unlike the list-changed handler, it does not check whether
            // SelectedSite is still present.
            AvailableSites = GetSitesConfigured();
        }

        /// <summary>
        /// Writes seller and site into a listing that is not a revision; for Revise the item is
        /// left untouched. A seller already on the item is kept. The site is always overwritten
        /// with SelectedSite and marked as specified so it is serialized.
        /// </summary>
        public void UpdateItem(ItemType item, ListingModesEnum listingMode)
        {
           
            if (item == null)
            {
                throw new ArgumentNullException("Parameter ItemType is null");
            }
            if(listingMode!=ListingModesEnum.Revise)
            {
                if (item.Seller == null)
                {
                    item.Seller = new UserType();
                    item.Seller.UserID = eBayUserID;
                }
                item.Site = SelectedSite;
                item.SiteSpecified = true;
            }
        }

        /// <summary>
        /// Returns a culture for the site: Australia gives en-AU, Canada en-CA and UK en-GB. Every
        /// other site, CustomCode included, gives en-US.
        /// </summary>
        private CultureInfo SetUICulture(SiteCodeType siteCode)
        {
            switch (siteCode)
            {
                case SiteCodeType.Australia:
                    return new CultureInfo("en-AU");

                case SiteCodeType.Canada:
                    return new CultureInfo("en-CA");

                case SiteCodeType.UK:
                    return new CultureInfo("en-GB");

                default:
                    return new CultureInfo("en-US");
            }
        }
    }
}
