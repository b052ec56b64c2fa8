/*
 * Holds one product's eBay listing choices: type, prices, quantity, duration, category, site,
 * seller account and payment, shipping and return-policy profiles, all exposed as notifying
 * properties for binding. Listing types, durations and seller accounts are static lists that the
 * first instance fills and every later instance shares. The three profile DataViews and their
 * ID-to-row maps are loaded per instance in the constructor. Changing Site or
 * SelectedSellerAccount refilters all three views. Selecting a profile row sets its ID property,
 * and setting an ID looks up its row in a map keyed by seller account, site and ID, so either side
 * can be bound. HasSubmissionError and SubmissionStatus together decide the colour name shown for
 * the submission outcome.
 */
#region using

using Main.DataObject;
using Common;
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using Main.Helper;
using System.Data;
using System.ComponentModel;
using Main.DatabaseManager;
using System.Drawing;
using eBayAPIManager.ebaySvc;

#endregion

namespace Main.ViewModel
{
    public class ProductListingCombo : BaseViewModel
    {
        #region Listing Item-Level properties
        /// <summary>
        /// Listing this product or not?
        /// </summary>
        public bool ListIt
        {
            get
            {
                return _listIt;
            }
            set
            {
                // ListIt starts as true for every instance, because the constructor sets it.
                this.SetNotifyingProperty(() => this.ListIt, ref _listIt, value);
            }
        }

        public string ProductTitle
        {
            get;
            set;
        }

        public long ProductID
        {
            get;
            set;
        }

        public int QtyInStock
        {
            get;
            set;
        }

        public int QtyAvailableToList
        {
            get;
            set;
        }

        public long ListingID
        {
            get;
            set;
        }

        /// <summary>
        /// Since TypeBinder does not allow(yet) binding enum members, we move this to a string array!
        /// </summary>
        public static string[] AvailableListingTypes
        {
            // The first constructor call fills this with the names of the Chinese and
            // FixedPriceItem enum members, and all instances share it.
            get;
            private set;
        }

        public string ListingType
        {
            get
            {
                return _listingType;
            }
            set
            {
                // IsFixedPrice and IsAuction are recomputed from ListingType, so both are notified
                // on every assignment. Choosing the Chinese type also forces QuantityToList to 1,
                // which overrides any quantity entered earlier.
                this.SetNotifyingProperty(() => this.ListingType, ref _listingType, value);
                OnPropertyChanged("IsFixedPrice");
                OnPropertyChanged("IsAuction");
                //Forcing quantity to 1 when it is unique/singular item instance i.e. AuctionItem - applicable only when ActualQtyInStock = 1
                if (value == ListingTypeCodeType.Chinese.ToString())
                {
                    QuantityToList = 1;
                    OnPropertyChanged("QuantityToList");
                }
            }
        }
        
        public string ListingStatus
        {
            get;
            set;
        }

        public SiteCodeType Site
        {
            get
            {
                return _site;
            }
            set
            {
                // The site is stored before refiltering, because PopulateAvailableProfiles reads
                // Site. This requires the three profile views created in the constructor to be in
                // place.
                this.SetNotifyingProperty(() => this.Site, ref _site, value);
                PopulateAvailableProfiles();
            }
        }

        /// <summary>
        /// Static, so it is filled from the seller accounts table once per process by the first
        /// instance constructed.
        /// </summary>
        private static MyObservableCollection<string> _availableSellerAccounts;
        public static MyObservableCollection<string> AvailableSellerAccounts
        {
            get
            {
                return _availableSellerAccounts;
            }
            private set
            {
                _availableSellerAccounts = value;
            }
        }
        public string SelectedSellerAccount
        {
            get
            {
                return _selectedSellerAccount;
            }
            set
            {
                // As with Site, the new account is stored first and then the three profile views
                // are refiltered by it.
                this.SetNotifyingProperty(() => this.SelectedSellerAccount, ref _selectedSellerAccount, value);
                PopulateAvailableProfiles();
            }
        }

