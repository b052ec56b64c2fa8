/*
 * Runs one background loop. While this session holds the queue processor role and is not paused,
 * each pass submits due scheduled listings and then claims and runs a single queue entry. When
 * nothing ran, the loop waits up to a minute on an auto-reset event, and Stop and
 * ContinueProcessor signal that event to cut the wait short. Each entry is dispatched by its
 * request code and recorded as completed, with or without errors. A recurring entry is then
 * inserted again for its next run. Start must come before the other calls, since IsStopped reads
 * the worker that Start creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using Common;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.DataObject;
using Main.UseCaseHandlers;

namespace Main.ViewModel
{
    /// <summary>
    /// Runs the due entries of the Queue table in the background, each by its request code through
    /// the use-case handlers and BLManager. Only the session holding the queue processor role in
    /// ClientComputerSessions runs entries, so there is one processor per database. A recurring
    /// (not one-time) entry is queued again after its frequency setting, in hours.
    /// </summary>
    public class QueueProcessor
    {
        /// <summary>
        /// How long the loop waits after a pass that ran nothing, unless the event is signaled
        /// sooner.
        /// </summary>
        private const int IDLE_WAIT_IN_MS = 60000;

        /// <summary>
        /// A single instance shared by all callers through GetInstance, so there is one loop per
        /// process.
        /// </summary>
        private static readonly QueueProcessor _instance = new QueueProcessor();
        /// <summary>
        /// Auto-reset: each Set releases one wait and then resets. A Set with no waiter is kept for
        /// the next WaitOne, so a signal sent just before the wait is not lost.
        /// </summary>
        private readonly AutoResetEvent _wakeUpEvent = new AutoResetEvent(false);
        private BackgroundWorker _worker;

        public static QueueProcessor GetInstance()
        {
            return _instance;
        }

        public bool HasStarted { get; private set; }
        public bool IsPaused { get; private set; }
        public bool HasPendingStopRequest { get; private set; }
        public string QueueProcessorStatus { get; private set; }

        private static BaseDatabaseManagerType DbManager
        {
            get { return BaseViewModel.DbManager; }
        }

        /// <summary>
        /// Registers this session (so it can take the processor role) and starts the loop.
        /// </summary>
        public void Start()
        {
            if (HasStarted)
            {
                return;
            }
            DbManager.SaveComputerSession(BaseViewModel.SessionID, true);
            // Only the role holder resets in-progress entries back to ready, and it does so before
            // the worker starts, so the loop cannot claim an entry during the reset.
            if (DbManager.IsInQueueProcessorRole(BaseViewModel.SessionID))
            {
                DbManager.UpdateInProgressQueueEntriesToReady();   // entries a stopped processor left behind
            }

            // Once this is set, later calls to Start return at once; nothing in this class sets it
            // back to false.
            HasStarted = true;
            _worker = new BackgroundWorker();
            _worker.DoWork += (s, e) => Run();
            _worker.RunWorkerAsync();
        }

        public void Stop()
        {
            if (!HasStarted)
            {
                return;
            }
            // The flag ends the loop at its next check, and Set wakes a loop blocked in WaitOne so
            // it need not wait out the minute. An entry already running finishes first.
            HasPendingStopRequest = true;
            _wakeUpEvent.Set();
            DbManager.SaveComputerSession(BaseViewModel.SessionID, false);
        }

        public bool IsStopped()
        {
            // False before Start. After Start it becomes true once the worker has left Run.
            return HasStarted && !_worker.IsBusy;
        }

        public void PauseProcessor()
        {
            // Takes effect on the loop's next pass; an entry already running goes on to its end.
            IsPaused = true;
        }

        public void ContinueProcessor()
        {
            IsPaused = false;
            // Wakes the loop so that processing resumes without waiting out the idle minute.
            _wakeUpEvent.Set();
        }

        public void UpdateQueueProcessorStatus()
        {
            // The checks run in order: not started, then stopping or stopped, then another
            // computer holding the role, then paused or running. A pending stop reports Stopped
            // even while the worker is still finishing.
            if (!HasStarted)
            {
                QueueProcessorStatus = "Not started";
            }
            else if (IsStopped() || HasPendingStopRequest)
            {
                QueueProcessorStatus = "Stopped";
            }
            else if (!DbManager.IsInQueueProcessorRole(BaseViewModel.SessionID))
            {
                QueueProcessorStatus = "Queue is processed on computer: " + DbManager.GetCurrentQueueProcessorComputerName();
            }
            else
            {
                QueueProcessorStatus = IsPaused ? "Paused" : "Running";
            }
        }

        private void Run()
        {
            while (!HasPendingStopRequest)
            {
                bool entryRun = false;
                try
                {
                    // The ping time is saved on every pass, whether or not this session processes
                    // the queue.
                    DbManager.UpdateMyPingTime(BaseViewModel.SessionID);
                    if (!IsPaused && DbManager.IsInQueueProcessorRole(BaseViewModel.SessionID))
                    {
                        BLManager.SubmitDueScheduledListings();
                        // One entry per pass. When one ran, the loop skips the wait and looks for
                        // the next, so a backlog drains without pauses.
                        entryRun = RunNextQueueEntry();
                    }
                }
                catch (Exception exc)
                {
                    // Any exception is logged and the loop carries on. Since entryRun is still
                    // false, it then waits before trying again.
                    BaseViewModel.LogManager.LogException(exc);
                }
                if (!entryRun)
                {
                    _wakeUpEvent.WaitOne(IDLE_WAIT_IN_MS);
                }
            }
        }

        /// <summary>
        /// Claims the next due entry, runs it and marks it completed. Returns false when none is due.
        /// </summary>
        internal bool RunNextQueueEntry()
        {
            QueueEntryDOType queueEntry = DbManager.GetNextQueueEntry();
            if (queueEntry == null)
            {
                return false;
            }

            UseCaseResponseType response;
            // A handler exception becomes an error response, so the entry is still marked
            // completed rather than left in progress.
            try
            {
                response = RunQueueEntry(queueEntry);
            }
            catch (Exception exc)
            {
                response = new UseCaseResponseType();
                response.AddExceptionMessage(exc);
            }

            queueEntry.CompletionStatus = response.HasErrors() ? CompletionStatusCodeType.CompletedWithErrors : CompletionStatusCodeType.Success;
            // Only the first error message is stored, and a successful entry gets a null message.
            queueEntry.CompletionMessage = response.HasErrors() ? response.GetFirstErrorMessage : null;
            DbManager.UpdateQueueEntryStatusToCompleted(queueEntry);

            // Recurring entries are rescheduled whatever the outcome, even after errors. Example:
            // a RefreshStore entry with RefreshStoreFrequency set to 6 that finishes at 10:00 is
            // queued again for 16:00, with its retry count reset to zero.
            if (!queueEntry.IsOneTimeOnly)
            {
                QueueEntryDOType nextEntry = QueueEntryDOType.CreateFrom(queueEntry);
                nextEntry.RetryCount = 0;
                nextEntry.ScheduledTime = DateTime.Now.AddHours(GetFrequencyInHours(queueEntry.RequestCode));
                DbManager.InsertQueueEntry(nextEntry);
            }
            return true;
        }

        private UseCaseResponseType RunQueueEntry(QueueEntryDOType queueEntry)
        {
            MyObservableCollection<SiteCodeType> sites = GetSites(queueEntry);
            MyObservableCollection<string> sellerAccounts = GetSellerAccounts(queueEntry);
            // Missing dates default to a window that ends now and reaches back one frequency
            // period. Example: with a frequency of 24 and no dates, an entry run at noon covers
            // noon yesterday to noon today.
            DateTime endDate = queueEntry.EndDate_01 ?? DateTime.Now;
            DateTime startDate = queueEntry.StartDate_01 ?? endDate.AddHours(-GetFrequencyInHours(queueEntry.RequestCode));

            switch (queueEntry.RequestCode)
            {
                case RequestCodeType.ImportListings:
                case RequestCodeType.RefreshListings:
                    // Both request codes share this handler; the boolean set for RefreshListings
                    // is what tells a refresh from an import.
                    return new ImportListingsUseCaseHandler().ImportListings(null, null, sellerAccounts, null, startDate, endDate,
                        queueEntry.RequestCode == RequestCodeType.RefreshListings, false);
                case RequestCodeType.ImportBestOffers:
                    return new ImportBestOffersUseCaseHandler().ImportBestOffers(sellerAccounts, queueEntry.eBayItemID, false);
                case RequestCodeType.RefreshFees:
                    return new RefreshAccountUseCaseHandler().RefreshAccount(sellerAccounts, startDate, endDate, null);
                case RequestCodeType.UpdateInventoryCounts:
                    BLManager.UpdateInventoryForAllProducts();
                    return new UseCaseResponseType();
                case RequestCodeType.RefreshFeedbackReceived:
                    return new RefreshFeedbackReceivedUseCaseHandler().RefreshFeedbackReceived(new List<string>(sellerAccounts));
                case RequestCodeType.GetMyMessages:
                    return BLManager.GetMyMessages(sellerAccounts);
                case RequestCodeType.GetDisputesSummary:
                    return BLManager.RefreshDisputesSummary(sellerAccounts);
                case RequestCodeType.GetUserPreferences:
                    return new RefreshUserPreferencesUseCaseHandler().ExecuteRefreshUserPreferences(sellerAccounts);
                case RequestCodeType.GetSellerProfiles:
                    return new GetSellerProfilesUseCaseHandler().GetSellerProfiles(sellerAccounts, queueEntry.SiteID, null);
                case RequestCodeType.RefreshStore:
                    return new RefreshStoreUseCaseHandler().RefreshStore(sellerAccounts);
                case RequestCodeType.RefresheBayDetails:
                    return new RefresheBayDetailsUseCaseHandler().RefresheBayDetails(sites, false);
                case RequestCodeType.RefreshCategories:
                    return new RefreshCategoriesUseCaseHandler().RefreshCategories(sites, false);
                case RequestCodeType.RefreshCategorySpecifics:
                    return new RefreshCategorySpecificsUseCaseHandler().RefreshCategorySpecifics(sites, queueEntry.CategoryID, false);
                case RequestCodeType.RefreshDescriptionTemplates:
                    return new RefreshDescriptionTemplatesUseCaseHandler().RefreshDescriptionTemplates(sites, queueEntry.CategoryID, false);
                case RequestCodeType.RefreshCompatibilitiesSearchNamesAndValues:
                    return new RefreshCompatibilitiesUseCaseHandler().RefreshCompatibilities(sites, queueEntry.CategoryID, false);
                case RequestCodeType.ExecuteAutomationRules:
                    UseCaseResponseType rulesResponse = new UseCaseResponseType();
                    // Each pending listing rule runs in turn and its response is merged in, so
                    // errors returned by one rule do not keep the rest from running.
                    foreach (DataRow drListingRule in DbManager.GetAllListingRulesPendingExecution().Rows)
                    {
                        rulesResponse.MergeResponse(BLManager.ExecuteListingAutomationRule(Convert.ToInt64(drListingRule["ListingID"])));
                    }
                    return rulesResponse;
                case RequestCodeType.RefreshOrders:
                    // A single order ID refreshes just that order. Without one, the orders of the
                    // chosen accounts within the date window are imported.
                    if (!String.IsNullOrWhiteSpace(queueEntry.OrderID))
                    {
                        return BLManager.RefreshOrders(new HashSet<string> { queueEntry.OrderID });
                    }
                    return new ImportOrdersUseCaseHandler().ImportOrders(sellerAccounts, true, startDate, endDate, true);
                case RequestCodeType.ClearOldMessages:
                    DbManager.ClearOldMessages();
                    return new UseCaseResponseType();
                case RequestCodeType.LeaveAutomaticFeedback:
                    return new LeaveAutomaticFeedbackUseCaseHandler().LeaveFeedback(queueEntry.OrderLineItemID);
                case RequestCodeType.BackupDatabase:
                    UseCaseResponseType backupResponse = new UseCaseResponseType();
                    string errorMessage;
                    // The backup reports failure through its out parameter, and a non-empty text
                    // there becomes an error in the response.
                    DbManager.BackupDatabase(null, out errorMessage);
                    if (!String.IsNullOrEmpty(errorMessage))
                    {
                        backupResponse.AddErrorMessage(errorMessage);
                    }
                    return backupResponse;
                default:
                    // Unhandled codes come back as an error response, so the entry is recorded as
                    // completed with errors and, if recurring, scheduled again.
                    UseCaseResponseType response = new UseCaseResponseType();
                    response.AddErrorMessage("The queue processor does not handle request: " + queueEntry.RequestCode);
                    return response;
            }
        }

        /// <summary>
        /// The entry's site, or else every site configured.
        /// </summary>
        private static MyObservableCollection<SiteCodeType> GetSites(QueueEntryDOType queueEntry)
        {
            MyObservableCollection<SiteCodeType> sites = new MyObservableCollection<SiteCodeType>();
            // Example: an entry with a site gets just that site. Without one, every configured
            // site name is parsed into SiteCodeType, and Enum.Parse throws on a name the enum does
            // not have.
            if (queueEntry.SiteID.HasValue)
            {
                sites.Add(queueEntry.SiteID.Value);
                return sites;
            }
            foreach (string site in DbManager.GetSitesConfigured())
            {
                sites.Add((SiteCodeType)Enum.Parse(typeof(SiteCodeType), site));
            }
            return sites;
        }

        /// <summary>
        /// The entry's eBay account, or else every account.
        /// </summary>
        private static MyObservableCollection<string> GetSellerAccounts(QueueEntryDOType queueEntry)
        {
            MyObservableCollection<string> sellerAccounts = new MyObservableCollection<string>();
            // A blank or whitespace user ID counts as none, so the entry runs for every seller
            // account.
            if (!String.IsNullOrWhiteSpace(queueEntry.eBayUserID))
            {
                sellerAccounts.Add(queueEntry.eBayUserID);
                return sellerAccounts;
            }
            foreach (DataRow drSellerAccount in DbManager.GetAllSellerAccounts().Rows)
            {
                sellerAccounts.Add(Convert.ToString(drSellerAccount["UserID"]));
            }
            return sellerAccounts;
        }

        /// <summary>
        /// The request's frequency setting (SaveSystemTasksSchedulingPlan), a day when none is stored.
        /// </summary>
        private static double GetFrequencyInHours(RequestCodeType requestCode)
        {
            // The setting name is the request code followed by Frequency, such as
            // RefreshFeesFrequency. The compatibilities request instead uses the
            // RefreshCompatibilitiesFrequency setting name.
            string settingName = requestCode == RequestCodeType.RefreshCompatibilitiesSearchNamesAndValues
                ? SettingNameEnum.RefreshCompatibilitiesFrequency.ToString() : requestCode + "Frequency";
            double hours;
            // A stored value that does not parse as a number also falls back to 24.
            return double.TryParse(DbManager.GetSettingValue(settingName), out hours) ? hours : 24;
        }
    }
}
