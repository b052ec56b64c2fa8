using System.Data;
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
    /// Refreshes of eBay data through the use-case handlers, and the queue processor, on the
    /// eBay and SQL Server stand-ins.
    /// </summary>
    [Collection("StandIns")]
    public class UseCaseHandlerTests
    {
        private readonly BaseDatabaseManagerType _db = BaseViewModel.DbManager;

        private static MyObservableCollection<SiteCodeType> US()
        {
            return new MyObservableCollection<SiteCodeType> { SiteCodeType.US };
        }

        [Fact]
        public void RefreshCategories_SavesTheSitesCategoriesFromEbay()
        {
            UseCaseResponseType response = new RefreshCategoriesUseCaseHandler().RefreshCategories(US(), true);

            Assert.True(response.IsSuccessful());
            DataTable dt = _db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.eBayCategories + " WHERE SiteID = 'US'");
            Assert.Contains(dt.Rows.Cast<DataRow>(), dr => (string)dr["CategoryID"] == "377");
        }

        [Fact]
        public void QueueProcessor_RunsAQueuedRefresh_AndMarksItCompleted()
        {
            QueueEntryDOType entry = new QueueEntryDOType();
            entry.RequestCode = RequestCodeType.RefreshDescriptionTemplates;
            entry.Priority = PriorityCodeType.Urgent;
            entry.IsOneTimeOnly = true;
            entry.SiteID = SiteCodeType.US;
            Assert.True(_db.InsertQueueEntry(entry, false));

            Assert.True(QueueProcessor.GetInstance().RunNextQueueEntry());

            DataRow dr = _db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.Queue + " WHERE RequestCode = 'RefreshDescriptionTemplates' AND IsOneTimeOnly = 'True'").Rows[0];
            Assert.Equal(CurrentStatusCodeType.Completed.ToString(), dr["CurrentStatus"]);
            Assert.Equal(CompletionStatusCodeType.Success.ToString(), dr["CompletionStatus"]);
            Assert.NotEmpty(_db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.eBayDescTemplates).Rows);
        }

        [Fact]
        public void AFailedEbayCall_LeavesItsErrorInTheResponse()
        {
            eBayAPIManagerType apiManager = BaseViewModel.ApiManager;
            BaseViewModel.ApiManager = apiManager.CreateInstanceWithAuthToken("NOT-A-TOKEN", "nobody");
            try
            {
                UseCaseResponseType response = new RefresheBayDetailsUseCaseHandler().RefresheBayDetails(US());

                Assert.False(response.IsSuccessful());
                Assert.Contains(response.Messages, m => m.MessageType == MessageTypeEnum.Error && m.Content.Contains("token"));
            }
            finally
            {
                BaseViewModel.ApiManager = apiManager;
            }
        }
    }
}
