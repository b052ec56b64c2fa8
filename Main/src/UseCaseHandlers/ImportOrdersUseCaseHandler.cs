/*
 * Imports eBay orders for a list of seller accounts and follows up on the items those orders
 * mention. The public ImportOrders runs the whole import twice, once with refresh mode off and
 * once with it on. Each pass stores its arguments in fields that
 * ImportForAllSpecifiedSellerAccounts and GetOrders then read, so the fields hold only the current
 * pass's settings. GetOrders pages through eBay's order results and saves every page. It queues
 * item IDs that have no listing in the database for ImportListingsUseCaseHandler and, when
 * ForceRefresh is set, hands every item ID it saw to RefreshAccountEntriesForItemsUseCaseHandler.
 * Results gather in the shared _useCaseResponse, which the public method creates before either
 * pass starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using eBayAPIManager;
using Main.DataObject;
using Main.DatabaseManager;
using eBayAPIManager.ebaySvc;

namespace Main.UseCaseHandlers
{
    public class ImportOrdersUseCaseHandler : BaseUseCaseHandler
    {
        /// <summary>
        /// A new handler is created in GetOrders each time listings need importing, so this field
        /// carries nothing from one account to the next.
        /// </summary>
        ImportListingsUseCaseHandler importListingsUseCaseHandler;
        private MyObservableCollection<string> _listOfSellerAccountsSelected;
        private bool _isUsingDateRange;
        private DateTime? _startDate;
        private DateTime? _endDate;
        private bool _forceRefresh;
        private bool _inRefreshMode;
        private IProgressMessageHandler _progressMessageHandler;
        private System.Data.DataTable _dtSellerAccounts;
        /// <summary>
        /// Shared result for both passes. Per-account results and account-entry refreshes are
        /// merged here directly, while each pass's own returned response carries only its
        /// performance record.
        /// </summary>
        private UseCaseResponseType _useCaseResponse;

        /// <summary>
        /// This method imports orders from eBay for specified seller accounts.
        /// The IsUsingDateRange, StartDate and EndDate parameters tells whether orders should be imported for specific date range or by ignoring date range.
        /// In case the IsUsingDateRange is true then the StartDate and EndDate must be specified.
        /// </summary>
        public UseCaseResponseType ImportOrders(MyObservableCollection<string> ListOfSellerAccountsSelected, bool IsUsingDateRange,
            DateTime? StartDate, DateTime? EndDate, bool ForceRefresh, IProgressMessageHandler progressMessageHandler = null)
        {
            // Created before the passes because ImportForAllSpecifiedSellerAccounts and GetOrders
            // merge into this field while the passes run.
            _useCaseResponse = new UseCaseResponseType();

            //We need to call twice new account schema force refresh needs to look for orders in both normal and in refresh mode.
            _useCaseResponse.MergeResponse(ImportOrders(ListOfSellerAccountsSelected, IsUsingDateRange, StartDate, EndDate,
                ForceRefresh, inRefreshMode: false, progressMessageHandler: progressMessageHandler));

            // The second pass runs even when the first stopped early at a failed account; only an
            // exception escaping the first pass prevents it.
            _useCaseResponse.MergeResponse(ImportOrders(ListOfSellerAccountsSelected, IsUsingDateRange, StartDate, EndDate,
                ForceRefresh, inRefreshMode: true, progressMessageHandler: progressMessageHandler));

            return _useCaseResponse;
        }

        private UseCaseResponseType ImportOrders(MyObservableCollection<string> ListOfSellerAccountsSelected, bool IsUsingDateRange,
            DateTime? StartDate, DateTime? EndDate, bool ForceRefresh, bool inRefreshMode = false, IProgressMessageHandler progressMessageHandler = null)
        {
            _listOfSellerAccountsSelected = ListOfSellerAccountsSelected;
            _isUsingDateRange = IsUsingDateRange;
            // With the date range switched off, any dates passed in are discarded, so GetOrders
            // records them as "Not specified" and eBay receives null for both.
            _startDate = IsUsingDateRange ? StartDate : null;
            _endDate = IsUsingDateRange ? EndDate : null;
            _forceRefresh = ForceRefresh;
            _inRefreshMode = inRefreshMode;
            _progressMessageHandler = progressMessageHandler;

            if (_progressMessageHandler != null)
            {
                _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Determining number of Orders to import from eBay. Please stand by..."));
            }

            var useCaseResponse = new UseCaseResponseType();

            // This record describes the pass as a whole; GetOrders writes a separate Order-level
            // record for each account.
            useCaseResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.SellerAccount;
            if (IsUsingDateRange)
            {
                useCaseResponse.PerformanceDataObject.AddInput("Start date from", StartDate.ToString());
                useCaseResponse.PerformanceDataObject.AddInput("Start date till", EndDate.ToString());
            }
            useCaseResponse.PerformanceDataObject.AddInput("ForceRefresh", ForceRefresh.ToString());

            try
            {
                // Exceptions are not caught here. The finally still stores the pass's performance
                // data, and then the exception leaves both ImportOrders calls.
                ImportForAllSpecifiedSellerAccounts();
            }
            finally
            {
                DbManager.SavePerformanceData(useCaseResponse.PerformanceDataObject);
            }

            return useCaseResponse;
        }

        private void ImportForAllSpecifiedSellerAccounts()
        {
            // Read once per pass; every account lookup in the pass, including the token lookup in
            // GetOrders, uses this table.
            _dtSellerAccounts = DbManager.GetAllSellerAccounts();

            foreach (string sellerAccount in _listOfSellerAccountsSelected)
            {
                var response = ImportForSpecifiedSellerAccount(sellerAccount);
                _useCaseResponse.MergeResponse(response);
                // Accounts are processed in list order, and the pass stops at the first one whose
                // response is not successful; the remaining accounts are skipped for this pass
                // only.
                if (!response.IsSuccessful())
                {
                    break;
                }
            }
        }

        private UseCaseResponseType ImportForSpecifiedSellerAccount(string sellerAccount)
        {
            System.Data.DataRow drSellerAccount = DbManager.GetSellerAccountDataRow(_dtSellerAccounts, sellerAccount);

            // The Site column must hold the name of a SiteCodeType member, since Enum.Parse
            // matches by name and throws otherwise.
            eBayAPIManager.ebaySvc.SiteCodeType siteCode = (eBayAPIManager.ebaySvc.SiteCodeType)Enum.Parse(typeof(eBayAPIManager.ebaySvc.SiteCodeType), drSellerAccount["Site"] as string);

            return GetOrders(siteCode, sellerAccount);
        }

        /// <summary>
        /// Imports Orders from eBay for the specified seller account and time period.
        /// </summary>
        private UseCaseResponseType GetOrders(eBayAPIManager.ebaySvc.SiteCodeType siteCode, string sellerAccount)
        {
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();

            useCaseResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.Order;
            useCaseResponse.PerformanceDataObject.AddInput("SiteId", siteCode.ToString());
            useCaseResponse.PerformanceDataObject.AddInput("Seller Account", sellerAccount);
            useCaseResponse.PerformanceDataObject.AddInput("Modified from", this._startDate.HasValue ? this._startDate.ToString() : "Not specified");
            useCaseResponse.PerformanceDataObject.AddInput("Modified till", this._endDate.HasValue ? this._endDate.ToString() : "Not specified");
            useCaseResponse.PerformanceDataObject.AddInput("ForceRefresh", this._forceRefresh.ToString());
            useCaseResponse.PerformanceDataObject.AddInput("In Refresh Mode", this._inRefreshMode.ToString());

            // Store ItemID and SellerAccount
            Dictionary<string, string> itemIDSellerDictionary = new Dictionary<string, string>();

            try
            {
                if (_progressMessageHandler != null)
                {
                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Reading Orders from eBay for account '" + sellerAccount + "'"));
                }

                System.Data.DataRow drSellerAccount = DbManager.GetSellerAccountDataRow(_dtSellerAccounts, sellerAccount);
                string sellerAccountEbayToken = drSellerAccount["eBayAuthToken"] as string;

                eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(sellerAccountEbayToken, sellerAccount);

                //Keep unique Item IDs in the list
                MyObservableCollection<string> eBayItemIDs_Found = new MyObservableCollection<string>();

                // Set again only when eBay reports more orders.
                bool fetchNextPage = true;
                // totalNumberOfEntries and numberOfRecordsSaved only feed the progress messages.
                int totalNumberOfEntries = 0;
                int numberOfRecordsSaved = 0;
                int pageNumber = 1;
                while (fetchNextPage)
                {
                    // Reset before every request so that the loop continues only when the current
                    // page says more orders follow.
                    fetchNextPage = false;
                    // pageNumber++ sends the current number and then advances it, so the requests
                    // ask for pages 1, 2, 3 and so on.
                    MyApiResponseType apiResponse = apiManager.GetOrders(siteCode, null, _startDate, _endDate, true, _inRefreshMode, pageNumber++);
                    useCaseResponse.MergeResponse(apiResponse);

                    GetOrdersResponseType getListingResponseType = apiResponse.ApiResponse as GetOrdersResponseType;

                    // eBay marks the optional HasMoreOrders flag with a separate Specified field,
                    // so both must be true; the total then comes from the pagination data.
                    if (getListingResponseType.HasMoreOrdersSpecified && getListingResponseType.HasMoreOrders)
                    {
                        fetchNextPage = true;
                        totalNumberOfEntries = getListingResponseType.PaginationResult.TotalNumberOfEntries;
                    }
                    else
                    {
                        // PaginationResult is not set if only one page of response is returned.
                        if (getListingResponseType.OrderArray != null)
                        {
                            // With no further pages, the total shown is this page's own count, so
                            // a single page of 40 orders reports 40.
                            totalNumberOfEntries = getListingResponseType.OrderArray.Length;
                        }
                        else
                        {
                            totalNumberOfEntries = 0;
                        }
                    }

                    if (_progressMessageHandler != null)
                    {
                        _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Total number of Orders to Import: " + totalNumberOfEntries + ", Number saved so far: " + numberOfRecordsSaved + " for account '" + sellerAccount + "'"));
                    }

                    if (getListingResponseType.OrderArray == null)
                    {
                        // Safe to continue because fetchNextPage is already false unless eBay reported
                        // more orders, so an empty page with no further pages ends the loop.
                        continue;
                    }

                    //Save Orders
                    MySqlResponseType response = null;
                    // The save result is merged but not checked, so the item scan below runs even
                    // if saving the page reported errors.
                    DbManager.SaveOrders(out response, getListingResponseType.OrderArray, siteCode, sellerAccount);
                    useCaseResponse.MergeResponse(response);

                    //RefreshAccountEntries
                    foreach (OrderType order in getListingResponseType.OrderArray)
                    {
                        foreach (TransactionType transaction in order.TransactionArray)
                        {
                            // Transactions without an item, or with a blank item ID, are left out
                            // of both the refresh list and the listing import.
                            if (transaction.Item == null || string.IsNullOrWhiteSpace(transaction.Item.ItemID))
                            {
                                continue;
                            }

                            // The linear Contains check keeps each item ID only once in the list
                            // that is later handed to the account-entry refresh.
                            if (!eBayItemIDs_Found.Contains(transaction.Item.ItemID))
                            {
                                eBayItemIDs_Found.Add(transaction.Item.ItemID);
                            }

                            // An item already queued for listing import needs no second database
                            // lookup. Items found in the database are not remembered, so they are
                            // looked up again each time they appear.
                            if (itemIDSellerDictionary.ContainsKey(transaction.Item.ItemID))
                            {
                                continue;
                            }

                            System.Data.DataTable dtListing = DbManager.GetListingByeBayItemID(transaction.Item.ItemID);
                            // Only items with no listing row are queued, each mapped to the
                            // account whose orders named it.
                            if (dtListing == null || dtListing.Rows.Count == 0)
                            {
                                itemIDSellerDictionary.Add(transaction.Item.ItemID, sellerAccount);
                            }
                        }
                    }

                    // Counted after the save, so the progress message shown before the save still
                    // gives the count from before this page.
                    numberOfRecordsSaved += getListingResponseType.OrderArray.Length;

                    if (_progressMessageHandler != null)
                    {
                        _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Total number of Orders to Import: " + totalNumberOfEntries + ", Number saved so far: " + numberOfRecordsSaved + " for account '" + sellerAccount + "'"));
                    }
                }

                // Listings are imported only for this account and only for the queued items; with
                // none queued, nothing is called.
                if (itemIDSellerDictionary.Count > 0)
                {
                    MyObservableCollection<string> listOfSellerAccounts = new MyObservableCollection<string>();
                    listOfSellerAccounts.Add(sellerAccount);

                    importListingsUseCaseHandler = new ImportListingsUseCaseHandler();

                    var response = importListingsUseCaseHandler.ImportListings(
                        itemIDSellerDictionary,
                        null,
                        listOfSellerAccounts,
                        null,
                        DateTime.MinValue,
                        DateTime.MinValue,
                        true,
                        true,
                        this._progressMessageHandler);
                    useCaseResponse.MergeResponse(response);
                }

                // The refresh covers every item ID seen, whether or not its listing already
                // existed. If no item ID was seen, the list is empty, and the refresh handler then
                // processes all listings without eBay fees.
                if (_forceRefresh)
                {
                    //Refresh account wherever there are new orders
                    var refreshAccountEntriesForItemsUseCaseHandler = new RefreshAccountEntriesForItemsUseCaseHandler();
                    // Merged into the shared pass response rather than this account's response, so
                    // a failed refresh does not make the success check in
                    // ImportForAllSpecifiedSellerAccounts stop the loop.
                    this._useCaseResponse.MergeResponse(refreshAccountEntriesForItemsUseCaseHandler.RefreshAccountEntriesForItems(eBayItemIDs_Found));
                }
            }
            finally
            {
                // Saved even when reading, saving or importing throws, before the exception
                // propagates.
                DbManager.SavePerformanceData(useCaseResponse.PerformanceDataObject);
            }

            return useCaseResponse;
        }
    }
}
