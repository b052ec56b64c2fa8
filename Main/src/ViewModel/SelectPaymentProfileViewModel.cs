/*
 * Drives payment-profile selection for a listing and keeps the listed payment methods in step with
 * the chosen profile. Initialize reads the site, category, user and original profile ID from a
 * listing row. SetSiteAndCategory loads that site's profiles and payment methods from DbManager.
 * SetProfileID picks a profile row and marks its accepted methods in SelectedPaymentMethods.
 * RefreshProfiles refetches profiles through a use-case handler, either on command or when a
 * PaymentProfilesChangedEventObj arrives on the event bus. UpdateItem writes the chosen profile ID
 * into an ItemType.
 */
using System.Data;
using System.Linq;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Main.Helper;
using Main.UseCaseHandlers;
using Common;
using System.ComponentModel;

namespace Main.ViewModel
{
    public class SelectPaymentProfileViewModel : BaseViewModel
    {
        RelayCommand _refreshProfilesCommand;
        RelayCommand _manageProfilesCommand;

        public RelayCommand RefreshProfilesCommand
        {
            get
            {
                // Built on first access and cached, so every binding gets the same command
                // instance.
                return _refreshProfilesCommand ?? (_refreshProfilesCommand = new RelayCommand(p => RefreshProfiles()));
            }
        }
        public RelayCommand ManageProfilesCommand
        {
            get
            {
                return _manageProfilesCommand ?? (_manageProfilesCommand = new RelayCommand(param => ManageProfiles()));
            }
        }

        DataView _availablePaymentProfiles;
        public DataView AvailablePaymentProfiles
        {
            get { return _availablePaymentProfiles; }
            set
            {
                if (_availablePaymentProfiles != value)
                {
                    _availablePaymentProfiles = value;
                    // The old row belongs to the replaced view, so the selection is dropped.
                    // Callers that want to keep it save its ProfileID first and pass it to
                    // SetProfileID afterwards.
                    SelectedPaymentProfile = null;
                    this.OnPropertyChanged("AvailablePaymentProfiles");
                }
            }
        }

        public DataRowView _selectedPaymentProfile;
        public DataRowView SelectedPaymentProfile
        {
            get { return _selectedPaymentProfile; }
            set
            {
                if (_selectedPaymentProfile != value)
                {
                    _selectedPaymentProfile = value;
                    // SetProfileID finds this same row and assigns it again. The inequality check
                    // above makes that second assignment a no-op, so the recursion stops after one
                    // level, having applied the profile's accepted methods.
                    if (value != null)
                    {
                        long id = (long)_selectedPaymentProfile["ProfileID"];
                        this.SetProfileID(id);
                    }
                    this.OnPropertyChanged("SelectedPaymentProfile");
                    // PaymentProfileDetailsVisibility is derived from the selection, so its
                    // binding must be told too.
                    this.OnPropertyChanged("PaymentProfileDetailsVisibility");
                }
            }
        }
        public string PaymentProfileDetailsVisibility
        {
            get
            {
                if (_selectedPaymentProfile == null)
                {
                    // Returned as the enum name: "Collapsed" with no selection, "Visible"
                    // otherwise.
                    return System.Windows.Visibility.Collapsed.ToString();
                }
                return System.Windows.Visibility.Visible.ToString();
            }
        }

        /// <summary>
        /// The private setter raises no change notification, so SetSiteAndCategory raises it
        /// explicitly after rebuilding the list.
        /// </summary>
        public MyObservableCollection<NameValueDOType> AvailablePaymentMethods { get; private set; }
        MyObservableCollection<NameValueDOType> _selectedPaymentMethods;
        public MyObservableCollection<NameValueDOType> SelectedPaymentMethods
        {
            get { return _selectedPaymentMethods; }
            set
            {
                if (_selectedPaymentMethods != value)
                {
                    _selectedPaymentMethods = value;
                    this.OnPropertyChanged("SelectedPaymentMethods");
                }
            }
        }

        public SelectPaymentProfileViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Select Payment Profile";

            // Register event handler
            EventBus<PaymentProfilesChangedEventObj>.Instance.MessageHandler += OnPaymentProfilesChangedEvent;
        }

        public override void Cleanup()
        {
            base.Cleanup();

            // Deregister event handling
            EventBus<PaymentProfilesChangedEventObj>.Instance.MessageHandler -= OnPaymentProfilesChangedEvent;
        }

        private void OnPaymentProfilesChangedEvent(object sender, EventBusEventArgs<PaymentProfilesChangedEventObj> e)
        {
            RefreshProfiles();
        }

