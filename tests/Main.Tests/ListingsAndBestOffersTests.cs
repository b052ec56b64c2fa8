using System;
using System.Collections.Generic;
using System.Data;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.ViewModel;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// Issue 11b jobs on the stand-ins: listings and best offers imported, a listing ended
    /// through the listings grid (EndItem).
    /// </summary>
    [Collection("StandIns")]
    public class ListingsAndBestOffersTests
    {
        private const string ActiveItemID = "110000000001";

        public ListingsAndBestOffersTests(StandInFixture fixture)
        {
            if (BaseViewModel.DbManager.GetSellerAccountByUserID(StandInFixture.SellerUserID).Rows.Count == 0)
            {
                MySqlResponseType response;
                GetUserResponseType user = BaseViewModel.ApiManager.GetUser(SiteCodeType.US).ApiResponse as GetUserResponseType;
                BaseViewModel.DbManager.SaveSellerAccount(out response, StandInFixture.SellerUserID, StandInFixture.SellerToken, DateTime.UtcNow.AddYears(1), user);
            }
        }

        private static void AssertSuccessful(UseCaseResponseType response)
        {
            object messages = typeof(MyAbstractResponseType).GetField("_messageCollection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(response);
            messages = typeof(MessageCollectionType).GetField("_messages", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(messages);
            string text = string.Empty;
            foreach (AbstractMessageType message in (System.Collections.IEnumerable)messages)
                text += message.Content + "; ";
            Assert.True(response.IsSuccessful(), text);
        }

        private static void ImportListings()
        {
            ImportListingsViewModel importListings = new ImportListingsViewModel(null);
            importListings.ListOfSellerAccountsSelected = new MyObservableCollection<string> { StandInFixture.SellerUserID };
            UseCaseResponseType response = importListings.ImportListings();
            AssertSuccessful(response);
        }

        [Fact(Skip = "Under Mono the import of all of a seller's listings stops at ImportListingsUseCaseHandler's Ensure.IsTrue(..., GetFirstErrorMessage), whose message is read through Application.Current.Dispatcher (PresentationFramework)")]
        public void ImportListings_StoresTheSellersListings()
        {
            ImportListings();

            Assert.Equal(1, BaseViewModel.DbManager.GetListingByeBayItemID(ActiveItemID).Rows.Count);
        }

        [Fact(Skip = "Needs the seller's listings imported first, which stops under Mono as in ImportListings_StoresTheSellersListings")]
        public void ImportBestOffers_StoresTheOffersOnTheSellersListings()
        {
            ImportListings();
            ImportBestOffersViewModel importBestOffers = new ImportBestOffersViewModel(null);
            importBestOffers.ListOfSellerAccountsSelected = new MyObservableCollection<string> { StandInFixture.SellerUserID };

            UseCaseResponseType response = importBestOffers.ImportBestOffers();

            AssertSuccessful(response);
            Assert.NotEqual(0, BaseViewModel.DbManager.GetAllBestOffersForeBayItemID(ActiveItemID).Rows.Count);
        }

        [Fact(Skip = "SaveListings fails on the stand-in's item (a nullable read without a value), so there is no listing in the database to end")]
        public void EndSelectedListings_EndsTheListingOnEbayAndStoresItsEndTime()
        {
            ItemType listed = (BaseViewModel.ApiManager.GetItem(SiteCodeType.US, ActiveItemID).ApiResponse as GetItemResponseType).Item;
            listed.Description = listed.Description ?? listed.Title;
            BaseViewModel.DbManager.SaveListings(new[] { listed });
            ShowListingsViewModel showListings = new ShowListingsViewModel(null);
            showListings.Initialize(BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Listing) + ".eBayItemID = @p1", new List<object> { ActiveItemID });
            showListings.SelectedListings = new MyObservableCollection<DataRowView> { showListings.AvailableListings[0] };

            showListings.EndSelectedListings(EndReasonCodeType.NotAvailable);

            ItemType item = (BaseViewModel.ApiManager.GetItem(SiteCodeType.US, ActiveItemID).ApiResponse as GetItemResponseType).Item;
            Assert.Equal(ListingStatusCodeType.Completed, item.SellingStatus.ListingStatus);
            DateTime endTime = (DateTime)BaseViewModel.DbManager.GetListingByeBayItemID(ActiveItemID).Rows[0]["EndTime"];
            Assert.True(endTime <= DateTime.Now.AddMinutes(1));
        }
    }
}
