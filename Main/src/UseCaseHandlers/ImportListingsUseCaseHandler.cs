/*
 * Imports eBay listings for a set of seller accounts, running list-building and importing on
 * background workers. When the caller passes item IDs, only a processor worker runs and the
 * calling thread blocks on a ManualResetEvent until it finishes. Otherwise a builder worker
 * collects item IDs per account with one of several eBay calls while a processor worker imports
 * them concurrently, and the calling thread polls two completion flags. Both workers share a
 * dictionary from item ID to seller user ID, guarded by a lock object, and the processor hands
 * each new batch of IDs to an ImportListingsHelper on a third worker. Worker errors are gathered
 * in one response object, and performance data is saved to the database when the run ends.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;

namespace Main.UseCaseHandlers
{
    /// <summary>
    /// A run's inputs, counters and completion flags live in fields shared by the calling thread
    /// and the workers, so two overlapping ImportListings calls on one instance would share them.
    /// </summary>
    public class ImportListingsUseCaseHandler : BaseUseCaseHandler
    {
        #region Class-level members
        /// <summary>
        /// Maps each item ID to the seller user ID it was found under; the builder adds to it and
        /// the processor snapshots it, both inside _itemIdsToProcessLock.
        /// </summary>
        private IDictionary<string, string> _itemIdsToProcess;
        /// <summary>
        /// Guards additions to and enumeration of _itemIdsToProcess across the builder and
        /// processor threads.
        /// </summary>
        private object _itemIdsToProcessLock = new object();
        /// <summary>
        /// These three flags are passed unchanged to every GetSellerList page request.
        /// </summary>
        private bool _adminEndedItemsOnly = false;
        private bool _includeVariations = true;
        private bool _includeWatchCount = true;
        private int MAX_DAYS_FOR_DURATION = 119; //since eBay is being dumb and wants maximum of 120 days for ending items

        private MyObservableCollection<string> _listOfSellerAccountsSelected
        {
            get; set;
        }

        /// <summary>
        /// Null selects the automatic three-window search; true treats _startDate.._endDate as a
        /// listing start-time range, false as the other date range GetSellerList accepts.
        /// </summary>
        private bool? _useStartDateRange;
        private DateTime _startDate;
        private DateTime _endDate;
        private bool _forceRefresh;
        /// <summary>
        /// Checked in DetermineItemsToImportForSpecifiedSellerAccount ahead of every other source
        /// of item IDs.
        /// </summary>
        private bool _useMyeBaySellingApiCall = false;
        /// <summary>
        /// Set when forceRefresh is true, which routes every account through GetSellerEvents
        /// instead of GetSellerList.
        /// </summary>
        private bool _useGetSellerEventsApiCall = false;

        private IProgressMessageHandler _progressMessageHandler;
        /// <summary>
        /// Passed unchanged to each ImportListingsHelper batch.
        /// </summary>
        private Dictionary<string, long> _itemIdsToProductIds;

        /// <summary>
        /// Collects API responses and worker exceptions for the whole run; DisplayProgress and
        /// BuildListOfItemIDsToProcessForAllSpecifiedSellerAccounts read its success state.
        /// </summary>
        private UseCaseResponseType _useCaseResponse;
        /// <summary>
        /// Both flags are set by the workers' completion handlers and polled by the calling thread,
        /// DisplayProgress and the worker loops.
        /// </summary>
        private bool _builderThreadCompleted;
        private bool _processorThreadCompleted;
        /// <summary>
        /// Number of IDs counted as imported or failed so far; written only by the processor loop
        /// and read by DisplayProgress.
        /// </summary>
        private int _numImported;
        /// <summary>
        /// Starts signaled; only the specified-IDs path resets it and waits until
        /// Processor_RunWorkerCompleted sets it again.
        /// </summary>
        private System.Threading.ManualResetEvent bgProcessorCompletedEvent = new System.Threading.ManualResetEvent(true);

        /// <summary>
        /// Replaced with a new instance for each batch; the processor loop polls its NumImported
        /// and NumInError counters while the batch worker runs.
        /// </summary>
        private ImportListingsHelper importListingsHelper;
        /// <summary>
        /// True from batch creation until the batch worker's DoWork begins, so the polling loop
        /// keeps waiting through that gap.
        /// </summary>
        private bool bwImportListingsHelperYetToStart;

        /// <summary>
        /// Holds the boxed bool argument; bwImportListingsHelper_DoWork unboxes it with "as bool?".
        /// </summary>
        private object _saveToDbInBackground;

        private BackgroundWorker bgBuilder;
        private BackgroundWorker bgProcessor;
        #endregion

        #region Public methods
        /// <summary>
        /// Runs one import synchronously and returns the collected response. A non-empty
        /// itemIdsToProcess skips list building; otherwise IDs come from the selected accounts (all
        /// accounts when the list is null or empty) using the date settings. Exceptions are shown
        /// through progressMessageHandler, when given, and rethrown.
        /// </summary>
        public UseCaseResponseType ImportListings(IDictionary<string, string> itemIdsToProcess, Dictionary<string, long> itemIdsToProductIds, MyObservableCollection<string> listOfSellerAccountsSelected, bool? useStartDateRange, DateTime startDate, DateTime endDate, bool forceRefresh, bool saveToDbInBackground, IProgressMessageHandler progressMessageHandler = null)
        {
            _itemIdsToProcess = itemIdsToProcess;
            _listOfSellerAccountsSelected = listOfSellerAccountsSelected;
            _useStartDateRange = useStartDateRange;
            _startDate = startDate;
            _endDate = endDate;
            _forceRefresh = forceRefresh;
            _saveToDbInBackground = saveToDbInBackground;
            _progressMessageHandler = progressMessageHandler;
            _itemIdsToProductIds = itemIdsToProductIds;

            if (_itemIdsToProcess == null)
            {
                _itemIdsToProcess = new Dictionary<string, string>(); //if null, then we just initailize it and leave it to be built inside
            }

            _useCaseResponse = new UseCaseResponseType();
            _useCaseResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.UseCaseImportListings;
            // Inputs are recorded in UTC; the two date labels depend on which kind of range
            // useStartDateRange selects, and no dates are recorded in automatic mode.
            _useCaseResponse.PerformanceDataObject.AddInput("UseStartDateRange", useStartDateRange.HasValue ? useStartDateRange.ToString() : "Not specified");
            if (useStartDateRange.HasValue)
            {
                if (useStartDateRange.Value)
                {
                    _useCaseResponse.PerformanceDataObject.AddInput("Start date from", startDate.ToUniversalTime().ToString());
                    _useCaseResponse.PerformanceDataObject.AddInput("Start date till", endDate.ToUniversalTime().ToString());
                }
                else
                {
                    _useCaseResponse.PerformanceDataObject.AddInput("End date from", startDate.ToUniversalTime().ToString());
                    _useCaseResponse.PerformanceDataObject.AddInput("End date till", endDate.ToUniversalTime().ToString());
                }
            }
            _useCaseResponse.PerformanceDataObject.AddInput("ForceRefresh", forceRefresh.ToString());

            try
            {
                // Caller supplied IDs, so only the processor runs over them.
                if (_itemIdsToProcess.Count > 0)
                {
                    //import specified itemids

                    bgProcessorCompletedEvent.Reset();
                    // Marking the builder as finished lets the processor loop end once every
                    // supplied ID is counted.
                    _builderThreadCompleted = true;

                    BackgroundWorker bg2 = new BackgroundWorker();
                    bg2.DoWork += Processor_DoWork;
                    bg2.RunWorkerCompleted += Processor_RunWorkerCompleted;
                    bg2.RunWorkerAsync(); // Start 2nd thread

                    // Blocks until Processor_RunWorkerCompleted sets the event; the finally block
                    // below still saves performance data on this early return.
                    bgProcessorCompletedEvent.WaitOne();

                    return _useCaseResponse;
                }

                // With forceRefresh every account's IDs come from GetSellerEvents, unless the My
                // eBay Selling flag is set.
                if (_forceRefresh)
                {
                    _useGetSellerEventsApiCall = true;
                }

                ImportListingsForAllSpecifiedSellerAccounts();
            }
            catch (Exception exc)
            {
                if (progressMessageHandler != null)
                {
                    progressMessageHandler.ShowProgressMessage(new ErrorMessageType(exc.Message));
                }
                // The original exception is kept as the inner exception while its message becomes
                // the new one.
                throw new Exception(exc.Message, exc);
            }
            finally
            {
                // Runs on success, early return and failure alike.
                DbManager.SavePerformanceData(_useCaseResponse.PerformanceDataObject);
            }

            return _useCaseResponse;
        }

        /// <summary>
        /// Starts the builder and the processor together so importing begins while IDs are still
        /// being collected, then blocks the caller, checking once a second, until both completion
        /// handlers have set their flags.
        /// </summary>
        private void ImportListingsForAllSpecifiedSellerAccounts()
        {
            //NOTE: The order of listings will not be sequential.
            //We first build a list of all listing IDs.
            //Then we break that up into chunks of 20 to make the GetItem calls.
            //We can maintain a counter that maintains the number of items actually imported.
            //We alert this counter with every item imported / error happened.

            _builderThreadCompleted = false;
            _processorThreadCompleted = false;

            bgBuilder = new BackgroundWorker();
            bgBuilder.DoWork += Builder_DoWork;
            bgBuilder.RunWorkerCompleted += Builder_RunWorkerCompleted;
            bgBuilder.RunWorkerAsync(); // Start 1st thread

            bgProcessor = new BackgroundWorker();
            bgProcessor.DoWork += Processor_DoWork;
            bgProcessor.RunWorkerCompleted += Processor_RunWorkerCompleted;
            bgProcessor.RunWorkerAsync(); // Start 2nd thread

            while (!_builderThreadCompleted || !_processorThreadCompleted)
            {
                System.Threading.Thread.Sleep(1000);
            }
        }

        private DateTime? importStartedAt;

        /// <summary>
        /// Shows one progress message per call and does nothing without a handler. While either
        /// worker runs it reports counts and, once something is imported, a time estimate; after
        /// both finish it reports the first error or the total count and time.
        /// </summary>
        private void DisplayProgress()
        {
            if (_progressMessageHandler == null)
                return;

            // The clock starts on the first call with a handler, so list-building time is included
            // in every later figure.
            if (!importStartedAt.HasValue)
                importStartedAt = DateTime.Now;

            double totalTimeSoFar = 0;
            double totalTimeConjecturedForRest;

            if (!_builderThreadCompleted || !_processorThreadCompleted)
            {
                // Nothing collected yet, so no count can be shown.
                if (_itemIdsToProcess.Count == 0)
                {
                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Determining the total number of listings available to import..."));
                    return;
                }

                if (_numImported > 0 && _itemIdsToProcess.Count > _numImported)
                {
                    totalTimeSoFar = (DateTime.Now - importStartedAt.Value).TotalSeconds;
                    // Remaining time scales the average per item by the items left: 30 secs for
                    // 100 of 400 gives 30 * 300 / 100 = 90 secs.
                    totalTimeConjecturedForRest = (totalTimeSoFar * (_itemIdsToProcess.Count - _numImported)) / (_numImported);

                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Imported " + _numImported + " of " + _itemIdsToProcess.Count + " listings from eBay. "
                        + "Time taken so far: " + Math.Round(totalTimeSoFar) + " secs, approx time remaining: " + Math.Round(totalTimeConjecturedForRest) + " secs."));
                }
                else
                {
                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Imported " + _numImported + " of " + _itemIdsToProcess.Count + " listings from eBay."));
                }

                return;
            }

            // Both workers are done at this point, so this is the final message.
            if (_useCaseResponse.HasErrors())
            {
                _progressMessageHandler.ShowProgressMessage(new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage));
                return;
            }

            totalTimeSoFar = (DateTime.Now - importStartedAt.Value).TotalSeconds;
            _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Processed " + _itemIdsToProcess.Count + " listings from eBay in " + Math.Round(totalTimeSoFar) + " secs."));
        }

        private void Builder_DoWork(object sender, DoWorkEventArgs e)
        {
            BuildListOfItemIDsToProcessForAllSpecifiedSellerAccounts();
        }

        /// <summary>
        /// Runs after list building ends, normally or by exception; the exception is recorded so
        /// the run's response reports it.
        /// </summary>
        private void Builder_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                _useCaseResponse.AddExceptionMessage(e.Error);
            }
            // Once set, the processor loop may end as soon as its count reaches the dictionary's
            // size.
            _builderThreadCompleted = true;
        }

        private void Processor_DoWork(object sender, DoWorkEventArgs e)
        {
            ImportSpecifiedListings();
        }

        /// <summary>
        /// Empties the shared dictionary, which is the same object the caller passed in when IDs
        /// were supplied, so that caller sees it empty afterwards.
        /// </summary>
        private void Processor_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                _itemIdsToProcess.Clear();
                if (e.Error != null)
                {
                    _useCaseResponse.AddExceptionMessage(e.Error);
                }
                // Also makes any GetSellerList paging loop still running stop at its next page.
                _processorThreadCompleted = true;
            }
            finally
            {
                // In a finally so the caller waiting in ImportListings is released even if the
                // steps above throw.
                bgProcessorCompletedEvent.Set();
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Starts from an empty dictionary, then for each stored seller account that matches the
        /// selection collects its item IDs. Matching ignores case under the current culture.
        /// Building stops at the first account after which the run's response is no longer
        /// successful.
        /// </summary>
        private void BuildListOfItemIDsToProcessForAllSpecifiedSellerAccounts()
        {
            _itemIdsToProcess.Clear();
            DataTable sellerAccounts = DbManager.GetAllSellerAccounts(null, null);

            foreach (DataRow sellerAccount in sellerAccounts.Rows)
            {
                string userId = Convert.ToString(sellerAccount["UserID"]);

                bool shouldProcessThisAccount = false;
                // No selection means every stored seller account is processed.
                if (_listOfSellerAccountsSelected == null || _listOfSellerAccountsSelected.Count == 0)
                {
                    shouldProcessThisAccount = true;
                }
                else
                {
                    foreach (string userIdToCheck in _listOfSellerAccountsSelected)
                    {
                        if (userIdToCheck.Equals(userId, StringComparison.CurrentCultureIgnoreCase))
                        {
                            shouldProcessThisAccount = true;
                            break;
                        }
                    }
                }

                if (!shouldProcessThisAccount)
                    continue;

                string eBayAuthToken = Convert.ToString(sellerAccount["eBayAuthToken"]);
                string siteCode = Convert.ToString(sellerAccount["Site"]);
                // The stored Site text must be a SiteCodeType member name; Enum.Parse throws
                // otherwise, which ends building and is recorded by Builder_RunWorkerCompleted.
                SiteCodeType sellersRegisteredSiteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), siteCode);

                DetermineItemsToImportForSpecifiedSellerAccount(userId, eBayAuthToken, sellersRegisteredSiteCode);
                Ensure.IsTrue(_useCaseResponse.IsSuccessful(), _useCaseResponse.GetFirstErrorMessage, false, LogManager);
                // Earlier accounts' IDs stay in the dictionary and are still imported; only later
                // accounts are skipped.
                if (!_useCaseResponse.IsSuccessful())
                    break;
            }
        }

        /// <summary>
        /// Picks one source of item IDs in fixed priority: the My eBay Selling flag, then the
        /// seller-events flag, then an explicit date range, and finally the automatic three-window
        /// search.
        /// </summary>
        private void DetermineItemsToImportForSpecifiedSellerAccount(string userId, string eBayAuthToken, SiteCodeType sellersRegisteredSiteCode)
        {
            if (_useMyeBaySellingApiCall)
            {
                MakeMyeBaySellingApiCall(userId, eBayAuthToken, sellersRegisteredSiteCode);
            }
            else if(_useGetSellerEventsApiCall)
            {
                MakeGetSellerEventsApiCall(userId, eBayAuthToken, sellersRegisteredSiteCode);
            }
            else if (_useStartDateRange.HasValue)
            {
                //use specified date range
                DetermineItemsToImportWithinSpecifiedDateRange(userId, eBayAuthToken, sellersRegisteredSiteCode, _useStartDateRange.Value, _startDate, _endDate);
            }
            else //auto determining mode
            {
                //first, find ended items in the last III days
                //then, find items starting to sell in the next III days
                //finally, find items that have been listed but not started to sell in this range, say 120 days (max possible)

                bool isUsingStartDate = false;
                // The three windows, each MAX_DAYS_FOR_DURATION (119) days: the other date range
                // over the past 119 days, start dates over the next 119 days, and the other date
                // range over the next 119 days.
                DateTime tillDate = DateTime.Now;
                DateTime fromDate = tillDate.AddDays(-MAX_DAYS_FOR_DURATION);
                // Each window adds to the same dictionary, and IDs already present are not added
                // again.
                DetermineItemsToImportWithinSpecifiedDateRange(userId, eBayAuthToken, sellersRegisteredSiteCode, isUsingStartDate, fromDate, tillDate);

                isUsingStartDate = true;
                fromDate = DateTime.Now;
                tillDate = fromDate.AddDays(MAX_DAYS_FOR_DURATION);
                DetermineItemsToImportWithinSpecifiedDateRange(userId, eBayAuthToken, sellersRegisteredSiteCode, isUsingStartDate, fromDate, tillDate);

                isUsingStartDate = false;
                fromDate = DateTime.Now;
                tillDate = fromDate.AddDays(MAX_DAYS_FOR_DURATION);
                DetermineItemsToImportWithinSpecifiedDateRange(userId, eBayAuthToken, sellersRegisteredSiteCode, isUsingStartDate, fromDate, tillDate);
            }
        }

        /// <summary>
        /// Pages through GetSellerList for one account and one date range, adding each returned
        /// item ID under userId. The range fills either the start-time pair of arguments or the
        /// other pair, leaving the unused pair null. Paging ends when no more items are reported,
        /// when the failure limit is reached, or when the processor has already finished.
        /// </summary>
        private void DetermineItemsToImportWithinSpecifiedDateRange(string userId, string eBayAuthToken, SiteCodeType sellersRegisteredSiteCode, bool IsUsingStartDate, DateTime StartDate, DateTime EndDate)
        {
            DateTime? modifiedFromDateUTC = null;
            DateTime? modifiedTillDateUTC = null;
            DateTime? startsFromDateUTC = null;
            DateTime? startsTillDateUTC = null;
            if (IsUsingStartDate)
            {
                startsFromDateUTC = StartDate;
                startsTillDateUTC = EndDate;
            }
            else
            {
                modifiedFromDateUTC = StartDate;
                modifiedTillDateUTC = EndDate;
            }

            int pageNum = 1;
            // Counts failures over all pages of this range, not per page, since it is never reset
            // after a success.
            int attemptsCount = 0;
            eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(eBayAuthToken, userId);
            while (true)
            {
                // Each page request first updates progress, and then stops paging if the processor
                // worker has already completed.
                DisplayProgress();
                if (_processorThreadCompleted)
                    break;

                MyApiResponseType apiResponse = apiManager.GetSellerList(sellersRegisteredSiteCode, startsFromDateUTC, startsTillDateUTC, modifiedFromDateUTC, modifiedTillDateUTC, _adminEndedItemsOnly, _includeVariations, _includeWatchCount, pageNum);
                // A failed response is merged only on the attempt with attemptsCount one below the
                // limit; if the limit is 3, failures with counts 0 and 1 are retried after a
                // second, and the one with count 2 is merged and then ends the loop.
                if (apiResponse.IsSuccessful() || attemptsCount >= SharedNonUIConstantsType.MAX_API_FAILURE_COUNT - 1)
                    _useCaseResponse.MergeResponse(apiResponse);

                if (!apiResponse.IsSuccessful())
                {
                    // Only the last failed attempt is merged into the use case response above, so
                    // retries that later succeed leave no errors recorded.
                    attemptsCount++;
                    if (attemptsCount < SharedNonUIConstantsType.MAX_API_FAILURE_COUNT)
                    {
                        System.Threading.Thread.Sleep(1000);
                        // Retries the same page number, since pageNum only advances after a
                        // successful page.
                        continue;
                    }
                    break;
                }

                GetSellerListResponseType getSellerListResponse = apiResponse.ApiResponse as GetSellerListResponseType;
                lock (_itemIdsToProcessLock)
                {
                    foreach (ItemType itemType in getSellerListResponse.ItemArray)
                    {
                        // The first seller to report an item ID keeps it.
                        if (!_itemIdsToProcess.ContainsKey(itemType.ItemID))
                        {
                            _itemIdsToProcess.Add(itemType.ItemID, userId);
                        }
                    }
                }

                // Both flags must be true; an unspecified HasMoreItems ends paging after this
                // page.
                if (getSellerListResponse.HasMoreItemsSpecified && getSellerListResponse.HasMoreItems)
                {
                    pageNum++;
                    continue;
                }

                break;
            }
        }

        /// <summary>
        /// Imports IDs in batches while the builder may still be adding more. Each pass snapshots
        /// new IDs under the lock, counts IDs already handed out as done, runs one
        /// ImportListingsHelper batch on its own worker and polls it. The loop ends once the
        /// builder is finished and the count reaches the dictionary's size.
        /// </summary>
        private void ImportSpecifiedListings()
        {
            DataTable sellerAccounts = DbManager.GetAllSellerAccounts(null, null);

            _numImported = 0;
            int localNumImported;
            // Records every ID handed to a batch, so later passes never schedule it again.
            HashSet<string> alreadyProcessed = new HashSet<string>();

            while (!_builderThreadCompleted || _numImported < _itemIdsToProcess.Count)
            {
                DisplayProgress();

                localNumImported = 0;
                Dictionary<string, string> itemIdsScheduledForImport = new Dictionary<string, string>();

                lock (_itemIdsToProcessLock)
                {
                    foreach (string itemId in _itemIdsToProcess.Keys)
                    {
                        // IDs from earlier batches count as done whatever their outcome; if a
                        // batch reports 48 of 50, the next pass counts all 50 here and the loop
                        // can end.
                        if (alreadyProcessed.Contains(itemId))
                        {
                            localNumImported++;
                        }
                        else
                        {
                            itemIdsScheduledForImport.Add(itemId, _itemIdsToProcess[itemId]);
                            alreadyProcessed.Add(itemId);
                        }
                    }
                }
                _numImported = localNumImported;

                // Nothing new yet; waits a second for the builder before checking again.
                if (itemIdsScheduledForImport.Count == 0)
                {
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }

                importListingsHelper = new ImportListingsHelper();
                bwImportListingsHelperYetToStart = true;

                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += bwImportListingsHelper_DoWork;
                bw.RunWorkerCompleted += bwImportListingsHelper_RunWorkerCompleted;
                // The batch, forceRefresh and the background-save flag travel as an object array
                // that bwImportListingsHelper_DoWork unpacks by position.
                bw.RunWorkerAsync(new object[] { itemIdsScheduledForImport, _forceRefresh, _saveToDbInBackground });

                System.Threading.Thread.Sleep(50);

                while (bwImportListingsHelperYetToStart || bw.IsBusy)
                {
                    DisplayProgress();
                    // Progress is the earlier batches plus this batch's imported and failed
                    // counts, refreshed every 100 ms.
                    _numImported = localNumImported + importListingsHelper.NumImported + importListingsHelper.NumInError;
                    System.Threading.Thread.Sleep(100);
                }
                // Takes the batch's final counts after its worker stops, before the loop condition
                // is checked again.
                _numImported = localNumImported + importListingsHelper.NumImported + importListingsHelper.NumInError;
            }

            DisplayProgress();
        }

        /// <summary>
        /// Runs on the batch worker. Clearing the flag first lets the polling loop rely on IsBusy
        /// from then on; parameters are read at positions 0 to 2 as packed by
        /// ImportSpecifiedListings.
        /// </summary>
        private void bwImportListingsHelper_DoWork(object sender, DoWorkEventArgs e)
        {
            bwImportListingsHelperYetToStart = false;
            object[] parameters = e.Argument as object[];
            Dictionary<string, string> itemIdsScheduledForImport = parameters[0] as Dictionary<string, string>;
            bool forceRefresh = (parameters[1] as bool?).Value;
            bool saveToDbInBackground = (parameters[2] as bool?).Value;
            importListingsHelper.ImportSpecifiedListings(itemIdsScheduledForImport, _itemIdsToProductIds, forceRefresh, saveToDbInBackground);
        }

        /// <summary>
        /// A batch exception is recorded in the run's response; the processor loop goes on with any
        /// further IDs.
        /// </summary>
        private void bwImportListingsHelper_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                _useCaseResponse.AddExceptionMessage(e.Error);
            }
        }

        /// <summary>
        /// Requests My eBay Selling pages for one account and adds item IDs from the active,
        /// scheduled, sold, unsold and both deleted lists. For orders found in the sold and
        /// deleted-from-sold lists it also saves the order. On a failed page it shows the error and
        /// returns without merging it into the run's response.
        /// </summary>
        private void MakeMyeBaySellingApiCall(string userId, string eBayAuthToken, SiteCodeType sellersRegisteredSiteCode)
        {
            eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(eBayAuthToken, userId);

            int activeListPageNum = 0;
            // Grows to the largest TotalNumberOfPages any list reports, so if the active list
            // reports 3 pages and the sold list 5, pages 1 to 5 are requested.
            int totalNumberOfPages = 1;
            while (activeListPageNum < totalNumberOfPages)
            {
                activeListPageNum++;

                MyApiResponseType apiResponse = apiManager.GetMyeBaySelling(sellersRegisteredSiteCode, activeListPageNum);
                if (!apiResponse.IsSuccessful())
                {
                    if (_progressMessageHandler != null)
                    {
                        _progressMessageHandler.ShowProgressMessage(new ErrorMessageType(apiResponse.GetFirstErrorMessage));
                    }

                    //exit out of this function so that we can import other ebay accounts
                    return;
                }

                GetMyeBaySellingResponseType getMyeBaySellingResponse = apiResponse.ApiResponse as GetMyeBaySellingResponseType;

                //active list
                if (getMyeBaySellingResponse.ActiveList != null)
                {
                    //pagination details
                    if (getMyeBaySellingResponse.ActiveList.PaginationResult != null)
                    {
                        if (getMyeBaySellingResponse.ActiveList.PaginationResult.TotalNumberOfPagesSpecified)
                        {
                            if (totalNumberOfPages < getMyeBaySellingResponse.ActiveList.PaginationResult.TotalNumberOfPages)
                            {
                                totalNumberOfPages = getMyeBaySellingResponse.ActiveList.PaginationResult.TotalNumberOfPages;
                            }
                        }
                    }

                    //process active items
                    foreach (ItemType itemType in getMyeBaySellingResponse.ActiveList.ItemArray)
                    {
                        AddToItemIdsToProcessList(itemType.ItemID, userId);
                    }
                }

                //deleted from sold - contains both bidder and non-bid transactions
                if (getMyeBaySellingResponse.DeletedFromSoldList != null)
                {
                    //pagination details
                    if (getMyeBaySellingResponse.DeletedFromSoldList.PaginationResult != null)
                    {
                        if (getMyeBaySellingResponse.DeletedFromSoldList.PaginationResult.TotalNumberOfPagesSpecified)
                        {
                            if (totalNumberOfPages < getMyeBaySellingResponse.DeletedFromSoldList.PaginationResult.TotalNumberOfPages)
                            {
                                totalNumberOfPages = getMyeBaySellingResponse.DeletedFromSoldList.PaginationResult.TotalNumberOfPages;
                            }
                        }
                    }

                    // Entries with an Order add the ID of every transaction and save the order;
                    // entries without one add the single Transaction's item ID.
                    foreach (var orderTransactionType in getMyeBaySellingResponse.DeletedFromSoldList.OrderTransactionArray)
                    {
                        if (orderTransactionType.Order != null)
                        {
                            foreach (var transactionType in orderTransactionType.Order.TransactionArray)
                            {
                                AddToItemIdsToProcessList(transactionType.Item.ItemID, userId);
                                // Only a blank buyer is filled, so the first transaction's buyer
                                // is used and later transactions do not overwrite it.
                                if (string.IsNullOrWhiteSpace(orderTransactionType.Order.BuyerUserID))
                                {
                                    orderTransactionType.Order.BuyerUserID = transactionType.Buyer.UserID;
                                }
                            }

                            //import orders
                            MySqlResponseType apiOrderParseResponse;
                            // The out parameter is required by the call; its result is not checked
                            // here.
                            DbManager.SaveOrders(out apiOrderParseResponse, new OrderType[] { orderTransactionType.Order }, sellersRegisteredSiteCode, userId);
                        }
                        else
                        {
                            //this is a Bid based transaction - without order
                            AddToItemIdsToProcessList(orderTransactionType.Transaction.Item.ItemID, userId);
                        }
                    }
                    
                }

                //deleted from unsold
                if (getMyeBaySellingResponse.DeletedFromUnsoldList != null)
                {
                    //pagination details
                    if (getMyeBaySellingResponse.DeletedFromUnsoldList.PaginationResult != null)
                    {
                        if (getMyeBaySellingResponse.DeletedFromUnsoldList.PaginationResult.TotalNumberOfPagesSpecified)
                        {
                            if (totalNumberOfPages < getMyeBaySellingResponse.DeletedFromUnsoldList.PaginationResult.TotalNumberOfPages)
                            {
                                totalNumberOfPages = getMyeBaySellingResponse.DeletedFromUnsoldList.PaginationResult.TotalNumberOfPages;
                            }
                        }
                    }

                    //process items
                    foreach (ItemType itemType in getMyeBaySellingResponse.DeletedFromUnsoldList.ItemArray)
                    {
                        AddToItemIdsToProcessList(itemType.ItemID, userId);
                    }
                }
                //process scheduled
                if (getMyeBaySellingResponse.ScheduledList != null)
                {
                    //pagination details
                    if (getMyeBaySellingResponse.ScheduledList.PaginationResult != null)
                    {
                        if (getMyeBaySellingResponse.ScheduledList.PaginationResult.TotalNumberOfPagesSpecified)
                        {
                            if (totalNumberOfPages < getMyeBaySellingResponse.ScheduledList.PaginationResult.TotalNumberOfPages)
                            {
                                totalNumberOfPages = getMyeBaySellingResponse.ScheduledList.PaginationResult.TotalNumberOfPages;
                            }
                        }
                    }

                    //process items
                    foreach (ItemType itemType in getMyeBaySellingResponse.ScheduledList.ItemArray)
                    {
                        AddToItemIdsToProcessList(itemType.ItemID, userId);
                    }
                }

                //process sold list
                if (getMyeBaySellingResponse.SoldList != null)
                {
                    //pagination details
                    if (getMyeBaySellingResponse.SoldList.PaginationResult != null)
                    {
                        if (getMyeBaySellingResponse.SoldList.PaginationResult.TotalNumberOfPagesSpecified)
                        {
                            if (totalNumberOfPages < getMyeBaySellingResponse.SoldList.PaginationResult.TotalNumberOfPages)
                            {
                                totalNumberOfPages = getMyeBaySellingResponse.SoldList.PaginationResult.TotalNumberOfPages;
                            }
                        }
                    }

                    // Handled the same way as the deleted-from-sold list above.
                    foreach (var orderTransactionType in getMyeBaySellingResponse.SoldList.OrderTransactionArray)
                    {
                        if (orderTransactionType.Order != null)
                        {
                            foreach (var transactionType in orderTransactionType.Order.TransactionArray)
                            {
                                AddToItemIdsToProcessList(transactionType.Item.ItemID, userId);
                                if (string.IsNullOrWhiteSpace(orderTransactionType.Order.BuyerUserID))
                                {
                                    orderTransactionType.Order.BuyerUserID = transactionType.Buyer.UserID;
                                }
                            }

                            //import orders
                            MySqlResponseType apiOrderParseResponse;
                            DbManager.SaveOrders(out apiOrderParseResponse, new OrderType[] { orderTransactionType.Order }, sellersRegisteredSiteCode, userId);
                        }
                        else
                        {
                            //this is a Bid based transaction - without order
                            AddToItemIdsToProcessList(orderTransactionType.Transaction.Item.ItemID, userId);
                        }
                    }
                }

                //process Unsold items
                if (getMyeBaySellingResponse.UnsoldList != null)
                {
                    //pagination details
                    if (getMyeBaySellingResponse.UnsoldList.PaginationResult != null)
                    {
                        if (getMyeBaySellingResponse.UnsoldList.PaginationResult.TotalNumberOfPagesSpecified)
                        {
                            if (totalNumberOfPages < getMyeBaySellingResponse.UnsoldList.PaginationResult.TotalNumberOfPages)
                            {
                                totalNumberOfPages = getMyeBaySellingResponse.UnsoldList.PaginationResult.TotalNumberOfPages;
                            }
                        }
                    }

                    //process active items
                    foreach (ItemType itemType in getMyeBaySellingResponse.UnsoldList.ItemArray)
                    {
                        AddToItemIdsToProcessList(itemType.ItemID, userId);
                    }
                }
            }
        }

        /// <summary>
        /// Gets changed item IDs for one account through GetSellerEvents and adds them to the
        /// shared dictionary. The response is always merged into the run's response, so a failure
        /// here stops BuildListOfItemIDsToProcessForAllSpecifiedSellerAccounts before the next
        /// account.
        /// </summary>
        private bool MakeGetSellerEventsApiCall(string userId, string eBayAuthToken, SiteCodeType sellersRegisteredSiteCode)
        {
            eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(eBayAuthToken, userId);
            
            Collection<string> itemIDs;

            MyApiResponseType apiResponse;
            // Dates are passed only for a start-date range; automatic mode and the other range
            // kind both pass null for both dates.
            if (_useStartDateRange.HasValue && _useStartDateRange.Value)
            {
                apiResponse = apiManager.GetSellerEvents(out itemIDs, sellersRegisteredSiteCode, _startDate, _endDate);
            }
            else
            {
                apiResponse = apiManager.GetSellerEvents(out itemIDs, sellersRegisteredSiteCode, null, null);
            }
            _useCaseResponse.MergeResponse(apiResponse);
            if (!apiResponse.IsSuccessful())
            {
                if (_progressMessageHandler != null)
                {
                    _progressMessageHandler.ShowProgressMessage(new ErrorMessageType(apiResponse.GetFirstErrorMessage));
                }

                //exit out of this function so that we can import other ebay accounts
                return false;
            }
            
            foreach (var itemID in itemIDs)
            {
                AddToItemIdsToProcessList(itemID, userId);
            }

            return true;
        }

        /// <summary>
        /// Adds one ID under the shared lock; an ID already present keeps the seller it was first
        /// found under.
        /// </summary>
        private void AddToItemIdsToProcessList(string itemID, string userId)
        {
            lock (_itemIdsToProcessLock)
            {
                if (!_itemIdsToProcess.ContainsKey(itemID))
                {
                    _itemIdsToProcess.Add(itemID, userId);
                }
            }
        }
        #endregion
    }
}
