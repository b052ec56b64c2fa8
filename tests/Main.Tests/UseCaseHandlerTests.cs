/*
 * Exercises the use-case handlers end to end. Each test calls a handler, the queue processor or a
 * view model against the shared BaseViewModel database and API managers, then reads tables back
 * with raw SELECTs to check what was saved. The constructor makes sure two seller accounts exist
 * before every test, fetching a user from eBay only when its account row is absent. Tests in the
 * collection share one database, so most assertions look for a contained value rather than an
 * exact row count. One test swaps BaseViewModel.ApiManager and restores it in a finally block so
 * later tests keep the original manager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.DataObject;
using Main.UseCaseHandlers;
using Main.ViewModel;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// Refreshes of eBay data through the use-case handlers, the queue processor, the dashboard
    /// counts and the Tools/Options connection test, on the eBay and SQL Server stand-ins.
    /// </summary>
    [Collection("StandIns")]
    public class UseCaseHandlerTests
    {
        /// <summary>
        /// The process-wide DbManager from BaseViewModel, so every test in the collection reads and
        /// writes the same database.
        /// </summary>
        private readonly BaseDatabaseManagerType _db = BaseViewModel.DbManager;

        /// <summary>
        /// User ID of the second seller, used so the store and account tests can tell one seller's
        /// saved data from the other's.
        /// </summary>
        private const string Seller2 = "standin_seller2";

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test;
        /// SaveSellerAccount skips accounts that are already stored, which keeps repeated runs from
        /// adding rows.
        /// </summary>
        public UseCaseHandlerTests()
        {
            // The stand-in's sellers, as after signing in to eBay with each.
            SaveSellerAccount(StandInFixture.SellerUserID, StandInFixture.SellerToken);
            SaveSellerAccount(Seller2, "STANDIN-TOKEN-2");
        }

        /// <summary>
        /// Saves a seller account only when no row exists for userID: it gets the user for the US
        /// site through a manager built with that token, then saves it with an expiry one year from
        /// now, failing the test if the save returns false.
        /// </summary>
        private void SaveSellerAccount(string userID, string token)
        {
            if (_db.GetSellerAccountByUserID(userID).Rows.Count == 0)
            {
                // The call goes through a manager created with this seller's token and user ID,
                // not through the shared manager.
                MyApiResponseType user = BaseViewModel.ApiManager.CreateInstanceWithAuthToken(token, userID).GetUser(SiteCodeType.US);
                MySqlResponseType response;
                // The cast gives null when ApiResponse is not a GetUserResponseType.
                Assert.True(_db.SaveSellerAccount(out response, userID, token, DateTime.UtcNow.AddYears(1), user.ApiResponse as GetUserResponseType));
            }
        }

        /// <summary>
        /// The handlers take a collection of sites; every test here refreshes only the US site.
        /// </summary>
        private static MyObservableCollection<SiteCodeType> US()
        {
            return new MyObservableCollection<SiteCodeType> { SiteCodeType.US };
        }

        private static MyObservableCollection<string> Sellers(params string[] userIDs)
        {
            return new MyObservableCollection<string>(userIDs);
        }

        /// <summary>
        /// On failure the assertion message joins the Content of every response message with
        /// spaces, so the handler's own errors show in the test output.
        /// </summary>
        private static void AssertSuccessful(UseCaseResponseType response)
        {
            Assert.True(response.IsSuccessful(), string.Join(" ", response.Messages.Select(m => m.Content)));
        }

        /// <summary>
        /// Reads every row of the whole table and returns one column as strings; Convert.ToString
        /// turns a DBNull cell into an empty string instead of throwing.
        /// </summary>
        private string[] Column(TableNamesEnum table, string column)
        {
            // The enum member's name is concatenated in as the table name.
            return _db.ExecuteSelectSQL("SELECT * FROM " + table).Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[column])).ToArray();
        }

        [Fact]
        public void RefreshCategories_SavesTheSitesCategoriesFromEbay()
        {
            UseCaseResponseType response = new RefreshCategoriesUseCaseHandler().RefreshCategories(US(), true);

            Assert.True(response.IsSuccessful());
            // SiteID is matched against the text 'US', the enum member's name.
            DataTable dt = _db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.eBayCategories + " WHERE SiteID = 'US'");
            Assert.Contains(dt.Rows.Cast<DataRow>(), dr => (string)dr["CategoryID"] == "377");
        }

        [Fact]
        public void SiteDataRefreshes_SaveWhatEbayReturns()
        {
            // Categories are refreshed first; the specifics and compatibility refreshes then ask
            // for category IDs 377 and 33559.
            AssertSuccessful(new RefreshCategoriesUseCaseHandler().RefreshCategories(US(), true));
            AssertSuccessful(new RefreshCategorySpecificsUseCaseHandler().RefreshCategorySpecifics(US(), "377"));
            AssertSuccessful(new RefreshCharitiesUseCaseHandler().RefreshCharities(US()));
            AssertSuccessful(new RefreshCompatibilitiesUseCaseHandler().RefreshCompatibilities(US(), "33559"));
            AssertSuccessful(new RefresheBayDetailsUseCaseHandler().RefresheBayDetails(US()));

            Assert.Contains("Author", Column(TableNamesEnum.eBayCategorySpecificsNames, "Name"));
            Assert.Contains("Stand-in Literacy Fund", Column(TableNamesEnum.eBayCharities, "Name"));
            Assert.Contains("Focus", Column(TableNamesEnum.eBayCompatibilitySearchValues, "PropertyValue2"));
            // Shipping services are read through GetDomesticShippingServices for the US site
            // rather than from a raw table.
            Assert.Contains("USPSPriority", _db.GetDomesticShippingServices(SiteCodeType.US).Rows.Cast<DataRow>().Select(dr => (string)dr["ShippingService"]));
            // eBayDetails rows hold enum names as text, in DetailType for the detail kind and in
            // ExtraInfo for payment methods.
            Assert.Contains(eBayDetailsDetailTypeEnum.CountryDetails.ToString(), Column(TableNamesEnum.eBayDetails, "DetailType"));
            Assert.Contains(BuyerPaymentMethodCodeType.PayPal.ToString(), Column(TableNamesEnum.eBayDetails, "ExtraInfo"));
        }

        [Fact]
        public void SellerAccountRefreshes_SaveWhatEbayReturns()
        {
            // One single-seller list is passed to all four account refreshes.
            MyObservableCollection<string> seller = Sellers(StandInFixture.SellerUserID);
            AssertSuccessful(new RefreshStoreUseCaseHandler().RefreshStore(seller));
            AssertSuccessful(new RefreshUserPreferencesUseCaseHandler().ExecuteRefreshUserPreferences(seller, true));
            AssertSuccessful(new GetSellerProfilesUseCaseHandler().GetSellerProfiles(seller, SiteCodeType.US, null));
            // The statement window runs from a fixed start date up to DateTime.Now.
            AssertSuccessful(new RefreshAccountUseCaseHandler().RefreshAccount(seller, new DateTime(2024, 5, 1), DateTime.Now, null));

            Assert.Contains("Music", Column(TableNamesEnum.StoreCategories, "Name"));
            // Reads the opt-in flag from the first row for the fixture seller.
            Assert.True(Convert.ToBoolean(_db.GetSellerAccountByUserID(StandInFixture.SellerUserID).Rows[0]["SellerProfileOptedIn"]));
            Assert.Contains("PayPal only", Column(TableNamesEnum.eBayPaymentProfiles, "ProfileName"));
            Assert.Contains("R1", Column(TableNamesEnum.AccountEntries, "RefNumber"));
        }

        [Fact]
        public void RefreshStore_SavesEachSellersOwnStore()
        {
            // The shared ApiManager holds the first seller's token.
            AssertSuccessful(new RefreshStoreUseCaseHandler().RefreshStore(Sellers(StandInFixture.SellerUserID, Seller2)));

            // The single parameter is referred to as @p1 in the query below.
            DbParameter[] parameters = _db.GetDbParameters(1);
            parameters[0].Value = Seller2;
            string[] store2 = _db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.StoreCategories + " WHERE eBayUserID = @p1", parameters).Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr["Name"])).ToArray();
            Assert.Contains("Brake kits", store2);
            // The first seller's Music category must not appear under Seller2, checked both in the
            // raw table filtered by eBayUserID and through GetStoreCategories.
            Assert.DoesNotContain("Music", store2);
            Assert.DoesNotContain("Music", _db.GetStoreCategories(Seller2).Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr["Name"])));
        }

        [Fact]
        public void RefreshCompatibilities_WithoutACategory_RefreshesALeafOfEachVehicleType()
        {
            AssertSuccessful(new RefreshCategoriesUseCaseHandler().RefreshCategories(US(), true));
            // Clearing the search values means the Civic row asserted below can only come from
            // this refresh.
            _db.ExecuteSQL("DELETE FROM " + TableNamesEnum.eBayCompatibilitySearchValues);

            // 33559 inherits its vehicle type from 6000 and has no ItemCompatibilityEnabled value up its chain.
            AssertSuccessful(new RefreshCompatibilitiesUseCaseHandler().RefreshCompatibilities(US()));

            Assert.Contains("Civic", Column(TableNamesEnum.eBayCompatibilitySearchValues, "PropertyValue2"));
            // The forced refresh stores the data version eBay reports.
            Assert.Contains("3", Column(TableNamesEnum.eBayCompatibilitySearchDataVersion, "NamesVersion"));
        }

        [Fact]
        public void RefreshAccount_ReadsEveryPageEbayReportsMoreEntriesFor()
        {
            // The second stand-in seller's statement comes two entries a page: three entries, two pages.
            AssertSuccessful(new RefreshAccountUseCaseHandler().RefreshAccount(Sellers(Seller2), new DateTime(2024, 6, 1), DateTime.Now, null));

            // Only this seller's reference numbers are counted, because other tests add entries to
            // the same table; exactly 3 means both pages were read and no entry was saved twice.
            Assert.Equal(3, Column(TableNamesEnum.AccountEntries, "RefNumber").Count(r => r == "R21" || r == "R22" || r == "R23"));
        }

        [Fact]
        public void RefreshFeedbackReceived_StoresTheFeedbackOnTheSale()
        {
            // The three parameters fill, in order, the OrderLineItemID, ItemID and TransactionID
            // columns of the insert below.
            DbParameter[] parameters = _db.GetDbParameters(3);
            parameters[0].Value = "120000000001-4001";
            parameters[1].Value = "120000000001";
            parameters[2].Value = "4001";
            // The sale row is inserted only when it is missing, so running the test again does not
            // add a duplicate.
            if (_db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.Transactions + " WHERE OrderLineItemID = '120000000001-4001'").Rows.Count == 0)
            {
                _db.ExecuteSQL("INSERT INTO " + TableNamesEnum.Transactions + " (OrderLineItemID, ItemID, TransactionID) VALUES (@p1, @p2, @p3)", parameters);
            }

            // The feedback handler takes a plain List of seller user IDs rather than a
            // MyObservableCollection.
            AssertSuccessful(new RefreshFeedbackReceivedUseCaseHandler().RefreshFeedbackReceived(new List<string> { Seller2 }));

            DataRow dr = _db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.Transactions + " WHERE OrderLineItemID = '120000000001-4001'").Rows[0];
            Assert.Equal("Quick and easy", dr["FeedbackReceived_CommentText"]);
            // The FeedbackReceived column holds the enum's integer value.
            Assert.Equal((int)FeedbackReceivedTypeEnum.Positive, Convert.ToInt32(dr["FeedbackReceived"]));

            // Automatic feedback for a sale of a seller account that is not stored is left out with a warning.
            MySqlResponseType saved;
            // An order for a seller with no stored account, whose single line item AF-1-1 is then
            // passed to LeaveFeedback.
            Assert.True(_db.SaveOrders(out saved, new[] { new OrderType { OrderID = "AF-1", SellerUserID = "removed_seller", BuyerUserID = "standin_buyer", CreatedTime = DateTime.UtcNow,
                TransactionArray = new[] { new TransactionType { OrderLineItemID = "AF-1-1", TransactionID = "1", Item = new ItemType { ItemID = "AF1" } } } } }, SiteCodeType.US, "removed_seller"));
            // The response must still count as successful even though this sale is left out.
            AssertSuccessful(new LeaveAutomaticFeedbackUseCaseHandler().LeaveFeedback("AF-1-1"));
        }

        [Fact]
        public void QueueProcessor_RunsAQueuedRefresh_AndMarksItCompleted()
        {
            // A one-time US entry for the description-template refresh, given Urgent priority so
            // it is the one expected to run next.
            QueueEntryDOType entry = new QueueEntryDOType();
            entry.RequestCode = RequestCodeType.RefreshDescriptionTemplates;
            entry.Priority = PriorityCodeType.Urgent;
            entry.IsOneTimeOnly = true;
            entry.SiteID = SiteCodeType.US;
            Assert.True(_db.InsertQueueEntry(entry, false));

            // RunNextQueueEntry runs a single entry and returns whether it did.
            Assert.True(QueueProcessor.GetInstance().RunNextQueueEntry());

            // IsOneTimeOnly is stored as the text 'True'.
            DataRow dr = _db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.Queue + " WHERE RequestCode = 'RefreshDescriptionTemplates' AND IsOneTimeOnly = 'True'").Rows[0];
            Assert.Equal(CurrentStatusCodeType.Completed.ToString(), dr["CurrentStatus"]);
            Assert.Equal(CompletionStatusCodeType.Success.ToString(), dr["CompletionStatus"]);
            // A non-empty template table shows the queued refresh actually ran.
            Assert.NotEmpty(_db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.eBayDescTemplates).Rows);
        }

        [Fact]
        public void QueueProcessor_SchedulesARecurringEntryAgainAfterItsFractionalFrequency()
        {
            // InitSystem's own ExecuteAutomationRules entry, its frequency stored as 0.17 hours, made due first.
            DbParameter[] parameters = _db.GetDbParameters(1);
            parameters[0].Value = RequestCodeType.ExecuteAutomationRules.ToString();
            // Setting Normal priority and clearing ScheduledTime on the Ready entry makes it the
            // one that is due.
            _db.ExecuteSQL("UPDATE " + TableNamesEnum.Queue + " SET Priority = 'Normal', ScheduledTime = NULL WHERE RequestCode = @p1 AND CurrentStatus = 'Ready'", parameters);

            Assert.True(QueueProcessor.GetInstance().RunNextQueueEntry());

            DataRow next = _db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.Queue + " WHERE RequestCode = 'ExecuteAutomationRules' AND CurrentStatus = 'Ready'").Rows[0];
            // A frequency of 0.17 hours is 0.17 × 60 = 10.2 minutes, so the next Ready entry must
            // be scheduled between 5 and 15 minutes after now.
            Assert.InRange(Convert.ToDateTime(next["ScheduledTime"]), DateTime.UtcNow.AddMinutes(5), DateTime.UtcNow.AddMinutes(15));
        }

        [Fact]
        public void AFailedEbayCall_LeavesItsErrorInTheResponse()
        {
            // The original manager is kept so the finally block can put it back.
            eBayAPIManagerType apiManager = BaseViewModel.ApiManager;
            // Every call the handler makes now goes through a manager built with an invalid token.
            BaseViewModel.ApiManager = apiManager.CreateInstanceWithAuthToken("NOT-A-TOKEN", "nobody");
            try
            {
                UseCaseResponseType response = new RefresheBayDetailsUseCaseHandler().RefresheBayDetails(US());

                Assert.False(response.IsSuccessful());
                // The failure must come back as an Error message mentioning the token, not as a
                // thrown exception.
                Assert.Contains(response.Messages, m => m.MessageType == MessageTypeEnum.Error && m.Content.Contains("token"));
            }
            finally
            {
                // Restoring in finally keeps a failed assertion from leaving the bad token in
                // place for later tests.
                BaseViewModel.ApiManager = apiManager;
            }
        }

        [Fact]
        public void TestConnectionToEbay_ReportsSuccess()
        {
            ToolsOptionsViewModel toolsOptions = new ToolsOptionsViewModel(null);
            toolsOptions.TestConnectionToeBayCommand.Execute(null);

            // Message is read straight after Execute returns.
            Assert.Equal(MessageTypeEnum.Information, toolsOptions.Message.MessageType);
            Assert.Contains("successful", toolsOptions.Message.Content);
        }

        [Fact]
        public void Dashboard_CountsAProductOnceItIsAdded()
        {
            ProductsDashboardWidgetViewModel products = new ProductsDashboardWidgetViewModel(null);
            // Each call recounts the US site, reinitialises the widget with fresh dashboard counts
            // and returns the All products count, so it can be taken both before and after the
            // save.
            Func<long> allProducts = () =>
            {
                _db.RefreshCountsForSite(SiteCodeType.US);
                products.Initialize(SiteCodeType.US, _db.GetDashboardCounts(SiteCodeType.US));
                return products.AvailableDashboardItems.Single(i => i.ObjTitle == "All products").ObjCount;
            };
            long before = allProducts();

            ProductDOType productDO = new ProductDOType(false);
            productDO.Title = "Dashboard lamp";
            productDO.MeasurementSystem = eBayAPIManager.ebaySvc.MeasurementSystemCodeType.English.ToString();
            // The save is expected to return null.
            Assert.Null(_db.SaveProductChangesDoneInWL(productDO));

            // For example, 12 products before the save must give 13 after it.
            Assert.Equal(before + 1, allProducts());
        }
    }
}
