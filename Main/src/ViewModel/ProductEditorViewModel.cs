/*
 * Backs a product editing screen. It loads one product row into bindable properties, validates
 * those properties and writes them back as a product data object, syncs the product's picture
 * links, and deletes products that no listing uses. The constructor loads the lookup lists and
 * subscribes to two shared event buses, then calls the row-based Initialize, which needs those
 * lists and the catalog selector already in place. Initialize(long) fetches a row and hands it to
 * Initialize(DataRow). SaveProduct and DeleteProduct work on that held row, broadcast a
 * product-saved event, then reload or clear it. Cleanup must run to detach the bus handlers.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using Common;
using eBayAPIManager.ShoppingService;
using Main.DatabaseManager;
using Main.DataObject;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// Every instance registered on the shared buses reacts to catalog selections and product saves
    /// from any sender until Cleanup runs, so one open editor can update or reload another that
    /// shows the same product.
    /// </summary>
    public class ProductEditorViewModel : BaseViewModel
    {
        #region Load Time Member Variables

        /// <summary>
        /// Stays null until the command property below is first read, then is reused for the life
        /// of the editor.
        /// </summary>
        private RelayCommand _saveProductCommand;
        private RelayCommand _deleteProductCommand;

        /// <summary>
        /// Replaced with a new instance on every Initialize and read by SaveProduct to build the
        /// custom field string.
        /// </summary>
        private CustomFieldValuesEditorViewModel _customFieldValuesEditorViewModelObj;
        /// <summary>
        /// Created once in the constructor and reset by each Initialize; the catalog-selection
        /// handler writes its selection into this instance.
        /// </summary>
        private SelectCatalogProductViewModel _selectCatalogProductViewModelObj;
        /// <summary>
        /// Created lazily by ProductPicturesViewModelObj and kept across products; each Initialize
        /// points it at the current product ID.
        /// </summary>
        private ProductPicturesViewModel _productPicturesViewModelObj;

        /// <summary>
        /// Drives CanEdit, ButtonsVisibility and CanSaveProduct; Initialize sets it to EditAllowed
        /// for every loaded or new product.
        /// </summary>
        private ProductViewRenderingModeEnum _renderingMode;

        private bool _isViewTitleVisible;

        /// <summary>
        /// False for a new unsaved product and true for one loaded from a row, as set by
        /// Initialize.
        /// </summary>
        private bool _isObsoleteProductVisible;

        #endregion Load Time Member Variables

        #region Runtime Member Variables

        #endregion Runtime Member Variables

        #region Properties

        #region Presentable Properties

        public RelayCommand SaveProductCommand
        {
            // CanExecute needs an editable view and a non-blank title; SaveProduct still repeats
            // its own checks and returns 0 when one fails.
            get { return _saveProductCommand ?? (_saveProductCommand = new RelayCommand(p => SaveProduct(), p1 => CanSaveProduct())); }
        }

        public RelayCommand DeleteProductCommand
        {
            // CanExecute is CanDeleteProduct, so the command is disabled for new, detached or
            // already deleted rows.
            get { return _deleteProductCommand ?? (_deleteProductCommand = new RelayCommand(param => DeleteProduct(), p2 => CanDeleteProduct())); }
        }

        public CustomFieldValuesEditorViewModel CustomFieldValuesEditorViewModelObj
        {
            get { return _customFieldValuesEditorViewModelObj; }
            private set
            {
                SetNotifyingProperty(() => CustomFieldValuesEditorViewModelObj, ref _customFieldValuesEditorViewModelObj, value);
            }
        }

        public SelectCatalogProductViewModel SelectCatalogProductViewModelObj
        {
            get { return _selectCatalogProductViewModelObj; }
            private set
            {
                // Only a different instance stores the value and raises the change notification.
                if (_selectCatalogProductViewModelObj != value)
                {
                    _selectCatalogProductViewModelObj = value;
                    OnPropertyChanged("SelectCatalogProductViewModelObj");
                }
            }
        }

        /// <summary>
        /// The catalog selector shows only while ProductID is 0 or less, which is the case for an
        /// unsaved product; it collapses once a positive ID is loaded. This property has no setter,
        /// so Initialize raises its change by name.
        /// </summary>
        public string SelectCatalogProductViewModelObjVisibility
        {
            get
            {
                if (ProductID > 0)
                {
                    return Visibility.Collapsed.ToString();
                }
                return Visibility.Visible.ToString();
            }
        }

        public ProductPicturesViewModel ProductPicturesViewModelObj
        {
            get {
                // Built on first read with this editor as owner; the close button and instructions
                // are hidden because this pictures view sits inside the editor.
                if (_productPicturesViewModelObj == null)
                {
                    _productPicturesViewModelObj = new ProductPicturesViewModel(this);
                    _productPicturesViewModelObj.IsDisplayCloseButtonVisible = false;
                    _productPicturesViewModelObj.AreViewInstructionsVisible = false;
                }
                return _productPicturesViewModelObj;
            }
        }

        public ProductViewRenderingModeEnum RenderingMode
        {

            get { return _renderingMode; }
            set
            {
                // Setting the same mode again does nothing. ViewOnly turns editing off and any
                // other mode turns it on, and CanEdit and ButtonsVisibility are notified by name
                // because both derive from this value.
                if (_renderingMode != value)
                {

                    _renderingMode = value;
                    if (_renderingMode == ProductViewRenderingModeEnum.ViewOnly)
                    {
                        CanEdit = false;
                    }
                    else
                    {
                        CanEdit = true;
                    }

                    OnPropertyChanged("CanEdit");
                    OnPropertyChanged("ButtonsVisibility");

                }
            }
        }

        public string ButtonsVisibility
        {
            get
            {
                // HideCommandButtons is a plain field with no notification, so a change to it
                // appears only when this property is next re-read, for example after a
                // RenderingMode change.
                if (_renderingMode == ProductViewRenderingModeEnum.ViewOnly || this.HideCommandButtons)
                {
                    return Visibility.Collapsed.ToString();
                }
                return Visibility.Visible.ToString();
            }
        }

    #endregion Presentable Properties

    #region Edit-able Properties

    // ProductID
    private long _productID = 0;
        public long ProductID
        {
            get { return _productID; }
            // SelectCatalogProductViewModelObjVisibility depends on this value but is notified
            // separately, at the end of Initialize.
            set { this.SetNotifyingProperty(() => ProductID, ref _productID, value);}
        }

        private bool _isObsolete;

        /// <summary>
        /// Loaded from the row's IsObsolete column, with DBNull read as false, and copied to the
        /// data object on save.
        /// </summary>
        public bool IsObsolete
        {
            get { return _isObsolete; }
            set
            {
                _isObsolete = value;
                OnPropertyChanged("IsObsolete");
            }
        }

        private string _productTitle;
        /// <summary>
        /// Must be non-blank to save. CanSaveProduct reads the backing field and SaveProduct reads
        /// this property; the catalog-selection handler may overwrite it with a shortened catalog
        /// title.
        /// </summary>
        public string ProductTitle
        {
            get { return _productTitle; }
            set
            {
                _productTitle = value;
                OnPropertyChanged("ProductTitle");
            }
        }

        private string _subTitle;
        public string SubTitle
        {
            get { return _subTitle; }
            set
            {
                _subTitle = value;
                OnPropertyChanged("SubTitle");
            }
        }

        // AdTemplate
        private DataView _availableAdTemplates;
        public DataView AvailableAdTemplates
        {
            get { return _availableAdTemplates; }
            private set
            {
                // Replacing the list clears SelectedAdTemplate, so the selection never points into
                // a previous list.
                SetNotifyingProperty(() => AvailableAdTemplates, ref _availableAdTemplates, value);
                SelectedAdTemplate = null;
            }
        }

        private DataRowView _selectedAdTemplate;
        /// <summary>
        /// Initialize sets it by matching TemplateID. On save its TemplateID becomes AdTemplateID,
        /// and with nothing selected AdTemplateID is null.
        /// </summary>
        public DataRowView SelectedAdTemplate
        {
            get { return _selectedAdTemplate; }
            set
            {
                SetNotifyingProperty(() => SelectedAdTemplate, ref _selectedAdTemplate, value);
            }
        }

        // Description
        private string _description;
        /// <summary>
        /// Not read from the product row: Initialize fetches it separately by ProductID and sets
        /// null for an unsaved product.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        // ConditionDescription
        private string _conditionDescription;
        public string ConditionDescription
        {
            get { return _conditionDescription; }
            set
            {
                _conditionDescription = value;
                OnPropertyChanged("ConditionDescription");
            }
        }

        // LotSize
        private int _lotSize = 0;
        /// <summary>
        /// DBNull in the row loads as 0; SaveProduct rejects a negative value but accepts 0.
        /// </summary>
        public int LotSize
        {
            get { return _lotSize; }
            set
            {
                _lotSize = value;
                OnPropertyChanged("LotSize");
            }
        }

        private string _sku;
        public string SKU
        {
            get { return _sku; }
            set
            {
                _sku = value;
                OnPropertyChanged("SKU");
            }
        }

        // UPC
        private string _upc;
        public string UPC
        {
            get { return _upc; }
            set
            {
                _upc = value;
                OnPropertyChanged("UPC");
            }
        }

        // ISBN
        private string _isbn;
        public string ISBN
        {
            get { return _isbn; }
            set
            {
                _isbn = value;
                OnPropertyChanged("ISBN");
            }
        }

        // ISBN_13
        private string _isbn_13;
        public string ISBN_13
        {
            get { return _isbn_13; }
            set
            {
                _isbn_13 = value;
                OnPropertyChanged("ISBN_13");
            }
        }

        // EAN
        private string _ean;
        public string EAN
        {
            get { return _ean; }
            set
            {
                _ean = value;
                OnPropertyChanged("EAN");
            }
        }

        // Brand
        private string _brand;
        public string Brand
        {
            get { return _brand; }
            set
            {
                _brand = value;
                OnPropertyChanged("Brand");
            }
        }

        // MPN
        private string _mpn;
        public string MPN
        {
            get { return _mpn; }
            set
            {
                _mpn = value;
                OnPropertyChanged("MPN");
            }
        }

        private MyObservableCollection<string> _availableMeasurementSystems;
        /// <summary>
        /// Holds Metric at index 0 and English at index 1. The constructor and new rows use index
        /// 1, so English is the default. It is set once in the constructor and raises no
        /// notification.
        /// </summary>
        public MyObservableCollection<string> AvailableMeasurementSystems
        {
            get { return _availableMeasurementSystems; }
            private set { this._availableMeasurementSystems = value; }
        }

        private string _selectedMeasurementSystem;
        /// <summary>
        /// Chooses which set of dimension columns Initialize loads into the package and weight
        /// properties; SaveProduct rejects a blank value.
        /// </summary>
        public string SelectedMeasurementSystem
        {
            get { return _selectedMeasurementSystem; }
            set
            {
                SetNotifyingProperty(() => SelectedMeasurementSystem, ref _selectedMeasurementSystem, value);
            }
        }

        //PackageLength
        private decimal? _packageLength;
        /// <summary>
        /// This and the four properties below hold values in whichever system
        /// SelectedMeasurementSystem named at load time. Changing the system afterwards neither
        /// converts nor reloads them.
        /// </summary>
        public decimal? PackageLength
        {
            get { return _packageLength; }
            set
            {
                _packageLength = value;
                OnPropertyChanged("PackageLength");
            }
        }

        //PackageWidth
        private decimal? _packageWidth;
        public decimal? PackageWidth
        {
            get { return _packageWidth; }
            set
            {
                _packageWidth = value;
                OnPropertyChanged("PackageWidth");
            }
        }

        //PackageHeight
        private decimal? _packageHeight;
        public decimal? PackageHeight
        {
            get { return _packageHeight; }
            set
            {
                _packageHeight = value;
                OnPropertyChanged("PackageHeight");
            }
        }

        //WeightMajor
        private decimal? _weightMajor;
        public decimal? WeightMajor
        {
            get { return _weightMajor; }
            set
            {
                _weightMajor = value;
                OnPropertyChanged("WeightMajor");
            }
        }

        //WeightMinor
        private decimal? _weightMinor;
        public decimal? WeightMinor
        {
            get { return _weightMinor; }
            set
            {
                _weightMinor = value;
                OnPropertyChanged("WeightMinor");
            }
        }

        // StorageLocationBin
        private string _storageLocationBin;
        public string StorageLocationBin
        {
            get { return _storageLocationBin; }
            set
            {
                SetNotifyingProperty(() => StorageLocationBin, ref _storageLocationBin, value);
            }
        }

        // TrackInventory
        private bool _trackInventory;
        /// <summary>
        /// New rows are seeded with true; a DBNull in a loaded row reads as false.
        /// </summary>
        public bool TrackInventory
        {
            get { return _trackInventory; }
            set
            {
                _trackInventory = value;
                OnPropertyChanged("TrackInventory");
            }
        }

        // OpeningQty
        private int _openingQty = 1;
        /// <summary>
        /// The field starts at 1 and new rows are seeded with 1, but a loaded row holding DBNull
        /// gives 0. Only a changed value raises notification.
        /// </summary>
        public int OpeningQty
        {
            get { return _openingQty; }
            set
            {
                if (_openingQty != value)
                {
                    _openingQty = value;
                    OnPropertyChanged("OpeningQty");
                }
            }
        }

        //TotalQtyInStock
        public int TotalQtyInStock
        {
            // Read live from the held row rather than from a field, so it reflects _productToEdit
            // as it is now and needs that row to be set; DBNull reads as 0. Initialize raises the
            // change for this total and the other totals after it swaps rows.
            get
            {
                if (_productToEdit["TotalQtyInStock"] == System.DBNull.Value)
                    return 0;
                else
                    return System.Convert.ToInt32(_productToEdit["TotalQtyInStock"]);
            }
        }

        //TotalQtyToShip
        public int TotalQtyToShip
        {
            get
            {
                if (_productToEdit["TotalQtyToShip"] == System.DBNull.Value)
                    return 0;
                else
                    return System.Convert.ToInt32(_productToEdit["TotalQtyToShip"]);
            }
        }

        //TotalQtyScheduled
        public int TotalQtyScheduled
        {
            get
            {
                if (_productToEdit["TotalQtyScheduled"] == System.DBNull.Value)
                    return 0;
                else
                    return System.Convert.ToInt32(_productToEdit["TotalQtyScheduled"]);
            }
        }

        //TotalQtyActive
        public int TotalQtyActive
        {
            get
            {
                if (_productToEdit["TotalQtyActive"] == System.DBNull.Value)
                    return 0;
                else
                    return System.Convert.ToInt32(_productToEdit["TotalQtyActive"]);
            }
        }

        //TotalQtyAvailableToList
        public int TotalQtyAvailableToList
        {
            get
            {
                if (_productToEdit["TotalQtyAvailableToList"] == System.DBNull.Value)
                    return 0;
                else
                    return System.Convert.ToInt32(_productToEdit["TotalQtyAvailableToList"]);
            }
        }

        // AverageUnitCost
        private decimal _averageUnitCost;
        /// <summary>
        /// DBNull loads as 0; only a changed value raises notification.
        /// </summary>
        public decimal AverageUnitCost
        {
            get { return _averageUnitCost; }
            set
            {
                if (_averageUnitCost != value)
                {
                    _averageUnitCost = value;
                    OnPropertyChanged("AverageUnitCost");
                }
            }
        }

        // IsConsignorProduct
        private bool _isConsignorProduct;
        /// <summary>
        /// While this is true, SaveProduct requires a SelectedConsignor; while it is false,
        /// SaveProduct sends null consignor and policy IDs.
        /// </summary>
        public bool IsConsignorProduct
        {
            get { return _isConsignorProduct; }
            set
            {
                if (_isConsignorProduct != value)
                {
                    _isConsignorProduct = value;
                    OnPropertyChanged("IsConsignorProduct");
                    // If the product is not a consignor product, clear out the selected consignor and consignor policy
                    if (!value)
                    {
                        SelectedConsignor = null;
                        SelectedConsignorPolicy = null;
                    }
                }
            }
        }

        // AvailableConsignors
        private DataView _availableConsignors;
        public DataView AvailableConsignors
        {
            get { return _availableConsignors; }
            private set
            {
                if (_availableConsignors != value)
                {
                    _availableConsignors = value;

                    OnPropertyChanged("AvailableConsignors");

                    // A new list clears the selection, so it never refers to a row view of the
                    // previous list.
                    SelectedConsignor = null;
                }
            }
        }

        // SelectedConsignor
        private DataRowView _selectedConsignor;
        /// <summary>
        /// Set by SelectConsignor when a ConsignorID matches; only a different instance raises
        /// notification.
        /// </summary>
        public DataRowView SelectedConsignor
        {
            get { return _selectedConsignor; }
            set
            {
                if (_selectedConsignor != value)
                {
                    _selectedConsignor = value;

                    OnPropertyChanged("SelectedConsignor");
                }
            }
        }

        // AvailableConsignorPolicies
        private DataView _availableConsignorPolicies;
        public DataView AvailableConsignorPolicies
        {
            get { return _availableConsignorPolicies; }
            private set
            {
                if (_availableConsignorPolicies != value)
                {
                    _availableConsignorPolicies = value;

                    OnPropertyChanged("AvailableConsignorPolicies");

                    // A new list clears the selected policy, so it never refers to a row view of
                    // the previous list.
                    SelectedConsignorPolicy = null;
                }
            }
        }

        // SelectedConsignorPolicy
        private DataRowView _selectedConsignorPolicy;
        /// <summary>
        /// Optional even for consignor products; SaveProduct tolerates a null here.
        /// </summary>
        public DataRowView SelectedConsignorPolicy
        {
            get { return _selectedConsignorPolicy; }
            set
            {
                if (_selectedConsignorPolicy != value)
                {
                    _selectedConsignorPolicy = value;

                    OnPropertyChanged("SelectedConsignorPolicy");
                }
            }
        }

        // eBayProductReferenceID
        private string _eBayProductReferenceID;
        /// <summary>
        /// Filled from the Reference entry of a chosen catalog product and saved unchanged.
        /// </summary>
        public string eBayProductReferenceID
        {
            get { return _eBayProductReferenceID; }
            set
            {
                _eBayProductReferenceID = value;
                OnPropertyChanged("eBayProductReferenceID");
            }
        }

        // eBayProductID
        private string _eBayProductID;
        public string eBayProductID
        {
            get { return _eBayProductID; }
            set
            {
                _eBayProductID = value;
                OnPropertyChanged("eBayProductID");
            }
        }
        
        // eBayProductDetailsURL
        private string _eBayProductDetailsURL;
        /// <summary>
        /// Taken from the DetailsURL of the chosen catalog product.
        /// </summary>
        public string eBayProductDetailsURL
        {
            get { return _eBayProductDetailsURL; }
            set
            {
                _eBayProductDetailsURL = value;
                OnPropertyChanged("eBayProductDetailsURL");
            }
        }

        /// <summary>
        /// Turns the internal flag into a Visibility name for binding: true gives Visible and false
        /// gives Collapsed.
        /// </summary>
        public string ProductEditorViewTitleVisibility
        {
            get
            {
                if (IsProductEditorViewTitleVisible)
                {
                    return Visibility.Visible.ToString();
                }
                return Visibility.Collapsed.ToString();
            }
        }

        internal bool IsProductEditorViewTitleVisible
        {
            get { return _isViewTitleVisible; }
            set
            {
                _isViewTitleVisible = value;
                OnPropertyChanged("ViewTitleVisibility");
            }
        }

        /// <summary>
        /// True gives Visible and false gives Collapsed; Initialize sets the flag to false for new
        /// rows and true for loaded ones.
        /// </summary>
        public string ObsoleteProductVisibility
        {
            get
            {
                if (IsObsoleteProductVisible)
                {
                    return Visibility.Visible.ToString();
                }
                return Visibility.Collapsed.ToString();
            }
        }

        internal bool IsObsoleteProductVisible
        {
            get { return _isObsoleteProductVisible; }
            set
            {
                _isObsoleteProductVisible = value;
                OnPropertyChanged("ObsoleteProductVisibility");
            }
        }

        #endregion Edit-able Properties


        private bool _canEdit;
        /// <summary>
        /// Only the RenderingMode setter changes this, and that setter raises the CanEdit
        /// notification because this setter does not.
        /// </summary>
        public bool CanEdit
        {
            get { return this._canEdit; }
            private set { this._canEdit = value; }
        }


        #endregion Properties

        #region Constructors

        private bool _autoCloseOnSave = false;
        /// <summary>
        /// When true, a successful save or delete runs CloseCommand. A save that closes returns
        /// before the editor is re-initialized.
        /// </summary>
        public bool AutoCloseOnSave
        {
            get { return _autoCloseOnSave; }
            set { _autoCloseOnSave = value; }
        }

        /// <summary>
        /// Read only by ButtonsVisibility, which collapses the command buttons while this is true.
        /// </summary>
        internal bool HideCommandButtons = false;

        /// <summary>
        /// The steps must run in this order. The measurement list has to exist before the selection
        /// indexes into it. The lookup lists and the catalog selector have to exist before
        /// Initialize matches rows against them and calls
        /// SelectCatalogProductViewModelObj.Initialize. The bus subscriptions are made before the
        /// blank product is loaded.
        /// </summary>
        public ProductEditorViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Product Editor";

            IsProductEditorViewTitleVisible = true;

            AvailableMeasurementSystems = new MyObservableCollection<string>()
            {
                "Metric",
                "English",
            };
            // Index 1 is English.
            SelectedMeasurementSystem = AvailableMeasurementSystems[1];




            // Setting each list through its setter also clears the matching selection.
            AvailableAdTemplates = DbManager.GetAllAdTemplates().AsDataView();

            AvailableConsignors = DbManager.GetAllConsignors().AsDataView();
            AvailableConsignorPolicies = DbManager.GetAllConsignorPolicies().AsDataView();

            SelectCatalogProductViewModelObj = new SelectCatalogProductViewModel(this);

            // The buses are shared singletons, so these subscriptions keep this instance reachable
            // and receiving messages until Cleanup removes them.
            EventBus<eBayCatalogProductSelectedEventObj>.Instance.MessageHandler += new System.EventHandler<EventBusEventArgs<eBayCatalogProductSelectedEventObj>>(OneBayCatalogProductSelectedEvent);
            EventBus<ProductSavedEventObj>.Instance.MessageHandler += OnProductSavedEventHandler;
            // With no argument the row overload runs and starts a blank new product with ProductID
            // 0.
            Initialize();
        }

        #endregion Constructors

        #region Destructors, Overrides, and Cleanup
        public override void Cleanup()
        {
            base.Cleanup();
            // Removing a freshly created delegate works because delegates compare equal when they
            // wrap the same method on the same target.
            EventBus<eBayCatalogProductSelectedEventObj>.Instance.MessageHandler -= new System.EventHandler<EventBusEventArgs<eBayCatalogProductSelectedEventObj>>(OneBayCatalogProductSelectedEvent);
            EventBus<ProductSavedEventObj>.Instance.MessageHandler -= OnProductSavedEventHandler;
        }

        #endregion Destructors, Overrides, and Cleanup

        #region Methods

        /// <summary>
        /// Loads a product by ID into the editor. Asking for the ID already shown returns at once,
        /// so a blank editor ignores Initialize(0); reloading the current product has to go through
        /// the row overload instead.
        /// </summary>
        public void Initialize(long productID)
        {
            LogManager.LogDebug("ProductEditorViewModel->Initialize() called with ProductID: " + productID);

            if (this.ProductID == productID)
            {
                LogManager.LogDebug("ProductEditorViewModel->Initialize() exiting as it is already initialized with ProductID: " + productID);
                return;
            }

            var dt = DbManager.GetProductByID(productID);
            // A null table means the read failed; the editor keeps whatever it showed before.
            if (dt == null)
            {
                LogManager.LogDebug("ProductEditorViewModel->Initialize() exiting, db error in reading product details");
                return;
            }

            // An ID with no stored row resets the editor to a blank new product instead of leaving
            // the previous one on screen.
            if (dt.Rows.Count == 0)
            {
                LogManager.LogDebug("ProductEditorViewModel->Initialize() exiting, Could not find product: " + productID + ", initializeing with null");

                this.Initialize(null);
                return;
            }

            this.Initialize(dt.Rows[0]);
        }

        #endregion Methods

        #region Data Row Management Methods

        private DataRow _productToEdit;
        /// <summary>
        /// Copies one product row into the bindable properties, or, with null, creates a detached
        /// blank row from the Products schema. The row is kept in _productToEdit, which the total
        /// quantity getters, SaveProduct and DeleteProduct read later.
        /// </summary>
        private void Initialize(DataRow productToEdit = null)
        {
            LogManager.LogDebug("ProductEditorViewModel->Initialize() called with DataRow set to " + (productToEdit == null ? "null" : "a non-null row"));

            // Resetting the catalog selector first clears any selection left over from the
            // previous product.
            SelectCatalogProductViewModelObj.Initialize();
            this.RenderingMode = ProductViewRenderingModeEnum.EditAllowed;
            if (productToEdit == null)
            {
                var productSql = "ProductID = -1";

                // The table serves only for its columns: NewRow creates a detached row that is
                // never added to it.
                var dtProducts = DbManager.GetEmptyDataTable(TableNamesEnum.Products, productSql);

                this._productToEdit = dtProducts.NewRow();

                // Seeding these columns makes a new product load with inventory tracking on, an
                // opening quantity of 1 and English units.
                _productToEdit["TrackInventory"] = true;
                _productToEdit["OpeningQty"] = 1;
                _productToEdit["MeasurementSystem"] = AvailableMeasurementSystems[1];

                this.IsObsoleteProductVisible = false;
            }
            else
            {
                this._productToEdit = productToEdit;
                this.IsObsoleteProductVisible = true;
                this.RenderingMode = ProductViewRenderingModeEnum.EditAllowed;
                // Clearing Message drops any status shown for the previous product; the new-row
                // branch leaves Message as it is.
                this.Message = null;
            }


            // At this point we have the data row or we have just created a new data row for the product
            this.ProductID = this._productToEdit["ProductID"] == System.DBNull.Value ? 0 : System.Convert.ToInt64(this._productToEdit["ProductID"]);

            // as bool? yields null for DBNull, so a missing flag reads as false.
            IsObsolete = (this._productToEdit["IsObsolete"] as bool?) ?? false; 
            ProductTitle = this._productToEdit["Title"] as string;

            SubTitle = this._productToEdit["SubTitle"] as string;

            //SelectedAdTemplate
            if ((this._productToEdit["AdTemplateID"] as long?).HasValue)
            {
                // Linear search of the template list; the first row whose TemplateID equals the
                // stored ID becomes the selection.
                var templateIDToSelect = (this._productToEdit["AdTemplateID"] as long?).Value;
                foreach (DataRowView rowView in AvailableAdTemplates)
                {
                    if (System.Convert.ToInt64(rowView["TemplateID"]) == templateIDToSelect)
                    {
                        SelectedAdTemplate = rowView;
                        break;
                    }
                }
            }

            // The as long? test passes only when the column holds a stored Int64, so a new row
            // with DBNull gets a null description.
            if ((this._productToEdit["ProductID"] as long?).HasValue)
            {
                Description = DbManager.GetProductDescription((this._productToEdit["ProductID"] as long?).Value);
            }
            else
            {
                Description = null;
            }
            ConditionDescription = this._productToEdit["ConditionDescription"] as string;
            LotSize = (this._productToEdit["LotSize"] != System.DBNull.Value) ? System.Convert.ToInt32(this._productToEdit["LotSize"]) : 0;

            SelectedMeasurementSystem = this._productToEdit["MeasurementSystem"] as string;

            // Only the exact string English picks the plain columns. Metric, or any other non-null
            // value, reads the Metric-prefixed columns, and a null system clears all five values.
            // Example: a row with MeasurementSystem English and PackageLength 10 loads
            // PackageLength 10, whatever MetricPackageLength holds.
            if (SelectedMeasurementSystem != null)
            {
                if (SelectedMeasurementSystem == eBayAPIManager.ebaySvc.MeasurementSystemCodeType.English.ToString())
                {
                    PackageLength = this._productToEdit["PackageLength"] as decimal?;
                    PackageWidth = this._productToEdit["PackageWidth"] as decimal?;
                    PackageHeight = this._productToEdit["PackageHeight"] as decimal?;
                    WeightMajor = this._productToEdit["WeightMajor"] as decimal?;
                    WeightMinor = this._productToEdit["WeightMinor"] as decimal?;
                }
                else
                {
                    PackageLength = this._productToEdit["MetricPackageLength"] as decimal?;
                    PackageWidth = this._productToEdit["MetricPackageWidth"] as decimal?;
                    PackageHeight = this._productToEdit["MetricPackageHeight"] as decimal?;
                    WeightMajor = this._productToEdit["MetricWeightMajor"] as decimal?;
                    WeightMinor = this._productToEdit["MetricWeightMinor"] as decimal?;
                }
            }
            else
            {
                PackageLength = null;
                PackageWidth = null;
                PackageHeight = null;
                WeightMajor = null;
                WeightMinor = null;
            }

            UPC = this._productToEdit["UPC"] as string;
            ISBN = this._productToEdit["ISBN"] as string;
            ISBN_13 = this._productToEdit["ISBN_13"] as string;
            EAN = this._productToEdit["EAN"] as string;
            Brand = this._productToEdit["Brand"] as string;
            MPN = this._productToEdit["MPN"] as string;

            SKU = this._productToEdit["SKU"] as string;
            StorageLocationBin = this._productToEdit["StorageLocationBin"] as string;

            TrackInventory = (this._productToEdit["TrackInventory"] as bool?) ?? false;
            // DBNull gives 0 here, unlike the 1 that the new-row branch seeds into the row itself.
            OpeningQty = (this._productToEdit["OpeningQty"] != System.DBNull.Value) ? System.Convert.ToInt32(this._productToEdit["OpeningQty"]) : 0;
            AverageUnitCost = (this._productToEdit["AverageUnitCost"] != System.DBNull.Value) ? System.Convert.ToDecimal(this._productToEdit["AverageUnitCost"]) : 0;

            // A stored ConsignorID marks a consignor product; the policy is looked up only when
            // its own column is set as well.
            if (this._productToEdit["ConsignorID"] != System.DBNull.Value)
            {
                IsConsignorProduct = true;
                SelectConsignor(System.Convert.ToInt64(this._productToEdit["ConsignorID"]));
                if (this._productToEdit["ConsignorPolicyID"] != System.DBNull.Value)
                {
                    SelectConsignorPolicy(System.Convert.ToInt64(this._productToEdit["ConsignorPolicyID"]));
                }
            }
            else
            {
                // Setting the flag to false clears both selections only when the flag actually
                // changes; the explicit nulls cover the case where it was already false.
                IsConsignorProduct = false;
                SelectedConsignor = null;
                SelectedConsignorPolicy = null;
            }

            eBayProductID = this._productToEdit["eBayProductID"] as string;

            eBayProductReferenceID = this._productToEdit["eBayProductReferenceID"] as string;

            eBayProductDetailsURL = this._productToEdit["eBayProductDetailsURL"] as string;

            // Pictures are loaded for the stored product ID, or for 0 when the row has no stored
            // ID.
            if (!(this._productToEdit["ProductID"] as long?).HasValue)
            {
                ProductPicturesViewModelObj.Initialize(0);
            }
            else
            {
                ProductPicturesViewModelObj.Initialize((this._productToEdit["ProductID"] as long?).Value);
            }

            // A fresh custom field editor is built for each row and given the row itself.
            CustomFieldValuesEditorViewModelObj = new CustomFieldValuesEditorViewModel(this);
            CustomFieldValuesEditorViewModelObj.Initialize(ViewType.Products, this._productToEdit);

            // These properties have no setters, so their bindings are refreshed by name once the
            // new row is in place.
            this.OnPropertyChanged("SelectCatalogProductViewModelObjVisibility");
            this.OnPropertyChanged("TotalQtyInStock");
            this.OnPropertyChanged("TotalQtyToShip");
            this.OnPropertyChanged("TotalQtyScheduled");
            this.OnPropertyChanged("TotalQtyActive");
            this.OnPropertyChanged("TotalQtyAvailableToList");
        }

        /// <summary>
        /// Linear search of AvailableConsignors; the first row whose ConsignorID equals the given
        /// ID becomes the selection, and with no match the selection is left untouched.
        /// </summary>
        private void SelectConsignor(long consignorID)
        {
            foreach (DataRowView rowView in AvailableConsignors)
            {
                if (System.Convert.ToInt64(rowView["ConsignorID"]) == consignorID)
                {
                    SelectedConsignor = rowView;
                    break;
                }
            }
        }

        /// <summary>
        /// Same search as SelectConsignor, run over AvailableConsignorPolicies by
        /// ConsignorPolicyID.
        /// </summary>
        private void SelectConsignorPolicy(long consignorPolicyID)
        {
            foreach (DataRowView rowView in AvailableConsignorPolicies)
            {
                if (System.Convert.ToInt64(rowView["ConsignorPolicyID"]) == consignorPolicyID)
                {
                    SelectedConsignorPolicy = rowView;
                    break;
                }
            }
        }

        /// <summary>
        /// Repeats only the view-mode and title checks of SaveProduct to decide whether the command
        /// is enabled; lot size, measurement system and consignor are checked only when saving.
        /// </summary>
        private bool CanSaveProduct()
        {
            if (this._renderingMode == ProductViewRenderingModeEnum.ViewOnly)
            {
                return false;
            }
            else if (string.IsNullOrWhiteSpace(this._productTitle))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates, builds a ProductDOType from the properties, saves it, syncs picture links,
        /// fires the saved event and re-initializes the editor. Returns the saved product ID, or 0
        /// when validation or the product save fails; a failed picture save still returns the ID.
        /// With initializeAfterSave true the editor resets to a blank product; with false it
        /// reloads newProductID.
        /// </summary>
        internal long SaveProduct(bool initializeAfterSave = true)
        {
            #region Declarations
                        
            long newProductID = 0;

            // The checks run in order, and the first failure sets Message and returns 0 before
            // anything is written.
            if (string.IsNullOrWhiteSpace(this.ProductTitle))
            {
                this.Message = new ErrorMessageType("Title must be entered.");
                return 0;
            }

            if (this.LotSize < 0)
            {
                this.Message = new ErrorMessageType("Lot size can not be less than zero (0)");
                return 0;
            }

            if (string.IsNullOrWhiteSpace(this.SelectedMeasurementSystem))
            {
                this.Message = new ErrorMessageType("Measurement system must be selected.");
                return 0;
            }

            // Only the consignor is required here; a missing policy is tolerated further down.
            if (this.IsConsignorProduct && this.SelectedConsignor == null)
            {
                this.Message = new ErrorMessageType("Consignor must be selected.");
                return 0;
            }

            this.Message = new InfoMessageType("Saving Product. Please wait...");
            LogManager.LogDebug(Message.Content);
            var originalSKU = string.Empty;
            var originalOpeningQty = 0;
            // pDO keeps its own default ProductID when the held row has no stored ID, and that
            // value later decides whether the event reports Add or Edit.
            var pDO = new ProductDOType(true);

            // An existing product passes its stored ID and its revision and merge links through
            // unchanged.
            if (this._productToEdit != null && (this._productToEdit["ProductID"] as long?).HasValue)
            {
                pDO.ProductID = (this._productToEdit["ProductID"] as long?).Value;
                pDO.RevisedIntoProductID = this._productToEdit["RevisedIntoProductID"] as long?;
                pDO.RevisedFromProductID = this._productToEdit["RevisedFromProductID"] as long?;
                pDO.MergedIntoProductID = this._productToEdit["MergedIntoProductID"] as long?;
                pDO.ProductID = (this._productToEdit["ProductID"] as long?).Value;
                pDO.ProductID = (this._productToEdit["ProductID"] as long?).Value;
                originalSKU = this._productToEdit["SKU"] as string;
                // A stored OpeningQty that is null or not an int is read as 0.
                originalOpeningQty = (this._productToEdit["OpeningQty"] as int?) ?? 0;
            }

            #endregion Declarations

            #region Basic properties

            pDO.Title = ProductTitle;
            pDO.SubTitle = SubTitle;
            pDO.Description = Description;
            pDO.ConditionDescription = ConditionDescription;
            pDO.LotSize = LotSize;
            pDO.MeasurementSystem = SelectedMeasurementSystem;
            // The dimensions are passed in the units of SelectedMeasurementSystem, which is sent
            // with them in MeasurementSystem.
            pDO.MappedPackageLength = PackageLength;
            pDO.MappedPackageWidth = PackageWidth;
            pDO.MappedPackageHeight = PackageHeight;
            pDO.MappedWeightMajor = WeightMajor;
            pDO.MappedWeightMinor = WeightMinor;
            pDO.UPC = UPC;
            pDO.ISBN = ISBN;
            pDO.ISBN_13 = ISBN_13;
            pDO.EAN = EAN;
            pDO.Brand = Brand;
            pDO.MPN = MPN;
            pDO.eBayProductReferenceID = eBayProductReferenceID;
            pDO.eBayProductID = eBayProductID;
            pDO.eBayProductDetailsURL = eBayProductDetailsURL;

            pDO.TrackInventory = TrackInventory;
            pDO.SKU = SKU;
            pDO.OpeningQty = OpeningQty;

            pDO.AverageUnitCost = AverageUnitCost;
            pDO.IsObsolete = IsObsolete;
            // A selected template saves its TemplateID; with no selection, null is saved.
            pDO.AdTemplateID = SelectedAdTemplate == null ? (long?)null : System.Convert.ToInt64(SelectedAdTemplate["TemplateID"]);

            if (IsConsignorProduct)
            {
                pDO.ConsignorID = System.Convert.ToInt64(this.SelectedConsignor["ConsignorID"]);
                // With no policy selected, indexing the null row throws, and the catch leaves
                // ConsignorPolicyID at whatever the data object already held.
                try
                {
                    pDO.ConsignorPolicyID = System.Convert.ToInt64(this.SelectedConsignorPolicy["ConsignorPolicyID"]);
                }
                catch (System.Exception)
                {
                    // Do nothing there may not be a policy to select
                }
            }
            else
            {
                pDO.ConsignorID = null;
                pDO.ConsignorPolicyID = null;
            }

            #endregion Basic properties

            #region Storage Location Bin

            pDO.StorageLocationBin = StorageLocationBin;

            #endregion Storage Location Bin

            #region Custom field values

            // Custom values are packed into one string of Name=Value lines joined by
            // Environment.NewLine, and blank values are skipped. Example: Color with Red and Size
            // with L give Color=Red, a newline, then Size=L. A value that contains = is rejected
            // with a return of 0, because = separates each name from its value.
            var customFieldValues = string.Empty;
            if (null != this.CustomFieldValuesEditorViewModelObj
                && null != this.CustomFieldValuesEditorViewModelObj.CustomFieldsAndValues)
            {
                foreach (DataRowView cfrow in CustomFieldValuesEditorViewModelObj.CustomFieldsAndValues)
                {
                    if (string.IsNullOrWhiteSpace(cfrow["CFValue"] as string)) continue;

                    if ((cfrow["CFValue"] as string).Contains("="))
                    {
                        this.Message = new ErrorMessageType("Custom value can not contain an = sign.");
                        return 0;
                    }

                    customFieldValues += (cfrow["CFName"] as string) + "=" + cfrow["CFValue"] + System.Environment.NewLine;
                }
            }
            // Trim strips only newline characters at both ends, which drops the newline left after
            // the last pair; if every value is blank the result is an empty string.
            pDO.CFNamesAndValues = customFieldValues.Trim(System.Environment.NewLine.ToCharArray());

            #endregion Custom field values

            #region Save Product

            // Captured before the save because pDO.ProductID is read again afterwards; a 0 here is
            // reported as Add and any other value as Edit.
            var oldProductID = pDO.ProductID;
            var result = DbManager.SaveProductChangesDoneInWL(pDO);
            // A non-empty result is error text shown to the user; null or whitespace means
            // success.
            if (!string.IsNullOrWhiteSpace(result))
            {
                this.Message = new ErrorMessageType(result);
                LogManager.LogDebug(Message.Content);

                return 0;
            }
            LogManager.LogDebug("Product successfully saved, old ProductID: " + oldProductID + ", new ProductID: " + pDO.ProductID + ". Saving pictures...");
            #endregion Save Product

            #region Save Product Pictures
            // The saved ID is read back from pDO, so the pictures of a new product are linked
            // under the ID the save produced.
            newProductID = pDO.ProductID;
            var successfulSavePictures = true;
                // Pictures are synced as a diff between the IDs in the pictures view and the links
                // stored for the product. Example: the view holds 1, 2 and 3 and the database
                // holds 2 and 4, so link 4 is deleted, 2 is left alone, and new rows are added for
                // 1 and 3. A null table from the pictures view skips this step and counts as
                // success.
                var dtProductPictures = ProductPicturesViewModelObj.GetPictures();
                if (dtProductPictures != null )
                {
                    var updatedPictureIDs = new HashSet<long>();
                    foreach (System.Data.DataRow pictureRecord in dtProductPictures.Rows)
                    {
                        // The HashSet also collapses any duplicate picture IDs coming from the
                        // view.
                        updatedPictureIDs.Add((pictureRecord["PictureID"] as long?).Value);
                    }

                    var productPictures = DbManager.GetProductPictures(newProductID);
                    foreach (System.Data.DataRow pictureRecord in productPictures.Rows)
                    {
                        var pictureID = (pictureRecord["PictureID"] as long?).Value;
                        if (updatedPictureIDs.Contains(pictureID))
                        {
                            // Removing each matched ID leaves the set holding only the pictures
                            // that still need a new link row.
                            updatedPictureIDs.Remove(pictureID);
                        }
                        else
                        {
                            // Delete only marks the row; the SaveChanges call below writes the
                            // removal.
                            pictureRecord.Delete();
                        }
                    }
                    foreach (long pictureIDToSave in updatedPictureIDs)
                    {
                        var pictureID = pictureIDToSave;

                        var dr = productPictures.NewRow();

                        dr["ProductID"] = newProductID;
                        dr["PictureID"] = pictureID;

                        productPictures.Rows.Add(dr);
                    }

                    // All deletions and additions go through a single SaveChanges call for the
                    // ProductPictures table.
                    successfulSavePictures = DbManager.SaveChanges(productPictures, TableNamesEnum.ProductPictures.ToString());
                    if (successfulSavePictures)
                    {
                        this.Message = new InfoMessageType("Product pictures successfully saved.");
                        LogManager.LogDebug(Message.Content);
                    }
                    else
                    {
                        this.Message = new ErrorMessageType("An error occurred while saving the product pictures. Please try again later.");
                        LogManager.LogDebug(Message.Content);
                    }
                }


            #endregion Save Product Pictures

            // If the picture save failed, the refreshed row and the event are skipped, but the
            // re-initialization below still runs.
            if (successfulSavePictures)
            {
                // Replaces the held row with the one just read back, so later reads by the total
                // quantity getters see the stored values.
                var dtProduct = DbManager.GetProductByID(newProductID);
                this._productToEdit = dtProduct.Rows[0];

                LogManager.LogDebug("FireProductSavedEvent with ProductID: " + newProductID + " in mode: " + (oldProductID == 0 ? OperationTypeEnum.Add : OperationTypeEnum.Edit));

                // This instance also listens on the bus, so when newProductID equals the ProductID
                // on display, its own handler reloads the editor from the database during this
                // call.
                FireProductSavedEvent(newProductID, oldProductID == 0 ? OperationTypeEnum.Add : OperationTypeEnum.Edit);


                LogManager.LogDebug("FireProductSavedEvent completed with ProductID: " + newProductID + " in mode: " + (oldProductID == 0 ? OperationTypeEnum.Add : OperationTypeEnum.Edit));

                if (AutoCloseOnSave)
                {
                    // Closing returns at once, so the editor is not re-initialized.
                    this.CloseCommand.Execute(null);
                    return newProductID;
                }
                else
                {
                    this.Message = new InfoMessageType("Product successfully saved.");
                }
            }

            // true resets the editor to a blank new product through the row overload. false
            // reloads by ID, which returns early when ProductID already equals newProductID, for
            // example after the saved-event handler has reloaded it.
            if (initializeAfterSave)
            {
                LogManager.LogDebug("Initializing Product editor with null product ID");

                // after we save, lets re-initialize this form to current product in the db
                Initialize();
            }
            else
            {
                LogManager.LogDebug("Initializing Product editor with new product ID: " + newProductID);

                this.Initialize(newProductID);
            }

            return newProductID;

        }

        /// <summary>
        /// Sends the ID and the operation on the shared bus, where every subscribed view model,
        /// this one included, can act on it.
        /// </summary>
        private void FireProductSavedEvent(long productID, OperationTypeEnum operationType)
        {
            var eventObj = new ProductSavedEventObj(productID, operationType);
            EventBus<ProductSavedEventObj>.Instance.SendMessage(this, eventObj);
        }

        /// <summary>
        /// Deletion needs a held row that is neither detached, as a new unsaved row is, nor already
        /// marked Deleted, and that holds a stored ProductID above 0.
        /// </summary>
        private bool CanDeleteProduct()
        {
            if (this._productToEdit == null)
            {
                return false;
            }

            if (this._productToEdit != null && (this._productToEdit.RowState == System.Data.DataRowState.Detached || this._productToEdit.RowState == System.Data.DataRowState.Deleted))
            {
                return false;
            }

            if (!(this._productToEdit != null && (this._productToEdit["ProductID"] as long?).HasValue && (this._productToEdit["ProductID"] as long?).Value > 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Refuses products used by any listing. Otherwise it marks all picture links and the
        /// product row deleted and saves the pictures first, the products second. On success the
        /// held row is dropped and a Delete event is sent; with no catch block, exceptions from the
        /// saves propagate after the finally block runs.
        /// </summary>
        private void DeleteProduct()
        {
            this.Message = null;

            if (this._productToEdit == null || !(this._productToEdit["ProductID"] as long?).HasValue)
            {
                this.Message = new ErrorMessageType("You must select a product to delete.");
                return;
            }

            var productID = System.Convert.ToInt32(this._productToEdit["ProductID"]);
            if (DbManager.GetCountOfListingsForProduct(productID) > 0)
            {
                this.Message = new ErrorMessageType("The Product can not be deleted because it is in use by one or more listings.");
                return;
            }

            var successfulDelete = false;
            try
            {
                var originalSKU = this._productToEdit["SKU"] as string;
                var dtPictures = DbManager.GetProductPictures(productID);
                foreach (System.Data.DataRow pictureRow in dtPictures.Rows)
                {
                    pictureRow.Delete();
                }

                var dtProducts = this._productToEdit.Table;
                // ProductID is set as the table's primary key before the row is deleted and the
                // table is saved.
                dtProducts.PrimaryKey = new System.Data.DataColumn[] { dtProducts.Columns["ProductID"] };
                this._productToEdit.Delete();

                // If either save fails, the product row stays marked Deleted in memory, so
                // CanDeleteProduct reports false until the editor is re-initialized.
                if (DbManager.SaveChanges(dtPictures, TableNamesEnum.ProductPictures.ToString()))
                {
                    if (DbManager.SaveChanges(dtProducts, TableNamesEnum.Products.ToString()))
                    {
                        dtProducts.Rows.Clear();
                        dtPictures.Rows.Clear();
                        this.Message = new InfoMessageType("Product successfully deleted.");
                        // With the row gone, CanDeleteProduct returns false from here on.
                        _productToEdit = null;

                        // This instance's own saved-event handler then reads the product by ID and
                        // reloads only if a row comes back.
                        FireProductSavedEvent(productID, OperationTypeEnum.Delete);
                        successfulDelete = true;
                    }
                    else
                    {
                        this.Message = new ErrorMessageType("An error occurred while deleting the product. Please try again later.");
                    }
                }
                else
                {
                    this.Message = new ErrorMessageType("An error occurred while deleting product pictures. Please try again later.");
                }
            }
            finally
            {
                // Only a completed delete closes the view; the check sits in finally, so it also
                // runs when a step above throws.
                if (AutoCloseOnSave && successfulDelete)
                {
                    this.CloseCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Fills identifier fields from a catalog product chosen in any selector on the bus, not
        /// only in this editor's own selector. Fields the catalog product does not supply keep
        /// their current values, and when an ID type appears more than once, the last entry wins.
        /// </summary>
        private void OneBayCatalogProductSelectedEvent(object sender, Common.EventBusEventArgs<eBayCatalogProductSelectedEventObj> arg)
        {
           _selectCatalogProductViewModelObj.SelectedCatalogProduct    = arg.Message.CatalogProduct;

            if (_selectCatalogProductViewModelObj.SelectedCatalogProduct != null)
            {
                // A title longer than MAX_PRODUCT_TITLE_LENGTH_ON_EBAY is cut to its first that
                // many characters; a shorter one is used whole.
                if (_selectCatalogProductViewModelObj.SelectedCatalogProductTitle.Length > SharedNonUIConstantsType.MAX_PRODUCT_TITLE_LENGTH_ON_EBAY)
                {
                    ProductTitle = _selectCatalogProductViewModelObj.SelectedCatalogProductTitle.Substring(0, SharedNonUIConstantsType.MAX_PRODUCT_TITLE_LENGTH_ON_EBAY);
                }
                else
                {
                    ProductTitle = _selectCatalogProductViewModelObj.SelectedCatalogProductTitle;
                }

                foreach (ProductIDType productID in _selectCatalogProductViewModelObj.SelectedCatalogProduct.ProductID)
                {
                    if (productID.type == ProductIDCodeType.Reference)
                    {
                        this.eBayProductReferenceID = productID.Value;
                    }
                    if (productID.type == ProductIDCodeType.EAN)
                    {
                        this.EAN = productID.Value;
                    }
                    if (productID.type == ProductIDCodeType.ISBN)
                    {
                        // A 10-character ISBN goes to ISBN, and a value of any other length goes
                        // to ISBN_13.
                        if (productID.Value.Length == 10)
                        {
                            ISBN = productID.Value;
                        }
                        else
                        {
                            ISBN_13 = productID.Value;
                        }
                    }
                    if (productID.type == ProductIDCodeType.MPN)
                    {
                        MPN = productID.Value;
                    }
                    if (productID.type == ProductIDCodeType.UPC)
                    {
                        UPC = productID.Value;
                    }
                }


                this.eBayProductDetailsURL = _selectCatalogProductViewModelObj.SelectedCatalogProduct.DetailsURL;
            }
            // Marks the event handled on the argument object shared by the bus.
            arg.Handled = true;
        }

        /// <summary>
        /// Reloads the editor when any sender reports a save or delete of the product shown here.
        /// The ProductID &gt; 0 test keeps blank editors, whose ID is 0, from reacting. The reload
        /// goes through the row overload, so the same-ID early return of Initialize(long) does not
        /// block it. A read that yields no row, as after a delete, leaves the editor unchanged.
        /// </summary>
        void OnProductSavedEventHandler(object sender, EventBusEventArgs<ProductSavedEventObj> e)
        {
            if (e.Message.ProductID > 0 && e.Message.ProductID == this.ProductID)
            {
                var dt = DbManager.GetProductByID(e.Message.ProductID);
                if (dt != null && dt.Rows.Count > 0)
                {
                    System.Data.DataRow row = dt.Rows[0];
                    Initialize(row);
                }
            }
        }

        #endregion Data Row Management Methods

    }
}
