/*
 * Lets the user filter purchases by supplier, date range and product ID, lists the matches, and
 * edits the selected purchase in an embedded editor view model. Initialize sets the filters to
 * their defaults, adds an Any supplier row and creates the editor; ShowPurchases then queries the
 * database with the current filter fields. Selecting a purchase re-initializes the editor with its
 * PurchaseID, and the editor panel is shown whenever the last query returned rows or Add Purchase
 * was used. When the owned editor reports a change on the event bus, the list is queried again
 * with the same filters, and the changed purchase is reselected unless it was deleted.
 */
using Common;
using Main.Helper;
using System;
using System.Data;
using System.Linq;
using System.Windows;

namespace Main.ViewModel
{
    public class ManagePurchasesViewModel : BaseViewModel
    {
        #region --Fields
        private RelayCommand _showPurchasesCommand;
        private RelayCommand _addPurchaseCommand;

        private DataView _availableSuppliers;
        private DataRowView _selectedSupplier;
        private DateTime? _fromPurchaseDate;
        private DateTime? _tillPurchaseDate;
        /// <summary>
        /// Zero is the default set by Initialize and is passed unchanged to the purchase query.
        /// </summary>
        private long _productID;

        private DataView _purchases;
        private DataRowView _selectedPurchase;

        private PurchaseEditorViewModel _purchaseEditorViewModelObj;

        /// <summary>
        /// Backs both the private IsPurchaseEditorVisible and the public PurchaseEditorVisibility
        /// string.
        /// </summary>
        private bool _isPurchaseEditorVisible;

        #endregion --Fields

        #region --Properties
        /// <summary>
        /// The command for showing purchases.
        /// </summary>
        public RelayCommand ShowPurchasesCommand
        {
            get
            {
                return _showPurchasesCommand ?? (_showPurchasesCommand = new RelayCommand(param => this.ShowPurchases()));
            }
            set
            {
                //  Required because it can be marked for deserialization when storing app cache.
            }
        }
        /// <summary>
        /// The command for adding a purchase.
        /// </summary>
        public RelayCommand AddPurchaseCommand
        {
            get
            {
                return _addPurchaseCommand ?? (_addPurchaseCommand = new RelayCommand(param => this.AddPurchase()));
            }
            set
            {
                //  Required because it can be marked for deserialization when storing app cache.
            }
        }
        public DataView AvailableSuppliers
        {
            get
            {
                return _availableSuppliers;
            }
            set
            {
                if (_availableSuppliers != value)
                {
                    _availableSuppliers = value;
                    OnPropertyChanged("AvailableSuppliers");
                }
            }
        }
        public DataRowView SelectedSupplier
        {
            get
            {
                return _selectedSupplier;
            }
            set
            {
                if (_selectedSupplier != value)
                {
                    _selectedSupplier = value;
                    OnPropertyChanged("SelectedSupplier");
                }
            }
        }
        public DateTime? FromPurchaseDate
        {
            get
            {
                return _fromPurchaseDate;
            }
            set
            {
                if (_fromPurchaseDate != value)
                {
                    _fromPurchaseDate = value;
                    OnPropertyChanged("FromPurchaseDate");
                }
            }
        }
        public DateTime? TillPurchaseDate
        {
            get
            {
                return _tillPurchaseDate;
            }
            set
            {
                if (_tillPurchaseDate != value)
                {
                    _tillPurchaseDate = value;
                    OnPropertyChanged("TillPurchaseDate");
                }
            }
        }
        public long ProductID
        {
            get
            {
                return _productID;
            }
            set
            {
                if (_productID != value)
                {
                    _productID = value;
                    OnPropertyChanged("ProductID");
                }
            }
        }
        public DataView Purchases
        {
            get
            {
                return _purchases;
            }
            set
            {
                if (_purchases != value)
                {
                    _purchases = value;
                    OnPropertyChanged("Purchases");
                    OnPropertyChanged("PurchasesGridVisibility");
                    // Every query result toggles the editor: rows found show it, and an empty
                    // result hides it. Example: a filter that matches nothing collapses both the
                    // grid and the editor.
                    IsPurchaseEditorVisible = (_purchases.Count > 0);
                }
            }
        }
        public DataRowView SelectedPurchase
        {
            get
            {
                return _selectedPurchase;
            }
            set
            {
                // This is a reference comparison. Rows from a new Purchases view are new objects,
                // so reselecting the same purchase after a reload still re-initializes the editor.
                if (_selectedPurchase != value)
                {
                    _selectedPurchase = value;
                    OnPropertyChanged("SelectedPurchase");
                    DisplayEditor();
                }
            }
        }
        public string PurchasesGridVisibility
        {
            get
            {
                if (Purchases == null || Purchases.Count == 0)
                {
                    return Visibility.Collapsed.ToString();
                }
                return Visibility.Visible.ToString();
            }
        }
        public PurchaseEditorViewModel PurchaseEditorViewModelObj
        {
            get
            {
                return _purchaseEditorViewModelObj;
            }
            set
            {
                if (_purchaseEditorViewModelObj != value)
                {
                    // The setter requires a non-null editor, since it sets the editor's flags
                    // right after storing it.
                    _purchaseEditorViewModelObj = value;
                    //  Hide instruction and close buttons otherwise it creates user confusion
                    _purchaseEditorViewModelObj.AreViewInstructionsVisible = false;
                    _purchaseEditorViewModelObj.IsDisplayCloseButtonVisible = false;
                    OnPropertyChanged("PurchaseEditorViewModelObj");
                }
            }
        }
        /// <summary>
        /// Visibility of PurchaseEditor panel.
        /// </summary>
        public string PurchaseEditorVisibility
        {
            get
            {
                if (_isPurchaseEditorVisible)
                {
                    return Visibility.Visible.ToString();
                }
                return Visibility.Collapsed.ToString();
            }
        }
        /// <summary>
        /// Indicates whether purchase editor panel should be visible.
        /// </summary>
        private bool IsPurchaseEditorVisible
        {
            get
            {
                return _isPurchaseEditorVisible;
            }
            set
            {
                if (_isPurchaseEditorVisible != value)
                {
                    _isPurchaseEditorVisible = value;
                    // Raises PurchaseEditorVisibility rather than its own name, because that
                    // public string property is derived from this flag.
                    OnPropertyChanged("PurchaseEditorVisibility");
                }
            }
        }
        #endregion --Properties

