/*
 * Backs a form that files a dispute through eBay for one order line item. The constructor lists
 * every DisputeExplanationCodeType and DisputeReasonCodeType value and preselects the first of
 * each. The add command walks from the line item to its order, and on to the seller account, to
 * get the site and auth token. It then calls eBay's AddDispute with the chosen codes and stores
 * the returned dispute ID on the transaction row. Each failed step reports through Message and
 * stops, so nothing is written unless eBay accepted the dispute.
 */
using System;
using Main.Helper;
using Common;
using System.Data;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;

namespace Main.ViewModel
{
  class AddDisputeViewModel : BaseViewModel
    {
        /// <summary>
        /// Created on first read and reused afterwards, so every binding gets the same command
        /// instance.
        /// </summary>
        private RelayCommand _addDisputeCommand;
        private MyObservableCollection<DisputeExplanationCodeType> _availableDisputeExplanationCodes;
        private DisputeExplanationCodeType _selectedDisputeExplanationCode;
        private MyObservableCollection<DisputeReasonCodeType> _availableDisputeReasonCodes;
        private DisputeReasonCodeType _selectedDisputeReasonCode;
        /// <summary>
        /// Set once in the constructor. AddDispute rejects it when it is null, empty or whitespace.
        /// </summary>
        private string _orderLineItemID;

        public RelayCommand AddDisputeCommand
        {
            get
            {
                return _addDisputeCommand ?? (_addDisputeCommand = new RelayCommand(p => AddDispute()));
            }
        }

        #region Properties
        public MyObservableCollection<DisputeExplanationCodeType> AvailableDisputeExplanationCodes
        {
            get
            {
                return _availableDisputeExplanationCodes;
            }

            private set
            {
                // Only assigning a different collection instance raises PropertyChanged; adding
                // items to the current collection does not go through this setter.
                if (_availableDisputeExplanationCodes != value)
                {
                    _availableDisputeExplanationCodes = value;
                    OnPropertyChanged("AvailableDisputeExplanationCodes");
                }
            }
        }

        public DisputeExplanationCodeType SelectedDisputeExplanationCode
        {
            get
            {
                return _selectedDisputeExplanationCode;
            }

            set
            {
                if (_selectedDisputeExplanationCode != value)
                {
                    _selectedDisputeExplanationCode = value;
                    OnPropertyChanged("SelectedDisputeExplanationCode");
                }
            }
        }

        public MyObservableCollection<DisputeReasonCodeType> AvailableDisputeReasonCodes
        {
            get
            {
                return _availableDisputeReasonCodes;
            }

            private set
            {
                if (_availableDisputeReasonCodes != value)
                {
                    _availableDisputeReasonCodes = value;
                    OnPropertyChanged("AvailableDisputeReasonCodes");
                }
            }
        }

        public DisputeReasonCodeType SelectedDisputeReasonCode
        {
            get
            {
                return _selectedDisputeReasonCode;
            }

            set
            {
                if (_selectedDisputeReasonCode != value)
                {
                    _selectedDisputeReasonCode = value;
                    OnPropertyChanged("SelectedDisputeReasonCode");
                }
            }
        }
        #endregion

        public AddDisputeViewModel(BaseViewModel owner, string orderLineItemID)
            : base(owner)
        {
            _orderLineItemID = orderLineItemID;

            AvailableDisputeExplanationCodes = new MyObservableCollection<DisputeExplanationCodeType>();

            // Enum.GetValues returns the values sorted by their underlying value, so the list
            // order and the default pick follow that order rather than declaration order.
            Array values = Enum.GetValues(typeof(DisputeExplanationCodeType));

            foreach (DisputeExplanationCodeType dispExplCode in values)
            {
                AvailableDisputeExplanationCodes.Add(dispExplCode);
            }

            // Index 0 needs the enum to have at least one value; the value with the lowest
            // underlying number becomes the default.
            SelectedDisputeExplanationCode = AvailableDisputeExplanationCodes[0];

            AvailableDisputeReasonCodes = new MyObservableCollection<DisputeReasonCodeType>();
            values = Enum.GetValues(typeof(DisputeReasonCodeType));

            foreach (DisputeReasonCodeType dispReason in values)
            {
                AvailableDisputeReasonCodes.Add(dispReason);
            }

            SelectedDisputeReasonCode = AvailableDisputeReasonCodes[0];
        }

