/*
 * Sends eBay invoice data for a single order. Initialize loads the order row, wraps it in an
 * OrderViewModel, loads the payment methods for the order's site, and creates the domestic and
 * international shipping child view models. IsDomestic picks which shipping child is shown,
 * validated and used to build shipping options. The SendInvoice command checks the user's choices,
 * finds the seller's eBay auth token, turns the selections into API arrays and calls the eBay
 * proxy, reporting the outcome through Message. Initialize must have found an order before the
 * command runs, because SendInvoice reads the stored order row.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Common;
using Main.DataObject;
using Main.Helper;

namespace Main.ViewModel
{
    public class SendInvoiceViewModel : BaseViewModel
    {  
        #region Private Variables

        /// <summary>
        /// Created on first read of SendInvoiceCommand and kept for later reads.
        /// </summary>
        private RelayCommand _sendInvoiceCommand;
        private OrderViewModel _orderViewModelObj;
        /// <summary>
        /// Stays false until Initialize sets it to true.
        /// </summary>
        private bool _isDomestic;
        private SelectDomesticShippingServicesViewModel _selectDomesticShippingServicesViewModelObj;
        private SelectIntlShippingServicesViewModel _selectIntlShippingServicesViewModelObj;

        private MyObservableCollection<NameValueDOType> _availablePaymentMethods;
        /// <summary>
        /// Filled from outside this class. Null or empty means no method is chosen, and SendInvoice
        /// rejects that.
        /// </summary>
        private Collection<NameValueDOType> _selectedPaymentMethods;
        private string _paypalEmailAddress;

        private string _orderID;
        /// <summary>
        /// First row returned by GetOrderByID. Stays null if Initialize finds no order.
        /// </summary>
        private DataRow _drOrder;

        private bool _isInternational;

        #endregion

        #region Public Properties

        public RelayCommand SendInvoiceCommand
        {
            get
            {
                // Built once, so every binding shares the same command instance.
                if (_sendInvoiceCommand == null)
                {
                    _sendInvoiceCommand = new RelayCommand(p => SendInvoice());
                }
                return _sendInvoiceCommand;
            }
        }

        public OrderViewModel OrderViewModelObj
        {
            get
            {
                return _orderViewModelObj;
            }
            set
            {
                _orderViewModelObj = value;
            }
        }
        public SelectDomesticShippingServicesViewModel SelectDomesticShippingServicesViewModelObj
        {
            get
            {
                return _selectDomesticShippingServicesViewModelObj;
            }
            set
            {
                _selectDomesticShippingServicesViewModelObj = value;
            }
        }
        public SelectIntlShippingServicesViewModel SelectIntlShippingServicesViewModelObj
        {
            get
            {
                return _selectIntlShippingServicesViewModelObj;
            }
            set
            {
                _selectIntlShippingServicesViewModelObj = value;
            }
        }

        /// <summary>
        /// Returns the name of the Visibility value, "Visible" or "Collapsed". The international
        /// property below is its exact inverse, so one panel shows at a time.
        /// </summary>
        public string SelectDomesticShippingServicesViewModelObjVisibility
        {
            get
            {
                if (IsDomestic)
                {
                    return System.Windows.Visibility.Visible.ToString();
                }
                else
                    return System.Windows.Visibility.Collapsed.ToString();
            }
        }
        public string SelectIntlShippingServicesViewModelObjVisibility
        {
            get
            {
                if (!IsDomestic)
                {
                    return System.Windows.Visibility.Visible.ToString();
                }
                else
                    return System.Windows.Visibility.Collapsed.ToString();
            }
        }

        public MyObservableCollection<NameValueDOType> AvailablePaymentMethods
        {
            get
            {
                return _availablePaymentMethods;
            }
            set
            {
                _availablePaymentMethods = value;
            }
        }
        public Collection<NameValueDOType> SelectedPaymentMethods
        {
            get
            {
                return _selectedPaymentMethods;
            }
            set
            {
                _selectedPaymentMethods = value;
            }
        }

        public string PaypalEmailAddress
        {
            get
            {
                return _paypalEmailAddress;
            }
            set
            {
                _paypalEmailAddress = value;
            }
        }
        public bool IsDomestic
        {
            get
            {
                return _isDomestic;
            }
            set
            {
                // Notifies only on a real change. The two visibility properties have no setters
                // and are derived from this flag, so their change events are raised here as well.
                if (_isDomestic != value)
                {
                    _isDomestic = value;
                    OnPropertyChanged("IsDomestic");
                    OnPropertyChanged("SelectDomesticShippingServicesViewModelObjVisibility");
                    OnPropertyChanged("SelectIntlShippingServicesViewModelObjVisibility");
                }
            }
        }

        public bool IsInternational
        {
            get
            {
                return _isInternational;
            }
            set
            {
                _isInternational = value;
            }
        }

        #endregion

        #region Constructors

        public SendInvoiceViewModel(BaseViewModel owner)
        : base(owner)
        {
            this.Header = "Send Invoice";
        }

        public void Initialize(string orderID)
        {
            _orderID = orderID;
            System.Data.DataTable drsOrder = DbManager.GetOrderByID(orderID);
            // With no order found, the method returns early and leaves the order row and both
            // shipping view models unset.
            if (drsOrder == null || drsOrder.Rows.Count == 0)
                return;
            _drOrder = drsOrder.Rows[0];

            OrderViewModelObj = new OrderViewModel(this, _drOrder);

            // The SiteID column must hold the exact name of a SiteCodeType member, or Enum.Parse
            // throws.
            SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), _drOrder["SiteID"] as string);

            // Dispatcher.Invoke runs the assignment on the application's UI dispatcher and waits
            // for it to finish.
            Application.Current.Dispatcher.Invoke(() =>
                AvailablePaymentMethods = GetAvailablePaymentMethods(siteCode)
                );

            // Setting this after the payment methods raises the change events, so the domestic
            // panel is shown first.
            IsDomestic = true;

            SelectDomesticShippingServicesViewModelObj = new SelectDomesticShippingServicesViewModel(this);
            SelectDomesticShippingServicesViewModelObj.Initialize(siteCode);

            SelectIntlShippingServicesViewModelObj = new SelectIntlShippingServicesViewModel(this);
            SelectIntlShippingServicesViewModelObj.Initialize(siteCode);
        }

        #endregion

        #region Button Click Methods

        private void SendInvoice()
        {
            // Clears any earlier result so stale text is not left while validation runs.
            this.Message = null;

            if (SelectedPaymentMethods == null || SelectedPaymentMethods.Count == 0)
            {
                this.Message = new ErrorMessageType("At least one payment method must be selected.");
                return;
            }

            string msg = null;
            // Only the panel picked by IsDomestic is validated, and the other panel's entries are
            // ignored. A non-blank result is shown as an error and stops the send.
            if (IsDomestic)
            {
                msg = SelectDomesticShippingServicesViewModelObj.Validate();
            }
            else
            {
                msg = SelectIntlShippingServicesViewModelObj.Validate();
            }
            if (!string.IsNullOrWhiteSpace(msg))
            {
                this.Message = new ErrorMessageType(msg);
                return;
            }

            this.Message = new InfoMessageType("Sending Invoice data to eBay. Please stand by...");

            string sellerID = _drOrder["SellerUserID"] as string;
            System.Data.DataTable drsAccount = DbManager.GetSellerAccountByUserID(sellerID);
            // Takes the first account row for the seller; the lookup must return at least one row.
            DataRow drAccount = drsAccount.Rows[0];
            string eBayAuthToken = drAccount["eBayAuthToken"] as string;
            eBayAPIManagerType ebApiProxy = (eBayAPIManagerType)ApiManager.CreateInstanceWithAuthToken(eBayAuthToken, sellerID);

            SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), _drOrder["SiteID"] as string);

            // collect the selected payment methods
            BuyerPaymentMethodCodeType[] paymentMethods = new BuyerPaymentMethodCodeType[SelectedPaymentMethods.Count];
            // Fills the array in the collection's enumeration order. For example, two selected
            // items give a length-2 array at indexes 0 and 1.
            int i = 0;
            foreach (NameValueDOType nvdt in SelectedPaymentMethods)
            {
                // Each Value must be the name of a BuyerPaymentMethodCodeType member, or
                // Enum.Parse throws.
                paymentMethods[i++] = (BuyerPaymentMethodCodeType)Enum.Parse(typeof(BuyerPaymentMethodCodeType), nvdt.Value);
            }

            ShippingServiceOptionsType[] domesticShippingDetails = null;
            InternationalShippingServiceOptionsType[] intlShippingDetails = null;

            // The order's Currency column is parsed by name and passed to whichever shipping
            // builder runs.
            CurrencyCodeType currencyType = (CurrencyCodeType)Enum.Parse(typeof(CurrencyCodeType), _drOrder["Currency"] as string);

            // Only one shipping array is built. The other stays null when passed to the proxy.
            if (IsDomestic)
            {
                domesticShippingDetails = SelectDomesticShippingServicesViewModelObj.BuildDomesticShippingServiceOptions(currencyType);
            }
            else
            {
                intlShippingDetails = SelectIntlShippingServicesViewModelObj.BuildIntlShippingServiceOptions(currencyType);
            }

            // Both shipping arrays are passed; the one for the unselected mode is null.
            MyApiResponseType response = ebApiProxy.SendInvoice(siteCode, _orderID, paymentMethods, PaypalEmailAddress,
                domesticShippingDetails, intlShippingDetails);

            // When the response has errors, only the first error message is shown to the user.
            if (response.HasErrors())
            {
                this.Message = new ErrorMessageType(response.GetFirstErrorMessage);
            }
            else
            {
                this.Message = new InfoMessageType("Invoice data successfully sent to eBay.");
                return;
            }
        }


        #endregion 


    }
}