        #region --Initialization
        /// <summary>
        /// The filters and editor are prepared before the handler is attached, and Cleanup detaches
        /// the handler from the shared bus.
        /// </summary>
        public ManagePurchasesViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Manage Purchases";
            Initialize();
            EventBus<PurchaseChangedEventObj>.Instance.MessageHandler += OnPurchaseChangedEvent;
        }
        public override void Cleanup()
        {
            base.Cleanup();
            EventBus<PurchaseChangedEventObj>.Instance.MessageHandler -= OnPurchaseChangedEvent;
        }
        /// <summary>
        /// Public and repeatable: each call resets the filters and replaces the editor with a new
        /// instance owned by this view model.
        /// </summary>
        public void Initialize()
        {
            AvailableSuppliers = DbManager.GetAllSuppliers().AsDataView();
            // AddNew appends an editable row to the supplier view carrying SupplierID 0 and the
            // label Any. ShowPurchases passes that 0 on as the supplier filter.
            DataRowView drv = AvailableSuppliers.AddNew();
            drv["SupplierID"] = 0;
            drv["SupplierName"] = "Any";
            SelectedSupplier = AvailableSuppliers[0];
            //  From purchase date
            FromPurchaseDate = null;
            //  Till purchase date
            TillPurchaseDate = null;
            //  Product ID
            ProductID = 0;

            PurchaseEditorViewModelObj = new PurchaseEditorViewModel(this);
        }
        #endregion --Initialization

        #region --Methods

        private void ShowPurchases()
        {
            // SelectedSupplier must already be set, as Initialize does; picking the Any row sends
            // SupplierID 0.
            long supplierID = Convert.ToInt64(_selectedSupplier["SupplierID"]);
            Purchases = DbManager.GetAllPurchases(supplierID, _fromPurchaseDate, _tillPurchaseDate, _productID).AsDataView();
        }
        private void AddPurchase()
        {
            // Clearing the selection re-initializes the editor with PurchaseID 0 when a purchase
            // was selected. The editor is then forced visible, because an empty or missing result
            // list would have hidden it.
            SelectedPurchase = null;
            IsPurchaseEditorVisible = true;
        }
        private void DisplayEditor()
        {
            // Zero is used when no purchase is selected, and it is what the editor receives after
            // AddPurchase.
            long purchaseID = 0;
            if (_selectedPurchase != null)
            {
                purchaseID = Convert.ToInt64(_selectedPurchase["PurchaseID"]);
            }
            PurchaseEditorViewModelObj.Initialize(purchaseID);
        }
        #endregion --Methods

        #region --Event Handlers
        /// <summary>
        /// Notification that a purchase has been changed.
        /// </summary>
        private void OnPurchaseChangedEvent(object sender, EventBusEventArgs<PurchaseChangedEventObj> e)
        {
            // Only changes raised by a view model owned by this instance, such as the embedded
            // editor, are handled.
            if ((sender as BaseViewModel).Owner != this)
            {// event is not raised from ManagePurchasesViewModel, just ignore
                return;
            }
            ShowPurchases();
            // After a delete, the reloaded list is kept without selecting a row.
            if (e.Message.OperationType == OperationTypeEnum.Delete)
            {
                return;
            }
            // Reselects the changed purchase by ID among the new rows. If the current filters
            // exclude it, the selection is not changed.
            foreach (DataRowView drv in Purchases)
            {
                if (Convert.ToInt64(drv["PurchaseID"]) == e.Message.PurchaseID)
                {
                    SelectedPurchase = drv;
                    break;
                }
            }
        }
        #endregion --Event Handlers
    }
}
