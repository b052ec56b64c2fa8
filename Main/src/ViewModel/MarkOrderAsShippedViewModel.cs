/*
 * Lets a user record the shipping date of one order. Initialize stores the order's DataRow, parses
 * its site and seeds the date from the row's ShippedTime, falling back to the current local time.
 * MarkAsShippedCommand moves the date to the last second of its day, fetches the seller's stored
 * auth token, creates an API manager with it and asks that manager to mark the order shipped. Each
 * step reports its outcome through Message. On success an order-shipment event with the order ID
 * goes out on the event bus.
 */
#region Using Directives

using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Main.Helper;
using System;
using System.Data;

#endregion Using Directives

namespace Main.ViewModel
{
    public class MarkOrderAsShippedViewModel : BaseViewModel
    {
        #region Private Member Variables

        private RelayCommand _markAsShippedCommand;
        private DateTime? _shippedOn;
        /// <summary>
        /// Set by Initialize; the command fails on a null row, so Initialize must run first.
        /// </summary>
        private DataRow _drOrder;
        private RelayCommand _cancelCommand;
        private SiteCodeType siteCode;

        #endregion Private Member Variables

        #region Public Properties

        #region Commands

        public RelayCommand MarkAsShippedCommand
        {
            get
            {
                if (_markAsShippedCommand == null)
                {
                    // Lazily created and cached; the command parameter is ignored.
                    _markAsShippedCommand = new RelayCommand((p) => MarkAsShipped());
                }

                return _markAsShippedCommand;
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new RelayCommand((p) => Cancel());
                }

                return _cancelCommand;
            }
        }

        #endregion Commands

        public DateTime? ShippedOn
        {
            get { return _shippedOn; }
            set
            {
                if (_shippedOn != value)
                {
                    _shippedOn = value;
                    OnPropertyChanged("ShippedOn");
                }
            }
        }

        #endregion Public Properties

        #region Construtor

        public MarkOrderAsShippedViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Manage Orders As Shipped";
        }

        #endregion Constructor

        #region Methods

        public override void Cleanup()
        {
            base.Cleanup();
        }

        internal void Initialize(DataRow drOrder)
        {
            this._drOrder = drOrder;

            // A null or non-member SiteID makes Enum.Parse throw.
            siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), _drOrder["SiteID"] as String);

            // DBNull or a non-DateTime value gives null, which the check below replaces with the
            // current local time.
            _shippedOn = _drOrder["ShippedTime"] as DateTime?;

            if (_shippedOn.HasValue == false)
            {
                _shippedOn = DateTime.Now;
            }
        }

        private void Cancel()
        {
        }

        private void MarkAsShipped()
        {
            // This case arises only if the bound ShippedOn property was cleared after Initialize.
            if (_shippedOn.HasValue == false)
            {
                Message = new ErrorMessageType("Date shipped must be entered.");
                return;
            }

            // Keeps the date and sets the time to 23:59:59; for example, 14:30 becomes 23:59:59 on
            // the same day. The field keeps this adjusted value, so a retry sends the same time.
            _shippedOn = new DateTime(_shippedOn.Value.Year, _shippedOn.Value.Month, _shippedOn.Value.Day, 23, 59, 59);

            Message = new InfoMessageType("Marking Order as Shipped. Please stand by...");

            String sellerUserName = _drOrder["SellerUserID"] as string;

            DataTable dt = DbManager.GetSellerAccountByUserID(sellerUserName);

            // A null table is treated as a database failure; an empty one, handled next, means the
            // seller account is missing.
            if (dt == null)
            {
                Message = new ErrorMessageType("An unexpected database error has occurred. Please try again after some time.");
                return;
            }

            if (dt.Rows.Count == 0)
            {
                Message = new ErrorMessageType("The seller account '" + sellerUserName + "' is not in the database.");
                return;
            }

            // The token comes from the first matching row only.
            string authToken = dt.Rows[0]["eBayAuthToken"] as string;

            eBayAPIManagerType _eBayAPIManagerObj = ApiManager.CreateInstanceWithAuthToken(authToken, sellerUserName);

            MyApiResponseType response = _eBayAPIManagerObj.MarkOrderAsShipped(
                siteCode,
                _drOrder,
                _shippedOn.Value);

            // On failure only the first error is shown and no shipment event is published.
            if (response.IsSuccessful() == false)
            {
                Message = new ErrorMessageType(response.GetFirstErrorMessage);
                return;
            }

            FireOrderShippedStatusChangedEvent();

            Message = new InfoMessageType("Order successfully marked as Shipped.");
        }

        private void FireOrderShippedStatusChangedEvent()
        {
            OrderShipmentStatusChangedEventObj evtObj = new OrderShipmentStatusChangedEventObj(_drOrder["OrderID"] as string);

            EventBus<OrderShipmentStatusChangedEventObj>.Instance.SendMessage(this, evtObj);
        }

        #endregion Methods
    }
}
