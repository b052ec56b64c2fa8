/*
 * Lets a user record payment for one order. Initialize reads the order's DataRow, parses its site,
 * loads that site's payment methods on the UI dispatcher and copies the order total as the default
 * amount. MarkAsPaymentReceivedCommand then checks the chosen method, looks up the seller's stored
 * auth token, builds an API manager with it and asks that manager to mark the order paid.
 * Validation failures, lookup failures and API results are reported through Message, and on
 * success an order-payment event carrying the order ID goes out on the event bus. Initialize must
 * run before the command, because the command reads the row and site that Initialize stores.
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
    public class MarkOrderAsPaidViewModel : BaseViewModel
    {
        #region Private Member Variables

        private RelayCommand _markAsPaymentReceivedCommand;
        private MyObservableCollection<NameValueDOType> _availablePaymentMethods;
        private NameValueDOType _selectedPaymentMethod;
        private decimal? _amountPaid;
        /// <summary>
        /// Order row stored by Initialize; the command reads SellerUserID and OrderID from it and
        /// passes the whole row to the API call.
        /// </summary>
        private DataRow _drOrder;
        /// <summary>
        /// Parsed once in Initialize, so the payment-method list and the API call use the same
        /// site.
        /// </summary>
        private SiteCodeType siteCode;

        #endregion Private Member Variables

        #region Public Properties

        #region Commands

        public RelayCommand MarkAsPaymentReceivedCommand
        {
            get
            {
                if (_markAsPaymentReceivedCommand == null)
                {
                    // Created lazily and cached so every binding gets the same command instance;
                    // the command parameter is ignored.
                    _markAsPaymentReceivedCommand = new RelayCommand((p) => MarkAsPaymentReceived());
                }

                return _markAsPaymentReceivedCommand;
            }
        }

        #endregion Commands

        public MyObservableCollection<NameValueDOType> AvailablePaymentMethods
        {
            get { return _availablePaymentMethods; }
            set
            {
                if (_availablePaymentMethods != value)
                {
                    _availablePaymentMethods = value;
                    OnPropertyChanged("AvailablePaymentMethods");
                }
            }
        }

        public NameValueDOType SelectedPaymentMethod
        {
            get { return _selectedPaymentMethod; }
            set
            {
                if (_selectedPaymentMethod != value)
                {
                    _selectedPaymentMethod = value;
                    OnPropertyChanged("SelectedPaymentMethod");
                }
            }
        }

        public decimal? AmountPaid
        {
            get { return _amountPaid; }
            set
            {
                if (_amountPaid != value)
                {
                    _amountPaid = value;
                    OnPropertyChanged("AmountPaid");
                }
            }
        }

        #endregion Public Properties

        #region Construtor

        public MarkOrderAsPaidViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Mark Orders As Paid";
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

            // Enum.Parse needs SiteID to hold a SiteCodeType member name; a null or unknown value
            // throws here, before the payment methods are loaded.
            siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), _drOrder["SiteID"] as String);

            //NOTE: This has to be done on the same thread into which the underlying observable collection was created.
            System.Windows.Application.Current.Dispatcher.Invoke((Action)delegate
            {
                AvailablePaymentMethods = GetAvailablePaymentMethods(siteCode);
            });

            // A Total that is DBNull or not a decimal yields null here rather than throwing.
            _amountPaid = _drOrder["Total"] as decimal?;
        }

        private void MarkAsPaymentReceived()
        {
            // This check runs before any database or network work; only the payment method is
            // checked, not the amount.
            if (_selectedPaymentMethod == null)
            {
                Message = new ErrorMessageType("A Payment method must be selected.");
                return;
            }

            Message = new InfoMessageType("Marking Order as Paid. Please stand by...");

            // The selected item's Value must be a BuyerPaymentMethodCodeType member name, or
            // Enum.Parse throws.
            BuyerPaymentMethodCodeType paymentMethod = (BuyerPaymentMethodCodeType)Enum.Parse(typeof(BuyerPaymentMethodCodeType), _selectedPaymentMethod.Value);

            String sellerUserName = _drOrder["SellerUserID"] as string;

            DataTable dt = DbManager.GetSellerAccountByUserID(sellerUserName);

            // A null table is treated as a database failure, while an empty table means the seller
            // is unknown; the two cases get different messages.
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

            // Only the first matching account row supplies the token.
            string authToken = dt.Rows[0]["eBayAuthToken"] as string;

            eBayAPIManagerType _eBayAPIManagerObj = ApiManager.CreateInstanceWithAuthToken(authToken, sellerUserName);

            MyApiResponseType response = _eBayAPIManagerObj.MarkOrderAsPaid(
                siteCode,
                _drOrder,
                _amountPaid,
                paymentMethod);

            // When the call fails, only the first error is shown and no event is published, so
            // listeners see no change to the order.
            if (response.IsSuccessful() == false)
            {
                Message = new ErrorMessageType(response.GetFirstErrorMessage);
                return;
            }

            FireMarkAsPaymentReceivedEvent();

            Message = new InfoMessageType("Order successfully marked as Paid.");
        }

        private void FireMarkAsPaymentReceivedEvent()
        {
            // The order ID is read with as string, so a non-string column value sends a null ID in
            // the event.
            OrderPaymentStatusChangedEventObj evtObj = new OrderPaymentStatusChangedEventObj(_drOrder["OrderID"] as string);

            EventBus<OrderPaymentStatusChangedEventObj>.Instance.SendMessage(this, evtObj);
        }

        #endregion Methods
    }
}
