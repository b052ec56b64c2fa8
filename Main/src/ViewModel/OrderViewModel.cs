/*
 * Presents one order row for binding: it re-reads the order by OrderID, builds a transaction view
 * that ends with a computed totals row, loads the shipping address, and exposes the row's columns
 * as nullable properties. Commands create child view-models in one of two ways. Payment, shipping,
 * feedback, tracking and dispute forms replace OrderExViewModelObj inline, while combining sales,
 * invoices, USPS tracking, listings and products are opened through BaseViewModel.AddViewModel.
 * The constructor subscribes to four EventBus messages. When a child owned by this instance
 * reports a change for the same OrderID, the inline child is dropped and the order is refreshed
 * from the database. Cleanup removes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;

using eBayAPIManager.ebaySvc;
using Common;
using Common.DataObject;
using Main.DataObject;
using Main.Helper;
using System.Data.Common;

namespace Main.ViewModel
{
    /// <summary>
    /// This is the view-model class for addressing a single order/sale.
    /// </summary>
    public class OrderViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Each command is built on the first read of its property and then reused, and every one
        /// ignores its command parameter.
        /// </summary>
        RelayCommand _refreshOrderCommand;
        RelayCommand _combineSalesCommand;
        RelayCommand _sendInvoiceCommand;
        RelayCommand _markAsPaymentReceivedCommand;
        RelayCommand _markShippedCommand;
        RelayCommand _leaveFeedbackCommand;
        RelayCommand _shipmentTrackingCommand;
        RelayCommand _trackUSPSShipmentStatusCommand;
        RelayCommand _addDisputeCommand;
        RelayCommand _showListingsCommand;
        RelayCommand _showProductsCommand;
        RelayCommand _updateCostsCommand;


        /// <summary>
        /// These are editable copies of the order's actual costs. They are loaded in Initialize and
        /// written back to the row only by UpdateCosts, so edits stay local until then.
        /// </summary>
        decimal? _actualHandlingCost;
        decimal? _actualShippingCost;

        // Transaction info.
        DataView _transactions;
        /// <summary>
        /// AddDispute reads the OrderLineItemID of this selection, and the selection may be the
        /// totals row because it is part of AvailableTransactions.
        /// </summary>
        DataRowView _selectedTransaction;

        // Actual order view-model
        BaseViewModel _orderExViewModelObj;

        // Flag to show order info
        bool _isExpanded;

        // Address info.
        DataRow _drAddress;

        #endregion

        #region Constructor

        /// <summary>
        /// With no row, Initialize finds no OrderID and loads nothing, so every row-backed property
        /// returns null until an order is assigned and Initialize runs again.
        /// </summary>
        public OrderViewModel(BaseViewModel owner)
            : this(owner, null)
        {
        }


        /// <summary>
        /// The row must be stored before Initialize, because Initialize reads OrderID from it and
        /// then replaces it with a freshly fetched row. The EventBus subscriptions are added last
        /// and live until Cleanup removes them.
        /// </summary>
        public OrderViewModel(BaseViewModel owner, DataRow drOrder)
            : base(owner)
        {
            // This is the tab or title text shown for this view-model.
            this.Header = "Order";

            // Show the order info. by default.
            this.IsExpanded = true;

            this._drOrder = drOrder;
            // If the OrderID is missing from the database, this only sets an error message, and
            // the passed row is kept as it is.
            this.Initialize();

            // Register event handlers
            EventBus<OrderPaymentStatusChangedEventObj>.Instance.MessageHandler += OnOrderPaymentStatusChangedEvent;
            // The bus is a shared singleton, so these subscriptions keep this instance reachable
            // until Cleanup runs the matching removals.
            EventBus<OrderShipmentStatusChangedEventObj>.Instance.MessageHandler += OnOrderShipmentStatusChangedEvent;
            EventBus<FeedbackLeftEventObj>.Instance.MessageHandler += OnFeedbackLeftEvent;
            EventBus<ShipmentTrackingInfoChangedEventObj>.Instance.MessageHandler += OnShipmentTrackingInfoChangedEvent;
        }

        /// <summary>
        /// Runs when the inline child asks to close. It detaches itself first so the closed child
        /// no longer points back here, then clears the slot, which collapses the inline area
        /// through the property setter.
        /// </summary>
        private void OrderExViewModelObj_RequestClose(object sender, EventArgs e)
        {
            this.OrderExViewModelObj.RequestClose -= OrderExViewModelObj_RequestClose;

            // Set to null to remove the view-model
            this.OrderExViewModelObj = null;
        }

        #endregion

        #region Commands 

        /// <summary>
        /// The lambda ignores its parameter p1, and the same lazy pattern is repeated for every
        /// command below.
        /// </summary>
        public RelayCommand RefreshOrderCommand
        {
            get
            {
                if (_refreshOrderCommand == null)
                    _refreshOrderCommand = new RelayCommand((p1) => this.RefreshOrder());

                return _refreshOrderCommand;
            }
        }

        public RelayCommand CombineSalesCommand
        {
            get
            {
                if (this._combineSalesCommand == null)
                    this._combineSalesCommand = new RelayCommand((p1) => this.CombineSales());

                return this._combineSalesCommand;
            }
        }

        public RelayCommand SendInvoiceCommand
        {
            get
            {
                if (this._sendInvoiceCommand == null)
                    this._sendInvoiceCommand = new RelayCommand((p1) => this.SendInvoice());

                return this._sendInvoiceCommand;
            }
        }

        public RelayCommand MarkAsPaymentReceivedCommand
        {
            get
            {
                if (this._markAsPaymentReceivedCommand == null)
                    this._markAsPaymentReceivedCommand = new RelayCommand((p1) => this.MarkAsPaymentReceived());

                return this._markAsPaymentReceivedCommand;
            }
        }

        public RelayCommand MarkShippedCommand
        {
            get
            {
                if (this._markShippedCommand == null)
                    this._markShippedCommand = new RelayCommand((p1) => this.MarkShipped());

                return this._markShippedCommand;
            }
        }

        public RelayCommand LeaveFeedbackCommand
        {
            get
            {
                if (this._leaveFeedbackCommand == null)
                    this._leaveFeedbackCommand = new RelayCommand((p1) => this.LeaveFeedback());

                return this._leaveFeedbackCommand;
            }
        }

        public RelayCommand ShipmentTrackingCommand
        {
            get
            {
                if (this._shipmentTrackingCommand == null)
                    this._shipmentTrackingCommand = new RelayCommand((p1) => this.ShipmentTracking());

                return this._shipmentTrackingCommand;
            }
        }

        public RelayCommand TrackUSPSShipmentStatusCommand
        {
            get
            {
                if (this._trackUSPSShipmentStatusCommand == null)
                    this._trackUSPSShipmentStatusCommand = new RelayCommand((p1) => this.TrackUSPSShipmentStatus());

                return this._trackUSPSShipmentStatusCommand;
            }
        }

        public RelayCommand AddDisputeCommand
        {
            get
            {
                if (this._addDisputeCommand == null)
                    this._addDisputeCommand = new RelayCommand((p1) => this.AddDispute());

                return this._addDisputeCommand;
            }
        }

        public RelayCommand ShowListingsCommand
        {
            get
            {
                if (this._showListingsCommand == null)
                    this._showListingsCommand = new RelayCommand((p1) => this.ShowListings());

                return this._showListingsCommand;
            }
        }

        public RelayCommand ShowProductsCommand
        {
            get
            {
                if (this._showProductsCommand == null)
                    this._showProductsCommand = new RelayCommand((p1) => this.ShowProducts());

                return this._showProductsCommand;
            }
        }

        public RelayCommand UpdateCostsCommand
        {
            get
            {
                if (this._updateCostsCommand == null)
                    this._updateCostsCommand = new RelayCommand((p1) => this.UpdateCosts());

                return this._updateCostsCommand;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every row-backed getter returns null when no order row exists. Because `as` yields null
        /// for DBNull or for a value of another type, a database null also reads as null.
        /// </summary>
        public string OrderID
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["OrderID"] as string;
            }
        }

        public DateTime? CreatedTime
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                // The `as DateTime?` cast gives null both for DBNull and for a column that does
                // not hold a DateTime.
                return this._drOrder["CreatedTime"] as DateTime?;
            }
        }

        public string OrderStatus
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["OrderStatus"] as string;
            }
        }

        public string CheckoutStatus_Status
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["CheckoutStatus_Status"] as string;
            }
        }

        public string CheckoutStatus_PaymentMethod
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["CheckoutStatus_PaymentMethod"] as string;
            }
        }

        public string BuyerCheckoutMessage
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["BuyerCheckoutMessage"] as string;
            }
        }

        public DateTime? PaidTime
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["PaidTime"] as DateTime?;
            }
        }

        public DateTime? ShippedTime
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["ShippedTime"] as DateTime?;
            }
        }

        /// <summary>
        /// This value is not read from the order row. GetOrderTransactions sets it to the sum of
        /// the transactions' TransactionPrice values, and it stays null until that runs.
        /// </summary>
        public decimal? TotalTransactionPrice { get; private set; }

        public decimal? ShippingServiceCost
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["ShippingServiceCost"] as decimal?;
            }
        }

        /// <summary>
        /// Each read runs a database lookup that turns the stored shipping-service code into its
        /// description.
        /// </summary>
        public string ShippingServiceSelected
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                // A DBNull column becomes a null parameter value, which matches no row, so the
                // lookup falls back to an empty string.
                string shippingServiceSelected = this._drOrder["ShippingServiceSelected"] as string;
                return this.GetShippingServiceDescription(shippingServiceSelected);
            }
        }

        /// <summary>
        /// Returns the Description of the first matching row. The optional connection and
        /// transaction are passed straight to ExecuteSelectSQL so a caller can run the lookup
        /// inside its own transaction.
        /// </summary>
        string GetShippingServiceDescription(string shippingServiceSelected, 
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The table name comes from an enum, while the code is bound through the @p1 parameter
            // and is not concatenated into the text.
            string sql = @"SELECT Description FROM " + DatabaseManager.TableNamesEnum.eBayShippingService +
                @" WHERE ShippingService = @p1";

            // Set parameter values.
            DbParameter[] parameters = DbManager.GetDbParameters(1);
            parameters[0].Value = shippingServiceSelected;

            string rtnVal;

            try
            {
                // When no row matches, Rows[0] throws and the catch below turns that into an empty
                // string. For example, a code missing from the table displays as "".
                rtnVal = DbManager.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction).Rows[0][0] as string;
            }
            catch (Exception)
            {
                // return empty string and handle in caller. Dont't want to return null here because data columns don't allow it,
                // and I want to keep things simple.
                rtnVal = string.Empty;
            }

            return rtnVal;
        }

        public decimal? AdjustmentAmount
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["AdjustmentAmount"] as decimal?;
            }
        }

        public decimal? OrderSubTotal
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["SubTotal"] as decimal?;
            }
        }

        public decimal? OrderTotal
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["Total"] as decimal?;
            }
        }

        public decimal? AmountPaid
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["AmountPaid"] as decimal?;
            }
        }

        public string Currency
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["Currency"] as string;
            }
        }

        /// <summary>
        /// The setter only notifies on a real change. The value lives only in the field until
        /// UpdateCosts copies it into the order row.
        /// </summary>
        public decimal? ActualHandlingCost
        {
            get { return this._actualHandlingCost; }
            set
            {
                if (this._actualHandlingCost != value)
                {
                    this._actualHandlingCost = value;
                    this.OnPropertyChanged("ActualHandlingCost");
                }
            }
        }

        public decimal? ActualShippingCost
        {
            get { return this._actualShippingCost; }
            set
            {
                if (this._actualShippingCost != value)
                {
                    this._actualShippingCost = value;
                    this.OnPropertyChanged("ActualShippingCost");
                }
            }
        }

        public bool? IsMultiLegShipping
        {
            get
            {
                if (this._drOrder == null)
                    return null;

                return this._drOrder["IsMultiLegShipping"] as bool?;
            }
        }

        /// <summary>
        /// After loading, the last row of this view is the synthetic "Totals..." row. The loops in
        /// ShowListings and ShowProducts skip it because it has no ItemID.
        /// </summary>
        public DataView AvailableTransactions
        {
            get { return this._transactions; }
            set
            {
                if (this._transactions != value)
                {
                    this._transactions = value;
                    this.OnPropertyChanged("AvailableTransactions");
                }
            }
        }

        public DataRowView SelectedTransaction
        {
            get { return this._selectedTransaction; }
            set
            {
                if (this._selectedTransaction != value)
                {
                    this._selectedTransaction = value;
                    this.OnPropertyChanged("SelectedTransaction");
                }
            }
        }

        /// <summary>
        /// Uses the address row's Name, and when that is blank falls back to FirstName and LastName
        /// joined by a space.
        /// </summary>
        public string Name
        {
            get
            {
                if (this._drAddress == null)
                    return null;

                string address = this._drAddress["Name"] as string;
                if(string.IsNullOrWhiteSpace(address))
                {
                    address = this._drAddress["FirstName"] as string + " " +
                        this._drAddress["LastName"];
                }

                return address;
            }
        }

        public string Street
        {
            get
            {
                if (this._drAddress == null)
                    return null;

                return this._drAddress["Street"] as string;
            }
        }

        public string Street1
        {
            get
            {
                if (this._drAddress == null)
                    return null;

                return this._drAddress["Street1"] as string;
            }
        }

        public string Street2
        {
            get
            {
                if (this._drAddress == null)
                    return null;

                return this._drAddress["Street2"] as string;
            }
        }

        public string CityName
        {
            get
            {
                if (this._drAddress == null)
                    return null;

                return this._drAddress["CityName"] as string;
            }
        }

        public string StateOrProvince
        {
            get
            {
                if (this._drAddress == null)
                    return null;

                return this._drAddress["StateOrProvince"] as string;
            }
        }

        public string PostalCode
        {
            get
            {
                if (this._drAddress == null)
                    return null;

                return this._drAddress["PostalCode"] as string;
            }
        }

        public string Country
        {
            get
            {
                if (this._drAddress == null)
                    return null;

                return this._drAddress["Country"] as string;
            }
        }

        /// <summary>
        /// The visibility is returned as a string so the view can bind it. The inline area is
        /// visible only while a child view-model is hosted.
        /// </summary>
        public string OrderExViewModelObjVisibility
        {
            get
            {
                if (this._orderExViewModelObj != null)
                    return Visibility.Visible.ToString();
                else
                    return Visibility.Collapsed.ToString();
            }
        }

        /// <summary>
        /// Replacing the child raises notifications both for it and for the derived visibility.
        /// Only a non-null child gets the RequestClose handler, which clears this slot when the
        /// child closes.
        /// </summary>
        public BaseViewModel OrderExViewModelObj
        {
            get { return this._orderExViewModelObj; }
            set
            {
                if (this._orderExViewModelObj != value)
                {
                    this._orderExViewModelObj = value;
                    this.OnPropertyChanged("OrderExViewModelObj");
                    this.OnPropertyChanged("OrderExViewModelObjVisibility");

                    if (value != null)
                    {
                        // register an event for closing the child
                        this._orderExViewModelObj.RequestClose += OrderExViewModelObj_RequestClose;
                    }
                }
            }
        }

        /// <summary>
        /// The constructor sets this to true, so the order details start out expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return this._isExpanded; }
            set
            {
                if (this._isExpanded != value)
                {
                    this._isExpanded = value;
                    this.OnPropertyChanged("IsExpanded");
                }
            }
        }
        #endregion

        // This is the Order from the database. Not owned by this class
        internal DataRow _drOrder { get; set; }

        /// <summary>
        /// Removes the four handlers added in the constructor so the shared bus stops calling into
        /// this instance, and then cleans up any inline child still hosted.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            // Unregister event handlers
            EventBus<OrderPaymentStatusChangedEventObj>.Instance.MessageHandler -= OnOrderPaymentStatusChangedEvent;
            EventBus<OrderShipmentStatusChangedEventObj>.Instance.MessageHandler -= OnOrderShipmentStatusChangedEvent;
            EventBus<FeedbackLeftEventObj>.Instance.MessageHandler -= OnFeedbackLeftEvent;
            EventBus<ShipmentTrackingInfoChangedEventObj>.Instance.MessageHandler -= OnShipmentTrackingInfoChangedEvent;

            if (this.OrderExViewModelObj != null)
                this.OrderExViewModelObj.Cleanup();
        }

        #region Utils

        /// <summary>
        /// Rebuilds all displayed state from the database. It re-reads the order by OrderID, loads
        /// the transactions and address from the new row, copies the actual costs, and raises
        /// change notifications for the bound fields. RefreshOrder calls it again after a
        /// successful refresh.
        /// </summary>
        internal void Initialize()
        {
            if (!string.IsNullOrWhiteSpace(this.OrderID))
            {
                // Refetch the order from the database with the OrderID. This is in cases where a new
                // order is obtained whose OrderID is already in the database (so discarded) but its data could have
                // been updated.
                DataTable orders = DbManager.GetOrderByID(this.OrderID);
                // On this early return the costs are not reloaded and no notifications are raised,
                // so the view keeps whatever it showed before.
                if (null == orders || orders.Rows.Count == 0)
                {
                    this.Message = new ErrorMessageType("The order is not in the database. OrderID: " + this.OrderID);
                    return;
                }

                // The passed-in row is replaced by the row from this new table. Later edits and
                // saves, such as those in UpdateCosts, act on this fetched row.
                this._drOrder = orders.Rows[0];

                // Get order's available transactions
                this.GetOrderTransactions();

                // Get shipping details
                this.GetShippingAddress();
            }

            // Set actual H&S costs
            if (this._drOrder != null)
            {
                // These go straight into the backing fields rather than through the setters.
                // DBNull becomes null here, and UpdateCosts later stores null as 0.
                this._actualHandlingCost = this._drOrder["ActualHandlingCost"] as decimal?;
                this._actualShippingCost = this._drOrder["ActualShippingCost"] as decimal?;
            }

            // Refresh the properties
            this.OnPropertyChanged("OrderStatus");
            this.OnPropertyChanged("CheckoutStatus_Status");
            this.OnPropertyChanged("CheckoutStatus_PaymentMethod");
            this.OnPropertyChanged("BuyerCheckoutMessage");
            this.OnPropertyChanged("PaidTime");
            this.OnPropertyChanged("ShippedTime");
            this.OnPropertyChanged("OrderSubTotal");
            this.OnPropertyChanged("ShippingServiceCost");
            this.OnPropertyChanged("ShippingServiceSelected");
            this.OnPropertyChanged("AdjustmentAmount");
            this.OnPropertyChanged("OrderTotal");
            this.OnPropertyChanged("AmountPaid"); 

            this.OnPropertyChanged("Name");
            this.OnPropertyChanged("Street");
            this.OnPropertyChanged("Street1");
            this.OnPropertyChanged("Street2");
            this.OnPropertyChanged("CityName");
            this.OnPropertyChanged("StateOrProvince");
            this.OnPropertyChanged("PostalCode");
            this.OnPropertyChanged("Country");
        }

        /// <summary>
        /// Loads the order's transactions and appends a totals row. Clearing AvailableTransactions
        /// first means that with no order row the view ends up null rather than stale.
        /// </summary>
        private void GetOrderTransactions()
        {
            this.AvailableTransactions = null;

            if (this._drOrder == null)
                return;

            // Get the transactions within this order
            DataTable dtTemp = DbManager.GetAllTransactionsForOrder(this.OrderID);

            // Sum up some columns for display and user convenience
            int quantityPurchased = 0;
            // TotalTransactionPrice is reset here and accumulated in the loop below, and the
            // result doubles as the totals row's TransactionPrice.
            this.TotalTransactionPrice = 0;
            decimal accumTaxes = 0;
            decimal accumTotaleBayFees = 0;
            decimal accumFinalValueFees = 0;
            decimal accumAdjustmentAmount = 0;

            // Every sum except quantity treats a null column as 0. For example, prices 10.00 and
            // 5.50 with taxes null and 1.00 give a price total of 15.50 and a tax total of 1.00.
            foreach (DataRow transaction in dtTemp.Rows)
            {
                // Unlike the other columns, QuantityPurchased gets no default. Calling .Value on a
                // null quantity throws InvalidOperationException.
                quantityPurchased += (transaction["QuantityPurchased"] as int?).Value;
                this.TotalTransactionPrice = this.TotalTransactionPrice + ((transaction["TransactionPrice"] as decimal?) ?? 0);
                accumTaxes += transaction["Taxes_TotalTaxAmount"] as decimal? ?? 0;
                accumTotaleBayFees += transaction["TotaleBayFees"] as decimal? ?? 0;
                accumFinalValueFees += transaction["FinalValueFee"] as decimal? ?? 0;
                accumAdjustmentAmount += transaction["AdjustmentAmount"] as decimal? ?? 0;
            }

            // Add a row containing the computed values
            DataRow drSum = dtTemp.NewRow();
            // Only the summed columns and the Title are filled. ItemID and the other columns stay
            // unset, which is what lets later loops recognise this row.
            drSum["Title"] = "Totals...";
            drSum["QuantityPurchased"] = quantityPurchased;
            drSum["TransactionPrice"] = this.TotalTransactionPrice;
            drSum["Taxes_TotalTaxAmount"] = accumTaxes;
            drSum["TotaleBayFees"] = accumTotaleBayFees;
            drSum["FinalValueFee"] = accumFinalValueFees;
            drSum["AdjustmentAmount"] = accumAdjustmentAmount;
            // The totals row becomes part of the transactions table itself, not a separate
            // summary.
            dtTemp.Rows.Add(drSum);

            // Going through the setter raises AvailableTransactions, so bound grids pick up the
            // new view.
            this.AvailableTransactions = dtTemp.AsDataView();
            return;
        }


        /// <summary>
        /// Looks up the shipping address through the order's ShippingAddressID. The address stays
        /// null when the order has no ID or the lookup finds no row, and all address properties
        /// then return null.
        /// </summary>
        private void GetShippingAddress()
        {
            this._drAddress = null;

            if (this._drOrder == null)
                return;

            // The `as long?` cast yields null for DBNull or for a non-long column, and both cases
            // end the lookup here.
            long? addressID = this._drOrder["ShippingAddressID"] as long?;
            if (!addressID.HasValue)      // might not be there for Motos
                return;

            DataTable dtAddresses = DbManager.GetAddressByAddressID(addressID.Value);
            if (dtAddresses != null && dtAddresses.Rows.Count > 0)
            {
                this._drAddress = dtAddresses.Rows[0];
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Refresh order button handler.
        /// </summary>
        private void RefreshOrder()
        {
            // Asks the business layer to refresh the stored order. It reloads everything through
            // Initialize only on success, and otherwise shows the first error the response
            // carries.
            if (this._drOrder == null)
            {
                this.Message = new ErrorMessageType("The selected order is not in the database.");
                return;
            }

            // This message is set before the call and is replaced by the success or error message
            // afterwards.
            this.Message = new InfoMessageType("Refreshing Order. Please standby...");

            // Do the job.
            UseCaseResponseType response = BLManager.RefreshOrder(this._drOrder);

            if (response.IsSuccessful())
            {
                this.Message = new InfoMessageType("Order successfully refreshed");
                // Initialize re-reads the row by OrderID, so the refreshed data replaces the row
                // that was passed to the business layer.
                this.Initialize();
                return;
            }

            this.Message = new ErrorMessageType(response.GetFirstErrorMessage);
        }

        /// <summary>
        /// Combine sales button handler.
        /// </summary>
        private void CombineSales()
        {
            // Opens an order-search view-model preset with this order's site, seller and buyer,
            // and runs its search before adding it.
            if (this._drOrder == null)
            {
                this.Message = new ErrorMessageType("The selected order is not in the database.");
                return;
            }

            // The SiteID column must hold the name of a SiteCodeType member, because Enum.Parse
            // throws on an unknown or null name.
            AddOrderViewModel addOrderViewModel = new AddOrderViewModel(this);

            // Enable the site
            addOrderViewModel.SelectedSite = (SiteCodeType)(Enum.Parse(typeof(SiteCodeType), this._drOrder["SiteID"] as string));

            // Set the seller ID 
            addOrderViewModel.SetSelectedSellerUserID(this._drOrder["SellerUserID"] as string);

            // Set the buyer ID
            addOrderViewModel.SetSelectedBuyerUserID(this._drOrder["BuyerUserID"] as string);

            // Show the orders
            addOrderViewModel.ShowOrdersCommand.Execute(null);

            // The view-model is added only after its search has run, so it opens already
            // populated.
            BaseViewModel.AddViewModel(addOrderViewModel);
        }

        /// <summary>
        /// Send Invoice button handler
        /// </summary>
        private void SendInvoice()
        {
            // The invoice view-model is initialised from this order's OrderID and opened as a
            // separate view-model.
            if (this._drOrder == null)
            {
                this.Message = new ErrorMessageType("The selected order is not in the database.");
                return;
            }

            SendInvoiceViewModel sendInvoiceViewModel = new SendInvoiceViewModel(this);
            sendInvoiceViewModel.Initialize(this._drOrder["OrderID"] as string);

            BaseViewModel.AddViewModel(sendInvoiceViewModel);
        }


        /// <summary>
        /// Mark As Payment Received menu item handler
        /// </summary>
        internal void MarkAsPaymentReceived()
        {
            // Hosts the mark-as-paid form inline and replaces any other inline child. That child's
            // change event later triggers OnOrderPaymentStatusChangedEvent, which clears it and
            // refreshes.
            MarkOrderAsPaidViewModel markAsPaidViewModel = new MarkOrderAsPaidViewModel(this);
            markAsPaidViewModel.Initialize(this._drOrder);

            this.OrderExViewModelObj = markAsPaidViewModel;
        }


        /// <summary>
        /// Mark As Shipped menu item handler
        /// </summary>
        internal void MarkShipped()
        {
            // Like the payment form, this hosts inline and displaces the current child. Its
            // shipment event is handled by OnOrderShipmentStatusChangedEvent.
            MarkOrderAsShippedViewModel markAsShippedViewModel = new MarkOrderAsShippedViewModel(this);
            markAsShippedViewModel.Initialize(this._drOrder);

            this.OrderExViewModelObj = markAsShippedViewModel;
        }

        /// <summary>
        /// Leave Feedback menu item handler
        /// </summary>
        internal void LeaveFeedback()
        {
            // The feedback form is hosted inline. Its FeedbackLeft event clears the form and
            // refreshes the order.
            LeaveFeedbackViewModel leaveFeedbackViewModel = new LeaveFeedbackViewModel(this);
            leaveFeedbackViewModel.Initialize(this._drOrder);

            this.OrderExViewModelObj = leaveFeedbackViewModel;
        }

        /// <summary>
        /// Hosts the tracking editor inline. It receives the transaction view, including the totals
        /// row, alongside the order row.
        /// </summary>
        internal void ShipmentTracking()
        {
            ShipmentTrackingViewModel shipmentTrackingViewModel = new ShipmentTrackingViewModel(this);
            shipmentTrackingViewModel.Initialize(this._drOrder, this.AvailableTransactions);

            this.OrderExViewModelObj = shipmentTrackingViewModel;
        }

        /// <summary>
        /// Track USPS shipment satus.
        /// </summary>
        internal void TrackUSPSShipmentStatus()
        {
            // Gather all the tracking strings into a single container.
            MyObservableCollection<TrackingData> allTrackings = new MyObservableCollection<TrackingData>();
            // Collects decoded tracking entries from every transaction row into one list, skipping
            // rows whose details decode to null.
            foreach (DataRowView itemTransaction in this.AvailableTransactions)
            {
                // Get the strings.
                MyObservableCollection<TrackingData> trackings =
                    ShipmentTrackingDO.DecodeTrackingString(itemTransaction["ShipmentTrackingDetails"] as string);

                if (null == trackings)
                    continue;

                foreach (var tracking in trackings)
                    allTrackings.Add(tracking);
            }

            if (null == allTrackings || allTrackings.Count == 0)
                return;

            // search for better
            foreach (var tracking in allTrackings)
            {
                // The carrier must equal "USPS" exactly, since this is an ordinal, case-sensitive
                // comparison.
                if (tracking.ShippingCarrier != "USPS")
                    continue;

                // get the tracking
                DisplayUSPSShipmentTrackingInfoViewModel displayUSPSShipmentTrackingInfoViewModel =
                    new DisplayUSPSShipmentTrackingInfoViewModel(this);

                // Only the first USPS entry found is shown. For example, with entries from another
                // carrier then USPS then USPS, only the second entry is opened.
                displayUSPSShipmentTrackingInfoViewModel.USPSTrackingNumber = tracking.TrackingNumber;

                // show it
                displayUSPSShipmentTrackingInfoViewModel.ShowTrackingInfo();

                // The tracking info is fetched by ShowTrackingInfo before the view-model is added.
                BaseViewModel.AddViewModel(displayUSPSShipmentTrackingInfoViewModel);

                // Done (ignore multiple USPS tracking numbers)
                return;
            }
        }

        /// <summary>
        /// Opens the dispute form inline for the selected transaction's line item, and requires a
        /// selection first.
        /// </summary>
        internal void AddDispute()
        {
            if (this.SelectedTransaction == null)
            {
                this.Message = new ErrorMessageType("Please select a transaction.");
                return;
            }

            // The line-item ID is read from the selected row and passed to the dispute
            // view-model's constructor.
            string orderLineItemID = this.SelectedTransaction["OrderLineItemID"] as string;
            AddDisputeViewModel addDisputeViewModel = new AddDisputeViewModel(this, orderLineItemID);

            this.OrderExViewModelObj = addDisputeViewModel;
        }

        /// <summary>
        /// Opens a listings view filtered to the eBay item IDs of this order's transactions.
        /// </summary>
        private void ShowListings()
        {
            // Count includes the totals row, so this check only fails when there are no
            // transactions loaded at all.
            if (this.AvailableTransactions == null || this.AvailableTransactions.Count == 0)
            {
                this.Message = new ErrorMessageType("No transactions are available for this Order.");
                return;
            }

            // Create a CSV of the eBay item ids
            List<string> itemIDs = new List<string>();
            foreach (DataRowView itemTransaction in this.AvailableTransactions)
            {
                // skip the totals row.
                string itemID = itemTransaction["ItemID"] as string;
                // Skipping rows without an ItemID is what drops the totals row from the list.
                if (string.IsNullOrWhiteSpace(itemID))
                    continue;
                
                // Enclose in single quotes
                itemIDs.Add(itemTransaction["ItemID"] as string);
            }

            // The second argument asks CollectionToCSV to quote each ID, as the string column
            // eBayItemID needs.
            string csvItemIDs = UtilsType.CollectionToCSV(itemIDs, true);

            // Create and initialize the ManageListing passing the view to be 
            // displayed
            ManageListingsViewModel manageListingsViewModel = new ManageListingsViewModel(this);

            // Format the where condition for the listings.
            string listingsTablePrefix = DatabaseManager.BaseDatabaseManagerType.GetTablePrefix(DatabaseManager.TableNamesEnum.Listing);
            // For example, with a table prefix P and a CSV X, the condition reads "P.eBayItemID IN
            // (X)".
            string whereCondition = listingsTablePrefix + ".eBayItemID" +
                " IN (" + csvItemIDs + ")";

            // The condition is handed to the inner show-listings view-model before the manager is
            // added.
            manageListingsViewModel.ShowListingsViewModelObj.Initialize(whereCondition);

            BaseViewModel.AddViewModel(manageListingsViewModel);
        }

        /// <summary>
        /// Opens a products view for the products behind this order's items, resolving item IDs to
        /// ProductIDs with an extra query first.
        /// </summary>
        private void ShowProducts()
        {
            if (this.AvailableTransactions == null || this.AvailableTransactions.Count == 0)
            {
                this.Message = new ErrorMessageType("No transactions are available for this Order.");
                return;
            }

            // Create a CSV of the eBay item ids
            List<string> itemIDs = new List<string>();
            foreach (DataRowView itemTransaction in this.AvailableTransactions)
            {
                // skip the totals row.
                string itemID = itemTransaction["ItemID"] as string;
                if (string.IsNullOrWhiteSpace(itemID))
                    continue;

                // Second param is to Enclose in single quotes
                itemIDs.Add(itemTransaction["ItemID"] as string);
            }

            string csvItemIDs = UtilsType.CollectionToCSV(itemIDs, true);

            // eBayItemID is in the Listings table. So this my query and must reside in the Listings view.
            string listingsOverviewTablePrefix = DatabaseManager.BaseDatabaseManagerType.GetTablePrefix(DatabaseManager.TableNamesEnum.Listing);
            // Here the Overview listings SQL is extended with an AND clause and run as a complete
            // query, not used as a bare condition.
            string whereCondition = DbManager.GetListingsViewSQL(ListingViewNameEnum.Overview.ToString(), false) +
                " AND " + listingsOverviewTablePrefix + ".eBayItemID" +
                " IN (" + csvItemIDs + ")";

            // Value of eBayItemID may exist in multiple products (because when more than one variant with unique SKU,
            // the common eBayItemID has value). So we need to take the product IDs match this whereCondition and 
            // use them to determine the following display purposes.
            DataTable dt = DbManager.ExecuteSelectSQL(whereCondition);

            // Get a CSV of product IDs
            List<long> productIDs = new List<long>();
            // One eBay item can map to several products, so the collected ProductIDs may repeat,
            // and an IN list tolerates the repeats.
            foreach(DataRow dr in dt.Rows)
            {
                productIDs.Add(Convert.ToInt64(dr["ProductID"]));
            }

            // Passing false leaves the numeric IDs unquoted.
            string csvProductIds = UtilsType.CollectionToCSV(productIDs, false);

            // Create and initialize the ManageProduct passing the view to be 
            // displayed
            ManageProductsViewModel manageProductsViewModel = new ManageProductsViewModel(this);

            // Format the where condition for the listings.
            string productsTablePrefix = DatabaseManager.BaseDatabaseManagerType.GetTablePrefix(DatabaseManager.TableNamesEnum.Products);
            // The variable is reused, and the same string now holds a plain condition on the
            // Products table's ProductID.
            whereCondition = productsTablePrefix + ".ProductID" + " IN (" + csvProductIds + ")";

            // The inner show-products view-model is initialised with that condition before the
            // manager is added.
            manageProductsViewModel.ShowProductsViewModelObj.Initialize(whereCondition);

            BaseViewModel.AddViewModel(manageProductsViewModel);
        }

        /// <summary>
        /// Validates the edited costs and copies them into the order row, then saves the row's
        /// whole table to the Orders table. A null cost passes validation and is stored as 0, so a
        /// null handling cost with shipping 3.25 writes 0 and 3.25.
        /// </summary>
        private void UpdateCosts()
        {
            // Validate
            if (this._actualHandlingCost < 0 && this._actualHandlingCost != null)
            {
                // A null compared with 0 is false, so only a negative value reaches this message,
                // and zero is accepted.
                this.Message = new ErrorMessageType("Actual handling cost must be positive.");
                return;
            }

            if (this._actualShippingCost < 0 && this._actualShippingCost != null)
            {
                this.Message = new ErrorMessageType("Actual shipping cost must be positive.");
                return;
            }
            
            // Validation completed. Update them.
            if (this._drOrder == null)
                return;

            // The row is changed before the save, so if the save fails the row still holds the new
            // values.
            this._drOrder["ActualHandlingCost"] = this._actualHandlingCost ?? 0;
            this._drOrder["ActualShippingCost"] = this._actualShippingCost ?? 0;

            // Push the update handling & shipping cost to database
            {
                // The result only reports success or failure, and there is no retry here.
                bool success = DbManager.SaveChanges(this._drOrder.Table, DatabaseManager.TableNamesEnum.Orders.ToString());
                if (!success)
                {
                    this.Message = new ErrorMessageType("Update error in saving costs. Please try again later.");
                    return;
                }

                this.Message = new InfoMessageType("Order updated.");
            }
        }


        #endregion

        #region Event handlers

        /// <summary>
        /// Reacts only to messages whose sender is a child view-model owned by this instance and
        /// whose OrderID matches this order. It then drops the inline child and refreshes from the
        /// database.
        /// </summary>
        private void OnOrderPaymentStatusChangedEvent(object sender, EventBusEventArgs<OrderPaymentStatusChangedEventObj> e)
        {
            // The sender is cast to BaseViewModel, and its Owner is compared by reference with
            // this instance.
            if ((sender as BaseViewModel).Owner != this)
                return;

            if (string.IsNullOrWhiteSpace(e.Message.OrderID))
                return;

            // Order IDs must match
            if (!e.Message.OrderID.Equals(OrderID))
                return;

            // It is our order. Refresh.
            this.OrderExViewModelObj = null;
            // The inline form is cleared first so the view no longer shows the child while the
            // order reloads.
            this.RefreshOrder();
            return;
        }


        /// <summary>
        /// Uses the same owner and OrderID filter as the payment handler, this time for shipment
        /// status changes.
        /// </summary>
        private void OnOrderShipmentStatusChangedEvent(object sender, EventBusEventArgs<OrderShipmentStatusChangedEventObj> e)
        {
            if ((sender as BaseViewModel).Owner != this)
                return;

            if (string.IsNullOrWhiteSpace(e.Message.OrderID))
                return;

            // Order IDs must match
            if (!e.Message.OrderID.Equals(OrderID))
                return;

            // It is our order. Refresh.
            this.OrderExViewModelObj = null;
            this.RefreshOrder();
            return;
        }

        /// <summary>
        /// Refreshes after feedback left through a child of this instance, and only for the same
        /// OrderID.
        /// </summary>
        private void OnFeedbackLeftEvent(object sender, EventBusEventArgs<FeedbackLeftEventObj> e)
        {
            if ((sender as BaseViewModel).Owner != this)
                return;

            if (string.IsNullOrWhiteSpace(e.Message.OrderID))
                return;

            // Order IDs must match
            if (!e.Message.OrderID.Equals(OrderID))
                return;

            // It is our order. Refresh.
            this.OrderExViewModelObj = null;
            this.RefreshOrder();
            return;
        }

        /// <summary>
        /// Refreshes after shipment tracking details change through a child of this instance, and
        /// only for a matching OrderID.
        /// </summary>
        private void OnShipmentTrackingInfoChangedEvent(object sender, EventBusEventArgs<ShipmentTrackingInfoChangedEventObj> e)
        {
            if ((sender as BaseViewModel).Owner != this)
                return;

            if (string.IsNullOrWhiteSpace(e.Message.OrderID))
                return;

            // Order IDs must match
            if (!e.Message.OrderID.Equals(OrderID))
                return;

            // It is our order. Refresh.
            this.OrderExViewModelObj = null;
            this.RefreshOrder();
            return;
        }

        #endregion
    }
}
