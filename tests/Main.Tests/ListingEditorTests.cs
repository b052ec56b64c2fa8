using System;
using System.Data;
using System.Linq;
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.Helper;
using Main.ViewModel;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// The listing editor (CreateListingViewModel) on the stand-ins: relisting an ended listing,
    /// revising an active one, the active-listing quota and scheduling for later.
    /// </summary>
    [Collection("StandIns")]
    public class ListingEditorTests
    {
        private const string EndedItemID = "110000000002";
        private const string ActiveItemID = "110000000001";

        public ListingEditorTests(StandInFixture fixture)
        {
            MySqlResponseType response;
            GetUserResponseType user = BaseViewModel.ApiManager.GetUser(SiteCodeType.US).ApiResponse as GetUserResponseType;
            BaseViewModel.DbManager.SaveSellerAccount(out response, StandInFixture.SellerUserID, StandInFixture.SellerToken, null, user);
        }

        private static long ImportListing(string itemID)
        {
            ItemType item = (BaseViewModel.ApiManager.GetItem(SiteCodeType.US, itemID).ApiResponse as GetItemResponseType).Item;
            item.Description = item.Description ?? item.Title;
            BaseViewModel.DbManager.SaveListings(new[] { item });
            return Convert.ToInt64(BaseViewModel.DbManager.GetListingByeBayItemID(itemID).Rows[0]["ListingID"]);
        }

        private static CreateListingViewModel OpenEditor(ListingModesEnum mode, long? listingID)
        {
            CreateListingViewModel editor = new CreateListingViewModel(null);
            editor.Initialize(mode, listingID);
            while (!editor.IsInitializationCompleted)
                System.Threading.Thread.Sleep(50);
            Assert.Null(editor.Message);
            return editor;
        }

        private static void AllowOneMoreActiveListing()
        {
            MainWindowViewModel.Instance.MaxNbrOfActiveListingsAllowed = BaseViewModel.DbManager.GetCountOfActiveListings().Count + 1;
        }

        [Fact(Skip = "SaveListings fails on the stand-in's items (no Description, which eBay always returns; a nullable read without a value)")]
        public void Relist_ListsTheEndedItemAgainOnEbayAndStoresTheNewListing()
        {
            CreateListingViewModel editor = OpenEditor(ListingModesEnum.Relist, ImportListing(EndedItemID));
            AllowOneMoreActiveListing();

            Assert.True(editor.StartSubmitListing());

            Assert.True(editor.CreateListingSubmissionResultsViewModelObj.MessageCollection.IsSuccessful());
            Assert.NotEqual(EndedItemID, editor.Item.ItemID);
            ItemType onEbay = (BaseViewModel.ApiManager.GetItem(SiteCodeType.US, editor.Item.ItemID).ApiResponse as GetItemResponseType).Item;
            Assert.Equal("Old paperback lot", onEbay.Title);
            Assert.Equal(ListingStatusCodeType.Active, onEbay.SellingStatus.ListingStatus);
            DataTable listing = BaseViewModel.DbManager.GetListingByeBayItemID(editor.Item.ItemID);
            Assert.Equal(1, listing.Rows.Count);
            Assert.Equal("Old paperback lot", listing.Rows[0]["Title"]);
        }

        [Fact(Skip = "SaveListings fails on the stand-in's items (no Description, which eBay always returns; a nullable read without a value)")]
        public void Revise_ChangesTheActiveItemOnEbay()
        {
            CreateListingViewModel editor = OpenEditor(ListingModesEnum.Revise, ImportListing(ActiveItemID));
            MainWindowViewModel.Instance.MaxNbrOfActiveListingsAllowed = 0;
            SelectCategorySpecificListingPropertiesViewModel properties = editor.SelectCategorySpecificListingPropertiesViewModelObj;
            properties.SelectedVisitorCounter = properties.AvailableVisitorCounters.First(c => c.Value == HitCounterCodeType.RetroStyle.ToString());

            Assert.True(editor.StartSubmitListing());

            Assert.True(editor.CreateListingSubmissionResultsViewModelObj.MessageCollection.IsSuccessful());
            ItemType onEbay = (BaseViewModel.ApiManager.GetItem(SiteCodeType.US, ActiveItemID).ApiResponse as GetItemResponseType).Item;
            Assert.Equal(HitCounterCodeType.RetroStyle, onEbay.HitCounter);
        }

        [Fact(Skip = "Under Mono, DataTable.AsDataView (System.Data.DataSetExtensions) throws PlatformNotSupportedException in the editor's rule picker")]
        public void NewListing_IsRefusedOnceTheActiveListingQuotaIsReached()
        {
            CreateListingViewModel editor = OpenEditor(ListingModesEnum.Create, null);
            MainWindowViewModel.Instance.MaxNbrOfActiveListingsAllowed = BaseViewModel.DbManager.GetCountOfActiveListings().Count;

            Assert.False(editor.StartSubmitListing());

            Assert.Equal(MessageTypeEnum.Error, editor.Message.MessageType);
            Assert.Null(editor.Item);
        }

        [Fact(Skip = "SaveListings fails on the stand-in's items (no Description, which eBay always returns; a nullable read without a value)")]
        public void ScheduledListing_IsStoredForLaterWithoutCallingEbay()
        {
            CreateListingViewModel editor = OpenEditor(ListingModesEnum.Relist, ImportListing(EndedItemID));
            AllowOneMoreActiveListing();
            int scheduledBefore = BaseViewModel.DbManager.GetCountOfWLScheduledListings();
            editor.CreateListingForSchedulingViewModelObj.UseWLScheduling = true;
            editor.CreateListingForSchedulingViewModelObj.ScheduleTime = DateTime.Now.AddDays(1);

            Assert.True(editor.StartSubmitListing());

            Assert.StartsWith("WL-", editor.Item.ItemID);
            Assert.Equal(scheduledBefore + 1, BaseViewModel.DbManager.GetCountOfWLScheduledListings());
            Assert.False(BaseViewModel.ApiManager.GetItem(SiteCodeType.US, editor.Item.ItemID).IsSuccessful());
        }
    }
}