        private void AddDispute()
        {
            // Cleared first so that an earlier attempt's message does not stay on screen if this
            // attempt throws before setting a new one.
            Message = null;

            if(String.IsNullOrWhiteSpace(_orderLineItemID))
            {
                Message = new ErrorMessageType("Transaction identifier not set.");
                return;
            }

            //  Get the order line item row for this order
            //
            DataTable dtTransaction = DbManager.GetTransactionByOrderLineItemID(_orderLineItemID);
            // A null table and an empty table are reported separately: null gets a try-again
            // message and zero rows a not-found message. The order and seller lookups below repeat
            // this split.
            if (dtTransaction == null)
            {
                Message = new ErrorMessageType("An error occurred fetching transaction details. Please try again after some time.");
                return;
            }
            else if (dtTransaction.Rows.Count == 0)
            {
                Message = new ErrorMessageType("No such transaction or transaction has been deleted.");
                return;
            }

            //  Get the seller account associated with this order
            //
            string orderID = dtTransaction.Rows[0]["OrderID"] as string;

            DataTable dtOrder = DbManager.GetOrderByID(orderID);
            if (dtOrder == null)
            {
                Message = new ErrorMessageType("An error occurred fetching order details. Please try again after some time.");
                return;
            }
            else if (dtOrder.Rows.Count == 0)
            {
                Message = new ErrorMessageType("No such order or order has been deleted.");
                return;
            }

            // SiteID comes from the order, not from the seller account, so the dispute is filed on
            // the order's site.
            string siteID = dtOrder.Rows[0]["SiteID"] as string;
            string sellerUserID = dtOrder.Rows[0]["SellerUserID"] as string;

            DataTable dtSellerAccount = DbManager.GetSellerAccountByUserID(sellerUserID);
            if (dtSellerAccount == null)
            {
                Message = new ErrorMessageType("An error occurred fetching seller details for this transaction. Please try again after some time.");
                return;
            }
            else if (dtSellerAccount.Rows.Count == 0)
            {
                Message = new ErrorMessageType("The seller record of this transaction does not exist or has been deleted.");
                return;
            }

            string eBayAuthToken = dtSellerAccount.Rows[0]["eBayAuthToken"] as string;

            eBayAPIManager.eBayAPIManagerType apiMgr = ApiManager.CreateInstanceWithAuthToken(eBayAuthToken, sellerUserID);

            // Enum.Parse throws if SiteID is null or not a SiteCodeType name; this method sets no
            // message for that case.
            SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), siteID);

            //  Now add the dispute
            //
            MyApiResponseType apiResponse = apiMgr.AddDispute(siteCode, _orderLineItemID, SelectedDisputeExplanationCode, SelectedDisputeReasonCode);
            if (!apiResponse.IsSuccessful())
            {
                // Only the first eBay error is shown.
                Message = new ErrorMessageType(apiResponse.GetFirstErrorMessage);
                return;
            }

            AddDisputeResponseType apiAddDisputeResponse = apiResponse.ApiResponse as AddDisputeResponseType;

            //  Add the dispute id into the transactions table for this order line item
            //
            dtTransaction.Rows[0]["DisputeID"] = apiAddDisputeResponse.DisputeID;

            DbManager.SaveChanges(dtTransaction, TableNamesEnum.Transactions.ToString(), null, null, "");

            Message = new InfoMessageType("Dispute successfully added");
        }
    }
}
