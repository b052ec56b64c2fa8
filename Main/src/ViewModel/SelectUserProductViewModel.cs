/*
 * Lets the user pick a product from a database-backed list, shows it in an embedded product
 * editor, and copies the editor's fields onto an eBay item. BuildListOfAvailableProducts loads the
 * products, puts a ProductID 0 row for creating a new product first, and then sets
 * RealSelectedProductID. That setter selects the latest revision of the requested ID in the main
 * list and, when the requested ID is an older revision, the matching row of a second list of older
 * versions. Each change to either selection reinitializes the one shared editor with the chosen
 * ProductID, editable for the main list and view-only for an older version, and publishes a
 * UserProductSelectedEventObj on the event bus. A hide-no-quantity setting read from the database
 * filters the product query and is reread on every refresh, including after the preferences dialog
 * closes.
 */
using Common;
using Main.DataObject;
using Main.Helper;
using System;
using System.Data;
using System.Windows;

namespace Main.ViewModel
{
    public class SelectUserProductViewModel : BaseViewModel
    {
        /// <summary>
        /// Created lazily by the getter below. Executing it calls RefreshListOfProducts with its
        /// default ID of 0, which rebuilds the list and reselects whatever is currently selected.
        /// </summary>
        RelayCommand _refreshProductsCommand;

        public RelayCommand RefreshProductsCommand
        {
            get
            {
                // Built on first read, so every binding gets the same instance; the command
                // parameter is ignored.
                if (_refreshProductsCommand == null)
                    _refreshProductsCommand = new RelayCommand((p1) => RefreshListOfProducts());

                return _refreshProductsCommand;
            }
        }

        /// <summary>
        /// Opens the preferences dialog; the list is refreshed when that dialog asks to close.
        /// </summary>
        RelayCommand _changeSettingsCommand;

        public RelayCommand ChangeSettingsCommand
        {
            get
            {
                if (_changeSettingsCommand == null)
                    _changeSettingsCommand = new RelayCommand((p1) => ChangeSettings());

                return _changeSettingsCommand;
            }
        }

        /// <summary>
        /// Editor shared by every selection in this view. It is created in the constructor and only
        /// reinitialized with a new ProductID afterwards, never replaced, so the selection setters
        /// can dereference it without a null check.
        /// </summary>
        ProductEditorViewModel _productEditorViewModelObj;

        public ProductEditorViewModel ProductEditorViewModelObj
        {
            get
            {
                return _productEditorViewModelObj;
            }
            private set
            {
                SetNotifyingProperty(() => this.ProductEditorViewModelObj, ref _productEditorViewModelObj, value);

                // The visibility string below is derived from this property, so bindings must be
                // told that it changed too.
                OnPropertyChanged("ProductEditorViewModelObjVisibility");
            }
        }

        /// <summary>
        /// Returns the Visibility enum name as a string for the view to bind to. The private setter
        /// is used only in the constructor, so from then on this is "Visible".
        /// </summary>
        public string ProductEditorViewModelObjVisibility
        {
            get
            {
                if (ProductEditorViewModelObj != null)
                    return Visibility.Visible.ToString();
                else
                    return Visibility.Collapsed.ToString();
            }
        }

        DataView _availableProducts;
        public DataView AvailableProducts
        {
            get { return _availableProducts; }
            set
            {
                LogManager.LogDebug("SelectUserProductViewModel() setter AvailableProducts called.");

                // Clears the selection before swapping lists so a row from the previous table is
                // not left selected. If a row was selected, the SelectedProduct setter then
                // reinitializes the editor with ID 0, clears the older-version list and publishes
                // the change.
                SelectedProduct = null;
                SetNotifyingProperty(() => this.AvailableProducts, ref _availableProducts, value);
            }
        }

        DataRowView _selectedProduct;