        /// <summary>
        /// helps in making the UI experience decent!
        /// </summary>
        public bool IsFixedPrice
        {
            get
            {
                // This compares against the enum member's name, so a null or any other ListingType
                // makes both IsFixedPrice and IsAuction false.
                return ListingType == ListingTypeCodeType.FixedPriceItem.ToString();
            }
        }

        /// <summary>
        /// helps in making the UI experience decent!
        /// </summary>
        public bool IsAuction
        {
            get
            {
                return ListingType == ListingTypeCodeType.Chinese.ToString();
            }
        }

        public decimal FixedPrice
        {
            get
            {
                return _fixedPrice;
            }
            set
            {
                this.SetNotifyingProperty(() => this.FixedPrice, ref _fixedPrice, value);
            }
        }

        public decimal StartPrice
        {
            get
            {
                return _startPrice;
            }
            set
            {
                this.SetNotifyingProperty(() => this.StartPrice, ref _startPrice, value);
            }
        }

        public decimal BuyItNowPrice
        {
            get
            {
                return _buyItNowPrice;
            }
            set
            {
                this.SetNotifyingProperty(() => this.BuyItNowPrice, ref _buyItNowPrice, value);
            }
        }

        public decimal ReservePrice
        {
            get
            {
                return _reservePrice;
            }
            set
            {
                this.SetNotifyingProperty(() => this.ReservePrice, ref _reservePrice, value);
            }
        }

        public int QuantityToList
        {
            get
            {
                return _quantityToList;
            }
            set
            {
                this.SetNotifyingProperty(() => this.QuantityToList, ref _quantityToList, value);
            }
        }

        /// <summary>
        /// Since TypeBinder does not allow(yet) binding enum members, we move this to a string array!
        /// </summary>
        public static string[] AvailableDurations
        {
            // The first constructor call fills this with the numbers and "GTC" as strings; it is
            // shared by all instances.
            get;
            private set;
        }

