/*
 * Holds the format and pricing step of a listing: fixed price or auction, the prices for each,
 * quantity, duration, currency, Best Offer settings and several listing flags, plus a child
 * SelectStorageLocationsViewModel for the item's location. Initialize fills the fields from a
 * listing row. It first calls SetSiteAndCategory, which loads the site's currencies, the
 * category's Best Offer support and the durations list that the later fields depend on. UpdateItem
 * copies the state into an ebaySvc.ItemType. Changes to the selected currency and to the fixed
 * price are published on EventBus, and the class acts as its own string comparer so the durations
 * list sorts numerically.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using ebaySvc = eBayAPIManager.ebaySvc;

namespace Main.ViewModel
{
    public class SelectFormatAndPricingViewModel : BaseViewModel, IComparer<string>
    {
        private MyObservableCollection<string> _availableCurrencies;
        public MyObservableCollection<string> AvailableCurrencies
        {
            get { return _availableCurrencies; }
            private set
            {
                _availableCurrencies = value;
                OnPropertyChanged("AvailableCurrencies");
            }
        }

        private string _selectedCurrency;
        public string SelectedCurrency
        {
            get { return _selectedCurrency; }
            set
            {
                if (_selectedCurrency != value)
                {
                    _selectedCurrency = value;
                    OnPropertyChanged("SelectedCurrency");
                    // Every real change of currency is published, including those made by
                    // SetSiteAndCategory and Initialize.
                    FireEventCurrencyChanged();
                }
            }
        }

        /// <summary>
        /// IsFixedPrice and IsAuction are two sides of one choice. Each setter writes the other
        /// backing field directly as its opposite, then rebuilds the durations list, whose duration
        /// set depends on the format, and re-announces the Best Offer properties that depend on it.
        /// </summary>
        private bool _isFixedPrice;
        public bool IsFixedPrice
        {
            get { return _isFixedPrice; }
            set
            {
                if (_isFixedPrice != value)
                {
                    _isFixedPrice = value;
                    _isAuction = !value;
                    AvailableDurations = PopulateListOfDurations();
                    OnPropertyChanged("IsFixedPrice");
                    OnPropertyChanged("IsBestOfferEnabled");
                    OnPropertyChanged("IsBestOfferAutoAcceptEnabled");
                    OnPropertyChanged("IsBestOfferAutoDeclineEnabled");
                }
            }
        }

        private bool _isAuction;
        public bool IsAuction
        {
            get { return _isAuction; }
            set
            {
                if (_isAuction != value)
                {
                    _isAuction = value;
                    _isFixedPrice = !value;

                    // Switching to auction forces a quantity of 1 and clears both Best Offer
                    // amounts.
                    if (_isAuction)
                    {
                        Quantity = 1;
                        IsBestOfferSelected = false;
                        BestOfferAutoAcceptAmount = null;
                        BestOfferAutoDeclineAmount = null;
                    }

                    AvailableDurations = PopulateListOfDurations();
                    OnPropertyChanged("IsAuction");
                    OnPropertyChanged("IsBestOfferEnabled");
                    OnPropertyChanged("IsBestOfferAutoAcceptEnabled");
                    OnPropertyChanged("IsBestOfferAutoDeclineEnabled");
                }
            }
        }

        private double? _fixedPrice = null;
        public double? FixedPrice
        {
            get { return _fixedPrice; }
            set
            {
                if ((_fixedPrice != value))
                {
                    _fixedPrice = value;
                    OnPropertyChanged("FixedPrice");
                    // Every real change of the fixed price is published as a
                    // StartPriceChangedEventObj.
                    FireEventFixedPriceChanged();
                }
            }
        }

        private double? _startPrice = null;
        public double? StartPrice
        {
            get { return _startPrice; }
            set
            {
                if (_startPrice != value)
                {
                    _startPrice = value;
                    OnPropertyChanged("StartPrice");
                }
            }
        }

        private double? _bINPrice = null;
        public double? BINPrice
        {
            get { return _bINPrice; }
            set
            {
                if (_bINPrice != value)
                {
                    _bINPrice = value;
                    OnPropertyChanged("BINPrice");
                }
            }
        }

        private double? _reservePrice = null;
        public double? ReservePrice
        {
            get { return _reservePrice; }
            set
            {
                if (_reservePrice != value)
                {
                    _reservePrice = value;
                    OnPropertyChanged("ReservePrice");
                }
            }
        }

        private int _quantity;
        public int Quantity
        {
            get { return _quantity; }
            set
            {
                // Unlike the other setters, this one raises a change even when the value is the
                // same.
                _quantity = value;
                OnPropertyChanged("Quantity");
            }
        }

        private MyObservableCollection<string> _availableDurations;
        public MyObservableCollection<string> AvailableDurations
        {
            get { return _availableDurations; }
            private set
            {
                _availableDurations = value;
                OnPropertyChanged("AvailableDurations");
            }
        }

        private string _duration;
        public string Duration
        {
            get { return _duration; }
            set
            {
                if (_duration != value)
                {
                    _duration = value;
                    OnPropertyChanged("Duration");
                }
            }
        }

        public bool IsBestOfferEnabled
        {
            get
            {
                // Best Offer is available only for fixed-price listings in a category whose
                // support flag SetSiteAndCategory loaded; before that call the flag is false.
                if (categorySupportsBestOffer && IsFixedPrice)
                    return true;

                return false;
            }
        }

        public bool IsBestOfferAutoAcceptEnabled
        {
            get
            {
                // Auto-accept needs both the category's support for it and Best Offer being
                // selected.
                if (!categorySupportsBestOfferAutoAccept)
                    return false;

                if (!IsBestOfferSelected)
                    return false;

                return true;
            }
        }

        public bool IsBestOfferAutoDeclineEnabled
        {
            get
            {
                // Auto-decline has the same two conditions as auto-accept, using its own category
                // flag.
                if (!categorySupportsBestOfferAutoDecline)
                    return false;

                if (!IsBestOfferSelected)
                    return false;

                return true;
            }
        }

        private bool _isBestOfferSelected;
        public bool IsBestOfferSelected
        {
            get { return _isBestOfferSelected; }
            set
            {
                // Assignments are ignored while IsBestOfferEnabled is false. The category flags
                // and the fixed-price format must therefore be in place before a stored true value
                // can take effect.
                if (IsBestOfferEnabled && (IsBestOfferSelected != value))
                {
                    _isBestOfferSelected = value;
                    OnPropertyChanged("IsBestOfferSelected");
                    OnPropertyChanged("IsBestOfferAutoAcceptEnabled");
                    OnPropertyChanged("IsBestOfferAutoDeclineEnabled");
                }
            }
        }

        private double? _bestOfferAutoAcceptAmount;
        public double? BestOfferAutoAcceptAmount
        {
            get { return _bestOfferAutoAcceptAmount; }
            set
            {
                if (_bestOfferAutoAcceptAmount != value)
                {
                    _bestOfferAutoAcceptAmount = value;
                    OnPropertyChanged("BestOfferAutoAcceptAmount");
                }
            }
        }

        private double? _bestOfferAutoDeclineAmount;
        public double? BestOfferAutoDeclineAmount
        {
            get { return _bestOfferAutoDeclineAmount; }
            set
            {
                if (_bestOfferAutoDeclineAmount != value)
                {
                    _bestOfferAutoDeclineAmount = value;
                    OnPropertyChanged("BestOfferAutoDeclineAmount");
                }
            }
        }

        private bool _isPrivate;
        public bool IsPrivate
        {
            get { return _isPrivate; }
            set
            {
                if (_isPrivate != value)
                {
                    _isPrivate = value;
                    OnPropertyChanged("IsPrivate");
                }
            }
        }

        private bool _isAdultListing;
        public bool IsAdultListing
        {
            get
            {
                return _isAdultListing;
            }
            // Set only from Initialize and raises no change notification.
            private set
            {
                if (_isAdultListing != value)
                {
                    _isAdultListing = value;
                }
            }
        }

        private bool _isBindingAuction;
        public bool IsBindingAuction
        {
            get
            {
                return _isBindingAuction;
            }
            set
            {
                if (_isBindingAuction != value)
                {
                    _isBindingAuction = value;
                    OnPropertyChanged("IsBindingAuction");
                }
            }
        }

        private bool _isCheckoutEnabled;
        public bool IsCheckoutEnabled
        {
            get
            {
                return _isCheckoutEnabled;
            }
            set
            {
                if (_isCheckoutEnabled != value)
                {
                    _isCheckoutEnabled = value;
                    OnPropertyChanged("IsCheckoutEnabled");
                }
            }
        }

        private SelectStorageLocationsViewModel _selectStorageLocationViewModelObj;
        public SelectStorageLocationsViewModel SelectStorageLocationViewModelObj
        {
            get { return _selectStorageLocationViewModelObj; }
            private set
            {
                if (_selectStorageLocationViewModelObj != value)
                {
                    _selectStorageLocationViewModelObj = value;
                    OnPropertyChanged("SelectStorageLocationViewModelObj");
                }
            }
        }

        /// <summary>
        /// Category support flags, all false until SetSiteAndCategory reads them from DbManager.
        /// </summary>
        bool categorySupportsBestOffer = false;
        bool categorySupportsBestOfferAutoAccept = false;
        bool categorySupportsBestOfferAutoDecline = false;

        /// <summary>
        /// Site and category used by PopulateListOfDurations; both Initialize and
        /// SetSiteAndCategory set them.
        /// </summary>
        ebaySvc.SiteCodeType _siteCode;
        public ebaySvc.SiteCodeType GetSite()
        {
            return _siteCode;
        }

        string _categoryID;
        public string GetCategoryID()
        {
            return _categoryID;
        }

        public SelectFormatAndPricingViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Select Format & Pricing";
            // The child view model is created once here and, since its setter is private, kept for
            // the life of this object.
            SelectStorageLocationViewModelObj = new SelectStorageLocationsViewModel(this);
        }

        public void Initialize(ListingModesEnum listingMode, DataRow drListing)
        {
            // Fixed price and a quantity of 1 are applied as defaults even when no row is given.
            IsFixedPrice = true;
            Quantity = 1;
            if (drListing == null)
                return;

            _siteCode = (ebaySvc.SiteCodeType)Enum.Parse(typeof(ebaySvc.SiteCodeType), drListing["Site"] as string);
            _categoryID = drListing["PrimaryCategoryID"] as string;
            // Called before any format or Best Offer field is set, because IsBestOfferSelected and
            // the durations list depend on what it loads.
            SetSiteAndCategory(_siteCode, _categoryID);
            // ListingID must be present; .Value throws when the column does not hold a long.
            long listingID = (drListing["ListingID"] as long?).Value;

            // The stored currency replaces the one SetSiteAndCategory picked and is not checked
            // against AvailableCurrencies.
            SelectedCurrency = drListing["Currency"] as string;

            // ListingType must be a ListingTypeCodeType member name. A FixedPriceItem row puts its
            // StartPrice column into FixedPrice; any other listing type is treated as an auction
            // and fills StartPrice.
            ListingTypeCodeType listingTypeEnum = (ListingTypeCodeType)Enum.Parse(typeof(ListingTypeCodeType), drListing["ListingType"] as string);
            if (listingTypeEnum == ListingTypeCodeType.FixedPriceItem)
            {
                IsFixedPrice = true;
                FixedPrice = Convert.ToDouble(drListing["StartPrice"]);
            }
            else
            {
                IsAuction = true;
                StartPrice = Convert.ToDouble(drListing["StartPrice"]);
            }

            if (drListing["BuyItNowPrice"] != DBNull.Value)
            {
                BINPrice = Convert.ToDouble(drListing["BuyItNowPrice"]);
            }

            // Stored durations carry a "Days_" prefix that the view drops, e.g. "Days_7" becomes
            // "7"; a value such as "GTC" passes through unchanged.
            string dbDurationValue = drListing["ListingDuration"] as string;
            if (dbDurationValue.StartsWith("Days_"))
            {
                Duration = dbDurationValue.Replace("Days_", "");
            }
            else
            {
                Duration = dbDurationValue;
            }
            // Read after the format is set, so it overrides the quantity of 1 forced when
            // switching to auction.
            Quantity = Convert.ToInt32(drListing["Quantity"]);

            if (drListing["ReservePrice"] != DBNull.Value)
            {
                ReservePrice = Convert.ToDouble(drListing["ReservePrice"]);
            }

            // Only takes effect when IsBestOfferEnabled is already true, that is, for a
            // fixed-price listing in a category supporting Best Offer. The amounts below are read
            // only if it did.
            IsBestOfferSelected = (drListing["BestOfferEnabled"] as bool?) ?? false;
            IsPrivate = (drListing["PrivateListing"] as bool?) ?? false;
            long storageLocationID = Convert.ToInt64(drListing["StorageLocationID"]);
            // A zero or negative ID is not passed on, leaving the child view model's selection as
            // it was.
            if (storageLocationID > 0)
            {
                SelectStorageLocationViewModelObj.SetLocationID(storageLocationID);
            }

            if (IsBestOfferSelected)
            {
                if (drListing["BestOfferAutoAcceptPrice"] != DBNull.Value)
                {
                    BestOfferAutoAcceptAmount = Convert.ToDouble(drListing["BestOfferAutoAcceptPrice"]);
                }
                if (drListing["MinimumBestOfferPrice"] != DBNull.Value)
                {
                    BestOfferAutoDeclineAmount = Convert.ToDouble(drListing["MinimumBestOfferPrice"]);
                }
            }

            IsAdultListing = (drListing["Adult"] as bool?) ?? false;
            IsBindingAuction = (drListing["BindingAuction"] as bool?) ?? false;
            IsCheckoutEnabled = (drListing["CheckoutEnabled"] as bool?) ?? false;
        }

        /// <summary>
        /// Can be called on its own when site or category change. A single offered currency is
        /// always picked. Otherwise the current selection is kept only when it is still offered,
        /// and a blank or missing one falls back to the first entry: offered {"EUR","GBP"} with
        /// "USD" selected gives "EUR". The three Best Offer flags are then refreshed for the
        /// category and the durations list is rebuilt for the current format.
        /// </summary>
        public void SetSiteAndCategory(ebaySvc.SiteCodeType siteCode, string categoryId)
        {
            _siteCode = siteCode;
            _categoryID = categoryId;

            AvailableCurrencies = eBayAPIManagerType.GetSupportedCurrenciesForSite(siteCode);

            if (AvailableCurrencies.Count == 1)
            {
                SelectedCurrency = AvailableCurrencies[0];
            }
            else
            {
                if (String.IsNullOrWhiteSpace(SelectedCurrency))
                {
                    SelectedCurrency = AvailableCurrencies[0];
                }
                else
                {
                    bool foundIt = IsSelectedCurrencyInList();
                    if (!foundIt)
                    {
                        SelectedCurrency = AvailableCurrencies[0];
                    }
                }
            }

            // Raised even when the selection did not change, so the view re-reads it against the
            // new list.
            OnPropertyChanged("SelectedCurrency");

            categorySupportsBestOffer = DbManager.IsBestOfferEnabled(siteCode, categoryId);
            categorySupportsBestOfferAutoAccept = DbManager.IsBestOfferAutoAcceptEnabled(siteCode, categoryId);
            categorySupportsBestOfferAutoDecline = DbManager.IsBestOfferAutoDeclineEnabled(siteCode, categoryId);

            OnPropertyChanged("IsBestOfferEnabled");
            OnPropertyChanged("IsBestOfferAutoAcceptEnabled");
            OnPropertyChanged("IsBestOfferAutoDeclineEnabled");

            AvailableDurations = PopulateListOfDurations();
        }

        /// <summary>
        /// Finds the duration set ID for the current format in the category's "ListingDuration"
        /// feature value, then loads that set's durations and returns them sorted. The value is a
        /// "||"-separated list of entries, each with two comma-separated "key=value" parts: the
        /// first value is a listing type and the second a set ID. For example,
        /// "a=Chinese,b=5||a=FixedPriceItem,b=9" gives 9 for fixed price and 5 for auction, with
        /// listing types compared regardless of letter case.
        /// </summary>
        private MyObservableCollection<string> PopulateListOfDurations()
        {
            MyObservableCollection<string> durations = new MyObservableCollection<string>();

            string selectedDuration = Duration;
            string message;

            int durationSetID = -1;
            // listingType starts as the category ID. When that category has no entry for the
            // format, the loop tries once more with category "0". If that also has none, the loop
            // exits with the ID still -1, and that -1 is what GetListingDurations receives.
            string listingType = this._categoryID;
            while (durationSetID == -1)
            {
                message = DbManager.GetFeatureValueAsString(_siteCode, listingType, "ListingDuration");

                string[] tempStrArray = message.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str1 in tempStrArray)
                {
                    string[] str2 = str1.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    string cat = str2[0].Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    string val = str2[1].Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    if (IsFixedPrice)
                    {
                        if (cat.ToLower().Equals("FixedPriceItem".ToLower()))
                        {
                            durationSetID = Convert.ToInt32(val);
                            break;
                        }
                    }
                    else if (IsAuction)
                    {
                        if (cat.ToLower().Equals("Chinese".ToLower()))
                        {
                            durationSetID = Convert.ToInt32(val);
                            break;
                        }
                    }
                }

                if (listingType == "0")
                {
                    break;
                }

                if (durationSetID == -1)
                {
                    listingType = "0";
                }
            }

            durations = new MyObservableCollection<string>();

            DataTable durationsAvailable = DbManager.GetListingDurations(_siteCode, durationSetID);
            foreach (DataRow drDuration in durationsAvailable.Rows)
            {
                // "Days_" is five characters long, so Substring(5) turns "Days_30" into "30".
                string durationValue = drDuration["Duration"] as string;
                if (durationValue.StartsWith("Days_"))
                {
                    durationValue = durationValue.Substring(5);
                }
                durations.Add(durationValue);
            }

            // Sorted with this class's Compare: integer values ascending, anything else after
            // them.
            durations.Sort(this);

            OnPropertyChanged("AvailableDurations");

            // The previous Duration is written back unchanged, so the setter does nothing. The
            // change is raised by hand so the view re-selects the value in the new list; the value
            // is not checked against that list.
            Duration = selectedDuration;
            OnPropertyChanged("Duration");
            return durations;
        }

        /// <summary>
        /// Exact, case-sensitive match against the offered currencies, used by SetSiteAndCategory.
        /// </summary>
        private bool IsSelectedCurrencyInList()
        {
            bool foundIt = false;
            foreach (var currency in AvailableCurrencies)
            {
                if (currency.Equals(SelectedCurrency))
                {
                    foundIt = true;
                    break;
                }
            }
            return foundIt;
        }

        /// <summary>
        /// ListingDetails is created first because the Best Offer amounts, BindingAuction and
        /// CheckoutEnabled below are all written into it.
        /// </summary>
        internal void UpdateItem(ebaySvc.ItemType item, ListingModesEnum listingMode)
        {
            if (item.ListingDetails == null)
            {
                item.ListingDetails = new ebaySvc.ListingDetailsType();
            }

            if (SelectedCurrency != null)
            {
                // SelectedCurrency must name a CurrencyCodeType member, or Enum.Parse throws. When
                // it is null, the amounts below take whatever Currency the item already had.
                item.Currency = (ebaySvc.CurrencyCodeType)Enum.Parse(typeof(ebaySvc.CurrencyCodeType), SelectedCurrency);
                item.CurrencySpecified = true;
            }

            // A fixed-price listing sends only FixedPrice, as StartPrice. An auction ("Chinese")
            // sends StartPrice, plus BuyItNowPrice and ReservePrice when they are set. A price
            // left null is not written, so the item keeps any earlier value.
            if (IsFixedPrice)
            {
                item.ListingType = ebaySvc.ListingTypeCodeType.FixedPriceItem;
                item.ListingTypeSpecified = true;

                if (FixedPrice.HasValue)
                {
                    item.StartPrice = new ebaySvc.AmountType();
                    item.StartPrice.Value = FixedPrice.Value;
                    item.StartPrice.currencyID = item.Currency;
                }
            }
            else
            {
                item.ListingType = ebaySvc.ListingTypeCodeType.Chinese;
                item.ListingTypeSpecified = true;

                if (StartPrice.HasValue)
                {
                    item.StartPrice = new ebaySvc.AmountType();
                    item.StartPrice.Value = StartPrice.Value;
                    item.StartPrice.currencyID = item.Currency;
                }

                if (BINPrice.HasValue)
                {
                    item.BuyItNowPrice = new ebaySvc.AmountType();
                    item.BuyItNowPrice.Value = BINPrice.Value;
                    item.BuyItNowPrice.currencyID = item.Currency;
                }

                if (ReservePrice.HasValue)
                {
                    item.ReservePrice = new ebaySvc.AmountType();
                    item.ReservePrice.Value = ReservePrice.Value;
                    item.ReservePrice.currencyID = item.Currency;
                }
            }

            item.Quantity = Convert.ToInt32(Quantity);
            item.QuantitySpecified = true;

            // Durations from the list lack the prefix and get it back, e.g. "7" becomes "Days_7";
            // "GTC" and already-prefixed values are sent as they are, and a blank duration leaves
            // the item's value alone.
            if (!String.IsNullOrWhiteSpace(Duration))
            {
                if (Duration.Equals("GTC"))
                {
                    item.ListingDuration = Duration;
                }
                else if (Duration.StartsWith("Days_"))
                {
                    item.ListingDuration = Duration;
                }
                else
                {
                    item.ListingDuration = "Days_" + Duration;
                }
            }

            // IsBestOfferEnabled is checked again because IsBestOfferSelected can still hold true
            // after the format or the category changes.
            if (IsBestOfferEnabled && IsBestOfferSelected)
            {
                // An existing BestOfferDetails object is kept as it is; only a newly created one
                // is marked enabled here.
                if (item.BestOfferDetails == null)
                {
                    item.BestOfferDetails = new ebaySvc.BestOfferDetailsType();
                    item.BestOfferDetails.BestOfferEnabled = true;
                    item.BestOfferDetails.BestOfferEnabledSpecified = true;
                }

                // Each amount is sent only when its feature is enabled for the category and a
                // value has been entered.
                if (IsBestOfferAutoAcceptEnabled && BestOfferAutoAcceptAmount.HasValue)
                {
                    item.ListingDetails.BestOfferAutoAcceptPrice = new ebaySvc.AmountType();
                    item.ListingDetails.BestOfferAutoAcceptPrice.Value = BestOfferAutoAcceptAmount.Value;
                    item.ListingDetails.BestOfferAutoAcceptPrice.currencyID = item.Currency;
                }

                if (IsBestOfferAutoDeclineEnabled && BestOfferAutoDeclineAmount.HasValue)
                {
                    item.ListingDetails.MinimumBestOfferPrice = new ebaySvc.AmountType();
                    item.ListingDetails.MinimumBestOfferPrice.Value = BestOfferAutoDeclineAmount.Value;
                    item.ListingDetails.MinimumBestOfferPrice.currencyID = item.Currency;
                }
            }

            // Always sent, so false overwrites an earlier private flag.
            item.PrivateListing = IsPrivate;
            item.PrivateListingSpecified = true;

            // BindingAuction is written only when true; false leaves whatever the item already
            // had.
            if (IsBindingAuction)
            {
                item.ListingDetails.BindingAuction = IsBindingAuction;
                item.ListingDetails.BindingAuctionSpecified = true;
            }

            // CheckoutEnabled follows the same rule: only a true value is written.
            if (IsCheckoutEnabled)
            {
                item.ListingDetails.CheckoutEnabled = IsCheckoutEnabled;
                item.ListingDetails.CheckoutEnabledSpecified = true;
            }

            // The storage location row's Country column must name a CountryCodeType member.
            // Location and PostalCode are copied as they are.
            if (SelectStorageLocationViewModelObj.SelectedStorageLocation != null)
            {
                item.Country = (ebaySvc.CountryCodeType)Enum.Parse(typeof(ebaySvc.CountryCodeType), SelectStorageLocationViewModelObj.SelectedStorageLocation["Country"] as string);
                item.CountrySpecified = true;
            }

            if (SelectStorageLocationViewModelObj.SelectedStorageLocation != null)
            {
                item.Location = SelectStorageLocationViewModelObj.SelectedStorageLocation["Location"] as string;
                item.PostalCode = SelectStorageLocationViewModelObj.SelectedStorageLocation["PostalCode"] as string;
            }
        }

        private void FireEventFixedPriceChanged()
        {
            // Published through the shared EventBus instance with this view model as the sender.
            StartPriceChangedEventObj EventObj = new StartPriceChangedEventObj(this.FixedPrice);
            EventBus<StartPriceChangedEventObj>.Instance.SendMessage(this, EventObj);
        }

        private void FireEventCurrencyChanged()
        {
            CurrencyChangedEventObj EventObj = new CurrencyChangedEventObj(this.SelectedCurrency);
            EventBus<CurrencyChangedEventObj>.Instance.SendMessage(this, EventObj);
        }

        /// <summary>
        /// Orders duration strings numerically, and a value that does not convert to an integer
        /// sorts after every integer. When s1 fails to convert the result is 1, and when only s2
        /// fails it is -1. For example {"30","GTC","7","3"} sorts to {"3","7","30","GTC"}. The
        /// method never returns 0, so equal numbers give -1.
        /// </summary>
        public int Compare(string s1, string s2)
        {
            int intS1;
            try
            {
                intS1 = Convert.ToInt32(s1);
            }
            catch (Exception e)
            {
                return 1;
            }

            int intS2;
            try
            {
                intS2 = Convert.ToInt32(s2);
            }
            catch (Exception e)
            {
                return -1;
            }

            return (intS1 > intS2) ? 1 : -1;
        }
    }
}
