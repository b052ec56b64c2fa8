/*
 * Drives listing, best-offer, folder and seller-profile jobs against the fixture's database and
 * eBay endpoints through the static BaseViewModel.DbManager and ApiManager, which every test here
 * reads and writes. The constructor runs before each test and makes sure the seller account row
 * exists, since the imports and profile saves are keyed by that seller user ID. ImportListing and
 * AssertSuccessful are internal static helpers that other test classes in the collection can
 * reuse: ImportListing runs the use-case handler, then reads the stored product ID back from the
 * database. All tests share one database, so where a test depends on a row count it first deletes
 * a row another test may have left.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using eBayAPIManager.SellerProfilesManagementService;
using Main.DatabaseManager;
using Main.DataObject;
using Main.UseCaseHandlers;
using Main.ViewModel;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// Listing and policy jobs on the stand-ins: listings and best offers imported, a shipping policy added
    /// and removed, a payment policy added and stored. The import screens' handler paths for all of a seller's listings read
    /// GetFirstErrorMessage (WPF's dispatcher) and the profile screens call DataTable.AsDataView,
    /// neither of which runs under Mono; these go through the handler calls that import given
    /// listings (as the listings grid and the queue do) and the API/database calls of the profile
    /// screens.
    /// </summary>
    [Collection("StandIns")]
    public class ListingsAndBestOffersTests
    {
        /// <summary>
        /// Item ID the tests import; they expect this title and best offer 4001 for it from the
        /// eBay endpoint.
        /// </summary>
        private const string ActiveItemID = "110000000001";

        /// <summary>
        /// Taking the fixture makes xUnit build the shared collection instance first, so
        /// BaseViewModel's managers are set before AddSellerAccount runs.
        /// </summary>
        public ListingsAndBestOffersTests(StandInFixture fixture)
        {
            AddSellerAccount();
        }

        internal static void AddSellerAccount()
        {
            // Because of the row check, repeated calls store at most one account row; only the
            // first call asks eBay's GetUser and saves the token with a one-year expiry.
            if (BaseViewModel.DbManager.GetSellerAccountByUserID(StandInFixture.SellerUserID).Rows.Count == 0)
            {
                MySqlResponseType response;
                // GetUser runs with the token ApiManager was created with, and its user details
                // are stored with the account.
                GetUserResponseType user = BaseViewModel.ApiManager.GetUser(SiteCodeType.US).ApiResponse as GetUserResponseType;
                BaseViewModel.DbManager.SaveSellerAccount(out response, StandInFixture.SellerUserID, StandInFixture.SellerToken, DateTime.UtcNow.AddYears(1), user);
            }
        }

        internal static void AssertSuccessful(MyAbstractResponseType response)
        {
            // Joins every message's Content with "; " into the failure text, so eBay or database
            // errors appear in the test output.
            Assert.True(response.IsSuccessful(), string.Join("; ", response.Messages.Select(m => m.Content)));
        }

        /// <summary>
        /// Imports one of the seller's listings and returns the product it was stored with.
        /// </summary>
        internal static long ImportListing(string itemID)
        {
            // Exactly one listing is imported, keyed by item ID with the seller user ID as its
            // value; the MinValue and MaxValue pair spans every date a DateTime can hold.
            AssertSuccessful(new ImportListingsUseCaseHandler().ImportListings(new Dictionary<string, string> { { itemID, StandInFixture.SellerUserID } },
                null, null, null, DateTime.MinValue, DateTime.MaxValue, true, false));
            // Rows[0] expects the import to have stored the listing, and an empty table throws
            // here instead of failing an assertion; Convert.ToInt64 accepts whatever numeric type
            // the provider returns for ProductID.
            return Convert.ToInt64(BaseViewModel.DbManager.GetListingByeBayItemID(itemID).Rows[0]["ProductID"]);
        }

        [Fact]
        public void ImportListings_StoresTheListingWithItsProduct()
        {
            // The import also creates the product, so the listing's title and the product's title
            // are checked against the same text.
            long productID = ImportListing(ActiveItemID);

            DataRow listing = BaseViewModel.DbManager.GetListingByeBayItemID(ActiveItemID).Rows[0];
            Assert.Equal("The Stand-in Novel, hardcover", listing["Title"]);
            Assert.Equal(StandInFixture.SellerUserID, listing["eBayUserID"]);
            // The product is read through the ID the listing row points to, which shows the
            // listing is linked to it.
            Assert.Equal("The Stand-in Novel, hardcover", BaseViewModel.DbManager.GetProductByID(productID).Rows[0]["Title"]);
        }

        [Fact]
        public void ImportBestOffers_StoresTheOffersOnTheListing()
        {
            // The listing is fetched with GetItem and saved directly, so the best-offer import has
            // a listing row to attach offers to.
            MySqlResponseType saved = BaseViewModel.DbManager.SaveListings(new[] { (BaseViewModel.ApiManager.GetItem(SiteCodeType.US, ActiveItemID).ApiResponse as GetItemResponseType).Item });
            AssertSuccessful(saved);

            // Imports best offers for this single item ID.
            AssertSuccessful(new ImportBestOffersUseCaseHandler().ImportBestOffers(null, ActiveItemID, false));

            DataTable offers = BaseViewModel.DbManager.GetAllBestOffersForeBayItemID(ActiveItemID);
            // Single also fails if a repeated import added a second copy of offer 4001, because
            // this test does not clear offers stored earlier.
            Assert.Equal("4001", offers.Rows.Cast<DataRow>().Single()["BestOfferID"]);

            // A stored listing that eBay no longer knows: eBay's error reaches the response.
            ItemType gone = (BaseViewModel.ApiManager.GetItem(SiteCodeType.US, ActiveItemID).ApiResponse as GetItemResponseType).Item;
            // Only ItemID changes, so the copied item still saves as before while its ID is one
            // the eBay service does not return.
            gone.ItemID = "199900000001";
            AssertSuccessful(BaseViewModel.DbManager.SaveListings(new[] { gone }));
            // HasErrors rather than AssertSuccessful: the expected result is a response carrying
            // the eBay error, not an exception.
            Assert.True(new ImportBestOffersUseCaseHandler().ImportBestOffers(null, gone.ItemID, false).HasErrors());
        }

        [Fact]
        public void ImportBestOffers_PerSellerFromTheScreen_StoresEachOfferUnderItsItem()
        {
            // Removes offer 4001 in case another test in the shared database stored it, so the
            // Single check below shows that this import stored it again.
            BaseViewModel.DbManager.ExecuteSQL("DELETE FROM ListingBestOffers WHERE BestOfferID = '4001'");
            ImportBestOffersViewModel import = new ImportBestOffersViewModel(null);
            import.ListOfSellerAccountsSelected = new MyObservableCollection<string> { StandInFixture.SellerUserID };

            // Calls the screen's import method directly instead of a command, with only the
            // fixture's seller selected.
            AssertSuccessful(import.ImportBestOffers());

            DataTable offers = BaseViewModel.DbManager.GetAllBestOffersForeBayItemID(ActiveItemID);
            Assert.Equal("4001", offers.Rows.Cast<DataRow>().Single()["BestOfferID"]);
        }

        [Fact]
        public void ManageListings_UserFolder_HoldsTheListingsDroppedOnIt()
        {
            // Makes sure the listing row exists; ImportListing fails the test if the import did
            // not succeed.
            ImportListing(ActiveItemID);
            ManageListingsViewModel manage = new ManageListingsViewModel(null);
            // try/finally so Cleanup runs even when an assertion throws.
            try
            {
                // The folder editor can't run here (DataTable.AsDataView); a user-managed folder's
                // condition is its own FolderID.
                FolderDO saved = new FolderDO { Title = "Shelf A listings", FolderType = FolderTypeEnum.Listings, IsRuleBased = false };
                // The first save assigns FolderID, which the condition built next needs; the
                // second save stores that condition.
                BaseViewModel.DbManager.SaveFolder(saved);
                // Both the listing query and the count query get the same condition, so the folder
                // holds and counts just the listings whose FolderID equals its own, e.g. FolderID
                // 12 gives the listing table prefix followed by ".FolderID = 12".
                saved.SQLStatement = saved.CountSQLStatement = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Listing) + ".FolderID = " + saved.FolderID;
                BaseViewModel.DbManager.SaveFolder(saved);
                // Initialize reloads the folders from the database so the saved folder appears in
                // the tree.
                manage.NewFoldersViewModelObj.Initialize();
                // The folder is found by title among the children of the entry with FolderID -3
                // under the first top-level folder; Single throws if that title is absent or
                // appears twice.
                FolderDO folder = manage.NewFoldersViewModelObj.AvailableFolders[0].SubFolders.Single(f => f.FolderID == -3).SubFolders.Single(f => f.Title == "Shelf A listings");

                // Sets the listing's FolderID to this folder, as a drop does; the DataView wraps
                // the one-row table so its row can be passed as a DataRowView.
                manage.NewFoldersViewModelObj.UpdateFolderIDForListings(folder.FolderID,
                    new MyObservableCollection<DataRowView> { new DataView(BaseViewModel.DbManager.GetListingByeBayItemID(ActiveItemID))[0] });
                // The count runs the folder's CountSQLStatement, so one moved listing gives
                // ItemCount "1", held as a string.
                manage.ComputeCountForFolder(folder);

                Assert.Equal("1", folder.ItemCount);
            }
            finally
            {
                manage.Cleanup();
            }
        }

        [Fact]
        public void ShippingPolicy_IsAddedAndStoredThenRemovedFromEbayAndTheDatabase()
        {
            eBayAPIManagerType api = BaseViewModel.ApiManager;
            // XmlSerializer sends profileType and siteId only when their *Specified flags are
            // true, so both flags are set.
            ShippingPolicyProfile profile = new ShippingPolicyProfile
            {
                profileName = "Flat rate books", profileType = ProfileType.SHIPPING, profileTypeSpecified = true, siteId = 0, siteIdSpecified = true,
                shippingPolicyInfo = new ShippingPolicyInfo { domesticShippingType = "Flat", shippingPolicyCurrency = IsoCurrencyCode.USD }
            };
            // The shipping profile is the fourth argument, after the site and two nulls; the
            // payment test below passes its profile as the second.
            MySellerProfilesManagementServiceResponseType added = api.AddSellerProfile(SiteCodeType.US, null, null, profile);
            AssertSuccessful(added);
            // The ID eBay assigns comes back on the response's shippingPolicyProfile and keys
            // every later lookup, save and removal.
            long profileID = (added.ApiResponse as AddSellerProfileResponse).shippingPolicyProfile.profileId;
            // Fetched back by ID, so what gets stored is what eBay holds rather than the local
            // object.
            MySellerProfilesManagementServiceResponseType got = api.GetSellerProfiles(SiteCodeType.US, new long[] { profileID });
            MySqlResponseType saved;
            Assert.True(BaseViewModel.DbManager.SaveShippingProfiles(out saved, SiteCodeType.US, StandInFixture.SellerUserID, (got.ApiResponse as GetSellerProfilesResponse).shippingPolicyProfile, null, null));
            DataTable profiles = BaseViewModel.DbManager.GetAllShippingProfiles(SiteCodeType.US, StandInFixture.SellerUserID);
            // Single also shows the profile was stored only once.
            DataRow stored = profiles.Rows.Cast<DataRow>().Single(r => Convert.ToInt64(r["ProfileID"]) == profileID);
            Assert.Equal("Flat rate books", stored["ProfileName"]);

            // Saved again with one of its two services taken out: only the one left stays stored.
            ShippingPolicyProfile[] fetched = (got.ApiResponse as GetSellerProfilesResponse).shippingPolicyProfile;
            // The first save has two domestic services, with sort orders 1 and 2.
            fetched[0].shippingPolicyInfo.domesticShippingPolicyInfoService = new[] { new ShippingPolicyInfoService { shippingService = "USPSPriority", sortOrderId = 1 },
                new ShippingPolicyInfoService { shippingService = "USPSMedia", sortOrderId = 2 } };
            Assert.True(BaseViewModel.DbManager.SaveShippingProfiles(out saved, SiteCodeType.US, StandInFixture.SellerUserID, fetched, null, null));
            // The second save keeps only USPSMedia; the query below expects exactly one service
            // row, so the USPSPriority row must have been deleted rather than left behind.
            fetched[0].shippingPolicyInfo.domesticShippingPolicyInfoService = new[] { new ShippingPolicyInfoService { shippingService = "USPSMedia", sortOrderId = 1 } };
            Assert.True(BaseViewModel.DbManager.SaveShippingProfiles(out saved, SiteCodeType.US, StandInFixture.SellerUserID, fetched, null, null));
            Assert.Equal("USPSMedia", Assert.Single(BaseViewModel.DbManager.ExecuteSelectSQLWithParameterValues("SELECT * FROM " + TableNamesEnum.eBayShippingPolicyInfoService + " WHERE ProfileID = @p1",
                new List<object> { profileID }).Rows.Cast<DataRow>())["ShippingService"]);

            // The profile is removed on eBay first; then the local row is marked Deleted and
            // SaveChanges writes that deletion from the same DataTable it was read into.
            AssertSuccessful(api.RemoveProfile(SiteCodeType.US, profileID));
            stored.Delete();
            Assert.True(BaseViewModel.DbManager.SaveChanges(profiles, TableNamesEnum.eBayShippingProfiles.ToString(), null, null, ""));

            // When no profiles are left the array can come back null, so ?? gives DoesNotContain
            // an empty array.
            ShippingPolicyProfile[] onEbay = (api.GetSellerProfiles(SiteCodeType.US).ApiResponse as GetSellerProfilesResponse).shippingPolicyProfile ?? new ShippingPolicyProfile[0];
            Assert.DoesNotContain(onEbay, p => p.profileId == profileID);
            // Reads the database again rather than the profiles table in memory, so it checks what
            // is stored after SaveChanges.
            Assert.DoesNotContain(BaseViewModel.DbManager.GetAllShippingProfiles(SiteCodeType.US, StandInFixture.SellerUserID, null, true).Rows.Cast<DataRow>(),
                r => Convert.ToInt64(r["ProfileID"]) == profileID);
        }

        [Fact]
        public void PaymentPolicy_WithNoOfflinePaymentMethod_IsAddedAndStored()
        {
            // As the payment policy editor sends a new policy with no payment method picked.
            PaymentProfile profile = new PaymentProfile
            {
                profileName = "Managed payments", profileType = ProfileType.SellerPaymentProfile, profileTypeSpecified = true, siteId = 0, siteIdSpecified = true,
                paymentInfo = new PaymentInfo { acceptedPaymentMethod = new string[0], immediatePaySpecified = true }
            };
            // The payment profile goes in the second argument and the other profile slots are
            // null.
            MySellerProfilesManagementServiceResponseType added = BaseViewModel.ApiManager.AddSellerProfile(SiteCodeType.US, profile, null, null);
            AssertSuccessful(added);
            long profileID = (added.ApiResponse as AddSellerProfileResponse).paymentProfile.profileId;
            MySellerProfilesManagementServiceResponseType got = BaseViewModel.ApiManager.GetSellerProfiles(SiteCodeType.US, new long[] { profileID });
            MySqlResponseType saved;
            // Fetched back by ID; the payment list comes in paymentProfileList, and that list is
            // what gets stored.
            Assert.True(BaseViewModel.DbManager.SavePaymentProfiles(out saved, SiteCodeType.US, StandInFixture.SellerUserID, (got.ApiResponse as GetSellerProfilesResponse).paymentProfileList, null, null));

            // Single shows exactly one stored row for this profile ID.
            DataRow stored = BaseViewModel.DbManager.GetAllPaymentProfiles(SiteCodeType.US, StandInFixture.SellerUserID).Rows.Cast<DataRow>().Single(r => Convert.ToInt64(r["ProfileID"]) == profileID);
            Assert.Equal("Managed payments", stored["ProfileName"]);
        }
    }
}
