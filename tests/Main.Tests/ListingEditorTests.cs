/*
 * Exercises the listing workflows by calling the API manager, BLManager, DbManager and the
 * listings import handler directly, then checking both sides: the item eBay returns through
 * GetItem and the row found by GetListingByeBayItemID. Most tests follow the same order: make the
 * API call, check it with AssertSuccessful, store eBay's copy through StoreListing, then assert on
 * the item and the row. The class is in the "StandIns" xUnit collection, so its tests share that
 * collection's fixture and do not run in parallel with other classes in it. The quota test changes
 * the shared MainWindowViewModel.Instance and resets it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.UseCaseHandlers;
using Main.ViewModel;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// Listing jobs on the stand-ins: relist, revise, the active-listing quota, bulk listing and
    /// ending a listing. Under Mono the listing editor (CreateListingViewModel), the bulk lister's
    /// rows and the listings grid cannot be built (their children call DataTable.AsDataView), so
    /// these go through the calls those view models make: the API manager, BLManager, DbManager
    /// and the listings import handler.
    /// </summary>
    [Collection("StandIns")]
    public class ListingEditorTests
    {
        /// <summary>
        /// EndedItemID is imported and then relisted or copied into scheduled listings.
        /// RevisedItemID is revised without being imported. EndedHereItemID is ended by the last
        /// test and must read Completed afterwards.
        /// </summary>
        private const string EndedItemID = "110000000002";
        private const string RevisedItemID = "110000000101";
        private const string EndedHereItemID = "110000000102";

        /// <summary>
        /// xUnit builds a new instance for each test, so the seller account is added before every
        /// test. The injected fixture is not used here.
        /// </summary>
        public ListingEditorTests(StandInFixture fixture)
        {
            ListingsAndBestOffersTests.AddSellerAccount();
        }

        private static ItemType GetItem(string itemID)
        {
            // The `as` cast yields null if the response is not a GetItemResponseType, and reading
            // .Item on null then throws NullReferenceException.
            return (BaseViewModel.ApiManager.GetItem(SiteCodeType.US, itemID).ApiResponse as GetItemResponseType).Item;
        }

        /// <summary>
        /// As the editor does after eBay took the listing: stores what eBay now holds with its product.
        /// </summary>
        private static void StoreListing(string itemID, long? productID)
        {
            // SaveListings takes eBay's items and a map from eBay item ID to product ID. A null
            // productID passes no map at all, as the revise test does.
            MySqlResponseType response = BaseViewModel.DbManager.SaveListings(new[] { GetItem(itemID) },
                productID == null ? null : new Dictionary<string, long> { { itemID, productID.Value } });
            ListingsAndBestOffersTests.AssertSuccessful(response);
        }

        [Fact]
        public void Relist_ListsTheEndedItemAgainForItsProduct()
        {
            // The returned product ID ties the relisted copy to the same product. The assertion at
            // the end checks that the new row carries it.
            long productID = ListingsAndBestOffersTests.ImportListing(EndedItemID);

            // Only ItemID is sent. The response holds a new item ID, and every later check runs
            // against that ID rather than the ended one.
            MyApiResponseType response = BaseViewModel.ApiManager.RelistItem(new ItemType { ItemID = EndedItemID }, SiteCodeType.US);
            ListingsAndBestOffersTests.AssertSuccessful(response);
            string itemID = (response.ApiResponse as RelistItemResponseType).ItemID;
            StoreListing(itemID, productID);

            Assert.Equal(ListingStatusCodeType.Active, GetItem(itemID).SellingStatus.ListingStatus);
            DataTable listing = BaseViewModel.DbManager.GetListingByeBayItemID(itemID);
            Assert.Equal("Old paperback lot", listing.Rows[0]["Title"]);
            Assert.Equal(productID, Convert.ToInt64(listing.Rows[0]["ProductID"]));
        }

        [Fact]
        public void ScheduledListing_OnceDue_IsPostedAndItsRowTakesEbaysItemID()
        {
            // As the editor schedules a listing: stored under a WL- ID with its schedule time.
            long productID = ListingsAndBestOffersTests.ImportListing(EndedItemID);
            ItemType item = GetItem(EndedItemID);
            // The random nine-digit suffix, from 100000000 up to 999999999, keeps the WL- ID
            // distinct from earlier runs, so the Single below finds just this row.
            string wlItemID = "WL-" + new Random().Next(100000000, 999999999);
            item.ItemID = wlItemID;
            // A schedule time one minute in the past makes the listing already due.
            item.ScheduleTime = DateTime.UtcNow.AddMinutes(-1);
            ListingsAndBestOffersTests.AssertSuccessful(BaseViewModel.DbManager.SaveListings(new[] { item }, new Dictionary<string, long> { { wlItemID, productID } }));
            // Single throws if no unprocessed scheduled row has this WL- ID, or if more than one
            // does.
            DataRow scheduled = BaseViewModel.DbManager.GetAllWLUnprocessedScheduledListings().Rows.Cast<DataRow>().Single(r => (string)r["eBayItemID"] == wlItemID);
            long listingID = Convert.ToInt64(scheduled["ListingID"]);

            // What the queue processor's editor (SubmitScheduled) does once it is due: AddItem, the
            // row takes eBay's item ID and is stamped processed, then eBay's listing is stored.
            item.ItemID = null;
            // ItemID was cleared just above, so AddItem posts a new listing instead of sending the
            // WL- ID.
            MyApiResponseType response = BaseViewModel.ApiManager.AddItem(item, SiteCodeType.US);
            ListingsAndBestOffersTests.AssertSuccessful(response);
            string itemID = (response.ApiResponse as AddItemResponseType).ItemID;
            // This runs before StoreListing, so the row already carries eBay's ID when eBay's
            // listing is saved. The assertion on ListingID below checks that the same row was
            // kept.
            Assert.True(BaseViewModel.DbManager.UpdateWLScheduleProcessedOnForListing(listingID, itemID));
            StoreListing(itemID, productID);

            DataRow listing = BaseViewModel.DbManager.GetListingByeBayItemID(itemID).Rows.Cast<DataRow>().Single();
            Assert.Equal(listingID, Convert.ToInt64(listing["ListingID"]));
            Assert.NotEqual(DBNull.Value, listing["WLScheduleProcessedOn"]);
            Assert.DoesNotContain(BaseViewModel.DbManager.GetAllWLUnprocessedScheduledListings().Rows.Cast<DataRow>(), r => Convert.ToInt64(r["ListingID"]) == listingID);
        }

        [Fact]
        public void ScheduledListings_NotYetDueOrScheduledByEbay_AreLeftByTheQueueProcessor_OneThatThrowsIsStampedWithTheError()
        {
            long productID = ListingsAndBestOffersTests.ImportListing(EndedItemID);
            // These are three copies of one item. byEbay has a plain numeric ID and was due five
            // minutes ago. later has a WL- ID, is due tomorrow and starts at that time. due has a
            // WL- ID and was due five minutes ago.
            ItemType byEbay = GetItem(EndedItemID), later = GetItem(EndedItemID), due = GetItem(EndedItemID);
            byEbay.ItemID = "990000000777";
            byEbay.ScheduleTime = DateTime.UtcNow.AddMinutes(-5);
            later.ItemID = "WL-555000111";
            later.ScheduleTime = DateTime.UtcNow.AddDays(1);
            later.ListingDetails.StartTime = later.ScheduleTime;
            due.ItemID = "WL-555000222";
            due.ScheduleTime = DateTime.UtcNow.AddMinutes(-5);
            // The UK count is taken before the US rows are saved, so the last assertion can show
            // they leave it unchanged.
            long scheduledOnUK = BaseViewModel.DbManager.GetCountOfScheduledListings(SiteCodeType.UK).Count;
            ListingsAndBestOffersTests.AssertSuccessful(BaseViewModel.DbManager.SaveListings(new[] { byEbay, later, due },
                new Dictionary<string, long> { { byEbay.ItemID, productID }, { later.ItemID, productID }, { due.ItemID, productID } }));

            // Neither of the first two is handed to the listing editor. The due one is, and building
            // the editor throws here (Mono lacks DataTable.AsDataView): it is stamped with that error.
            BLManager.SubmitDueScheduledListings();

            // A count of 2 means both skipped rows are still unprocessed after the processor ran.
            Assert.Equal(2, BaseViewModel.DbManager.GetAllWLUnprocessedScheduledListings().Rows.Cast<DataRow>()
                .Count(r => r["eBayItemID"].Equals(byEbay.ItemID) || r["eBayItemID"].Equals(later.ItemID)));
            DataRow thrown = BaseViewModel.DbManager.GetListingByeBayItemID(due.ItemID).Rows[0];
            Assert.NotEqual(DBNull.Value, thrown["WLScheduleProcessedOn"]);
            Assert.False(string.IsNullOrEmpty(thrown["WLSchedulingError"] as string));
            // The US site's scheduled listings are not counted for another site.
            Assert.Equal(scheduledOnUK, BaseViewModel.DbManager.GetCountOfScheduledListings(SiteCodeType.UK).Count);
        }

        [Fact]
        public void AutomationRule_SavedWithANewPriceButNoPercentage_StoresNulls()
        {
            AutomaticListingRulesEditorViewModel editor = new AutomaticListingRulesEditorViewModel { RuleName = "Relist later, new price" };
            // OriginalPrice false picks a new price, and Immediately false picks a delay, yet
            // neither a percentage nor hours is set. Both columns are therefore expected to be
            // DBNull.
            editor.OriginalPrice = false;
            editor.Immediately = false;

            editor.SaveRuleCommand.Execute(null);

            Assert.Equal("Rule successfully saved.", editor.Message.Content);
            // @p1 is bound from the parameter list by position, here to the rule name.
            DataRow rule = BaseViewModel.DbManager.ExecuteSelectSQLWithParameterValues("SELECT * FROM ListingAutomationRules WHERE RuleName = @p1",
                new List<object> { editor.RuleName }).Rows.Cast<DataRow>().Single();
            Assert.Equal(DBNull.Value, rule["NewPricePercentage"]);
            Assert.Equal(DBNull.Value, rule["Hours"]);

            // Edited and saved again on the same screen: the rule itself changes.
            editor.Hours = 2;
            // The second save uses the same RuleName. The Single below therefore also asserts that
            // the rule was updated in place rather than stored twice.
            editor.SaveRuleCommand.Execute(null);
            rule = BaseViewModel.DbManager.ExecuteSelectSQLWithParameterValues("SELECT * FROM ListingAutomationRules WHERE RuleName = @p1",
                new List<object> { editor.RuleName }).Rows.Cast<DataRow>().Single();
            Assert.Equal(2, Convert.ToInt32(rule["Hours"]));
        }

        [Fact]
        public void NewListing_IsRefusedOnceTheActiveListingQuotaIsReached()
        {
            // No subscription has granted any active listings.
            Assert.False(BLManager.AllowedToCreateNewListing());
            // The limit is exclusive. With 7 active listings, a limit of 8 allows a new one and a
            // limit of 7 refuses it.
            long active = BaseViewModel.DbManager.GetCountOfActiveListings().Count;
            try
            {
                MainWindowViewModel.Instance.MaxNbrOfActiveListingsAllowed = active + 1;
                Assert.True(BLManager.AllowedToCreateNewListing());
                MainWindowViewModel.Instance.MaxNbrOfActiveListingsAllowed = active;
                Assert.False(BLManager.AllowedToCreateNewListing());
            }
            finally
            {
                // MainWindowViewModel.Instance is shared, so the limit is put back to 0, the state
                // the first assertion expects.
                MainWindowViewModel.Instance.MaxNbrOfActiveListingsAllowed = 0;
            }
        }

        [Fact]
        public void Revise_ChangesTheActiveItemOnEbayAndInTheListingTable()
        {
            // XmlSerializer only sends HitCounter when HitCounterSpecified is true. Without the
            // flag the revision would change nothing.
            ItemType revision = new ItemType { ItemID = RevisedItemID, HitCounter = HitCounterCodeType.RetroStyle, HitCounterSpecified = true };

            ListingsAndBestOffersTests.AssertSuccessful(BaseViewModel.ApiManager.ReviseItem(revision, SiteCodeType.US));
            StoreListing(RevisedItemID, null);

            Assert.Equal(HitCounterCodeType.RetroStyle, GetItem(RevisedItemID).HitCounter);
            // The listing table stores the hit counter as the enum name.
            Assert.Equal("RetroStyle", BaseViewModel.DbManager.GetListingByeBayItemID(RevisedItemID).Rows[0]["HitCounter"]);
        }

        [Fact]
        public void BulkLister_ListsTwoProductsFromTheirLatestListings()
        {
            long first = ListingsAndBestOffersTests.ImportListing("110000000103");
            long second = ListingsAndBestOffersTests.ImportListing("110000000104");
            // The table prefix qualifies ProductID so the bulk lister's view is narrowed to the
            // two imported products. The appended clause relies on the view SQL ending in a
            // condition that AND can extend.
            string products = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Products);
            DataTable rows = BaseViewModel.DbManager.ExecuteSelectSQLWithParameterValues(BaseViewModel.DbManager.GetBulkListerViewSQL()
                + " AND " + products + ".ProductID IN (@p1, @p2)", new List<object> { first, second });
            Assert.Equal(2, rows.Rows.Count);

            foreach (DataRow row in rows.Rows)
            {
                long productID = Convert.ToInt64(row["ProductID"]);
                // The item is built from the view row as a fixed-price listing of quantity 1 in
                // USD for the US. Each Specified flag makes the serializer send its value-type
                // field.
                ItemType item = new ItemType
                {
                    Title = row["Title"] as string, Description = BaseViewModel.DbManager.GetProductDescription(productID),
                    PrimaryCategory = new CategoryType { CategoryID = row["PrimaryCategoryID"] as string },
                    StartPrice = new AmountType { Value = Convert.ToDouble(row["StartPrice"]), currencyID = CurrencyCodeType.USD },
                    Quantity = 1, QuantitySpecified = true, ListingDuration = row["ListingDuration"] as string,
                    ListingType = ListingTypeCodeType.FixedPriceItem, ListingTypeSpecified = true,
                    Currency = CurrencyCodeType.USD, CurrencySpecified = true, Country = CountryCodeType.US, CountrySpecified = true
                };
                MyApiResponseType response = BaseViewModel.ApiManager.AddItem(item, SiteCodeType.US);
                ListingsAndBestOffersTests.AssertSuccessful(response);
                string itemID = (response.ApiResponse as AddItemResponseType).ItemID;
                StoreListing(itemID, productID);

                Assert.Equal(ListingStatusCodeType.Active, GetItem(itemID).SellingStatus.ListingStatus);
                Assert.Equal(productID, Convert.ToInt64(BaseViewModel.DbManager.GetListingByeBayItemID(itemID).Rows[0]["ProductID"]));
            }
        }

        [Fact]
        public void EndListing_EndsTheItemOnEbayForTheChosenReasonAndStoresItsEndTime()
        {
            long productID = ListingsAndBestOffersTests.ImportListing(EndedHereItemID);
            string reason = null;
            // The handler captures the reason published on the event bus. It is detached right
            // after the command runs, so later publishes in other tests do not reach it.
            EventHandler<EventBusEventArgs<SetReasonForEndingEventObj>> onReason = (s, e) => reason = e.Message.Reason;
            EventBus<SetReasonForEndingEventObj>.Instance.MessageHandler += onReason;
            // With LostOrBroken set and NotAvailable cleared, the command is expected to publish
            // the LostOrBroken enum name, which is parsed back to EndReasonCodeType for EndItem.
            SelectReasonForEndingListingViewModel selectReason = new SelectReasonForEndingListingViewModel(null) { NotAvailable = false, LostOrBroken = true };
            selectReason.SetReasonCommand.Execute(null);
            EventBus<SetReasonForEndingEventObj>.Instance.MessageHandler -= onReason;
            Assert.Equal(EndReasonCodeType.LostOrBroken.ToString(), reason);

            // What the listings grid does with the reason: EndItem, then the listing imported again.
            ListingsAndBestOffersTests.AssertSuccessful(BaseViewModel.ApiManager.EndItem(EndedHereItemID,
                (EndReasonCodeType)Enum.Parse(typeof(EndReasonCodeType), reason), SiteCodeType.US));
            // The import is given maps from item ID to seller and from item ID to product, plus
            // the widest DateTime range, so the stored row picks up eBay's Completed status and
            // end time.
            ListingsAndBestOffersTests.AssertSuccessful(new ImportListingsUseCaseHandler().ImportListings(
                new Dictionary<string, string> { { EndedHereItemID, StandInFixture.SellerUserID } }, new Dictionary<string, long> { { EndedHereItemID, productID } },
                null, null, DateTime.MinValue, DateTime.MaxValue, true, false));

            Assert.Equal(ListingStatusCodeType.Completed, GetItem(EndedHereItemID).SellingStatus.ListingStatus);
            DataRow listing = BaseViewModel.DbManager.GetListingByeBayItemID(EndedHereItemID).Rows[0];
            Assert.Equal(ListingStatusCodeType.Completed.ToString(), listing["ListingStatus"]);
            // Only an upper bound is checked: the end time must not lie more than a minute past
            // the local clock.
            Assert.True((DateTime)listing["EndTime"] <= DateTime.Now.AddMinutes(1));
        }
    }
}
