/*
 * Loads rows from the bulk-lister query into AvailableProducts, with any extra condition and
 * parameters given to Initialize appended to the base SQL. Each row becomes a ProductListingCombo.
 * The user ticks rows through ListIt, edits the ticked rows in one pass through a
 * BulkChangeViewModel panel, and submits them. Each submission copies the row's existing listing
 * into a CreateListingViewModel, overwrites it with the row's values and submits it. One
 * CreateListingForSchedulingViewModel is handed to every CreateListingViewModel, and its bulk
 * listing number is reset before each run. Every reload replaces AvailableProducts as a whole, so
 * ticks and bulk edits on the old rows are lost.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;

namespace Main.ViewModel
{
    public class BulkListerViewModel : BaseViewModel
    {
        /// <summary>
        /// Each command below is created the first time its property is read and then reused, so
        /// every binding gets the same instance; only ListThisProductCommand uses its parameter.
        /// </summary>
        private RelayCommand _bulkChangeCommand;
        public RelayCommand BulkChangeCommand
        {
            get
            {
                if (_bulkChangeCommand == null)
                    _bulkChangeCommand = new RelayCommand(p1 => BulkChange());
                return _bulkChangeCommand;
            }
        }

        private RelayCommand _applyBulkChangesCommand;
        public RelayCommand ApplyBulkChangesCommand
        {
            get
            {
                if (_applyBulkChangesCommand == null)
                    _applyBulkChangesCommand = new RelayCommand(p1 => ApplyBulkChanges());
                return _applyBulkChangesCommand;
            }
        }

        private RelayCommand _bulkChangeViewModelObjCloseCommand;
        public RelayCommand BulkChangeViewModelObjCloseCommand
        {
            get
            {
                if (_bulkChangeViewModelObjCloseCommand == null)
                    _bulkChangeViewModelObjCloseCommand = new RelayCommand(p1 => CloseBulkChangeViewModelObj());
                return _bulkChangeViewModelObjCloseCommand;
            }
        }

        private RelayCommand _updateInventoryCountsCommand;
        public RelayCommand UpdateInventoryCountsCommand
        {
            get
            {
                if (_updateInventoryCountsCommand == null)
                    _updateInventoryCountsCommand = new RelayCommand(p1 => UpdateInventoryCounts());
                return _updateInventoryCountsCommand;
            }
        }

        private RelayCommand _showEligibleProductsCommand;
        public RelayCommand ShowEligibleProductsCommand
        {
            get
            {
                if (_showEligibleProductsCommand == null)
                    _showEligibleProductsCommand = new RelayCommand(p1 => ShowEligibleProducts());
                return _showEligibleProductsCommand;
            }
        }

        private RelayCommand _selectAllCommand;
        public RelayCommand SelectAllCommand
        {
            get
            {
                if (_selectAllCommand == null)
                    _selectAllCommand = new RelayCommand(p1 => SelectAll());
                return _selectAllCommand;
            }
        }

        private RelayCommand _unselectAllCommand;
        public RelayCommand UnselectAllCommand
        {
            get
            {
                if (_unselectAllCommand == null)
                    _unselectAllCommand = new RelayCommand(p1 => UnselectAll());
                return _unselectAllCommand;
            }
        }

        private RelayCommand _listAllSelectedCommand;
        public RelayCommand ListAllSelectedCommand
        {
            get
            {
                if (_listAllSelectedCommand == null)
                    _listAllSelectedCommand = new RelayCommand(p1 => ListAllSelected());
                return _listAllSelectedCommand;
            }
        }

        private RelayCommand _listThisProductCommand;
        public RelayCommand ListThisProductCommand
        {
            get
            {
                // The parameter is cast with as, so anything that is not a ProductListingCombo
                // arrives as null and ListThisProduct shows an error message instead of
                // submitting.
                if (_listThisProductCommand == null)
                    _listThisProductCommand = new RelayCommand(p1 => ListThisProduct(p1 as ProductListingCombo));
                return _listThisProductCommand;
            }
        }

        /// <summary>
        /// Set by BulkChange and read by ApplyBulkChanges without a null check, so the panel must
        /// be opened before changes are applied.
        /// </summary>
        private BulkChangeViewModel _bulkChangeViewModelObj;
        public BulkChangeViewModel BulkChangeViewModelObj
        {
            get
            {
                return this._bulkChangeViewModelObj;
            }
            set
            {
                SetNotifyingProperty(() => this.BulkChangeViewModelObj, ref this._bulkChangeViewModelObj, value);
            }
        }

        /// <summary>
        /// Holds the name of a Visibility value as a string: Collapsed at construction and after
        /// closing, Visible while the bulk change panel is open.
        /// </summary>
        private string _bulkChangeViewModelObjVisibility;
        public string BulkChangeViewModelObjVisibility
        {
            get
            {
                return this._bulkChangeViewModelObjVisibility;
            }
            set
            {
                SetNotifyingProperty(() => this.BulkChangeViewModelObjVisibility, ref this._bulkChangeViewModelObjVisibility, value);
            }
        }

        private MyObservableCollection<ProductListingCombo> _availableProducts;
        public MyObservableCollection<ProductListingCombo> AvailableProducts
        {
            get
            {
                return this._availableProducts;
            }
            private set
            {
                // NumOfProducts has no backing field and is computed from this collection, so its
                // change is raised together with the collection's.
                if (this._availableProducts != value)
                {
                    this._availableProducts = value;
                    this.OnPropertyChanged("AvailableProducts");
                    this.OnPropertyChanged("NumOfProducts");
                }
            }
        }

        public int NumOfProducts
        {
            get
            {
                // A null collection counts as 0 products rather than throwing.
                if (this.AvailableProducts == null)
                {
                    return 0;
                }
                else
                {
                    return this.AvailableProducts.Count;
                }
            }
        }

        /// <summary>
        /// Extra condition appended with AND to the bulk-lister SQL. Only ShowProducts uses it and
        /// its parameter values; ShowEligibleProducts ignores both.
        /// </summary>
        private string _sqlCondition;
        private List<Object> _parameterValues;

        /// <summary>
        /// Backing field for the scheduling view model that every submission shares; it holds the
        /// bulk listing number.
        /// </summary>
        CreateListingForSchedulingViewModel ut;
        public CreateListingForSchedulingViewModel CreateListingForSchedulingViewModelObj { get => ut; set => ut = value; }
        public BulkListerViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Bulk Lister";

            // Created once and kept for this view model's lifetime; Cleanup releases it.
            CreateListingForSchedulingViewModelObj = new CreateListingForSchedulingViewModel(this, true);

            AvailableProducts = new MyObservableCollection<ProductListingCombo>();

            BulkChangeViewModelObjVisibility = Visibility.Collapsed.ToString();
        }

        public override void Cleanup()
        {
            // The base is cleaned up first, then each owned child. BulkChangeViewModelObj stays
            // null until BulkChange runs, hence its check.
            base.Cleanup();
            if (this.CreateListingForSchedulingViewModelObj != null)
            {
                this.CreateListingForSchedulingViewModelObj.Cleanup();
            }
            if (this.BulkChangeViewModelObj != null)
            {
                this.BulkChangeViewModelObj.Cleanup();
            }
        }

        internal void Initialize(String sqlCondition, List<Object> parameterValues)
        {
            // Null or whitespace becomes an empty string, which makes ShowProducts skip the AND
            // clause. For example, "   " becomes "", and the base query runs unfiltered.
            if (String.IsNullOrWhiteSpace(sqlCondition))
                sqlCondition = String.Empty;
            this._sqlCondition = sqlCondition.Trim();
            // The parameter values are stored and passed to ExecuteSelectSQLWithParameterValues by
            // ShowProducts.
            this._parameterValues = parameterValues;
            ShowProducts();
        }

        private void ShowProducts(bool removeMessage = true)
        {
            // Clears any earlier status message by default.
            if (removeMessage)
                this.Message = null;
            String sqlToDisplayBulkListableProducts = DbManager.GetBulkListerViewSQL();
            // The condition is joined with " AND ", so the base SQL must already end in a
            // condition that AND can extend.
            if (!String.IsNullOrEmpty(_sqlCondition))
                sqlToDisplayBulkListableProducts += " AND " + _sqlCondition;
            DataTable dtBulkListableProducts = DbManager.ExecuteSelectSQLWithParameterValues(sqlToDisplayBulkListableProducts, _parameterValues);

            ProcessProducts(dtBulkListableProducts);
        }

        private void BulkChange()
        {
            // An open panel is closed through its own CloseCommand before a fresh
            // BulkChangeViewModel replaces it, so choices never carry over from the previous
            // opening.
            if (this.BulkChangeViewModelObj != null)
            {
                this.BulkChangeViewModelObj.CloseCommand.Execute(null);
            }
            this.BulkChangeViewModelObj = new BulkChangeViewModel(this);
            this.BulkChangeViewModelObjVisibility = Visibility.Visible.ToString();
        }

        /// <summary>
        /// Only ticked rows change. Each field changes only when its Change flag is set, and
        /// selection fields also need a non-null selection. Seller account is set before the
        /// profile checks, so a row moved to a new account in this pass is matched against that new
        /// account.
        /// </summary>
        private void ApplyBulkChanges()
        {
            foreach (ProductListingCombo cplc in AvailableProducts)
            {
                if (!cplc.ListIt)
                    continue;
                if (this.BulkChangeViewModelObj.ChangeListingType && this.BulkChangeViewModelObj.SelectedListingType != null)
                {
                    cplc.ListingType = this.BulkChangeViewModelObj.SelectedListingType;
                }
                if (this.BulkChangeViewModelObj.ChangeSellerAccount && this.BulkChangeViewModelObj.SelectedSellerAccount != null)
                {
                    // The selected seller account is a keyed record; its "UserID" entry read as a
                    // string becomes the row's seller account.
                    cplc.SelectedSellerAccount = this.BulkChangeViewModelObj.SelectedSellerAccount["UserID"] as String;
                }
                if (this.BulkChangeViewModelObj.ChangeFixedPrice)
                {
                    // The four prices all go through ApplyAmountChangeOption, so each can be added
                    // to, scaled by a percentage or replaced, depending on the option chosen for
                    // it.
                    cplc.FixedPrice = ApplyAmountChangeOption(cplc.FixedPrice, this.BulkChangeViewModelObj.FixedPrice, this.BulkChangeViewModelObj.SelectedChangeAmountOptionForFixedPrice);
                }
                if (this.BulkChangeViewModelObj.ChangeStartPrice)
                {
                    cplc.StartPrice = ApplyAmountChangeOption(cplc.StartPrice, this.BulkChangeViewModelObj.StartPrice, this.BulkChangeViewModelObj.SelectedChangeAmountOptionForStartPrice);
                }
                if (this.BulkChangeViewModelObj.ChangeBINPrice)
                {
                    cplc.BuyItNowPrice = ApplyAmountChangeOption(cplc.BuyItNowPrice, this.BulkChangeViewModelObj.BINPrice, this.BulkChangeViewModelObj.SelectedChangeAmountOptionForBINPrice);
                }
                if (this.BulkChangeViewModelObj.ChangeReservePrice)
                {
                    cplc.ReservePrice = ApplyAmountChangeOption(cplc.ReservePrice, this.BulkChangeViewModelObj.ReservePrice, this.BulkChangeViewModelObj.SelectedChangeAmountOptionForReservePrice);
                }
                if (this.BulkChangeViewModelObj.ChangeDuration && this.BulkChangeViewModelObj.SelectedDuration != null)
                {
                    cplc.SelectedDuration = this.BulkChangeViewModelObj.SelectedDuration;
                }
                if (this.BulkChangeViewModelObj.ChangeQuantity)
                {
                    cplc.QuantityToList = this.BulkChangeViewModelObj.Quantity;
                }
                if (this.BulkChangeViewModelObj.ChangeCategory)
                {
                    cplc.Category = this.BulkChangeViewModelObj.Category;
                }
                // A profile is applied only to rows whose site and seller account match the
                // profile's own. For example, with a payment profile for site US and user A, a
                // ticked row on site UK keeps its current PaymentProfileID.
                SiteCodeType siteID;
                String eBayUserID;
                if (this.BulkChangeViewModelObj.ChangePaymentProfile && this.BulkChangeViewModelObj.SelectedPaymentProfile != null)
                {
                    // Enum.Parse throws if SiteID is not a SiteCodeType name. The exception leaves
                    // the loop, and rows already processed keep their changes.
                    siteID = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), this.BulkChangeViewModelObj.SelectedPaymentProfile["SiteID"] as String);
                    eBayUserID = this.BulkChangeViewModelObj.SelectedPaymentProfile["eBayUserID"] as String;
                    if (cplc.Site.Equals(siteID) && cplc.SelectedSellerAccount.Equals(eBayUserID))
                    {
                        cplc.PaymentProfileID = Convert.ToInt64(this.BulkChangeViewModelObj.SelectedPaymentProfile["ProfileID"]);
                    }
                }
                if (this.BulkChangeViewModelObj.ChangeShippingProfile && this.BulkChangeViewModelObj.SelectedShippingProfile != null)
                {
                    siteID = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), this.BulkChangeViewModelObj.SelectedShippingProfile["SiteID"] as String);
                    eBayUserID = this.BulkChangeViewModelObj.SelectedShippingProfile["eBayUserID"] as String;
                    if (cplc.Site.Equals(siteID) && cplc.SelectedSellerAccount.Equals(eBayUserID))
                    {
                        cplc.ShippingProfileID = Convert.ToInt64(this.BulkChangeViewModelObj.SelectedShippingProfile["ProfileID"]);
                    }
                }
                if (this.BulkChangeViewModelObj.ChangeReturnPolicyProfile && this.BulkChangeViewModelObj.SelectedReturnPolicyProfile != null)
                {
                    siteID = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), this.BulkChangeViewModelObj.SelectedReturnPolicyProfile["SiteID"] as String);
                    eBayUserID = this.BulkChangeViewModelObj.SelectedReturnPolicyProfile["eBayUserID"] as String;
                    if (cplc.Site.Equals(siteID) && cplc.SelectedSellerAccount.Equals(eBayUserID))
                    {
                        cplc.ReturnPolicyProfileID = Convert.ToInt64(this.BulkChangeViewModelObj.SelectedReturnPolicyProfile["ProfileID"]);
                    }
                }
            }
            // The panel is hidden even when no row was ticked.
            CloseBulkChangeViewModelObj();
        }

        private void CloseBulkChangeViewModelObj()
        {
            // Closing only hides the panel; the object stays, and the next BulkChange closes it
            // through its CloseCommand.
            if (this.BulkChangeViewModelObj != null)
            {
                this.BulkChangeViewModelObjVisibility = Visibility.Collapsed.ToString();
            }
        }

        private void UpdateInventoryCounts()
        {
            // Every loaded product is processed, ticked or not. A product with no row from
            // GetProductByID is skipped silently.
            foreach (ProductListingCombo cplc in AvailableProducts)
            {
                DataTable dtProducts = DbManager.GetProductByID(cplc.ProductID, null, null);
                if (dtProducts != null && dtProducts.Rows.Count > 0)
                {
                    Message = new InfoMessageType(String.Format("Computing Inventory Counts for product: '{0}'. Please stand by...", cplc.ProductTitle));
                    // The inventory is recalculated for the ProductID read from the first returned
                    // row, not from the combo.
                    BLManager.CalculateInventoryForLatestVersionOfProduct((dtProducts.Rows[0]["ProductID"] as Nullable<Int64>).Value);
                }
            }
            // The reload replaces AvailableProducts, so ticks and bulk edits are lost. It also
            // drops the condition given to Initialize.
            ShowEligibleProducts();
        }

        private void ShowEligibleProducts()
        {
            Message = new InfoMessageType("Computing. Please stand by...");
            // The Inventory table's prefix qualifies QtyAvailableToList, so only rows with at
            // least one unit available to list are shown.
            String invTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Inventory);
            String sqlToDisplayEligibleProducts = DbManager.GetBulkListerViewSQL() + " AND " + invTablePrefix + ".QtyAvailableToList > 0";
            DataTable dtBulkListableProducts = DbManager.ExecuteSelectSQL(sqlToDisplayEligibleProducts, null, null, null);

            ProcessProducts(dtBulkListableProducts);

            Message = null;
        }

        private void SelectAll()
        {
            foreach (ProductListingCombo cplc in AvailableProducts)
            {
                cplc.ListIt = true;
            }
        }

        private void UnselectAll()
        {
            foreach (ProductListingCombo cplc in AvailableProducts)
            {
                cplc.ListIt = false;
            }
        }

        private void ListAllSelected()
        {
            // make sure at least one is selected
            Int32 numSelected = 0;
            foreach (ProductListingCombo cplc in AvailableProducts)
            {
                if (cplc.ListIt)
                {
                    numSelected++;
                }
            }

            if (numSelected == 0)
            {
                Message = new ErrorMessageType("Please select at least one product to list.");
                return;
            }

            // loop through items
            Message = new InfoMessageType(numSelected + " products selected for Listing. Submitting. Please stand by...");
            Int32 numSubmissionErrors = 0;
            // The number is reset once per run and advanced only after a successful submission, so
            // a failed row does not advance it. Example: with three ticked rows where the second
            // fails, it advances twice and the message reads "1 products could not be submitted."
            this.CreateListingForSchedulingViewModelObj.ResetBulkListingNumber();
            foreach (ProductListingCombo cplc in AvailableProducts)
            {
                if (!cplc.ListIt)
                    continue;

                Boolean wasListingSuccessful = this.CreateNewListingFromSpecifiedListing(cplc);

                if (wasListingSuccessful)
                {
                    this.CreateListingForSchedulingViewModelObj.IncrementBulkListingNumber();
                }
                else
                {
                    numSubmissionErrors++;
                }
            }

            if (numSubmissionErrors > 0)
            {
                Message = new ErrorMessageType(numSubmissionErrors + " products could not be submitted.");
            }
            else
            {
                Message = new InfoMessageType("All products submitted successfully.");
            }
        }

        private void ListThisProduct(ProductListingCombo productListingCombo)
        {
            if (productListingCombo == null)
            {
                Message = new ErrorMessageType("Please select a product first.");
                return;
            }

            // The number is reset so a single listing starts its own count. The outcome reaches
            // the user only through the row's SubmissionStatus and HasSubmissionError.
            this.CreateListingForSchedulingViewModelObj.ResetBulkListingNumber();
            Boolean wasListingSuccessful = this.CreateNewListingFromSpecifiedListing(productListingCombo);
        }

        private Boolean CreateNewListingFromSpecifiedListing(ProductListingCombo productListingCombo)
        {
            // HasSubmissionError is null while submitting, 0 after success and 1 after failure;
            // SubmissionStatus carries the matching text.
            productListingCombo.HasSubmissionError = null;
            productListingCombo.SubmissionStatus = "Submitting...";
            String resultIndicatingFailure = String.Empty;
            CreateListingViewModel clvm = new CreateListingViewModel(this);
            try
            {
                // Duplicate mode loads the row's existing listing by ListingID. The row's edited
                // values then overwrite the copy's fields.
                clvm.Initialize(ListingModesEnum.Duplicate, productListingCombo.ListingID);
                // Polls every 100 ms on the calling thread with no time limit, so it continues
                // only once initialization reports completion.
                while (!clvm.IsInitializationCompleted)
                {
                    System.Threading.Thread.Sleep(100);
                }
                clvm.SelectSiteAndSellerAccountViewModelObj.eBayUserID = productListingCombo.SelectedSellerAccount;
                // ListingType is compared with enum names. Any other value leaves the format the
                // copied listing already had.
                if (productListingCombo.ListingType == ListingTypeCodeType.Chinese.ToString())
                {
                    clvm.SelectFormatAndPricingViewModelObj.IsAuction = true;
                }
                else if (productListingCombo.ListingType == ListingTypeCodeType.FixedPriceItem.ToString())
                {
                    clvm.SelectFormatAndPricingViewModelObj.IsFixedPrice = true;
                }
                // The row holds prices as decimals, but the pricing view model takes doubles.
                clvm.SelectFormatAndPricingViewModelObj.FixedPrice = Convert.ToDouble(productListingCombo.FixedPrice);
                clvm.SelectFormatAndPricingViewModelObj.StartPrice = Convert.ToDouble(productListingCombo.StartPrice);
                clvm.SelectFormatAndPricingViewModelObj.BINPrice = Convert.ToDouble(productListingCombo.BuyItNowPrice);
                clvm.SelectFormatAndPricingViewModelObj.ReservePrice = Convert.ToDouble(productListingCombo.ReservePrice);
                clvm.SelectFormatAndPricingViewModelObj.Quantity = productListingCombo.QuantityToList;
                clvm.SelectFormatAndPricingViewModelObj.Duration = productListingCombo.SelectedDuration;
                clvm.SelectCategoryViewModelObj.SelectedCategoryID = productListingCombo.Category;
                clvm.SelectPaymentProfileViewModelObj.SetProfileID(productListingCombo.PaymentProfileID);
                clvm.SelectShippingProfileViewModelObj.SetProfileID(productListingCombo.ShippingProfileID);
                clvm.SelectReturnPolicyProfileViewModelObj.SetProfileID(productListingCombo.ReturnPolicyProfileID);

                // Sharing the scheduling view model lets each submission see and advance the same
                // bulk listing number.
                clvm.CreateListingForSchedulingViewModelObj = this.CreateListingForSchedulingViewModelObj;
                // A failed start records the view model's message. The first submission error, if
                // any, then overrides it; otherwise an Error or Warning message does. A Warning
                // therefore marks the row as failed even when submission went through.
                if (!clvm.StartSubmitListing())
                {
                    resultIndicatingFailure = clvm.Message.Content;
                }
                // if listing submission to eBay fails
                if (clvm.CreateListingSubmissionResultsViewModelObj != null && !String.IsNullOrWhiteSpace(clvm.CreateListingSubmissionResultsViewModelObj.MessageCollection.GetFirstErrorMessage))
                {
                    resultIndicatingFailure = clvm.CreateListingSubmissionResultsViewModelObj.MessageCollection.GetFirstErrorMessage;
                }
                else if (clvm.Message != null && (clvm.Message.MessageType == MessageTypeEnum.Error || clvm.Message.MessageType == MessageTypeEnum.Warning))
                {
                    resultIndicatingFailure = clvm.Message.Content;
                }

                if (String.IsNullOrWhiteSpace(resultIndicatingFailure))
                {
                    productListingCombo.HasSubmissionError = 0;
                    productListingCombo.SubmissionStatus = "Submitted successfully";
                }
                else
                {
                    productListingCombo.HasSubmissionError = 1;
                    productListingCombo.SubmissionStatus = resultIndicatingFailure;
                }
            }
            finally
            {
                // The listing view model is closed even when an exception escapes. The exception
                // still reaches the caller and stops a bulk run partway through.
                clvm.CloseCommand.Execute(null);
            }

            // True exactly when no failure text was collected.
            return String.IsNullOrWhiteSpace(resultIndicatingFailure);
        }

        private void ProcessProducts(DataTable dtBulkListableProducts)
        {
            // The collection is built fully and then assigned at once, so bindings see a single
            // replacement rather than one change per row.
            MyObservableCollection<ProductListingCombo> availableProducts = new MyObservableCollection<ProductListingCombo>();

            ProductListingCombo cplc;
            foreach (DataRow dr in dtBulkListableProducts.Rows)
            {
                cplc = new ProductListingCombo();
                cplc.ProductTitle = dr["Title"] as String;
                // ProductID, the stock counts and ListingID are not guarded; a DBNull in any of
                // them throws and aborts the whole load, leaving the previous AvailableProducts in
                // place.
                cplc.ProductID = Convert.ToInt64(dr["ProductID"]);
                cplc.QtyInStock = Convert.ToInt32(dr["QtyInStock"]);
                cplc.QtyAvailableToList = Convert.ToInt32(dr["QtyAvailableToList"]);
                cplc.ListingID = Convert.ToInt64(dr["ListingID"]);
                cplc.ListingType = Convert.ToString(dr["ListingType"]);
                cplc.ListingStatus = Convert.ToString(dr["ListingStatus"]);

                // Enum.Parse throws for a Site value that is not a SiteCodeType name, which also
                // aborts the load.
                cplc.Site = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), Convert.ToString(dr["Site"]));
                try
                {
                    // Both prices are read from the StartPrice column. Convert.ToDecimal throws on
                    // DBNull, so a missing value sets both to 0.
                    cplc.FixedPrice = Convert.ToDecimal(dr["StartPrice"]);
                    cplc.StartPrice = Convert.ToDecimal(dr["StartPrice"]);
                }
                catch (Exception)
                {
                    cplc.FixedPrice = 0;
                    cplc.StartPrice = 0;
                }
                try
                {
                    // DBNull leaves the property at its default. Only a value that fails to
                    // convert is forced to 0.
                    if (dr["BuyItNowPrice"] != DBNull.Value)
                    {
                        cplc.BuyItNowPrice = Convert.ToDecimal(dr["BuyItNowPrice"]);
                    }
                }
                catch (Exception)
                {
                    cplc.BuyItNowPrice = 0;
                }
                try
                {
                    if (dr["ReservePrice"] != DBNull.Value)
                    {
                        cplc.ReservePrice = Convert.ToDecimal(dr["ReservePrice"]);
                    }
                }
                catch (Exception)
                {
                    cplc.ReservePrice = 0;
                }
                // A DBNull account becomes null through the as cast.
                cplc.SelectedSellerAccount = dr["eBayUserID"] as String;
                try
                {
                    // A missing or non-numeric quantity becomes 0.
                    cplc.QuantityToList = Convert.ToInt32(dr["Quantity"]);
                }
                catch (Exception)
                {
                    cplc.QuantityToList = 0;
                }
                try
                {
                    // The "Days_" prefix is stripped, so "Days_7" becomes "7" and a value without
                    // the prefix is kept unchanged. Convert.ToString turns DBNull into "" rather
                    // than null.
                    cplc.SelectedDuration = Convert.ToString(dr["ListingDuration"]);
                    cplc.SelectedDuration = cplc.SelectedDuration.Replace("Days_", "");
                }
                catch (Exception)
                {
                    cplc.SelectedDuration = null;
                }
                try
                {
                    cplc.Category = Convert.ToString(dr["PrimaryCategoryID"]);
                }
                catch (Exception)
                {
                    cplc.Category = string.Empty;
                }

                try
                {
                    // The three profile IDs follow the same pattern: DBNull leaves the default,
                    // and a failed conversion sets 0.
                    if (dr["PaymentProfileID"] != DBNull.Value)
                    {
                        cplc.PaymentProfileID = Convert.ToInt64(dr["PaymentProfileID"]);
                    }
                }
                catch (Exception)
                {
                    cplc.PaymentProfileID = 0;
                }
                try
                {
                    if (dr["ShippingProfileID"] != DBNull.Value)
                    {
                        cplc.ShippingProfileID = Convert.ToInt64(dr["ShippingProfileID"]);
                    }
                }
                catch (Exception)
                {
                    cplc.ShippingProfileID = 0;
                }
                try
                {
                    if (dr["ReturnProfileID"] != DBNull.Value)
                    {
                        cplc.ReturnPolicyProfileID = Convert.ToInt64(dr["ReturnProfileID"]);
                    }
                }
                catch (Exception)
                {
                    cplc.ReturnPolicyProfileID = 0;
                }

                availableProducts.Add(cplc);
            }
            AvailableProducts = availableProducts;
            this.OnPropertyChanged("NumOfProducts");
        }

        /// <summary>
        /// Options are matched against the first two entries of AvailableChangeAmountOptions; any
        /// other option replaces the amount with the delta. For amount 20 and delta 10: option 0
        /// gives 30, option 1 gives 20 × 110 / 100 = 22, and any other option gives 10. With option
        /// 1, a delta of −25 takes 20 to 15.
        /// </summary>
        static internal Decimal ApplyAmountChangeOption(Decimal amount, Decimal deltaAmount, String selectedChangeAmountOption)
        {
            Decimal newAmount = 0;
            if (selectedChangeAmountOption.Equals(BulkChangeViewModel.AvailableChangeAmountOptions[0]))
            {
                newAmount = amount + deltaAmount;
            }
            else if (selectedChangeAmountOption.Equals(BulkChangeViewModel.AvailableChangeAmountOptions[1]))
            {
                // The percentage is computed in double and converted back, so the result can carry
                // binary rounding that decimal arithmetic would not.
                newAmount = Convert.ToDecimal(Convert.ToDouble(amount) * (Convert.ToDouble(100 + deltaAmount) / 100d));
            }
            else
            {
                newAmount = deltaAmount;
            }
            return newAmount;
        }
    }
}
