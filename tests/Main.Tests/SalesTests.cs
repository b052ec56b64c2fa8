using System;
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
    [Collection("StandIns")]
    public class SalesTests
    {
        private readonly BaseDatabaseManagerType _db = BaseViewModel.DbManager;

        public SalesTests(StandInFixture fixture)
        {
            if (_db.GetSellerAccountByUserID(StandInFixture.SellerUserID).Rows.Count == 0)
            {
                MyApiResponseType user = BaseViewModel.ApiManager.GetUser(SiteCodeType.US);
                MySqlResponseType response;
                Assert.True(_db.SaveSellerAccount(out response, StandInFixture.SellerUserID, StandInFixture.SellerToken, DateTime.UtcNow.AddYears(1),
                    user.ApiResponse as GetUserResponseType));
            }
        }

        private static void ImportOrders()
        {
            UseCaseResponseType response = new ImportOrdersUseCaseHandler().ImportOrders(
                new MyObservableCollection<string> { StandInFixture.SellerUserID }, true, new DateTime(2024, 4, 1), new DateTime(2024, 5, 31), false);
            Assert.True(response.IsSuccessful(), string.Join("; ", response.Messages.Select(m => m.Content)));
        }

        [Fact]
        public void ImportOrders_StoresTheStandInsOrderAndItsTransaction()
        {
            ImportOrders();

            DataTable order = _db.GetOrderByID("110000000001-3001");
            Assert.Equal(1, order.Rows.Count);
            Assert.Equal("standin_buyer", order.Rows[0]["BuyerUserID"]);
            DataTable transactions = _db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.Transactions + " WHERE OrderLineItemID = '110000000001-3001'");
            Assert.Equal(1, transactions.Rows.Count);
        }

        [Fact]
        public void SalesReport_TotalsTheSalesOfTheDateRange()
        {
            ImportOrders();

            MyObservableCollection<Main.DataObject.SaleReportItemDO> report = BLManager.GetSalesReport(new DateTime(2024, 4, 1), new DateTime(2024, 5, 31));
            Main.DataObject.SaleReportItemDO totals = report[report.Count - 1];
            Assert.Equal("T O T A L S . . .", totals.OrderID);
            Assert.Equal(1, totals.Quantity);

            report = BLManager.GetSalesReport(new DateTime(2023, 1, 1), new DateTime(2023, 1, 31));
            Assert.Single(report);
        }
    }
}
