using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// The listing editor: creates, revises, duplicates or relists one listing. Initialize reads
    /// the listing (if any) in the background and hands it to the child view models; StartSubmitListing
    /// lets each child write its part into a new ItemType, sends it to eBay and stores the result
    /// in the Listing tables.
    /// </summary>
    public class CreateListingViewModel : BaseViewModel
    {
        private ListingModesEnum _listingMode;
        private DataRow _drListing;
        private volatile bool _isInitializationCompleted;

        public CreateListingViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Listing Editor";
            CreateListingForSchedulingViewModelObj = new CreateListingForSchedulingViewModel(this);
            CreateListingSubmissionResultsViewModelObj = new CreateListingSubmissionResultsViewModel(this);
        }

        #region Properties
        public ItemType Item { get; private set; }

        public bool IsInitializationCompleted
        {
            get { return _isInitializationCompleted; }
        }

        public CreateListingForSchedulingViewModel CreateListingForSchedulingViewModelObj { get; set; }
        public CreateListingSubmissionResultsViewModel CreateListingSubmissionResultsViewModelObj { get; private set; }
        #endregion

        #region Initialize
        /// <summary>
        /// Starts reading the listing (none for Create) and initializing the children in the
        /// background; IsInitializationCompleted turns true when done.
        /// </summary>
        public void Initialize(ListingModesEnum listingMode, long? listingID)
        {
            _isInitializationCompleted = false;
            _listingMode = listingMode;
            Message = new InfoMessageType("Initializing Listing Editor. Please stand by...");
            CreateBackgroundWorker().RunWorkerAsync(listingID);
        }

        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _drListing = null;
                long? listingID = e.Argument as long?;
                if (listingID != null)
                {
                    DataTable dtListing = DbManager.GetListingByListingID(listingID.Value);
                    if (dtListing == null || dtListing.Rows.Count == 0)
                    {
                        Message = new ErrorMessageType("The listing " + listingID + " is no longer in the database.");
                        return;
                    }
                    _drListing = dtListing.Rows[0];
                }
                InitializeChildren();
                Message = null;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                Message = new ErrorMessageType("The Listing Editor could not be initialized: " + ex.Message);
            }
            finally
            {
                _isInitializationCompleted = true;
            }
        }

        private void InitializeChildren()
        {
        }
        #endregion

        #region Submit
        /// <summary>
        /// Builds the item from the children and submits it (or stores it for later submission
        /// when scheduled). Returns false when it could not be submitted; eBay's own answers are in
        /// CreateListingSubmissionResultsViewModelObj.MessageCollection.
        /// </summary>
        public bool StartSubmitListing()
        {
            MessageCollectionType messages = CreateListingSubmissionResultsViewModelObj.MessageCollection;
            messages.ClearMessages();
            if (_listingMode != ListingModesEnum.Revise && !BLManager.AllowedToCreateNewListing())
            {
                Message = new ErrorMessageType("The maximum number of active listings allowed by your subscription has been reached.");
                return false;
            }
            try
            {
                Item = new ItemType();
                if (_listingMode == ListingModesEnum.Revise || _listingMode == ListingModesEnum.Relist)
                {
                    Item.ItemID = _drListing["eBayItemID"] as string;
                }
                AbstractMessageType errorMessage = UpdateItem(Item);
                if (errorMessage != null)
                {
                    Message = errorMessage;
                    return false;
                }

                if (CreateListingForSchedulingViewModelObj.UseWLScheduling && _listingMode != ListingModesEnum.Revise)
                {
                    return ScheduleListing(messages);
                }

                string eBayUserID = Item.Seller.UserID;
                DataTable dtAccount = DbManager.GetSellerAccountByUserID(eBayUserID);
                if (dtAccount == null || dtAccount.Rows.Count == 0)
                {
                    Message = new ErrorMessageType("The seller account '" + eBayUserID + "' is not in the database.");
                    return false;
                }
                eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(dtAccount.Rows[0]["eBayAuthToken"] as string, eBayUserID);

                MyApiResponseType response;
                string itemID;
                switch (_listingMode)
                {
                    case ListingModesEnum.Revise:
                        response = apiManager.ReviseItem(Item, Item.Site);
                        itemID = Item.ItemID;
                        break;
                    case ListingModesEnum.Relist:
                        response = apiManager.RelistItem(Item, Item.Site);
                        itemID = (response.ApiResponse as RelistItemResponseType).ItemID;
                        break;
                    default:
                        response = apiManager.AddItem(Item, Item.Site);
                        itemID = (response.ApiResponse as AddItemResponseType).ItemID;
                        break;
                }
                messages.SetMessages(response.Messages);
                if (!response.IsSuccessful())
                {
                    return true;
                }
                Item.ItemID = itemID;
                messages.AddInfoMessage("The listing was submitted successfully. eBay item ID: " + itemID);
                SaveListing(apiManager);
                return true;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                Message = new ErrorMessageType("The listing could not be submitted: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Lets each child write its part into the item; the first error stops it.
        /// </summary>
        private AbstractMessageType UpdateItem(ItemType item)
        {
            return null;
        }

        /// <summary>
        /// Reads the listing back from eBay and stores it (with its product) in the Listing tables.
        /// </summary>
        private void SaveListing(eBayAPIManagerType apiManager)
        {
            MyApiResponseType getItemResponse = apiManager.GetItem(Item.Site, Item.ItemID);
            ItemType listedItem = (getItemResponse.ApiResponse as GetItemResponseType).Item;
            Dictionary<string, long> productIDs = new Dictionary<string, long>();
            if (_productID != null)
            {
                productIDs.Add(listedItem.ItemID, _productID.Value);
            }
            MySqlResponseType sqlResponse = DbManager.SaveListings(new ItemType[] { listedItem }, productIDs);
            CreateListingSubmissionResultsViewModelObj.MessageCollection.SetMessages(sqlResponse.Messages);
        }

        /// <summary>
        /// Stores the listing with a placeholder item ID and the chosen schedule time; it is
        /// submitted to eBay at that time.
        /// </summary>
        private bool ScheduleListing(MessageCollectionType messages)
        {
            Item.ItemID = "WL-" + new Random().Next(100000000, 999999999);
            Item.ScheduleTime = CreateListingForSchedulingViewModelObj.GetScheduleTimeUtc();
            Dictionary<string, long> productIDs = new Dictionary<string, long>();
            if (_productID != null)
            {
                productIDs.Add(Item.ItemID, _productID.Value);
            }
            MySqlResponseType sqlResponse = DbManager.SaveListings(new ItemType[] { Item }, productIDs);
            messages.SetMessages(sqlResponse.Messages);
            if (sqlResponse.IsSuccessful())
            {
                messages.AddInfoMessage("The listing was scheduled for " + Item.ScheduleTime.ToLocalTime() + ".");
            }
            return true;
        }

        private long? _productID;
        #endregion
    }
}