        public DataRowView SelectedProduct
        {
            get { return _selectedProduct; }
            set
            {
                // Setting the same row again does nothing, so the editor is not reloaded and no
                // duplicate event is sent.
                if (_selectedProduct != value)
                {
                    // A null selection maps to ID 0, the same ID as the "<Create new product>"
                    // row, so both cases initialize the editor with 0.
                    long productId = value != null ? Convert.ToInt64(value["ProductID"]) : 0;

                    LogManager.LogDebug("SelectUserProductViewModel() setter SelectedProduct called with currentProductID: " + productId);

                    // Stored before the editor and older-version list are updated, because
                    // BuildAvailableOlderVersionsOfSelectedProduct reads SelectedProduct.
                    SetNotifyingProperty(() => this.SelectedProduct, ref _selectedProduct, value);

                    this.ProductEditorViewModelObj.Initialize(productId);

                    ProductEditorViewModelObj.RenderingMode = ProductViewRenderingModeEnum.EditAllowed;

                    LogManager.LogDebug("Calling BuildAvailableOlderVersionsOfSelectedProduct()");

                    // Rebuilding the older-version list clears
                    // SelectedOlderVersionOfSelectedProduct through its setter. If an older
                    // version was selected, that setter initializes the editor again with this
                    // same latest ID and publishes its own event before the one below.
                    BuildAvailableOlderVersionsOfSelectedProduct();

                    // Publishes only after the editor and older-version list are up to date.
                    FireUserProductSelected();
                }
            }
        }

        /// <summary>
        /// Starts true and keeps its current value when the stored setting is missing, blank or not
        /// a boolean string. It is passed to GetAllProducts as the filter flag and drives
        /// ShowingProductsWithQtyATLGTZeroVisibility.
        /// </summary>
        bool _hideProductsWithNoQtyAvailableToList = true;

        /// <summary>
        /// A built older-version list always holds the "&lt;None&gt;" row, so this is Visible
        /// whenever the database reported older IDs for the selected product.
        /// </summary>
        public string ShowOlderVersionsOfProductVisibility
        {
            get
            {
                if (AvailableOlderVersionsOfSelectedProduct != null && AvailableOlderVersionsOfSelectedProduct.Count > 0)
                    return Visibility.Visible.ToString();
                else
                    return Visibility.Collapsed.ToString();
            }
        }

        DataView _availableOlderVersionsOfSelectedProduct;

        public DataView AvailableOlderVersionsOfSelectedProduct
        {
            get { return _availableOlderVersionsOfSelectedProduct; }
            private set
            {
                // Reassigning the same view does nothing, so an older-version selection survives a
                // no-op update.
                if (_availableOlderVersionsOfSelectedProduct != value)
                {
                    LogManager.LogDebug("SelectUserProductViewModel() setter AvailableOlderVersionsOfSelectedProduct");

                    // If an older version was selected, clearing it makes that setter reload the
                    // latest version, editable, before the list is swapped.
                    SelectedOlderVersionOfSelectedProduct = null;
                    SetNotifyingProperty(() => this.AvailableOlderVersionsOfSelectedProduct, ref _availableOlderVersionsOfSelectedProduct, value);

                    // This visibility depends on the list's row count, so bindings must be told it
                    // changed.
                    OnPropertyChanged("ShowOlderVersionsOfProductVisibility");
                }
            }
        }

        DataRowView _selectedOlderVersionOfSelectedProduct;

        public DataRowView SelectedOlderVersionOfSelectedProduct
        {
            get { return _selectedOlderVersionOfSelectedProduct; }
            set
            {
                if (_selectedOlderVersionOfSelectedProduct != value)
                {
                    LogManager.LogDebug("Setter SelectedOlderVersionOfSelectedProduct called");

                    SetNotifyingProperty(() => this.SelectedOlderVersionOfSelectedProduct, ref _selectedOlderVersionOfSelectedProduct, value);

                    // ID 0 is the "<None>" row. Choosing it, or clearing the selection, reloads
                    // the main selection in edit mode instead of showing an older revision.
                    if (_selectedOlderVersionOfSelectedProduct != null && Convert.ToInt64(_selectedOlderVersionOfSelectedProduct["ProductID"]) > 0)
                    {
                        LogManager.LogDebug("Setter SelectedOlderVersionOfSelectedProduct initializing editor with older version ProductID: " + Convert.ToInt64(_selectedOlderVersionOfSelectedProduct["ProductID"]));

                        this.ProductEditorViewModelObj.Initialize(Convert.ToInt64(_selectedOlderVersionOfSelectedProduct["ProductID"]));
                        // Older revisions are shown read-only; only the main-list selection is
                        // editable.
                        ProductEditorViewModelObj.RenderingMode = ProductViewRenderingModeEnum.ViewOnly;
                    }
                    else
                    {
                        // Uses the backing field directly; with no main selection the editor gets
                        // ID 0.
                        LogManager.LogDebug("Setter SelectedOlderVersionOfSelectedProduct initializing editor with latest version ProductID: " + ((_selectedProduct != null) ? Convert.ToInt64(_selectedProduct["ProductID"]) : 0));

                        this.ProductEditorViewModelObj.Initialize((_selectedProduct != null) ? Convert.ToInt64(_selectedProduct["ProductID"]) : 0);
                        ProductEditorViewModelObj.RenderingMode = ProductViewRenderingModeEnum.EditAllowed;
                    }

                    FireUserProductSelected();
                }
            }
        }