        internal void Initialize( ListingModesEnum listingMode, DataRow drListing )
        {
            // Both collections are created before the null check, so bindings and the loop in
            // SetSiteAndCategory over _selectedPaymentMethods never see null.
            AvailablePaymentMethods = new MyObservableCollection<NameValueDOType>();
            SelectedPaymentMethods = new MyObservableCollection<NameValueDOType>();

            if (drListing == null)
            {
                return;
            }

            // Enum.Parse throws if the Site column does not hold a SiteCodeType member name.
            _siteCode = (SiteCodeType)System.Enum.Parse(typeof(SiteCodeType), drListing["Site"] as string);
            _categoryID = drListing["PrimaryCategoryID"] as string;
            _eBayUserID = drListing["eBayUserID"] as string;
            // A DBNull profile ID becomes 0. Because 0 is not the -1 "no selection" marker,
            // SetProfileID still searches the profile rows for it.
            _originalProfileID = drListing["PaymentProfileID"] != System.DBNull.Value ? System.Convert.ToInt64( drListing["PaymentProfileID"] ) : 0;

            SetSiteAndCategory(_siteCode, _categoryID, _eBayUserID );
            SetProfileID(_originalProfileID);
        }

        private SiteCodeType _siteCode;
        private string _categoryID;
        private string _eBayUserID;
        /// <summary>
        /// Expects Initialize to have run first, since it enumerates _selectedPaymentMethods.
        /// </summary>
        internal void SetSiteAndCategory(SiteCodeType siteCode, string categoryID, string eBayUserID)
        {
            _siteCode = siteCode;
            _categoryID = categoryID;
            _eBayUserID = eBayUserID;
            // -1 tells SetProfileID to select nothing. Otherwise the current profile's ID is saved
            // before the reload clears the selection.
            long id = -1;
            if (SelectedPaymentProfile != null)
            {
                id = System.Convert.ToInt64(SelectedPaymentProfile["ProfileID"]);
            }
            AvailablePaymentProfiles = DbManager.GetAllPaymentProfiles(_siteCode, eBayUserID, false).AsDataView();
            SetProfileID(id);

            // Captured after SetProfileID, so it holds the current profile's methods. They are
            // kept as Value strings because the rebuilt list below contains new objects that must
            // be matched by value.
            MyObservableCollection<string> selected = new MyObservableCollection<string>();
            foreach (NameValueDOType paymentMethod in _selectedPaymentMethods)
            {
                selected.Add(paymentMethod.Value);
            }
            this.AvailablePaymentMethods = new MyObservableCollection<NameValueDOType>();
            string tmp = DbManager.GetPaymentMethods( siteCode, categoryID );
            string[] values = null;
            if (!string.IsNullOrEmpty(tmp))
            {
                // For example "A;|;B" splits into "A" and "B". Empty pieces are dropped, and a
                // null or empty string leaves the list empty.
                values = tmp.Split(new string[] { ";|;" }, System.StringSplitOptions.RemoveEmptyEntries);
            }
            if( values != null )
            {
                DatabaseManager.MySqlResponseType detailsResponse;
                // In this table ExtraInfo holds the method code and Description holds its display
                // name.
                DataTable d = DbManager.GeteBayDetailsForSite( out detailsResponse, siteCode, DatabaseManager.eBayDetailsDetailTypeEnum.PaymentOptionDetails );
                foreach (string s in values)
                {
                    bool found = false;
                    foreach (DataRow row in d.Rows)
                    {
                        string name = (string)row["Description"];
                        string key = (string)row["ExtraInfo"];

                        if (key.Equals(s))
                        {
                            // Found it!
                            NameValueDOType paymentMethod = new NameValueDOType();
                            paymentMethod.Name = name;
                            paymentMethod.Value = key;
                            this.AvailablePaymentMethods.Add(paymentMethod);
                            found = true;
                            break;
                        }
                    }
                    if( !found )
                    {
                        // A code without a details row is shown under its own code as the name.
                        NameValueDOType paymentMethod = new NameValueDOType();
                        paymentMethod.Name = s;
                        paymentMethod.Value = s;
                        this.AvailablePaymentMethods.Add(paymentMethod);
                    }
                }
            }

            this.OnPropertyChanged("AvailablePaymentMethods");

            this.SelectPaymentMethods( selected.ToArray() );

            // If no match found, refresh data from eBay
            if (AvailablePaymentProfiles.Count == 0)
            {
                // RefreshProfiles fetches from eBay and then rereads the profiles from DbManager,
                // which restores the selection by ID.
                RefreshProfiles();
            }
            this.OnPropertyChanged("AvailablePaymentProfiles");
        }

