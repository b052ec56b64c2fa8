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
    /// in the Listing tables. The children that pick seller, product, category, format, item
    /// specifics and business policies are joined in CreateListingViewModel.ChildViewModels.cs.
    /// </summary>
    public partial class CreateListingViewModel : BaseViewModel
    {
        private ListingModesEnum _listingMode;
        private DataRow _drListing;
        private DataRow _drListingAutomationRule;
        private long? _productID;
        private volatile bool _isInitializationCompleted;
        private ListingCompatibilitiesBaseViewModel _listingCompatibilitiesViewModelObj;

        public CreateListingViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Listing Editor";
            CreateListingForSchedulingViewModelObj = new CreateListingForSchedulingViewModel(this);
            CreateListingSubmissionResultsViewModelObj = new CreateListingSubmissionResultsViewModel(this);
            SelectCategorySpecificListingPropertiesViewModelObj = new SelectCategorySpecificListingPropertiesViewModel(this);
            SelectListingAutomationRuleViewModelObj = new SelectListingAutomationRuleViewModel(this);
            CreateChildren();
            EventBus<CategoryChangedEventObj>.Instance.MessageHandler += OnCategoryChangedEvent;
            EventBus<ListingAutomationRuleSelectedEventObj>.Instance.MessageHandler += OnListingAutomationRuleSelectedEvent;
        }

        public override void Cleanup()
        {
            base.Cleanup();
            EventBus<CategoryChangedEventObj>.Instance.MessageHandler -= OnCategoryChangedEvent;
            EventBus<ListingAutomationRuleSelectedEventObj>.Instance.MessageHandler -= OnListingAutomationRuleSelectedEvent;
            SelectCategorySpecificListingPropertiesViewModelObj.Cleanup();
            CleanupChildren();
        }

        #region Commands
        private RelayCommand _submitListingCommand;
        public RelayCommand SubmitListingCommand
        {
            get { return _submitListingCommand ?? (_submitListingCommand = new RelayCommand(p => StartSubmitListing())); }
        }

        private RelayCommand _verifyListingCommand;
        /// <summary>
        /// eBay has no check for a revision, only for a new or relisted item.
        /// </summary>
        public RelayCommand VerifyListingCommand
        {
            get { return _verifyListingCommand ?? (_verifyListingCommand = new RelayCommand(p => VerifyListing(), p => _listingMode != ListingModesEnum.Revise)); }
        }
        #endregion

        #region Properties
        public ItemType Item { get; private set; }

        public bool IsInitializationCompleted
        {
            get { return _isInitializationCompleted; }
        }

        public CreateListingForSchedulingViewModel CreateListingForSchedulingViewModelObj { get; set; }
        public CreateListingSubmissionResultsViewModel CreateListingSubmissionResultsViewModelObj { get; private set; }
        public SelectCategorySpecificListingPropertiesViewModel SelectCategorySpecificListingPropertiesViewModelObj { get; private set; }
        public SelectListingAutomationRuleViewModel SelectListingAutomationRuleViewModelObj { get; private set; }

        /// <summary>
        /// The fitments editor for the site and category's kind of vehicle; null where the site
        /// has none.
        /// </summary>
        public ListingCompatibilitiesBaseViewModel ListingCompatibilitiesViewModelObj
        {
            get { return _listingCompatibilitiesViewModelObj; }
            private set { SetNotifyingProperty(() => ListingCompatibilitiesViewModelObj, ref _listingCompatibilitiesViewModelObj, value); }
        }
        #endregion

        #region Children
        partial void CreateChildren();
        partial void InitializeChildren();
        partial void SetSiteAndCategoryOfChildren(SiteCodeType siteCode, string categoryID);
        partial void UpdateItemFromChildren(ItemType item, ref AbstractMessageType errorMessage);
        partial void CleanupChildren();

        private void OnCategoryChangedEvent(object sender, EventBusEventArgs<CategoryChangedEventObj> e)
        {
            // Only the category picked in this editor counts.
            if (!Object.Equals((sender as BaseViewModel).Owner, this) || e.Message.SelectedCategory == null)
                return;
            SetSiteAndCategory((SiteCodeType)Enum.Parse(typeof(SiteCodeType), e.Message.SelectedSite), e.Message.SelectedCategory["CategoryID"] as string);
        }

        private void OnListingAutomationRuleSelectedEvent(object sender, EventBusEventArgs<ListingAutomationRuleSelectedEventObj> e)
        {
            if (!Object.Equals(sender, SelectListingAutomationRuleViewModelObj))
                return;
            _drListingAutomationRule = e.Message.ListingAutomationRule;
        }

        private void SetSiteAndCategory(SiteCodeType siteCode, string categoryID)
        {
            SelectCategorySpecificListingPropertiesViewModelObj.SetSiteAndCategory(siteCode, categoryID);
            ListingCompatibilitiesBaseViewModel listingCompatibilitiesViewModel = CreateListingCompatibilitiesViewModel(siteCode, categoryID);
            if (listingCompatibilitiesViewModel != null)
            {
                listingCompatibilitiesViewModel.SetSiteAndCategory(siteCode, categoryID);
            }
            ListingCompatibilitiesViewModelObj = listingCompatibilitiesViewModel;
            SetSiteAndCategoryOfChildren(siteCode, categoryID);
        }

        /// <summary>
        /// eBay Motors US has separate fitments for cars and trucks, motorcycles and boats; the UK,
        /// Australian and German sites have one each for cars and trucks.
        /// </summary>
        private ListingCompatibilitiesBaseViewModel CreateListingCompatibilitiesViewModel(SiteCodeType siteCode, string categoryID)
        {
            switch (siteCode)
            {
                case SiteCodeType.US:
                case SiteCodeType.eBayMotors:
                    string compatibleVehicleType = DbManager.GetCompatibleVehicleType(siteCode, categoryID) ?? string.Empty;
                    if (compatibleVehicleType.IndexOf("Motorcycle", StringComparison.OrdinalIgnoreCase) >= 0)
                        return new ListingCompatibilitiesUSMotorcyclesViewModel(this);
                    if (compatibleVehicleType.IndexOf("Boat", StringComparison.OrdinalIgnoreCase) >= 0)
                        return new ListingCompatibilitiesUSBoatsViewModel(this);
                    return new ListingCompatibilitiesUSMotorsViewModel(this);
                case SiteCodeType.UK:
                    return new ListingCompatibilitiesUKCarsAndTrucksViewModel(this);
                case SiteCodeType.Australia:
                    return new ListingCompatibilitiesAUCarsAndTrucksViewModel(this);
                case SiteCodeType.Germany:
                    return new ListingCompatibilitiesDECarsAndTrucksViewModel(this);
                default:
                    return null;
            }
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Starts reading the listing (none for Create) and initializing the children in the
        /// background; IsInitializationCompleted turns true when done. A listing row given
        /// (drListing) is used as it is, instead of being read by listingID.
        /// </summary>
        public void Initialize(ListingModesEnum listingMode, long? listingID, DataRow drListing = null)
        {
            _isInitializationCompleted = false;
            _listingMode = listingMode;
            Message = new InfoMessageType("Initializing Listing Editor. Please stand by...");
            CreateBackgroundWorker().RunWorkerAsync((object)drListing ?? listingID);
        }

        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _drListing = e.Argument as DataRow;
                _productID = null;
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
                if (_drListing != null)
                {
                    _productID = _drListing["ProductID"] as long?;
                }
                SelectCategorySpecificListingPropertiesViewModelObj.Initialize(_listingMode, _drListing);
                InitializeChildren();
                if (_drListing != null)
                {
                    SetSiteAndCategory((SiteCodeType)Enum.Parse(typeof(SiteCodeType), _drListing["Site"] as string), _drListing["PrimaryCategoryID"] as string);
                    if (ListingCompatibilitiesViewModelObj != null)
                    {
                        ListingCompatibilitiesViewModelObj.Initialize(_listingMode, _drListing);
                    }
                }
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
        #endregion

        #region Submit
        /// <summary>
        /// Builds the item from the children and submits it (or stores it for later submission
        /// when scheduled). Returns false when it could not be submitted or eBay refused it; eBay's
        /// own answers are in CreateListingSubmissionResultsViewModelObj.MessageCollection. A
        /// scheduled listing (SubmitScheduled) that eBay took keeps its row, with eBay's item ID in
        /// place of its WL- one.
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
                if (!BuildItem())
                {
                    return false;
                }

                if (CreateListingForSchedulingViewModelObj.UseWLScheduling && _listingMode != ListingModesEnum.Revise)
                {
                    return ScheduleListing(messages);
                }

                eBayAPIManagerType apiManager = GetApiManagerForSeller();
                if (apiManager == null)
                {
                    return false;
                }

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
                    Message = new ErrorMessageType("eBay did not accept the listing.");
                    return false;
                }
                Item.ItemID = itemID;
                if (_listingMode == ListingModesEnum.SubmitScheduled)
                {
                    DbManager.UpdateWLScheduleProcessedOnForListing(Convert.ToInt64(_drListing["ListingID"]), itemID);
                }
                messages.AddInfoMessage("The listing was submitted successfully. eBay item ID: " + itemID);
                SaveListing(apiManager.GetItem(Item.Site, itemID).ApiResponse as GetItemResponseType);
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
        /// Lets eBay check the listing without listing it (VerifyAddItem, or VerifyRelistItem when
        /// relisting); eBay's answers are in CreateListingSubmissionResultsViewModelObj.
        /// </summary>
        private void VerifyListing()
        {
            MessageCollectionType messages = CreateListingSubmissionResultsViewModelObj.MessageCollection;
            messages.ClearMessages();
            try
            {
                eBayAPIManagerType apiManager;
                if (!BuildItem() || (apiManager = GetApiManagerForSeller()) == null)
                {
                    return;
                }
                MyApiResponseType response = _listingMode == ListingModesEnum.Relist ? apiManager.VerifyRelistItem(Item, Item.Site) : apiManager.VerifyAddItem(Item, Item.Site);
                messages.SetMessages(response.Messages);
                if (response.IsSuccessful())
                {
                    messages.AddInfoMessage("eBay accepts the listing as it is.");
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                Message = new ErrorMessageType("The listing could not be verified: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds Item from the children; false (with Message set) when one of them refuses.
        /// </summary>
        private bool BuildItem()
        {
            Item = new ItemType();
            if (_listingMode == ListingModesEnum.Revise || _listingMode == ListingModesEnum.Relist)
            {
                // The listing keeps its eBay item, seller and site.
                Item.ItemID = _drListing["eBayItemID"] as string;
                Item.Seller = new UserType();
                Item.Seller.UserID = _drListing["eBayUserID"] as string;
                Item.Site = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), _drListing["Site"] as string);
                Item.SiteSpecified = true;
            }
            AbstractMessageType errorMessage = null;
            UpdateItemFromChildren(Item, ref errorMessage);
            if (errorMessage != null)
            {
                Message = errorMessage;
                return false;
            }
            SelectCategorySpecificListingPropertiesViewModelObj.UpdateItem(Item, _listingMode);
            if (ListingCompatibilitiesViewModelObj != null)
            {
                ListingCompatibilitiesViewModelObj.UpdateItem(Item, _listingMode);
            }
            return true;
        }

        /// <summary>
        /// The API manager with the token of the item's seller; null (with Message set) when the
        /// seller account is not in the database.
        /// </summary>
        private eBayAPIManagerType GetApiManagerForSeller()
        {
            string eBayUserID = Item.Seller.UserID;
            DataTable dtAccount = DbManager.GetSellerAccountByUserID(eBayUserID);
            if (dtAccount == null || dtAccount.Rows.Count == 0)
            {
                Message = new ErrorMessageType("The seller account '" + eBayUserID + "' is not in the database.");
                return null;
            }
            return ApiManager.CreateInstanceWithAuthToken(dtAccount.Rows[0]["eBayAuthToken"] as string, eBayUserID);
        }

        /// <summary>
        /// Stores the listing as eBay holds it now (with its product and automation rule) in the
        /// Listing tables.
        /// </summary>
        private void SaveListing(GetItemResponseType getItemResponse)
        {
            ItemType listedItem = getItemResponse.Item;
            Dictionary<string, long> productIDs = new Dictionary<string, long>();
            if (_productID != null)
            {
                productIDs.Add(listedItem.ItemID, _productID.Value);
            }
            MySqlResponseType sqlResponse = DbManager.SaveListings(new ItemType[] { listedItem }, productIDs);
            CreateListingSubmissionResultsViewModelObj.MessageCollection.SetMessages(sqlResponse.Messages);
            if (_drListingAutomationRule != null)
            {
                DataTable dtListing = DbManager.GetListingByeBayItemID(listedItem.ItemID);
                DbManager.SaveListingRule(Convert.ToInt64(dtListing.Rows[0]["ListingID"]), Convert.ToInt64(_drListingAutomationRule["RuleID"]));
            }
        }

        /// <summary>
        /// Stores the listing with a placeholder item ID and the chosen schedule time; it is
        /// submitted to eBay at that time.
        /// </summary>
        private bool ScheduleListing(MessageCollectionType messages)
        {
            Item.ItemID = "WL-" + new Random().Next(100000000, 999999999);
            Item.ScheduleTime = CreateListingForSchedulingViewModelObj.GetScheduleTimeUtc();
            GetItemResponseType scheduled = new GetItemResponseType();
            scheduled.Item = Item;
            SaveListing(scheduled);
            if (messages.IsSuccessful())
            {
                messages.AddInfoMessage("The listing was scheduled for " + Item.ScheduleTime.ToLocalTime() + ".");
            }
            return true;
        }
        #endregion
    }
}