        /// <summary>
        /// Visible while products with no quantity available are hidden, so the view can show that
        /// the list is filtered.
        /// </summary>
        public string ShowingProductsWithQtyATLGTZeroVisibility
        {
            get
            {
                if (_hideProductsWithNoQtyAvailableToList)
                    return Visibility.Visible.ToString();
                else
                    return Visibility.Collapsed.ToString();
            }
        }
        
        /// <summary>
        /// ID the user is actually looking at: a selected older version with ID above 0 wins, then
        /// the main selection, else 0. Example: main row 12 with older row 7 gives 7; main row 12
        /// with "&lt;None&gt;" (ID 0) gives 12.
        /// </summary>
        internal long RealSelectedProductID
        {
            get
            {
                if (this.SelectedOlderVersionOfSelectedProduct != null && Convert.ToInt64(SelectedOlderVersionOfSelectedProduct["ProductID"]) > 0)
                    return Convert.ToInt64(SelectedOlderVersionOfSelectedProduct["ProductID"]); 
                else if (this.SelectedProduct != null)
                    return Convert.ToInt64(SelectedProduct["ProductID"]);
                else
                    return 0;
            }
            set
            {
                LogManager.LogDebug("RealSelectedProductID being set to: " + value);

                // Accepts any revision. It first selects the latest revision in the main list,
                // then tries the given ID in that product's older-version list. Example: setting 7
                // whose latest revision is 12 selects row 12, which builds 12's older list, then
                // selects row 7 there.
                long latestProductID = DbManager.GetLatestRevisionOfProduct(value);

                LogManager.LogDebug("Found latestProductID: " + latestProductID + " for ProductID: " + value);

                bool found = false;
                
                if (_availableProducts != null && _availableProducts.Count > 0)
                {
                    foreach (DataRowView drv in _availableProducts)
                    {
                        if (Convert.ToInt64(drv["ProductID"]) == latestProductID)
                        {
                            LogManager.LogDebug("latestProductID: " + latestProductID + " found in _availableProducts list, ");

                            // Assigning SelectedProduct rebuilds
                            // AvailableOlderVersionsOfSelectedProduct, which the second search
                            // below needs.
                            this.SelectedProduct = drv;
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        // Latest revision not listed, for instance filtered out by the quantity
                        // setting; the cleared selection puts the editor on ID 0.
                        this.SelectedProduct = null;
                    }
                }
                else
                {
                    this.SelectedProduct = null;
                }

                LogManager.LogDebug("SelectUserProductViewModel() setter RealSelectedProductID with latest version latestProductID: " + latestProductID + " was " + ((found) ? "found" : "not found"));

                // If the latest revision is not in the main list, there is no older-version list
                // to search, so the search stops here.
                if (!found) return;

                // The flag is reused for the older-version search, so it has to start false again.
                found = false;

                // A value of 0, an empty older list or an ID not found there, such as the latest
                // ID itself, leaves the older selection cleared, so the editor shows the editable
                // latest version.
                if (value > 0 && _availableOlderVersionsOfSelectedProduct != null && _availableOlderVersionsOfSelectedProduct.Count > 0)
                {
                    foreach (DataRowView drv in _availableOlderVersionsOfSelectedProduct)
                    {
                        if (Convert.ToInt64(drv["ProductID"]) == value)
                        {
                            this.SelectedOlderVersionOfSelectedProduct = drv;
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        this.SelectedOlderVersionOfSelectedProduct = null;
                    }
                }
                else
                {
                    this.SelectedOlderVersionOfSelectedProduct = null;
                }

                LogManager.LogDebug("SelectUserProductViewModel() setter RealSelectedProductID with older version ProductID: " + value + " was " + ((found) ? "found" : "not found"));
            }
        }

        /// <summary>
        /// Reads the display setting and creates the editor, but builds no list; that happens only
        /// in Initialize or on a refresh. The editor hides its own buttons and title because this
        /// view hosts it.
        /// </summary>
        public SelectUserProductViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Select Product";
            
            GetSettingOfWhichProductsToDisplay();

            ProductEditorViewModelObj = new ProductEditorViewModel(this);
            ProductEditorViewModelObj.HideCommandButtons = true;
            ProductEditorViewModelObj.IsProductEditorViewTitleVisible = false;
        }

        /// <summary>
        /// Runs base cleanup first, then shuts the embedded editor down through its close command.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            if (ProductEditorViewModelObj != null)
                ProductEditorViewModelObj.CloseCommand.Execute(null);
        }

