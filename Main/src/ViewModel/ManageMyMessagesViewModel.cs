/*
 * Lists the user's messages from the database and shows the text of the selected one. Text already
 * stored in a row's MessageText column is shown directly. Otherwise it is requested from the eBay
 * API for the recipient's seller account, saved to the database and written back into the row, so
 * later selections of that row skip the API call. Reloading the list keeps the selected message by
 * MessageID. The list setter changes the selection through the field, so content is loaded only
 * through the SelectedMessage setter or by explicit calls.
 */
using Common;
using Main.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Main.ViewModel
{
    internal class ManageMyMessagesViewModel : BaseViewModel
    {
        #region --Fields
        RelayCommand _showMessagesCommand;
        private DataView _availableMessages;
        private DataRowView _selectedMessage;
        private string _messageText;
        #endregion --Fields

        #region --Properties
        public RelayCommand ShowMessagesCommand
        {
            get { return _showMessagesCommand ?? (_showMessagesCommand = new RelayCommand(param => this.ShowAllMessages())); }
        }
        public DataView AvailableMessages
        {
            get
            {
                return _availableMessages;
            }
            set
            {
                if (_availableMessages != value)
                {
                    _availableMessages = value;
                    OnPropertyChanged("AvailableMessages");

                    //  How to handle selection
                    long selectedMessageID = 0;
                    // Remembers the old selection's MessageID before it is cleared, since the rows
                    // in the new view are different objects.
                    if (_selectedMessage != null)
                    {
                        selectedMessageID = Convert.ToInt64(_selectedMessage["MessageID"]);
                    }
                    _selectedMessage = null;
                    // A previous selection is looked up by ID among the new rows and stays null if
                    // it is gone; with no previous selection the first row is taken. Example: if
                    // the selected ID 42 is missing after a reload, nothing is selected.
                    if (selectedMessageID > 0)
                    {
                        foreach (DataRowView drv in value)
                        {
                            long messageID = Convert.ToInt64(drv["MessageID"]);
                            if (messageID == selectedMessageID)
                            {
                                _selectedMessage = drv;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (_availableMessages.Count > 0)
                        {
                            _selectedMessage = _availableMessages[0];
                        }
                    }
                    // The selection was set through the field, bypassing the SelectedMessage
                    // setter, so the change is announced here and no message content is loaded.
                    OnPropertyChanged("SelectedMessage");
                }
            }
        }
        public DataRowView SelectedMessage
        {
            get
            {
                return _selectedMessage;
            }
            set
            {
                if (_selectedMessage != value)
                {
                    // GetMessageContent runs only when the selection actually changes.
                    this.SetNotifyingProperty(() => SelectedMessage, ref _selectedMessage, value);
                    GetMessageContent();
                }
            }
        }
        public string MessageText
        {
            get
            {
                return _messageText;
            }
            set
            {
                this.SetNotifyingProperty(() => MessageText, ref _messageText, value);
            }
        }
        #endregion --Properties

        #region --Initialization
        public ManageMyMessagesViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "My Messages";
            ShowAllMessages();
            // The list setter has already selected row 0 through the field, so this assignment is
            // equal and the setter skips it. Message content is therefore loaded here directly.
            if (AvailableMessages.Count > 0)
            {
                SelectedMessage = AvailableMessages[0];
                GetMessageContent();
            }
        }
        #endregion --Initialization

        #region --Methods
        private void ShowAllMessages()
        {
            DataTable dt = DbManager.GetAllMessages();
            AvailableMessages = dt.AsDataView();
        }
        private void ShowAllUnreadMessages()
        {
            DataTable dt = DbManager.GetAllUnreadMessages();
            AvailableMessages = dt.AsDataView();
        }
        /// <summary>
        /// Called from the SelectedMessage setter and from the constructor. It does nothing when
        /// there is no selection.
        /// </summary>
        private void GetMessageContent()
        {
            if (SelectedMessage == null)
            {
                return;
            }
            string messageContent = SelectedMessage["MessageText"] as string;
            // Blank or missing text falls through to the API fetch; a database null also ends up
            // here, because the as cast turns it into null.
            if (!string.IsNullOrWhiteSpace(messageContent))
            {
                MessageText = messageContent;
                return;
            }
            // Shown before the synchronous call and cleared by that call's finally block.
            Message = new InfoMessageType("Retrieving message from eBay. Please stand by...");
            FetchMessageContentFromeBay();
        }
        /// <summary>
        /// Runs synchronously. The finally block clears the status message on every path,
        /// including early returns and errors.
        /// </summary>
        private void FetchMessageContentFromeBay()
        {
            try
            {
                #region --Find seller account identifier
                // The message's recipient identifies the seller account, whose Site column selects
                // the eBay site for the call. With no matching account, nothing is fetched.
                string sellerUserID = SelectedMessage["RecipientUserID"] as string;
                DataTable dt = DbManager.GetSellerAccountByUserID(sellerUserID);
                if (dt == null || dt.Rows.Count == 0)
                {
                    return;
                }
                DataRow dr = dt.Rows[0];
                string siteStr = Convert.ToString(dr["Site"]);
                // Enum.Parse requires the stored Site text to be a SiteCodeType member name and
                // throws otherwise.
                eBayAPIManager.ebaySvc.SiteCodeType sellerAccountSite = (eBayAPIManager.ebaySvc.SiteCodeType)Enum.Parse(typeof(eBayAPIManager.ebaySvc.SiteCodeType), siteStr);
                #endregion --Find seller account identifier

                #region --Perform eBay API Call
                //  Get message content
                string messageID = SelectedMessage["MessageID"] as string;
                // Requests details for this one message ID only.
                eBayAPIManager.MyApiResponseType response = ApiManager.GetMyMessageDetails(sellerAccountSite, new List<string>() { messageID });
                if (!response.IsSuccessful())
                {
                    Message = new ErrorMessageType(response.GetFirstErrorMessage);
                    return;
                }
                #endregion --Perform eBay API Call
                eBayAPIManager.ebaySvc.GetMyMessagesResponseType getMyMessagesResponse = response.ApiResponse as eBayAPIManager.ebaySvc.GetMyMessagesResponseType;
                // An empty message list leaves MessageText unchanged and saves nothing.
                if (getMyMessagesResponse.Messages.Length == 0)
                {
                    return;
                }
                #region --Save to DB
                //  Save to DB
                BLManager.SaveMyMessageApiResponseInDb(sellerAccountSite, getMyMessagesResponse);
                #endregion --Save to DB

                #region -- Display to UI
                // Only the first returned message is used, since the request named a single ID.
                string messageText = getMyMessagesResponse.Messages[0].Text;
                //  Save retrieved content into "selected message"
                SelectedMessage["MessageText"] = messageText;
                MessageText = messageText;
                #endregion -- Display to UI
            }
            finally
            {
                Message = null;
            }
        }

        #endregion --Methods
    }
}