        private long _originalProfileID;
        /// <summary>
        /// In Revise mode the item is left untouched when the profile ID is unchanged; no selection
        /// counts as 0. Otherwise the nested SellerProfiles objects are created as needed and, if a
        /// profile is selected, its ID is set.
        /// </summary>
        internal void UpdateItem(ItemType item, ListingModesEnum _listingMode)
        {
            if (_listingMode == ListingModesEnum.Revise)
            {
                long selectedProfileID = 0;
                if (SelectedPaymentProfile != null)
                {
                    selectedProfileID = System.Convert.ToInt64(SelectedPaymentProfile["ProfileID"]);
                }

                if (_originalProfileID == selectedProfileID)
                {
                    // No update is necessary
                    return;
                }
            }

            if (item == null)
            {
                item = new ItemType();
            }
            if (item.SellerProfiles == null)
            {
                item.SellerProfiles = new SellerProfilesType();
            }
            if (item.SellerProfiles.SellerPaymentProfile == null)
            {
                item.SellerProfiles.SellerPaymentProfile = new SellerPaymentProfileType();
            }

            if (SelectedPaymentProfile != null)
            {
                // Yields 0 if the ProfileID value is not a boxed long.
                item.SellerProfiles.SellerPaymentProfile.PaymentProfileID = (SelectedPaymentProfile["ProfileID"] as long?) ?? 0;
                item.SellerProfiles.SellerPaymentProfile.PaymentProfileIDSpecified = true;
            }
        }

        /// <summary>
        /// Call eBayAPIManager
        /// </summary>
        public void RefreshProfiles()
        {
            GetSellerProfilesUseCaseHandler uch = new GetSellerProfilesUseCaseHandler();
            // The outcome is reported through Message. The profiles are reloaded below whether or
            // not the call succeeded.
            UseCaseResponseType response = uch.GetSellerProfiles(null, _siteCode, this);
            if (response.IsSuccessful())
            {
                Message = new InfoMessageType("Profiles successfully refreshed");
            }
            else
            {
                Message = new ErrorMessageType(response.GetFirstErrorMessage);
            }

            long id = -1;
            if (_selectedPaymentProfile != null)
            {
                // Throws if ProfileID is not a boxed long.
                id = (_selectedPaymentProfile["ProfileID"] as long?).Value;
            }
            AvailablePaymentProfiles = DbManager.GetAllPaymentProfiles(_siteCode, _eBayUserID, false).AsDataView();
            SetProfileID(id);
        }

        private void ManageProfiles()
        {
            ManageProfilesViewModel vm = new ManageProfilesViewModel(this);
            AddViewModel(vm);
        }

        /// <summary>
        /// -1 clears the method selection. Otherwise the first row with a matching ProfileID is
        /// selected; if none matches, the current selection stays and its methods are applied.
        /// </summary>
        internal void SetProfileID(long selectedProfileID)
        {
            string[] selected = null;
            if (selectedProfileID != -1)
            {
                string acceptedPaymentMethods = string.Empty;
                foreach (DataRowView row in AvailablePaymentProfiles)
                {
                    if ((long)row["ProfileID"] == selectedProfileID)
                    {
                        this.SelectedPaymentProfile = row;
                        break;
                    }
                }
                if (SelectedPaymentProfile != null)
                {
                    acceptedPaymentMethods = SelectedPaymentProfile["AcceptedPaymentMethodsAsCSV"] as string;
                    // For example "A,B" gives ["A","B"]; empty entries are dropped.
                    selected = acceptedPaymentMethods.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                }
            }
            this.SelectPaymentMethods(selected);
        }

        /// <summary>
        /// The result keeps the input order. Codes not in AvailablePaymentMethods are skipped, and
        /// a code repeated in the input is added again.
        /// </summary>
        private void SelectPaymentMethods(string[] paymentMethods)
        {
            _selectedPaymentMethods = new MyObservableCollection<NameValueDOType>();
            if (paymentMethods == null)
            {
                // No selection necessary
            }
            else
            {
                foreach( string value in paymentMethods )
                {
                    foreach (NameValueDOType type in AvailablePaymentMethods)
                    {
                        if (type.Value.Equals(value))
                        {
                            _selectedPaymentMethods.Add(type);
                            break;
                        }
                    }
                }
                // Only reached when methods were passed; the null path replaces the field without
                // a notification.
                this.OnPropertyChanged("SelectedPaymentMethods");
            }
        }

        public SiteCodeType GetSite()
        {
            return _siteCode;
        }

        public string GetCategoryID()
        {
            return _categoryID;
        }
    }
}