        /// <summary>
        /// Reads the setting again on every call, so a refresh picks up changes saved in
        /// preferences. The change notification is raised even when the value is unchanged.
        /// </summary>
        private void GetSettingOfWhichProductsToDisplay()
        {
            string hideProductsWithNoQtyAvailableToListStr = DbManager.GetSettingValue(SettingNameEnum.HideProductsWithNoQtyAvailableToList, null);

            if (!String.IsNullOrWhiteSpace(hideProductsWithNoQtyAvailableToListStr))
            {
                try
                {
                    // Convert.ToBoolean accepts "True" or "false" in any case, with surrounding
                    // whitespace. Any other text throws FormatException, which is swallowed below
                    // and leaves the field as it was.
                    _hideProductsWithNoQtyAvailableToList = Convert.ToBoolean(hideProductsWithNoQtyAvailableToListStr);
                }
                catch (Exception)
                {
                }
            }

            OnPropertyChanged("ShowingProductsWithQtyATLGTZeroVisibility");
        }

        /// <summary>
        /// Serializes RefreshListOfProducts calls; Initialize builds the list without taking it.
        /// </summary>
        object _lock = new object();

        /// <summary>
        /// listingMode is not read here. drListing's ProductID, when given, must hold a non-null
        /// Int64 or .Value throws; it becomes the ID to preselect, and without a row that ID is 0.
        /// </summary>
        public void Initialize(ListingModesEnum listingMode, DataRow drListing = null)
        {
            Int64 productId = 0;

            if (drListing != null)
                productId = (drListing["ProductID"] as Int64?).Value;

            BuildListOfAvailableProducts(productId);
        }

        private void BuildListOfAvailableProducts(Int64 productId = 0)
        {
            // The product query gets the latest revision of productId, not productId itself.
            long presentVersionProductId = DbManager.GetLatestRevisionOfProduct(productId);

            DataTable dtProducts = DbManager.GetAllProducts(true, presentVersionProductId, _hideProductsWithNoQtyAvailableToList);
            // Placeholder row put first with ID 0. The rest of the class uses ID 0 to recognise
            // it; for example, it skips the older-version lookup for it.
            DataRow drNew = dtProducts.NewRow();
            drNew["ProductID"] = 0;
            drNew["Title"] = "<Create new product>";
            drNew["eBayProductReferenceID"] = DBNull.Value;
            dtProducts.Rows.InsertAt(drNew, 0);
            // Assigning the view clears the old selection. Only the RealSelectedProductID
            // assignment below restores one, so it has to come after.
            AvailableProducts = dtProducts.AsDataView();

            LogManager.LogDebug("BuildListOfAvailableProducts(): completed building AvailableProducts, setting RealSelectedProductID = " + productId);
                        
            RealSelectedProductID = productId;
        }

