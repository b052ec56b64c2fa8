/*
 * Lists one buyer's orders as OrderViewModel items, filtered by paid and shipped state, and
 * forwards order actions to the selected item. Changing BuyerUserID reloads the list through
 * GetOrdersForBuyer, which replaces the collection and adds one OrderViewModel per DataTable row
 * that passes both filters. The filters are fixed at construction. Null ignores the column, true
 * requires a DateTime in it, and false requires it to hold none. The four action commands do
 * nothing without a selected order, and Cleanup passes on to every item in the collection.
 */
namespace Main.ViewModel
{
    #region using

    using System.Windows;

    using Main.Helper;
    using Common;
    using System;
    using System.Data;
    #endregion

    public class OrdersForBuyerViewModel : BaseViewModel
    {
        #region Fields

        private RelayCommand _expandAllCommand;
        private RelayCommand _collapseAllCommand;
        private RelayCommand _markAsPaymentReceivedCommand;
        private RelayCommand _markShippedCommand;
        private RelayCommand _leaveFeedbackCommand;
        private RelayCommand _shipmentTrackingCommand;
        private string _buyerUserID;
        private MyObservableCollection<OrderViewModel> _orderViewModels;
        private OrderViewModel _selectedOrder;
        /// <summary>
        /// Only ExpandAll and CollapseAll change this value; it starts collapsed.
        /// </summary>
        private bool _isExpanded = false;

        /// <summary>
        /// Null disables the filter; true or false is tested against the PaidTime or ShippedTime
        /// column.
        /// </summary>
        private bool? _isPaid;
        private bool? _isShipped;
        #endregion

        #region Constructor

        /// <summary>
        /// Defaults to no buyer, paid orders only, and not yet shipped. Because the buyer is null,
        /// the BuyerUserID setter sees no change, nothing is loaded, OrderViewModels stays null and
        /// ViewVisibility reports Collapsed.
        /// </summary>
        public OrdersForBuyerViewModel(BaseViewModel owner) : this(owner, buyerUserID: null, isPaid: true, isShipped: false)
        {
        } 

        public OrdersForBuyerViewModel(BaseViewModel owner, string buyerUserID, bool? isPaid, bool? isShipped) : base(owner)
        {
            this.Header = "Orders for Buyer";

            // The filters must be stored before BuyerUserID is assigned, because that setter loads
            // orders at once using them.
            this._isPaid = isPaid;
            this._isShipped = isShipped;

            this.BuyerUserID = buyerUserID;

            // With a null buyer the title ends with a bare "Orders for Buyer - ".
            this.ViewTitle = "Orders for Buyer - " + this.BuyerUserID;
        }

        public override void Cleanup()
        {
            base.Cleanup();

            // The collection is still null if no buyer was ever set, hence the check.
            if (this._orderViewModels != null)
            {
                foreach (OrderViewModel item in this._orderViewModels)
                {
                    item.Cleanup();
                }
            }
        }

        #endregion

        #region Methods

        private void GetOrdersForBuyer()
        {
            // An empty collection is assigned first, so the setter raises OrderViewModels and
            // ViewVisibility changes even when the method returns early for a blank buyer.
            this.OrderViewModels = new MyObservableCollection<OrderViewModel>();

            if (string.IsNullOrWhiteSpace(this.BuyerUserID))
            {
                return;
            }

            DataTable allOrders = DbManager.GetOrdersForBuyer(this.BuyerUserID);

            foreach (DataRow orderRow in allOrders.Rows)
            {
                if (this._isPaid != null)
                {
                    // The "as DateTime?" conversion yields null for DBNull or any non-DateTime
                    // value. For example, with _isPaid true and PaidTime DBNull, the row is
                    // skipped.
                    if (this._isPaid.Value && (orderRow["PaidTime"] as DateTime?) == null)
                    {
                        continue;
                    }

                    if (!this._isPaid.Value && (orderRow["PaidTime"] as DateTime?) != null)
                    {
                        continue;
                    }
                }

                if (this._isShipped != null)
                {
                    // Same rule as the paid filter, applied to ShippedTime; a row must pass both
                    // filters to be added.
                    if (this._isShipped.Value && (orderRow["ShippedTime"] as DateTime?) == null)
                    {
                        continue;
                    }

                    if (!this._isShipped.Value && (orderRow["ShippedTime"] as DateTime?) != null)
                    {
                        continue;
                    }
                }

                this.OrderViewModels.Add(new OrderViewModel(this, orderRow));
            }

            // Items were added after the collection was assigned, so ViewVisibility is raised once
            // more here to reflect the final count.
            this.OnPropertyChanged("ViewVisibility");
        }