        public string SelectedDuration
        {
            get
            {
                return _selectedDuration;
            }
            set
            {
                this.SetNotifyingProperty(() => this.SelectedDuration, ref _selectedDuration, value);
            }
        }

        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                this.SetNotifyingProperty(() => this.Category, ref _category, value);
            }
        }

        public long PaymentProfileID
        {
            get
            {
                return _paymentProfileID;
            }
            set
            {
                // The change check ends the cycle with SelectedPaymentProfile, whose setter
                // assigns this ID back. Keys look like "acct1_US_7" (account, Site.ToString(),
                // ID). They match only when the SiteID column holds the same text as
                // Site.ToString(). With no match, the ID is stored and the selected row is left
                // unchanged.
                if (_paymentProfileID != value)
                {
                    //Beware of inner/outer events
                    _paymentProfileID = value;
                    //Look up matching profile row right-here
                    string mapKey = SelectedSellerAccount + "_" + Site.ToString() + "_" + _paymentProfileID;
                    if (mapOfPaymentProfileIDToDataRowView.ContainsKey(mapKey))
                    {
                        SelectedPaymentProfile = mapOfPaymentProfileIDToDataRowView[mapKey];
                    }
                }
            }
        }

        public long ShippingProfileID
        {
            get
            {
                return _shippingProfileID;
            }
            set
            {
                // Uses the same key format and loop guard as PaymentProfileID, applied to the
                // shipping map.
                if (_shippingProfileID != value)
                {
                    //Beware of inner/outer events
                    _shippingProfileID = value;
                    //Look up matching profile row right-here
                    string mapKey = SelectedSellerAccount + "_" + Site.ToString() + "_" + _shippingProfileID;
                    if (mapOfShippingProfileIDToDataRowView.ContainsKey(mapKey))
                    {
                        SelectedShippingProfile = mapOfShippingProfileIDToDataRowView[mapKey];
                    }
                }
            }
        }

        public long ReturnPolicyProfileID
        {
            get
            {
                return _returnPolicyProfileID;
            }
            set
            {
                // Uses the same key format and loop guard as PaymentProfileID, applied to the
                // return-policy map.
                if (_returnPolicyProfileID != value)
                {
                    //Beware of inner/outer events
                    _returnPolicyProfileID = value;
                    //Look up matching profile row right-here
                    string mapKey = SelectedSellerAccount + "_" + Site.ToString() + "_" + _returnPolicyProfileID;
                    if (mapOfReturnPolicyProfileIDToDataRowView.ContainsKey(mapKey))
                    {
                        SelectedReturnPolicyProfile = mapOfReturnPolicyProfileIDToDataRowView[mapKey];
                    }
                }
            }
        }

        /// <summary>
        /// 1 means an error (red), 0 means success (blue), and null or any other value gives black.
        /// Setting it raises no notification, so it must be set before SubmissionStatus for the
        /// colour to refresh.
        /// </summary>
        internal int? HasSubmissionError
        {
            get;
            set;
        }
        /// <summary>
        /// Success or errors occurred during the attempt to 'List on eBay'
        /// </summary>
        public string SubmissionStatus
        {
            get
            {
                return _submissionStatus;
            }
            set
            {
                // SubmissionMessageColor is notified here as well, because its value is read only
                // when this property changes.
                if (_submissionStatus != value)
                {
                    _submissionStatus = value;
                    OnPropertyChanged("SubmissionStatus");
                    OnPropertyChanged("SubmissionMessageColor");
                }
            }
        }

        public string SubmissionMessageColor
        {
            get
            {
                if (HasSubmissionError.HasValue)
                {
                    if (HasSubmissionError.Value == 1)
                    {
                        // System.Drawing colour names give strings such as "Red", which a binding
                        // can use as a brush name.
                        return Color.Red.Name;
                    }
                    if (HasSubmissionError.Value == 0)
                    {
                        return Color.Blue.Name;
                    }
                }

                return Color.Black.Name;
            }
        }

        /// <summary>
        /// Dependent on Seller Accounts and Selected Site
        /// These fetch the eligible profiles that can be associated/chosen along with the eBay listing
        /// </summary>
        public DataView AvailablePaymentProfiles
        {
            get
            {
                return _availablePaymentProfiles;
            }
            set
            {
                this.SetNotifyingProperty(() => this.AvailablePaymentProfiles, ref _availablePaymentProfiles, value);
            }
        }

        public DataRowView SelectedPaymentProfile
        {
            get
            {
                return _selectedPaymentProfile;
            }
            set
            {
                // A null selection leaves PaymentProfileID at its last value. A row sets the ID,
                // which finds the same row in the map and stops at the ID change check.
                this.SetNotifyingProperty(() => this.SelectedPaymentProfile, ref _selectedPaymentProfile, value);
                if (value != null)
                {
                    //Fire inner event
                    PaymentProfileID = Convert.ToInt64(value[TableColumnNames.ProfileID]);
                }
            }
        }

        public DataView AvailableShippingProfiles
        {
            get
            {
                return _availableShippingProfiles;
            }
            set
            {
                this.SetNotifyingProperty(() => this.AvailableShippingProfiles, ref _availableShippingProfiles, value);
            }
        }

        public DataRowView SelectedShippingProfile
        {
            get
            {
                return _selectedShippingProfile;
            }
            set
            {
                this.SetNotifyingProperty(() => this.SelectedShippingProfile, ref _selectedShippingProfile, value);
                //Fire event
                if (value != null)
                {
                    // As for payment profiles, a null row leaves ShippingProfileID unchanged.
                    ShippingProfileID = Convert.ToInt64(value[TableColumnNames.ProfileID]);
                }
            }
        }

        public DataView AvailableReturnPolicyProfiles
        {
            get
            {
                return _availableReturnPolicyProfiles;
            }
            set
            {
                this.SetNotifyingProperty(() => this.AvailableReturnPolicyProfiles, ref _availableReturnPolicyProfiles, value);
            }
        }

        public DataRowView SelectedReturnPolicyProfile
        {
            get
            {
                return _selectedReturnPolicyProfile;
            }
            set
            {
                this.SetNotifyingProperty(() => this.SelectedReturnPolicyProfile, ref _selectedReturnPolicyProfile, value);
                //Fire inner event
                if (value != null)
                {
                    // As for payment profiles, a null row leaves ReturnPolicyProfileID unchanged.
                    ReturnPolicyProfileID = Convert.ToInt64(value[TableColumnNames.ProfileID]);
                }
            }
        }
        #endregion

        #region Private fields

        private bool _listIt;
        private string _listingType;
        private SiteCodeType _site;
        private string _selectedSellerAccount;
        private decimal _fixedPrice;
        private decimal _startPrice;
        private decimal _buyItNowPrice;
        private decimal _reservePrice;
        private int _quantityToList;
        private string _selectedDuration;
        private string _category;
        private long _paymentProfileID;
        private long _shippingProfileID;
        private long _returnPolicyProfileID;
        private string _submissionStatus;
        #endregion

        /// <summary>
        /// Filled in the constructor from every row before any filter is applied, so lookups work
        /// whatever site and account filter is active later. Dictionary.Add throws on a repeated
        /// account, site and ID combination, which would fail construction.
        /// </summary>
        private readonly Dictionary<string, DataRowView> mapOfPaymentProfileIDToDataRowView = new Dictionary<string, DataRowView>();
        private readonly Dictionary<string, DataRowView> mapOfShippingProfileIDToDataRowView = new Dictionary<string, DataRowView>();
        private readonly Dictionary<string, DataRowView> mapOfReturnPolicyProfileIDToDataRowView = new Dictionary<string, DataRowView>();

        private DataView _availablePaymentProfiles;
        private DataRowView _selectedPaymentProfile;

        private DataView _availableShippingProfiles;
        private DataRowView _selectedShippingProfile;

        private DataView _availableReturnPolicyProfiles;
        private DataRowView _selectedReturnPolicyProfile;

        #region Constructor

        /// <summary>
        /// The constructor uses a null owner, then fills the shared static lists if they are still
        /// empty and loads this instance's profile views and maps.
        /// </summary>
        public ProductListingCombo()
            : base(owner: null)
        {
            ListIt = true;

            #region Initialize static lists

            // Only the first instance finds these static lists null; later instances reuse the
            // same arrays and collection.
            if (AvailableListingTypes == null)
                AvailableListingTypes = new string[] { ListingTypeCodeType.Chinese.ToString(), ListingTypeCodeType.FixedPriceItem.ToString() };

            //---------------------
            //1. Fetch all of the available seller accounts
            if (AvailableSellerAccounts == null)
            {
                AvailableSellerAccounts = new MyObservableCollection<string>();

                // Each UserID is added with as string, so a DBNull or non-string value becomes a
                // null entry in the list.
                DataTable availSellerAccountsDT = DbManager.GetAllSellerAccounts();
                if (availSellerAccountsDT != null && availSellerAccountsDT.Rows.Count > 0)
                {
                    foreach (DataRow r in availSellerAccountsDT.Rows)
                    {
                        AvailableSellerAccounts.Add(r[TableColumnNames.UserID] as string);
                    }
                }
            }

            //---------------------
            //2. Preferred listing duration
            if (AvailableDurations == null)
                AvailableDurations = new string[] { "1", "3", "5", "7", "10", "30", "GTC" };

            #endregion

            #region Filter 1: based on Site & SellerAccount

            // These locals are reused across all three profile loops.
            string sellerAccountID = string.Empty, siteID = string.Empty; long profileIDLocal;
            //---------------------
            //1. Fetch all Payment Profiles
            if (AvailablePaymentProfiles == null)
            {
                //Initialize view and map profileIDs for quick access later
                AvailablePaymentProfiles = DbManager.GetAllPaymentProfiles(null, null, false, true).AsDataView();
                // For a new instance this view is always null beforehand, so every instance
                // queries the database for its own copy of the profiles.
                foreach (DataRowView dr in AvailablePaymentProfiles)
                {
                    // If either column is not a string, as yields null and that part of the key is
                    // empty. For example, a null SiteID with account "acct1" and ID 7 gives the
                    // key "acct1__7".
                    sellerAccountID = dr[TableColumnNames.eBayUserID] as string;
                    siteID = dr[TableColumnNames.SiteID] as string;
                    profileIDLocal = Convert.ToInt64(dr[TableColumnNames.ProfileID]);
                    mapOfPaymentProfileIDToDataRowView.Add(sellerAccountID + "_" + siteID + "_" + profileIDLocal, dr);
                }
            }

            //---------------------
            //2. Fetch all Shipping Profiles
            if (AvailableShippingProfiles == null)
            {
                //Initialize view and map profileIDs for quick access later
                AvailableShippingProfiles = DbManager.GetAllShippingProfiles(null, null, null, false, true).AsDataView();
                // Shipping profiles go through the same load-then-map steps, keyed the same way.
                foreach (DataRowView dr in AvailableShippingProfiles)
                {
                    sellerAccountID = dr[TableColumnNames.eBayUserID] as string;
                    siteID = dr[TableColumnNames.SiteID] as string;
                    profileIDLocal = Convert.ToInt64(dr[TableColumnNames.ProfileID]);
                    mapOfShippingProfileIDToDataRowView.Add(sellerAccountID + "_" + siteID + "_" + profileIDLocal, dr);
                }
            }

            //---------------------
            //3. Fetch all ReturnPolicy Profiles
            if (AvailableReturnPolicyProfiles == null)
            {
                //Initialize view and map profileIDs for quick access later
                AvailableReturnPolicyProfiles = DbManager.GetAllReturnPolicyProfiles(null, null, false, true).AsDataView();
                // Return-policy profiles go through the same load-then-map steps, keyed the same
                // way.
                foreach (DataRowView dr in AvailableReturnPolicyProfiles)
                {
                    sellerAccountID = dr[TableColumnNames.eBayUserID] as string;
                    siteID = dr[TableColumnNames.SiteID] as string;
                    profileIDLocal = Convert.ToInt64(dr[TableColumnNames.ProfileID]);
                    mapOfReturnPolicyProfileIDToDataRowView.Add(sellerAccountID + "_" + siteID + "_" + profileIDLocal, dr);
                }
            }

            #endregion
        }
        #endregion

        #region Methods
        /// <summary>
        /// Applies one site and seller account filter to all three profile views, so the three
        /// lists always agree. It must run only after the constructor has created the views. Single
        /// quotes are doubled for the RowFilter literal, so O'Brien becomes O''Brien.
        /// </summary>
        void PopulateAvailableProfiles()
        {
            string sellerAccountID = null;
            if (SelectedSellerAccount != null)
            {
                sellerAccountID = SelectedSellerAccount.Replace("'", "''");
            }

            // A null seller account is formatted as empty, giving eBayUserID = '', which matches
            // only rows with an empty user ID.
            AvailablePaymentProfiles.RowFilter = string.Format("SiteID = '{0}' AND eBayUserID = '{1}'", Site.ToString(), sellerAccountID);
            AvailableShippingProfiles.RowFilter = string.Format("SiteID = '{0}' AND eBayUserID = '{1}'", Site.ToString(), sellerAccountID);
            AvailableReturnPolicyProfiles.RowFilter = string.Format("SiteID = '{0}' AND eBayUserID = '{1}'", Site.ToString(), sellerAccountID);
        }
        #endregion
    }
}