        private void BuildAvailableOlderVersionsOfSelectedProduct()
        {
            LogManager.LogDebug("BuildAvailableOlderVersionsOfSelectedProduct() called");

            // A missing selection or the new-product row (ID 0) has no history, so there is no
            // older list.
            if (SelectedProduct == null || Convert.ToInt64(SelectedProduct["ProductID"]) == 0)
            {
                LogManager.LogDebug("BuildAvailableOlderVersionsOfSelectedProduct() setting AvailableOlderVersionsOfSelectedProduct = null");

                this.AvailableOlderVersionsOfSelectedProduct = null;
            }
            else
            {

                // IDs of products revised or merged into the selected product.
                MyObservableCollection<Int64> olderVersions = DbManager.GetAllProductIDsRevisedOrMergedThatLedToThisProduct(Convert.ToInt64(SelectedProduct["ProductID"]));

                if (olderVersions.Count == 0)
                {
                    LogManager.LogDebug("BuildAvailableOlderVersionsOfSelectedProduct() setting AvailableOlderVersionsOfSelectedProduct = null as no older products are found");

                    this.AvailableOlderVersionsOfSelectedProduct = null;
                }
                else
                {
                    DataTable dtOlderVersions = DbManager.GetAllProductIDsTitleAndeBayProdRefIDByIDsIn(olderVersions);

                    // A "<None>" row with ID 0 is put first. Selecting it returns the editor to
                    // the latest version, because the older-version setter treats ID 0 that way.
                    DataRow drNew = dtOlderVersions.NewRow();
                    drNew["ProductID"] = 0;
                    drNew["Title"] = "<None>";
                    drNew["eBayProductReferenceID"] = DBNull.Value;
                    dtOlderVersions.Rows.InsertAt(drNew, 0);

                    // Assigning a new view clears any older-version selection through the property
                    // setter.
                    AvailableOlderVersionsOfSelectedProduct = dtOlderVersions.AsDataView();
                }
            }
        }

        internal void RefreshListOfProducts(Int64 productId = 0)
        {
            LogManager.LogDebug("RefreshListOfProducts() called");

            lock (_lock) // Lock needed as we call this method when creating new product, and it runs in a different thread and crashes when it tries to reset the RealSelectedProductID property
            {
                GetSettingOfWhichProductsToDisplay();

                // When the caller passes 0, the current view, including an older version, is read
                // before the rebuild and selected again. Example: product 12 with older version 7
                // showing reselects 12 and then 7.
                if (productId == 0 && this.RealSelectedProductID > 0)
                    productId = this.RealSelectedProductID;

                BuildListOfAvailableProducts(productId);
            }
        }

        private void ChangeSettings()
        {
            ManagePreferencesViewModel managePreferencesViewModel = new ManagePreferencesViewModel(this);
            // AutoCloseOnSave makes the dialog request closing after a save, which the handler
            // below turns into a list refresh.
            managePreferencesViewModel.AutoCloseOnSave = true;
            managePreferencesViewModel.RequestClose += managePreferencesViewModel_RequestClose;
            AddViewModel(managePreferencesViewModel);

        }

        void managePreferencesViewModel_RequestClose(object sender, EventArgs e)
        {
            // Refreshes with the default ID of 0, so it rereads the setting and keeps the current
            // selection. The handler then detaches itself, so a later close request from the same
            // dialog does not refresh again.
            RefreshListOfProducts();

            (sender as ManagePreferencesViewModel).RequestClose -= managePreferencesViewModel_RequestClose; 
        }

        private void FireUserProductSelected()
        {
            LogManager.LogDebug("FireUserProductSelected() called");

            DataRowView drv = null;

            // Same order of precedence as RealSelectedProductID: an older version with ID above 0,
            // otherwise the main selection, which may be null or the ID 0 row.
            if (this.SelectedOlderVersionOfSelectedProduct != null && Convert.ToInt64(SelectedOlderVersionOfSelectedProduct["ProductID"]) > 0)
            {
                drv = this.SelectedOlderVersionOfSelectedProduct;
            }
            else
            {
                drv = this.SelectedProduct;
            }

            UserProductSelectedEventObj userProductSelectedEventObj = new UserProductSelectedEventObj(drv);
            // Sent on the shared bus with this view model as the sender; subscribers receive the
            // whole row, not just its ID.
            EventBus<UserProductSelectedEventObj>.Instance.SendMessage((object)this, userProductSelectedEventObj);
        }