        private void ExpandAll()
        {
            this.IsExpanded = true;
        }

        private void CollapseAll()
        {
            this.IsExpanded = false;
        }

        private void MarkAsPaymentReceived()
        {
            // Without a selection, each action command returns silently and raises no error.
            if (this._selectedOrder == null)
            {
                return;
            }

            this._selectedOrder.MarkAsPaymentReceived();
        }

        private void MarkShipped()
        {
            if (this._selectedOrder == null)
            {
                return;
            }

            this._selectedOrder.MarkShipped();
        }

        private void LeaveFeedback()
        {
            if (this._selectedOrder == null)
            {
                return;
            }

            this._selectedOrder.LeaveFeedback();
        }

        private void ShipmentTracking()
        {
            if (this._selectedOrder == null)
            {
                return;
            }

            this._selectedOrder.ShipmentTracking();
        }
        #endregion

        #region Properties

        public RelayCommand ExpandAllCommand
        {
            get
            {
                return this._expandAllCommand ?? (this._expandAllCommand = new RelayCommand(p => this.ExpandAll()));
            }
        }

        public RelayCommand CollapseAllCommand
        {
            get
            {
                return this._collapseAllCommand ?? (this._collapseAllCommand = new RelayCommand(p => this.CollapseAll()));
            }
        }

        public RelayCommand MarkAsPaymentReceivedCommand
        {
            get
            {
                return this._markAsPaymentReceivedCommand ?? (this._markAsPaymentReceivedCommand = new RelayCommand(p => this.MarkAsPaymentReceived()));
            }
        }

        public RelayCommand MarkShippedCommand
        {
            get
            {
                return this._markShippedCommand ?? (this._markShippedCommand = new RelayCommand(p => this.MarkShipped()));
            }
        }

        public RelayCommand LeaveFeedbackCommand
        {
            get
            {
                return this._leaveFeedbackCommand ?? (this._leaveFeedbackCommand = new RelayCommand(p => this.LeaveFeedback()));
            }
        }

        public RelayCommand ShipmentTrackingCommand
        {
            get
            {
                return this._shipmentTrackingCommand ?? (this._shipmentTrackingCommand = new RelayCommand(p => this.ShipmentTracking()));
            }
        }

        /// <summary>
        /// Returned as a string value of Visibility; it is refreshed when the collection is
        /// replaced and after the orders are loaded, not on each added item.
        /// </summary>
        public string ViewVisibility
        {
            get
            {
                if (this.OrderViewModels != null && this.OrderViewModels.Count > 0)
                {
                    return Visibility.Visible.ToString();
                }

                return Visibility.Collapsed.ToString();
            }
        }

        public string BuyerUserID
        {
            get
            {
                return this._buyerUserID;
            }

            set
            {
                // Assigning the current value again does not reload, so the same ID cannot be used
                // to refresh the list.
                if (this._buyerUserID != value)
                {
                    this._buyerUserID = value;
                    this.OnPropertyChanged("BuyerUserID");

                    this.GetOrdersForBuyer();
                }
            }
        }

        public MyObservableCollection<OrderViewModel> OrderViewModels
        {
            get
            {
                return this._orderViewModels;
            }

            set
            {
                // A reference check, so only a different collection instance raises notifications.
                if (this._orderViewModels == value)
                {
                    return;
                }

                this._orderViewModels = value;
                this.OnPropertyChanged("OrderViewModels");
                this.OnPropertyChanged("ViewVisibility");
            }
        }

        public OrderViewModel SelectedOrder
        {
            get
            {
                return this._selectedOrder;
            }

            set
            {
                if (this._selectedOrder == value)
                {
                    return;
                }

                this._selectedOrder = value;
                this.OnPropertyChanged("SelectedOrder");
            }
        }

        public bool IsExpanded
        {
            get
            {
                return this._isExpanded;
            }

            set
            {
                // An unchanged value raises no PropertyChanged, so repeated ExpandAll calls are
                // no-ops.
                if (this._isExpanded == value)
                {
                    return;
                }

                this._isExpanded = value;
                this.OnPropertyChanged("IsExpanded");
            }
        }

        #endregion
    }
}
