/*
 * Lets a user leave one feedback comment and rating for every transaction of a single order,
 * acting as the order's seller toward its buyer. Initialize must run first: it stores the order
 * row, derives the site code from it and fills the three rating choices, with Positive as the
 * default. The LeaveFeedback command then loads the order's transactions and opens an API session
 * with the seller's stored token. It sends the feedback for each transaction in turn and records
 * each one in the database. The responses are merged into one: success publishes a
 * FeedbackLeftEventObj on the event bus, while a failure or an order with no transactions sets an
 * error Message instead.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.Helper;
using System;
using System.Data;

namespace Main.ViewModel
{
    public class LeaveFeedbackViewModel : BaseViewModel
    {
        #region Commands
        /// <summary>
        /// Created on first access and reused afterwards, so bindings always get the same command
        /// instance.
        /// </summary>
        RelayCommand _leaveFeedbackCommand;
        public RelayCommand LeaveFeedbackCommand
        {
            get
            {
                if (_leaveFeedbackCommand == null)
                    _leaveFeedbackCommand = new RelayCommand(p => this.LeaveFeedback());

                return _leaveFeedbackCommand;
            }
        }

        RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                    _cancelCommand = new RelayCommand(p => this.Cancel());

                return _cancelCommand;
            }
        }
        #endregion

        #region Properties
        string _commentText;
        public string CommentText
        {
            get { return _commentText; }
            set
            {
                if (_commentText != value)
                {
                    _commentText = value;
                    OnPropertyChanged("CommentText");
                }
            }
        }

        MyObservableCollection<CommentTypeCodeType> _availableCommentTypes;
        public MyObservableCollection<CommentTypeCodeType> AvailableCommentTypes
        {
            get { return _availableCommentTypes; }
            set
            {
                if (_availableCommentTypes != value)
                {
                    _availableCommentTypes = value;
                    OnPropertyChanged("AvailableCommentTypes");
                }
            }
        }

        CommentTypeCodeType _selectedCommentType;
        public CommentTypeCodeType SelectedCommentType
        {
            get { return _selectedCommentType; }
            set
            {
                if (_selectedCommentType != value)
                {
                    _selectedCommentType = value;
                    OnPropertyChanged("SelectedCommentType");
                }
            }
        }
        #endregion

        /// <summary>
        /// Both fields are set only by Initialize, and LeaveFeedback reads both, so the command
        /// must not run before Initialize.
        /// </summary>
        DataRow _drOrder;
        SiteCodeType siteCode;

        public LeaveFeedbackViewModel(BaseViewModel owner)
            : base(owner)
        {
            this.Header = "Leave Feedback Editor";
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        #region Methods
        internal void Initialize(DataRow drOrder)
        {
            _drOrder = drOrder;
            // SiteID must hold the exact name of a SiteCodeType member; Enum.Parse throws on any
            // other text or on null.
            siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), _drOrder["SiteID"] as string);

            // Writing the backing field skips the property's change notification, hence the
            // explicit OnPropertyChanged call after the list is filled.
            this._availableCommentTypes = new MyObservableCollection<CommentTypeCodeType>();
            this._availableCommentTypes.Add(CommentTypeCodeType.Positive);
            this._availableCommentTypes.Add(CommentTypeCodeType.Neutral);
            this._availableCommentTypes.Add(CommentTypeCodeType.Negative);
            this.OnPropertyChanged("AvailableCommentTypes");
            // Positive, the first entry, becomes the default rating.
            SelectedCommentType = this._availableCommentTypes[0];
        }

        private void Cancel()
        {
            
        }

        private void LeaveFeedback()
        {
            // Blank or whitespace-only comments are rejected before any database or API work
            // starts.
            if (string.IsNullOrWhiteSpace(_commentText))
            {
                this.Message = new ErrorMessageType("Feedback Comment must be entered.");
                return;
            }
            this.Message = new InfoMessageType("Leaving Feedback. Please stand by...");

            //Check which Item this Order is for
            var itemsTable = DbManager.GetAllTransactionsForOrder(_drOrder["OrderID"] as string);

            //Leave the Feedback for the Items
            MyApiResponseType response = null;

            string sellerUserID = _drOrder["SellerUserID"] as string;
            string buyerUserID = _drOrder["BuyerUserID"] as string;

            //All sales are requested by Sellers, so the Seller needs to be checked first.
            var sellersTable = DbManager.GetSellerAccountByUserID(sellerUserID);
            // Only the first matching seller row is used; the table must contain at least one row,
            // or indexing Rows[0] throws.
            var authToken = sellersTable.Rows[0]["eBayAuthToken"] as string;
            var apiUser = ApiManager.CreateInstanceWithAuthToken(authToken, sellerUserID);

            // Transactions are processed in table order. The first response becomes the
            // accumulator and later ones are merged into it, so a failure at any step makes the
            // merged response unsuccessful and stops the loop before that transaction's database
            // record is updated; records of earlier transactions stay updated.
            foreach (DataRow dr in itemsTable.Rows)
            {
                string itemID = dr["ItemID"] as string;
                string transactionID = dr["TransactionID"] as string;
                MyApiResponseType currentResponse = apiUser.LeaveFeedbackForTransaction(siteCode, buyerUserID, itemID, transactionID, _commentText, _selectedCommentType);

                //Save the response
                if (response == null)
                    response = currentResponse;
                else
                    response.MergeResponse(currentResponse);

                //if there is an error, then just quit
                if (response.IsSuccessful() == false)
                    break;

                //Update the original record entry
                DbManager.UpdateFeedbackLeftForTransaction(itemID, transactionID, _commentText, _selectedCommentType);
            }

            // Still null only when the order had no transaction rows, since every loop pass
            // assigns it.
            if (response == null)
            {
                this.Message = new ErrorMessageType("No transactions were found for this Order.");
                return;
            }

            //Report any error
            if (response.IsSuccessful() == false)
            {
                // Only the first error of the merged response is shown.
                this.Message = new ErrorMessageType(response.GetFirstErrorMessage);
                return;
            }

            //FireFeedbackLeft
            FireFeedbackLeftEvent();
        }

        private void FireFeedbackLeftEvent()
        {
            // Subscribers receive only the OrderID of the order that was just handled.
            FeedbackLeftEventObj arg = new FeedbackLeftEventObj(this._drOrder["OrderID"] as string);
            Common.EventBus<FeedbackLeftEventObj>.Instance.SendMessage(this, arg);
        }
        #endregion
    }
}