        /// <summary>
        /// Title, subtitle, description and SKU are written on every call. Lot size, package,
        /// weight, identifier, condition and catalog fields are written only when the editor has
        /// values for them. errorMessage starts null and is finally set by the pictures step.
        /// </summary>
        internal void UpdateItem(eBayAPIManager.ebaySvc.ItemType item, ListingModesEnum listingMode, out AbstractMessageType errorMessage)
        {
            errorMessage = null;

            item.Title = ProductEditorViewModelObj.ProductTitle;
            // Requires a non-null ProductTitle. A title longer than the eBay limit keeps only its
            // first MAX_PRODUCT_TITLE_LENGTH_ON_EBAY characters; the subtitle is cut the same way.
            if (item.Title.Length > SharedNonUIConstantsType.MAX_PRODUCT_TITLE_LENGTH_ON_EBAY)
                item.Title = item.Title.Substring(0, SharedNonUIConstantsType.MAX_PRODUCT_TITLE_LENGTH_ON_EBAY);
            item.SubTitle = ProductEditorViewModelObj.SubTitle;
            if (item.SubTitle != null && item.SubTitle.Length > SharedNonUIConstantsType.MAX_PRODUCT_SUBTITLE_LENGTH_ON_EBAY)
                item.SubTitle= item.SubTitle.Substring(0, SharedNonUIConstantsType.MAX_PRODUCT_SUBTITLE_LENGTH_ON_EBAY);
            item.Description = ProductEditorViewModelObj.Description;
            item.SKU = ProductEditorViewModelObj.SKU;

            // Lot size is sent only for lots larger than one; 0 or 1 leaves the item's lot fields
            // untouched.
            if (this.ProductEditorViewModelObj.LotSize > 1)
            {
                item.LotSize = this.ProductEditorViewModelObj.LotSize;
                item.LotSizeSpecified = true;
            }

            // Setting any one dimension sends all three, with missing ones sent as 0. Example:
            // length 10, width 5 and no height gives depth 0.
            if (this.ProductEditorViewModelObj.PackageLength != null || this.ProductEditorViewModelObj.PackageWidth != null || this.ProductEditorViewModelObj.PackageHeight != null)
            {
                decimal packageLength = (this.ProductEditorViewModelObj.PackageLength != null) ? this.ProductEditorViewModelObj.PackageLength.Value : 0;
                decimal packageWidth = (this.ProductEditorViewModelObj.PackageWidth != null) ? this.ProductEditorViewModelObj.PackageWidth.Value : 0;
                decimal packageHeight = (this.ProductEditorViewModelObj.PackageHeight != null) ? this.ProductEditorViewModelObj.PackageHeight.Value : 0;

                // The unit is set only when the details object is created here; an existing one
                // keeps its unit. SelectedMeasurementSystem must name a MeasurementSystemCodeType
                // member, or Enum.Parse throws.
                if (item.ShippingPackageDetails == null)
                {
                    item.ShippingPackageDetails = new eBayAPIManager.ebaySvc.ShipPackageDetailsType();
                    item.ShippingPackageDetails.MeasurementUnit = (eBayAPIManager.ebaySvc.MeasurementSystemCodeType)Enum.Parse(typeof(eBayAPIManager.ebaySvc.MeasurementSystemCodeType), ProductEditorViewModelObj.SelectedMeasurementSystem);
                    item.ShippingPackageDetails.MeasurementUnitSpecified = true;
                }

                item.ShippingPackageDetails.PackageLength = new eBayAPIManager.ebaySvc.MeasureType();
                item.ShippingPackageDetails.PackageLength.Value = packageLength;
                item.ShippingPackageDetails.PackageWidth = new eBayAPIManager.ebaySvc.MeasureType();
                item.ShippingPackageDetails.PackageWidth.Value = packageWidth;
                // The editor's height is sent as eBay's PackageDepth.
                item.ShippingPackageDetails.PackageDepth = new eBayAPIManager.ebaySvc.MeasureType();
                item.ShippingPackageDetails.PackageDepth.Value = packageHeight;
            }

            // Major and minor weight are sent together, with a missing part sent as 0. Example:
            // major 2 and minor null gives 2 and 0.
            if (this.ProductEditorViewModelObj.WeightMajor != null || this.ProductEditorViewModelObj.WeightMinor != null)
            {
                decimal weightMajor = (this.ProductEditorViewModelObj.WeightMajor != null) ? this.ProductEditorViewModelObj.WeightMajor.Value : 0;
                decimal weightMinor = (this.ProductEditorViewModelObj.WeightMinor != null) ? this.ProductEditorViewModelObj.WeightMinor.Value : 0;

                // Repeated here because the dimension block above may not have run.
                if (item.ShippingPackageDetails == null)
                {
                    item.ShippingPackageDetails = new eBayAPIManager.ebaySvc.ShipPackageDetailsType();
                    item.ShippingPackageDetails.MeasurementUnit = (eBayAPIManager.ebaySvc.MeasurementSystemCodeType)Enum.Parse(typeof(eBayAPIManager.ebaySvc.MeasurementSystemCodeType), ProductEditorViewModelObj.SelectedMeasurementSystem);
                    item.ShippingPackageDetails.MeasurementUnitSpecified = true;
                }

                item.ShippingPackageDetails.WeightMajor = new eBayAPIManager.ebaySvc.MeasureType();
                item.ShippingPackageDetails.WeightMajor.Value = weightMajor;
                item.ShippingPackageDetails.WeightMinor = new eBayAPIManager.ebaySvc.MeasureType();
                item.ShippingPackageDetails.WeightMinor.Value = weightMinor;
            }

            if (!String.IsNullOrWhiteSpace(ProductEditorViewModelObj.UPC) || !String.IsNullOrWhiteSpace(ProductEditorViewModelObj.ISBN) || !String.IsNullOrWhiteSpace(ProductEditorViewModelObj.ISBN_13)
                || !String.IsNullOrWhiteSpace(ProductEditorViewModelObj.EAN) || !String.IsNullOrWhiteSpace(ProductEditorViewModelObj.Brand) )
            {
                if (item.ProductListingDetails == null)
                {
                    item.ProductListingDetails = new eBayAPIManager.ebaySvc.ProductListingDetailsType();
                }

                // Only one identifier goes into GTIN, checked in the order UPC, ISBN-13, ISBN,
                // EAN. Brand and MPN are used only when none of those is set. Example: no UPC but
                // both ISBN and EAN set sends the ISBN.
                if (!String.IsNullOrWhiteSpace(ProductEditorViewModelObj.UPC))
                {
                    item.ProductListingDetails.GTIN = ProductEditorViewModelObj.UPC;
                }
                else if (!String.IsNullOrWhiteSpace(ProductEditorViewModelObj.ISBN_13))
                {
                    item.ProductListingDetails.GTIN = ProductEditorViewModelObj.ISBN_13;
                }
                else if (!String.IsNullOrWhiteSpace(ProductEditorViewModelObj.ISBN))
                {
                    item.ProductListingDetails.GTIN = ProductEditorViewModelObj.ISBN;
                }
                else if (!String.IsNullOrWhiteSpace(ProductEditorViewModelObj.EAN))
                {
                    item.ProductListingDetails.GTIN = ProductEditorViewModelObj.EAN;
                }
                else if (!String.IsNullOrWhiteSpace(ProductEditorViewModelObj.Brand))
                {
                    item.ProductListingDetails.BrandMPN = new eBayAPIManager.ebaySvc.BrandMPNType();
                    item.ProductListingDetails.BrandMPN.Brand = ProductEditorViewModelObj.Brand;
                    item.ProductListingDetails.BrandMPN.MPN = ProductEditorViewModelObj.MPN;
                }

                // Whenever any identifier or brand is present, the item is listed even if eBay
                // finds no catalog product for it.
                item.ProductListingDetails.ListIfNoProduct = true;
                item.ProductListingDetails.ListIfNoProductSpecified = true;
            }

            if (!String.IsNullOrWhiteSpace(ProductEditorViewModelObj.ConditionDescription))
            {
                item.ConditionDescription = ProductEditorViewModelObj.ConditionDescription;
            }

            // A catalog reference asks eBay to prefill item details and add the stock photo. The
            // details object may already exist from the identifier block above.
            if (!String.IsNullOrWhiteSpace(ProductEditorViewModelObj.eBayProductReferenceID))
            {
                if (item.ProductListingDetails == null)
                    item.ProductListingDetails = new eBayAPIManager.ebaySvc.ProductListingDetailsType();

                item.ProductListingDetails.ProductReferenceID = ProductEditorViewModelObj.eBayProductReferenceID;
                item.ProductListingDetails.IncludePrefilledItemInformation = true;
                item.ProductListingDetails.IncludePrefilledItemInformationSpecified = true;
                item.ProductListingDetails.IncludeStockPhotoURL = true;
                item.ProductListingDetails.IncludeStockPhotoURLSpecified = true;
            }

            // Pictures are applied last, and this call sets the errorMessage the caller receives.
            ProductEditorViewModelObj.ProductPicturesViewModelObj.UpdateItem(item, listingMode, out errorMessage);
        }
    }
}
