/*
 * A view model for creating or editing one seller payment profile. Initialize loads an existing
 * profile row, and AddProfile resets the fields for a new one. Both go through SetSite, which
 * rebuilds the site's available payment options from the database and keeps whatever selections
 * still match. The save command sends the profile to the API (update or add), fetches it back by
 * id, stores it in the database and publishes a change event. Whether _selectedPaymentProfile is
 * null decides between add mode and edit mode.
 */
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.DataObject;
using Main.Helper;
using eBayAPIManager.SellerProfilesManagementService;
using Common;
using System;
using System.Data;
using System.Linq;
using System.Windows;



namespace Main.ViewModel
{
    public class AddPaymentProfileViewModel : BaseViewModel
    {
        #region Constructor

        public AddPaymentProfileViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Payment Profile Editor";
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Loads an existing profile into the editor. A null row leaves both option lists empty,
        /// and the finally block still raises the SelectedPaymentOptions change. A null or unknown
        /// SiteID makes Enum.Parse throw before any field is filled.
        /// </summary>
        internal void Initialize(DataRowView selectedPaymentProfile)
        {
            Message = null;

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                AvailablePaymentOptions = new MyObservableCollection<NameValueDOType>();
                // This assigns the field, not the property, so no change notification fires here;
                // the finally block raises it instead.
                _selectedPaymentOptions = new MyObservableCollection<NameValueDOType>();
            }));

            this._selectedPaymentProfile = selectedPaymentProfile;

            try
            {
                if (selectedPaymentProfile == null)
                {
                    return;
                }

                _selectedSite = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), selectedPaymentProfile["SiteID"] as string);
                _eBayUserID = selectedPaymentProfile["eBayUserID"] as string;

                // The selection is still empty at this point, so SetSite only rebuilds the
                // available list. The stored methods are selected afterwards so they can match
                // entries in that new list.
                SetSite(_selectedSite);

                string paymentMethodsCSV = selectedPaymentProfile["AcceptedPaymentMethodsAsCSV"] as string;
                // For example, "A,,B" gives ["A","B"], because RemoveEmptyEntries drops the blank
                // entry.
                string[] paymentMethods = paymentMethodsCSV.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                SelectPaymentMethods(paymentMethods);

                PaypalEmailAddress = (selectedPaymentProfile["PaypalEmailAddress"] as string);
                bool? immediatePay = (selectedPaymentProfile["ImmediatePay"] as bool?);
                // A missing value or DBNull turns into null through the as cast, and null becomes
                // false.
                RequireImmediatePayment = (immediatePay ?? false) == true;
                PaymentInstructions = (selectedPaymentProfile["PaymentInstructions"] as string);
                ProfileName = (selectedPaymentProfile["ProfileName"] as string);
                ProfileDesc = (selectedPaymentProfile["ProfileDesc"] as string);
            }
            finally
            {
                OnPropertyChanged("SelectedPaymentOptions");
            }
        }

        /// <summary>
        /// Prepares a blank new profile. Clearing _selectedPaymentProfile puts the view model in
        /// add mode: CanSaveChanges then returns true, SaveChanges calls AddSellerProfile, and
        /// PopulatePaymentProfile sends no profileId.
        /// </summary>
        internal void AddProfile(SiteCodeType selectedSite, string eBayUserID)
        {
            Message = null;

            _selectedSite = selectedSite;
            _eBayUserID = eBayUserID;
            _selectedPaymentProfile = null;

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // This goes through the property so bindings are told about the new empty
                // collection. SetSite then carries over an empty selection.
                SelectedPaymentOptions = new MyObservableCollection<NameValueDOType>();
            }));
            PaypalEmailAddress = string.Empty;
            RequireImmediatePayment = false;
            PaymentInstructions = string.Empty;
            ProfileName = string.Empty;
            ProfileDesc = string.Empty;

            SetSite(selectedSite);
        }

        /// <summary>
        /// Rebuilds AvailablePaymentOptions for a site and keeps the current selection. Only
        /// methods the new site also offers stay selected.
        /// </summary>
        private void SetSite(eBayAPIManager.ebaySvc.SiteCodeType siteCode)
        {
            _selectedSite = siteCode;

            // The selected Values are copied out first, because the selected objects belong to the
            // old available list that is replaced below. They are matched again by Value at the
            // end.
            MyObservableCollection<string> selectedPaymentMethods = new MyObservableCollection<string>();
            foreach (NameValueDOType nvdo in _selectedPaymentOptions)
            {
                selectedPaymentMethods.Add(nvdo.Value);
            }

            Application.Current.Dispatcher.Invoke(new Action(() => AvailablePaymentOptions = new MyObservableCollection<NameValueDOType>()));

            string paymentMethodList = DbManager.GetPaymentMethods(siteCode, null);
            // The stored list uses ";|;" as its separator, so "A;|;B" gives ["A","B"].
            string[] paymentMethods = paymentMethodList.Split(new string[] { ";|;" }, StringSplitOptions.RemoveEmptyEntries);
            MySqlResponseType dbResponse;
            // Each detail row maps a method code (ExtraInfo) to a display Description. This is
            // used to label the codes listed above.
            DataTable itemSpecificDetails = DbManager.GeteBayDetailsForSite(out dbResponse, siteCode, eBayDetailsDetailTypeEnum.PaymentOptionDetails, null, null);
            foreach (string paymentMethod in paymentMethods)
            {
                bool foundLocalDescription = false;
                foreach (DataRow dr in itemSpecificDetails.Rows)
                {
                    string description = (string)dr["Description"];
                    string extraInfo = (string)dr["ExtraInfo"];
                    // The first row whose ExtraInfo equals the code sets the display name. The
                    // break skips any later rows that match.
                    if (extraInfo.Equals(paymentMethod))
                    {
                        NameValueDOType nvdo = new NameValueDOType();
                        nvdo.Name = description;
                        nvdo.Value = extraInfo;
                        Application.Current.Dispatcher.Invoke(new Action(() => AvailablePaymentOptions.Add(nvdo)));
                        foundLocalDescription = true;
                        break;
                    }
                }

                // A code with no matching detail row is shown using the raw code as both name and
                // value.
                if (!foundLocalDescription)
                {
                    NameValueDOType nvdo = new NameValueDOType();
                    nvdo.Name = paymentMethod;
                    nvdo.Value = paymentMethod;
                    Application.Current.Dispatcher.Invoke(new Action(() => AvailablePaymentOptions.Add(nvdo)));
                }
            }
            // The AvailablePaymentOptions setter raises no notification, so this call tells
            // bindings about the replaced collection.
            OnPropertyChanged("AvailablePaymentOptions");
            SelectPaymentMethods(selectedPaymentMethods.ToArray());
        }

        /// <summary>
        /// Fills the existing selection collection in place, in the order given. Codes with no
        /// matching available option are dropped, and a code that appears twice adds the same
        /// option twice. A null array leaves the selection unchanged.
        /// </summary>
        private void SelectPaymentMethods(string[] paymentMethods)
        {
            if (paymentMethods == null)
            { return; }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                _selectedPaymentOptions.Clear();
                foreach (string paymentMethod in paymentMethods)
                {
                    foreach (NameValueDOType nvdo in AvailablePaymentOptions)
                    {
                        if (nvdo.Value.Equals(paymentMethod))
                        {
                            _selectedPaymentOptions.Add(nvdo);
                            break;
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// A new profile can always be saved. An existing one can be saved only while its
        /// DeletedDate column is DBNull.
        /// </summary>
        private bool CanSaveChanges()
        {
            if (_selectedPaymentProfile == null)
            { return true; }
            else
            { return _selectedPaymentProfile["DeletedDate"] is DBNull; }
        }

        /// <summary>
        /// Saves through the API using the seller account's auth token. It then reads the profile
        /// back by id and writes that result to the database, so the stored row reflects what the
        /// API returned. It returns false if any of the three steps fails.
        /// </summary>
        private bool SaveChanges()
        {
            long[] ids = null;
            PaymentProfile pp = PopulatePaymentProfile();

            DataTable dt = DbManager.GetAllSellerAccounts(null, null);
            // The auth token is looked up in the seller account row for _eBayUserID.
            string authToken = DbManager.GetSellerAccountDataRow(dt, _eBayUserID)["eBayAuthToken"] as string;
            eBayAPIManagerType eBayApiManager = ApiManager.CreateInstanceWithAuthToken(authToken, _eBayUserID);

            MySellerProfilesManagementServiceResponseType response;

            bool newProfile = false;
            if (_selectedPaymentProfile != null )
            {
                response = eBayApiManager.SetSellerProfile(_selectedSite, pp, null, null);
            }
            else
            {
                response = eBayApiManager.AddSellerProfile(_selectedSite, pp, null, null);
                newProfile = true;
            }

            bool success = true;
            if (response.IsSuccessful())
            {
                long id = -1;
                if (newProfile)
                {
                    // The id returned by the add or set call identifies the profile to read back.
                    // For a new profile this is the id that was just assigned.
                    id = ((AddSellerProfileResponse)response.ApiResponse).paymentProfile.profileId;
                }
                else
                {
                    id = ((SetSellerProfileResponse)response.ApiResponse).paymentProfile.profileId;
                }
                response = eBayApiManager.GetSellerProfiles(_selectedSite, new long[] { id });
                if (response.IsSuccessful())
                {
                    MySqlResponseType mySqlResponse;
                    success = DbManager.SavePaymentProfiles(out mySqlResponse, _selectedSite, _eBayUserID, ((GetSellerProfilesResponse)response.ApiResponse).paymentProfileList, null, null);
                    // Any database errors are merged into the API response so the error message
                    // below can report them.
                    response.MergeResponse(mySqlResponse);

                    ids = new long[] { id };
                }
                else
                {
                    success = false;
                }
            }
            else
            {
                success = false;
            }

            if (success == true)
            {
                Message = newProfile ? new InfoMessageType("Profile successfully added") : new InfoMessageType("Profile successfully updated");
                // New profiles pass their id in the first argument and updated profiles in the
                // second. The unused argument is null.
                PaymentProfilesChangedEventObj ppceo = new PaymentProfilesChangedEventObj((newProfile ? ids : null), (newProfile ? null : ids), null);
                EventBus<PaymentProfilesChangedEventObj>.Instance.SendMessage(this, ppceo);
            }
            else
            {
                // On failure, only the first error from the response (API or merged database
                // error) is shown.
                Message = new ErrorMessageType(response.GetFirstErrorMessage);
            }

            return success;
        }

        /// <summary>
        /// Builds the API request object from the editor state. The profileId is set only in edit
        /// mode. Each value-type field has a matching Specified flag set to true, because XML
        /// serialization leaves out value-type fields whose Specified flag is false.
        /// </summary>
        private PaymentProfile PopulatePaymentProfile()
        {
            PaymentProfile pp = new PaymentProfile();
            if (_selectedPaymentProfile != null)
            {
                pp.profileId = Convert.ToInt64(_selectedPaymentProfile["ProfileID"]);
                pp.profileIdSpecified = true;
            }
            pp.profileType = ProfileType.SellerPaymentProfile;
            pp.profileTypeSpecified = true;
            // The site enum is converted to the API's numeric site id.
            pp.siteId = Convert.ToInt32(eBayAPIManagerType.GetNumericSiteId(_selectedSite));
            pp.siteIdSpecified = true;
            pp.profileName = ProfileName;
            pp.profileDesc = ProfileDesc;

            pp.paymentInfo = new PaymentInfo();
            // The array is sized from the selection, and the Values are copied in selection order.
            pp.paymentInfo.acceptedPaymentMethod = new string[_selectedPaymentOptions.Count];
            int i = 0;
            foreach (NameValueDOType nvdo in _selectedPaymentOptions)
            {
                pp.paymentInfo.acceptedPaymentMethod[i++] = nvdo.Value;
            }
            pp.paymentInfo.immediatePay = _requireImmediatePayment;
            pp.paymentInfo.immediatePaySpecified = true;
            pp.paymentInfo.paymentInstructions = _paymentInstructions;
            pp.paymentInfo.paypalEmailAddress = _paypalEmailAddress;

            return pp;
        }

        #endregion Methods

        #region Properties

        private RelayCommand _saveChangesCommand;
        public RelayCommand SaveChangesCommand
        {
            get
            {
                if (_saveChangesCommand == null)
                {
                    // The command is created on first access. CanSaveChanges controls whether it
                    // can run, which disables it for profiles marked deleted.
                    _saveChangesCommand = new RelayCommand(p => this.SaveChanges(), p => this.CanSaveChanges());
                }
                return _saveChangesCommand;
            }
        }

        private MyObservableCollection<NameValueDOType> _availablePaymentOptions;
        public MyObservableCollection<NameValueDOType> AvailablePaymentOptions
        {
            get { return _availablePaymentOptions; }
            // This setter raises no notification, so SetSite raises it explicitly after filling
            // the list.
            private set { _availablePaymentOptions = value; }
        }

        private MyObservableCollection<NameValueDOType> _selectedPaymentOptions;
        public MyObservableCollection<NameValueDOType> SelectedPaymentOptions
        {
            get { return _selectedPaymentOptions; }
            // A notification is raised only when a different collection instance is assigned.
            // Changes inside the collection do not pass through here.
            set
            {
                if (_selectedPaymentOptions != value)
                {
                    _selectedPaymentOptions = value;
                    OnPropertyChanged("SelectedPaymentOptions");
                }
            }
        }

        private string _paypalEmailAddress;
        public string PaypalEmailAddress
        {
            get { return _paypalEmailAddress; }
            set
            {
                if (_paypalEmailAddress != value)
                {
                    _paypalEmailAddress = value;
                    OnPropertyChanged("PaypalEmailAddress");
                }
            }
        }

        private bool _requireImmediatePayment;
        public bool RequireImmediatePayment
        {
            get { return _requireImmediatePayment; }
            set
            {
                if (_requireImmediatePayment != value)
                {
                    _requireImmediatePayment = value;
                    OnPropertyChanged("RequireImmediatePayment");
                }
            }
        }

        private string _paymentInstructions;
        public string PaymentInstructions
        {
            get { return _paymentInstructions; }
            set
            {
                if (_paymentInstructions != value)
                {
                    _paymentInstructions = value;
                    OnPropertyChanged("PaymentInstructions");
                }
            }
        }

        private string _profileName;
        public string ProfileName
        {
            get { return _profileName; }
            set
            {
                if (_profileName != value)
                {
                    _profileName = value;
                    OnPropertyChanged("ProfileName");
                }
            }
        }

        private string _profileDesc;
        public string ProfileDesc
        {
            get { return _profileDesc; }
            set
            {
                if (_profileDesc != value)
                {
                    _profileDesc = value;
                    OnPropertyChanged("ProfileDesc");
                }
            }
        }

        /// <summary>
        /// When this is null the editor is in add mode; otherwise it holds the row being edited,
        /// which provides ProfileID and DeletedDate.
        /// </summary>
        private DataRowView _selectedPaymentProfile;
        /// <summary>
        /// Set by Initialize or AddProfile. SaveChanges uses it for the API calls, the profile's
        /// numeric siteId and the database save.
        /// </summary>
        private eBayAPIManager.ebaySvc.SiteCodeType _selectedSite;
        private string _eBayUserID;
        #endregion Properties

    }
}
