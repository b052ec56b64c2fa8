/*
 * Shows a grid of listings chosen by a listing view's SQL plus an optional condition, and runs
 * actions on the rows the user selects. Each action first re-reads the full Listing rows of the
 * selection from the database through GetSelectedListingRows, which also reports an empty
 * selection. Revise, status, fees and best offers open child view models. Ending listings and
 * applying custom item specifics call eBay per listing with that seller's auth token, then
 * re-import the items that succeeded and reload the grid. Ending waits for a reason from a dialog
 * that answers on the event bus, so that subscription lasts from opening the dialog until its
 * answer or Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Main.DatabaseManager;
using Main.Helper;
using Main.UseCaseHandlers;

namespace Main.ViewModel
{
    /// <summary>
    /// The grid of listings of one folder, search or dashboard item (the Listing view SQL plus a
    /// condition), and what can be done to the selected listings: revise, end, show their status,
    /// fees and best offers, apply custom item specifics.
    /// </summary>
    public class ShowListingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Kept trimmed. When it is empty, the view's SQL runs unchanged.
        /// </summary>
        private string _sqlCondition = string.Empty;
        private List<object> _parameterValues;
        private MyObservableCollection<string> _availableViewNames;
        private string _selectedViewName;
        private DataView _availableListings;
        private MyObservableCollection<DataRowView> _selectedListings;
        /// <summary>
        /// Non-null only while the end-reason dialog is open. OnSetReasonForEnding compares the
        /// event sender with it.
        /// </summary>
        private SelectReasonForEndingListingViewModel _selectReasonForEndingListingViewModel;
        /// <summary>
        /// Set when the custom item specifics dialog opens. ApplyCIS reads the chosen specifics
        /// from it, and both ApplyCIS and CacnelApplyCIS close it.
        /// </summary>
        private SelectCISViewModel _selectCISViewModel;

        #region Commands
        private RelayCommand _reviseSelectedListingCommand;
        private RelayCommand _endSelectedListingsCommand;
        private RelayCommand _showListingStatusCommand;
        private RelayCommand _showFeesCommand;
        private RelayCommand _showBestOffersCommand;
        private RelayCommand _applyCISCommand;

        public RelayCommand ReviseSelectedListingCommand
        {
            get { return _reviseSelectedListingCommand ?? (_reviseSelectedListingCommand = new RelayCommand(p => ReviseSelectedListing())); }
        }
        public RelayCommand EndSelectedListingsCommand
        {
            get { return _endSelectedListingsCommand ?? (_endSelectedListingsCommand = new RelayCommand(p => EndSelectedListings())); }
        }
        public RelayCommand ShowListingStatusCommand
        {
            get { return _showListingStatusCommand ?? (_showListingStatusCommand = new RelayCommand(p => ShowListingStatus())); }
        }
        public RelayCommand ShowFeesCommand
        {
            get { return _showFeesCommand ?? (_showFeesCommand = new RelayCommand(p => ShowFees())); }
        }
        public RelayCommand ShowBestOffersCommand
        {
            get { return _showBestOffersCommand ?? (_showBestOffersCommand = new RelayCommand(p => ShowBestOffers())); }
        }
        public RelayCommand ApplyCISCommand
        {
            get { return _applyCISCommand ?? (_applyCISCommand = new RelayCommand(p => SelectCIS())); }
        }
        #endregion

        #region Properties
        public MyObservableCollection<string> AvailableViewNames
        {
            get { return _availableViewNames; }
            set { SetNotifyingProperty(() => AvailableViewNames, ref _availableViewNames, value); }
        }

        /// <summary>
        /// Choosing another view reloads the listings with its columns.
        /// </summary>
        public string SelectedViewName
        {
            get { return _selectedViewName; }
            set
            {
                SetNotifyingProperty(() => SelectedViewName, ref _selectedViewName, value);
                // Every assignment runs the query again with the new view's columns. The
                // constructor sets the field directly so that nothing loads before Initialize
                // supplies the condition.
                ShowListings();
            }
        }

        public DataView AvailableListings
        {
            get { return _availableListings; }
            private set
            {
                // The old selected rows belong to the replaced view, so the selection is cleared
                // before the new view is published.
                SelectedListings = null;
                SetNotifyingProperty(() => AvailableListings, ref _availableListings, value);
            }
        }

        public MyObservableCollection<DataRowView> SelectedListings
        {
            get { return _selectedListings; }
            set { SetNotifyingProperty(() => SelectedListings, ref _selectedListings, value); }
        }
        #endregion

        public ShowListingsViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Show Listings";
            // Only the first name is taken, through the field, so nothing loads until Initialize
            // or a view change calls ShowListings.
            _availableViewNames = DbManager.GetListOfViewNamesForType(ViewTypeEnum.ListingView, null, null);
            if (_availableViewNames.Count > 0)
            {
                _selectedViewName = _availableViewNames[0];
            }
        }

        public override void Cleanup()
        {
            // Removes the end-reason subscription in case the dialog was open and never answered.
            EventBus<SetReasonForEndingEventObj>.Instance.MessageHandler -= OnSetReasonForEnding;
            base.Cleanup();
        }

        /// <summary>
        /// Shows the listings satisfying the condition (appended to the view's SQL with AND); the
        /// condition and its parameter values are kept for later reloads.
        /// </summary>
        internal void Initialize(string sqlCondition, List<object> parameterValues = null)
        {
            // For example, "  Status = @p1 " is kept as "Status = @p1". A null or blank condition
            // leaves the view unfiltered.
            _sqlCondition = string.IsNullOrWhiteSpace(sqlCondition) ? string.Empty : sqlCondition.Trim();
            _parameterValues = parameterValues;
            ShowListings();
        }

        private void ShowListings()
        {
            string sql = DbManager.GetListingsViewSQL(SelectedViewName);
            if (_sqlCondition.Length > 0)
            {
                // The condition is joined with AND, so the view SQL must already end in a
                // condition that AND can extend.
                sql = sql + " AND " + _sqlCondition;
            }
            DataTable dt = DbManager.ExecuteSelectSQLWithParameterValues(sql, _parameterValues);
            DbManager.ProcessDateColumnsForListingTable(dt);
            AvailableListings = dt.AsDataView();
            // A non-empty result clears any earlier message.
            Message = dt.Rows.Count == 0 ? new InfoMessageType("No listings found satisfying the specified criterion.") : null;
        }

        /// <summary>
        /// The full Listing row of each selected listing.
        /// </summary>
        private List<DataRow> GetSelectedListingRows()
        {
            List<DataRow> rows = new List<DataRow>();
            if (SelectedListings != null)
            {
                foreach (DataRowView drv in SelectedListings)
                {
                    // Each listing is read again by ListingID, so the actions work on the stored
                    // row with all its columns, not only the columns the chosen view shows. A
                    // listing no longer in the database is skipped.
                    DataTable dt = DbManager.GetListingByListingID(Convert.ToInt64(drv["ListingID"]));
                    if (dt.Rows.Count > 0)
                    {
                        rows.Add(dt.Rows[0]);
                    }
                }
            }
            if (rows.Count == 0)
            {
                // Callers simply return on an empty list and rely on this message to tell the
                // user.
                Message = new ErrorMessageType("Please select at least one listing.");
            }
            return rows;
        }

        private void ReviseSelectedListing()
        {
            List<DataRow> rows = GetSelectedListingRows();
            if (rows.Count == 0)
            {
                return;
            }
            CreateListingViewModel createListingViewModel = new CreateListingViewModel(this);
            // Only the first selected listing is revised, in selection order.
            createListingViewModel.Initialize(ListingModesEnum.Revise, Convert.ToInt64(rows[0]["ListingID"]));
            AddViewModel(createListingViewModel);
        }

        private void ShowListingStatus()
        {
            foreach (DataRow drListing in GetSelectedListingRows())
            {
                DisplayListingStatusViewModel displayListingStatusViewModel = new DisplayListingStatusViewModel(this);
                displayListingStatusViewModel.Initialize(drListing);
                AddViewModel(displayListingStatusViewModel);
            }
        }

        private void ShowFees()
        {
            foreach (DataRow drListing in GetSelectedListingRows())
            {
                ItemFeesViewModel itemFeesViewModel = new ItemFeesViewModel(this);
                itemFeesViewModel.ebayItemID = drListing["eBayItemID"] as string;
                // Fees are fetched before the tab is added, and each selected listing gets its own
                // tab.
                itemFeesViewModel.ShowFeesCommand.Execute(null);
                AddViewModel(itemFeesViewModel);
            }
        }

        private void ShowBestOffers()
        {
            foreach (DataRow drListing in GetSelectedListingRows())
            {
                BestOffersForItemViewModel bestOffersForItemViewModel = new BestOffersForItemViewModel(this);
                bestOffersForItemViewModel.Initialize(drListing["eBayItemID"] as string);
                AddViewModel(bestOffersForItemViewModel);
            }
        }

        #region End listings
        /// <summary>
        /// Asks for the reason; the listings are ended when SelectReasonForEndingListingViewModel
        /// sends it.
        /// </summary>
        private void EndSelectedListings()
        {
            // The selection is checked up front so the dialog is not opened for nothing. The rows
            // are read again when the reason arrives.
            if (GetSelectedListingRows().Count == 0)
            {
                return;
            }
            _selectReasonForEndingListingViewModel = new SelectReasonForEndingListingViewModel(this);
            // Subscribed here rather than in the constructor. Each opened dialog adds one handler,
            // which OnSetReasonForEnding removes when the matching answer arrives.
            EventBus<SetReasonForEndingEventObj>.Instance.MessageHandler += OnSetReasonForEnding;
            AddViewModel(_selectReasonForEndingListingViewModel);
        }

        private void OnSetReasonForEnding(object sender, EventBusEventArgs<SetReasonForEndingEventObj> e)
        {
            // The event bus is shared, so events sent by any other object are ignored.
            if (!Object.Equals(sender, _selectReasonForEndingListingViewModel))
            {
                return;
            }
            // Unsubscribing first means a second answer from the same dialog is not handled.
            EventBus<SetReasonForEndingEventObj>.Instance.MessageHandler -= OnSetReasonForEnding;
            RemoveViewModel(_selectReasonForEndingListingViewModel);
            _selectReasonForEndingListingViewModel = null;

            // An empty reason is a cancel.
            if (string.IsNullOrEmpty(e.Message.Reason))
            {
                return;
            }
            // Reason holds the name of an EndReasonCodeType member, and Enum.Parse throws on any
            // other text.
            EndSelectedListings((EndReasonCodeType)Enum.Parse(typeof(EndReasonCodeType), e.Message.Reason));
        }

        /// <summary>
        /// Ends each selected listing on eBay (EndItem), then imports the ended listings again
        /// so the database holds their new state.
        /// </summary>
        internal void EndSelectedListings(EndReasonCodeType endReason)
        {
            // Maps each ended item to its seller for the import. Because it is keyed by
            // eBayItemID, a repeated item ID keeps a single entry.
            Dictionary<string, string> itemIdsToProcess = new Dictionary<string, string>();
            // Holds only items whose listing has a ProductID. The import receives this map along
            // with the items.
            Dictionary<string, long> itemIdsToProductIds = new Dictionary<string, long>();
            string errorMessage = null;
            foreach (DataRow drListing in GetSelectedListingRows())
            {
                string eBayItemID = drListing["eBayItemID"] as string;
                string eBayUserID = drListing["eBayUserID"] as string;
                SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drListing["Site"] as string);

                // Each listing is ended with its own seller's token and its own site, so one
                // selection can mix sellers and sites.
                MyApiResponseType response = GetApiManagerForSeller(eBayUserID).EndItem(eBayItemID, endReason, siteCode);
                if (!response.IsSuccessful())
                {
                    // Only the text of the last failure is kept, and the remaining listings are
                    // still tried.
                    errorMessage = response.GetFirstErrorMessage;
                    continue;
                }
                itemIdsToProcess[eBayItemID] = eBayUserID;
                if (drListing["ProductID"] != DBNull.Value)
                {
                    itemIdsToProductIds[eBayItemID] = Convert.ToInt64(drListing["ProductID"]);
                }
            }

            if (itemIdsToProcess.Count > 0)
            {
                // Only items that eBay accepted are imported again. With none, the import is
                // skipped.
                new ImportListingsUseCaseHandler().ImportListings(itemIdsToProcess, itemIdsToProductIds, null, null, DateTime.MinValue, DateTime.MaxValue, true, false);
            }
            ShowListings();
            // Any failure replaces the count. For example, with three listings selected and one
            // failing, the user sees only that error even though two were ended.
            Message = errorMessage != null ? (AbstractMessageType)new ErrorMessageType(errorMessage) : new InfoMessageType(itemIdsToProcess.Count + " listing(s) ended.");
        }
        #endregion

        #region Custom item specifics
        private void SelectCIS()
        {
            if (GetSelectedListingRows().Count == 0)
            {
                return;
            }
            _selectCISViewModel = new SelectCISViewModel(this);
            AddViewModel(_selectCISViewModel);
        }

        /// <summary>
        /// Adds the custom item specifics chosen in SelectCISViewModel to each selected listing
        /// (ReviseItem with the listing's item specifics plus the chosen ones), then imports the
        /// listings again.
        /// </summary>
        internal void ApplyCIS()
        {
            // Read before the dialog is removed from the view.
            MyObservableCollection<DataRowView> selectedCIS = _selectCISViewModel.SelectedCIS;
            RemoveViewModel(_selectCISViewModel);
            // Closing the dialog with nothing chosen ends here without calling eBay.
            if (selectedCIS == null || selectedCIS.Count == 0)
            {
                return;
            }

            Dictionary<string, string> itemIdsToProcess = new Dictionary<string, string>();
            string errorMessage = null;
            foreach (DataRow drListing in GetSelectedListingRows())
            {
                // One row per value: a name with several values comes in several rows.
                Dictionary<string, List<string>> specifics = new Dictionary<string, List<string>>();
                foreach (DataRow drSpecific in DbManager.GetListingItemSpecifics(Convert.ToInt64(drListing["ListingID"])).Rows)
                {
                    string name = drSpecific["Name"] as string;
                    if (!specifics.ContainsKey(name))
                    {
                        specifics[name] = new List<string>();
                    }
                    specifics[name].Add(drSpecific["Value"] as string);
                }
                foreach (DataRowView drvCIS in selectedCIS)
                {
                    // A chosen specific replaces all stored values of the same name with its
                    // single value. For example, stored Color=Red, Color=Blue, Size=M plus chosen
                    // Color=Green give Color=[Green] and Size=[M].
                    specifics[drvCIS["CISName"] as string] = new List<string> { drvCIS["CISValue"] as string };
                }

                ItemType item = new ItemType();
                item.ItemID = drListing["eBayItemID"] as string;
                List<NameValueListType> nameValueList = new List<NameValueListType>();
                foreach (KeyValuePair<string, List<string>> specific in specifics)
                {
                    NameValueListType nameValue = new NameValueListType();
                    nameValue.Name = specific.Key;
                    nameValue.Value = specific.Value.ToArray();
                    nameValueList.Add(nameValue);
                }
                // The request carries the listing's stored specifics as well as the chosen ones,
                // not the chosen ones alone.
                item.ItemSpecifics = nameValueList.ToArray();

                string eBayUserID = drListing["eBayUserID"] as string;
                MyApiResponseType response = GetApiManagerForSeller(eBayUserID).ReviseItem(item, (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drListing["Site"] as string));
                if (!response.IsSuccessful())
                {
                    // As with ending listings, the last error wins and the loop goes on.
                    errorMessage = response.GetFirstErrorMessage;
                    continue;
                }
                itemIdsToProcess[item.ItemID] = eBayUserID;
            }

            if (itemIdsToProcess.Count > 0)
            {
                // No product map is passed here, unlike the import after ending listings.
                new ImportListingsUseCaseHandler().ImportListings(itemIdsToProcess, null, null, null, DateTime.MinValue, DateTime.MaxValue, true, false);
            }
            ShowListings();
            Message = errorMessage != null ? (AbstractMessageType)new ErrorMessageType(errorMessage) : new InfoMessageType("Item specifics applied to " + itemIdsToProcess.Count + " listing(s).");
        }

        internal void CacnelApplyCIS()
        {
            // Closes the dialog without revising anything.
            RemoveViewModel(_selectCISViewModel);
        }
        #endregion

        private static eBayAPIManagerType GetApiManagerForSeller(string eBayUserID)
        {
            DataTable dtAccount = DbManager.GetSellerAccountByUserID(eBayUserID);
            // Expects an account row for the seller. Its eBayAuthToken authorizes the calls made
            // on that seller's listings.
            return ApiManager.CreateInstanceWithAuthToken(dtAccount.Rows[0]["eBayAuthToken"] as string, eBayUserID);
        }
    }
}
