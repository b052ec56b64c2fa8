/*
 * Drives order import, payment, shipping and tracking, feedback, invoices, order combining,
 * disputes, messages, the sales tax and sales reports, pick tickets and the queued order refresh
 * through the use case handlers, BLManager, the eBay API manager and the view models. Each test
 * then checks what the database holds and, where it matters, what the eBay service returns. The
 * constructor makes sure StandInFixture's seller account is stored before each test, because the
 * imports and calls are made for that seller on the US site. ImportOrders, Order and RefreshOrder
 * are the steps shared across tests. Where a screen's start needs WPF or DataSetExtensions, the
 * test makes that screen's calls itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using Common;
using Common.DataObject;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Main.DatabaseManager;
using Main.UseCaseHandlers;
using Main.ViewModel;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// Sales jobs on the stand-ins: orders imported, paid, shipped, tracked, feedback left,
    /// invoiced, combined and disputed; messages imported; pick tickets and the sales report.
    /// </summary>
    [Collection("StandIns")]
    public class SalesTests
    {
        /// <summary>
        /// Shortens the site argument of the eBay calls.
        /// </summary>
        private const SiteCodeType US = SiteCodeType.US;
        /// <summary>
        /// Both managers are the static ones the view models use, so the test's calls and the
        /// screens' calls share one database and one service connection.
        /// </summary>
        private readonly BaseDatabaseManagerType _db = BaseViewModel.DbManager;
        private readonly eBayAPIManagerType _api = BaseViewModel.ApiManager;

        public SalesTests(StandInFixture fixture)
        {
            // The account is created only when its row is missing; when xUnit builds this class
            // for a later test it finds the row, and no second account is added.
            if (_db.GetSellerAccountByUserID(StandInFixture.SellerUserID).Rows.Count == 0)
            {
                MyApiResponseType user = BaseViewModel.ApiManager.GetUser(SiteCodeType.US);
                MySqlResponseType response;
                // Stores the seller's user ID and token with an expiry one year from now, together
                // with the GetUser response.
                Assert.True(_db.SaveSellerAccount(out response, StandInFixture.SellerUserID, StandInFixture.SellerToken, DateTime.UtcNow.AddYears(1),
                    user.ApiResponse as GetUserResponseType));
            }
        }

        /// <summary>
        /// Joins the contents of all messages with "; " for use as an assertion message; two
        /// messages "A" and "B" give "A; B".
        /// </summary>
        private static string Errors(MyAbstractResponseType response)
        {
            return string.Join("; ", response.Messages.Select(m => m.Content));
        }

        /// <summary>
        /// Imports with the date range applied, from the first of month up to the first of the
        /// month after lastMonth of the same year, so (4, 5) covers months 4 and 5. lastMonth must
        /// stay below 12, since DateTime rejects month 13.
        /// </summary>
        private static void ImportOrders(int month = 6, int lastMonth = 6)
        {
            UseCaseResponseType response = new ImportOrdersUseCaseHandler().ImportOrders(
                new MyObservableCollection<string> { StandInFixture.SellerUserID }, true, new DateTime(2024, month, 1), new DateTime(2024, lastMonth + 1, 1), false);
            Assert.True(response.IsSuccessful(), Errors(response));
        }

        /// <summary>
        /// Rows[0] throws IndexOutOfRangeException when the order is not stored, so callers use it
        /// only for orders they expect.
        /// </summary>
        private DataRow Order(string orderID)
        {
            return _db.GetOrderByID(orderID).Rows[0];
        }

        // As the order screen does after each change the eBay call reports.
        private static void RefreshOrder(string orderID)
        {
            // Reloads the order from eBay into the database, which the checks on PaidTime,
            // ShippedTime and InvoiceSentTime rely on.
            UseCaseResponseType response = BLManager.RefreshOrder(orderID);
            Assert.True(response.IsSuccessful(), Errors(response));
        }

        [Fact]
        public void ImportOrders_StoresTheStandInsOrderAndItsTransaction()
        {
            ImportOrders(4, 5);

            DataTable order = _db.GetOrderByID("110000000001-3001");
            Assert.Equal(1, order.Rows.Count);
            Assert.Equal("standin_buyer", order.Rows[0]["BuyerUserID"]);
            // The order's ID and its line's OrderLineItemID are the same string here, so the
            // transaction is found by the order ID.
            DataTable transactions = _db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.Transactions + " WHERE OrderLineItemID = '110000000001-3001'");
            Assert.Equal(1, transactions.Rows.Count);
        }

        [Fact]
        public void AnOrder_IsMarkedPaid_ThenShippedWithATrackingNumber_ThenGetsFeedback()
        {
            const string id = "110000000001-3101";
            ImportOrders();

            // The paid screen's start needs WPF's dispatcher: its eBay call, as it makes it.
            MyApiResponseType paid = _api.MarkOrderAsPaid(US, Order(id), 24.99m, BuyerPaymentMethodCodeType.PayPal);
            Assert.True(paid.IsSuccessful(), Errors(paid));
            RefreshOrder(id);
            Assert.NotEqual(DBNull.Value, Order(id)["PaidTime"]);
            Assert.Equal("Complete", Order(id)["CheckoutStatus_Status"]);
            Assert.Equal("PayPal", Order(id)["CheckoutStatus_PaymentMethod"]);

            MarkOrderAsShippedViewModel shipped = new MarkOrderAsShippedViewModel(null);
            shipped.Initialize(Order(id));
            shipped.MarkAsShippedCommand.Execute(null);
            ShipmentTrackingViewModel tracking = new ShipmentTrackingViewModel(null);
            tracking.Initialize(Order(id), _db.GetAllTransactionsForOrder(id).DefaultView);
            // One carrier and tracking number are added to the first line's tracking list before
            // the save.
            tracking.ShipmentTrackingDOs[0].ListOfTrackingData.Add(new TrackingData { ShippingCarrier = "USPS", TrackingNumber = "9400100000000000000001" });
            tracking.SaveTrackingInfoCommand.Execute(null);
            RefreshOrder(id);
            Assert.NotEqual(DBNull.Value, Order(id)["ShippedTime"]);
            // The details are stored as name=value pairs joined by ";|;", number first and carrier
            // second.
            Assert.Equal("ShipmentTrackingNumber=9400100000000000000001;|;ShippingCarrierUsed=USPS", _db.GetTransactionByOrderLineItemID(id).Rows[0]["ShipmentTrackingDetails"]);

            LeaveFeedbackViewModel feedback = new LeaveFeedbackViewModel(null);
            feedback.Initialize(Order(id));
            feedback.CommentText = "Prompt payment, thank you";
            feedback.LeaveFeedbackCommand.Execute(null);
            // The item ID is the part of the line ID before the dash; the feedback is read from
            // eBay and, with no refresh in between, from the stored transaction.
            TransactionType sold = (_api.GetItemTransactions(US, "110000000001", DateTime.Now).ApiResponse as GetItemTransactionsResponseType)
                .TransactionArray.Single(t => t.OrderLineItemID == id);
            Assert.Equal("Prompt payment, thank you", sold.FeedbackLeft.CommentText);
            Assert.Equal("Prompt payment, thank you", _db.GetTransactionByOrderLineItemID(id).Rows[0]["FeedbackLeft_CommentText"]);
        }

        [Fact]
        public void SendInvoice_MarksTheOrdersLinesInvoiced()
        {
            const string id = "110000000001-3102";
            ImportOrders();

            // The invoice screen's start needs WPF's dispatcher: its eBay call, as it makes it.
            ShippingServiceOptionsType priority = new ShippingServiceOptionsType { ShippingService = "USPSPriority", ShippingServiceCost = new AmountType { Value = 5, currencyID = CurrencyCodeType.USD } };
            MyApiResponseType sent = _api.SendInvoice(US, id, new[] { BuyerPaymentMethodCodeType.PayPal }, "seller@example.test", new[] { priority }, null);
            Assert.True(sent.IsSuccessful(), Errors(sent));

            RefreshOrder(id);
            // The invoice time is expected on the line only after the refresh.
            Assert.NotEqual(DBNull.Value, _db.GetTransactionByOrderLineItemID(id).Rows[0]["InvoiceSentTime"]);
        }

        [Fact]
        public void CombiningABuyersTwoUnpaidPurchases_MakesOneOrderOfBoth()
        {
            ImportOrders();

            // The combine screen's start needs DataSetExtensions (Mono lacks them): its queries and
            // calls, as CombineSelectedTransactions makes them.
            string t = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Transactions);
            // The three values follow the order of the where clause's parameters: site, seller,
            // buyer.
            DbParameter[] parameters = _db.GetDbParameters(3);
            parameters[0].Value = US.ToString();
            parameters[1].Value = StandInFixture.SellerUserID;
            parameters[2].Value = "standin_buyer2";
            DataView purchases = _db.ExecuteSelectSQL(_db.GetAllUnpaidUnshippedOrdersForBuyerWhereClause(US, StandInFixture.SellerUserID, "standin_buyer2")
                + " AND " + t + ".OrderID = " + t + ".OrderLineItemID", parameters).DefaultView;
            Assert.Equal(2, purchases.Count);

            ShippingServiceOptionsType offered = new ShippingServiceOptionsType { ShippingService = "USPSPriority", ShippingServiceCost = new AmountType { currencyID = CurrencyCodeType.USD, Value = 7.00 } };
            MyApiResponseType added = _api.AddOrder(US, new Collection<DataRowView>(purchases.Cast<DataRowView>().ToList()), new[] { BuyerPaymentMethodCodeType.PayPal }, new[] { offered }, null);
            Assert.True(added.IsSuccessful(), Errors(added));
            string orderID = (added.ApiResponse as AddOrderResponseType).OrderID;
            foreach (DataRowView purchase in purchases)
            {
                _db.DeleteOrder(purchase["OrderID"] as string);
            }
            MySqlResponseType saved;
            _db.SaveOrders(out saved, (_api.GetOrders(US, new[] { orderID }).ApiResponse as GetOrdersResponseType).OrderArray, US, StandInFixture.SellerUserID);

            Assert.Equal(new[] { "110000000001-3104", "110000000001-3105" },
                _db.GetAllTransactionsForOrder(orderID).Rows.Cast<DataRow>().Select(r => (string)r["OrderLineItemID"]).OrderBy(s => s));
            Assert.Empty(_db.GetOrderByID("110000000001-3104").Rows);
            // Subtotal 39.98 plus the 7.00 shipping chosen gives the 46.98 total.
            Assert.Equal(39.98m, Convert.ToDecimal(Order(orderID)["Subtotal"]));
            Assert.Equal("USPSPriority", Order(orderID)["ShippingServiceSelected"]);
            Assert.Equal(7.00m, Convert.ToDecimal(Order(orderID)["ShippingServiceCost"]));
            Assert.Equal(46.98m, Convert.ToDecimal(Order(orderID)["Total"]));

            // The order, made today, is imported with "Date range" unticked and the pickers left on January 2025.
            _db.DeleteOrder(orderID);
            // With the date range off, the order is expected to be found though the pickers hold a
            // month it was not made in.
            UseCaseResponseType imported = new ImportOrdersUseCaseHandler().ImportOrders(
                new MyObservableCollection<string> { StandInFixture.SellerUserID }, false, new DateTime(2025, 1, 1), new DateTime(2025, 1, 31), false);
            Assert.True(imported.IsSuccessful(), Errors(imported));
            Assert.Single(_db.GetOrderByID(orderID).Rows);
        }

        [Fact]
        public void AddDispute_OpensTheDisputeAndStoresItsID()
        {
            const string id = "110000000001-3103";
            ImportOrders();

            // The reason and explanation the user picks on the screen.
            AddDisputeViewModel dispute = new AddDisputeViewModel(null, id);
            dispute.SelectedDisputeReasonCode = DisputeReasonCodeType.TransactionMutuallyCanceled;
            dispute.SelectedDisputeExplanationCode = DisputeExplanationCodeType.BuyerNoLongerWantsItem;
            dispute.AddDisputeCommand.Execute(null);

            Assert.Equal("Dispute successfully added", dispute.Message.Content);
            // The new dispute's ID is read from the stored transaction and must match a dispute
            // eBay reports for that line.
            string disputeID = _db.GetTransactionByOrderLineItemID(id).Rows[0]["DisputeID"] as string;
            // The window spans a day either side of now, which takes in the dispute just opened.
            GetUserDisputesResponseType disputes = _api.GetUserDisputes(US, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1), false, 1).ApiResponse as GetUserDisputesResponseType;
            DisputeType opened = disputes.DisputeArray.Single(d => d.DisputeID == disputeID && d.OrderLineItemID == id);
            Assert.Equal(DisputeReasonCodeType.TransactionMutuallyCanceled, opened.DisputeReason);
            // A mutually cancelled transaction is expected to open in the mutual withdrawal
            // agreement state.
            Assert.Equal(DisputeStateCodeType.MutualWithdrawalAgreement, opened.DisputeState);

            // The open dispute keeps the sale in the sales report, and the dashboard counts it as open.
            UseCaseResponseType refreshed = BLManager.RefreshDisputesSummary(new MyObservableCollection<string> { StandInFixture.SellerUserID });
            Assert.True(refreshed.IsSuccessful(), Errors(refreshed));
            Assert.Contains(BLManager.GetSalesReport(new DateTime(2024, 6, 1), new DateTime(2024, 6, 30)), r => r.OrderLineItemID == id);
            // Counts are refreshed before they are read, so the dashboard sees the new dispute.
            _db.RefreshCountsForSite(US);
            OrdersDashboardWidgetViewModel orders = new OrdersDashboardWidgetViewModel(null);
            orders.Initialize(US, _db.GetDashboardCounts(US));
            // At least one, since the count covers the whole site and not only this order.
            Assert.True(orders.AvailableDashboardItems.Single(i => i.ObjTitle == "Orders with open disputes").ObjCount >= 1);
        }

        [Fact]
        public void GetMyMessages_StoresTheSellersMessagesWithTheirText()
        {
            UseCaseResponseType response = BLManager.GetMyMessages(new MyObservableCollection<string> { StandInFixture.SellerUserID });

            Assert.True(response.IsSuccessful(), Errors(response));
            // Single throws unless exactly one stored message has ID 6001.
            DataRow message = _db.GetAllMessages().Rows.Cast<DataRow>().Single(m => (string)m["MessageID"] == "6001");
            Assert.Equal("Is it signed?", message["MessageText"]);

            // While eBay refuses the seller's token, the error is reported and the window is read again next time.
            string window = new DateTime(2024, 1, 1).ToString();
            // The processed-to setting holds the window as DateTime.ToString text, compared below
            // as the same text.
            _db.SaveSettings(SettingNameEnum.MyMessageProcessedEndDate.ToString(), window);
            SetSellerToken("REFUSED-TOKEN");
            try
            {
                Assert.False(BLManager.GetMyMessages(new MyObservableCollection<string> { StandInFixture.SellerUserID }).IsSuccessful());
                // The failed run leaves the setting as it was, so the next run reads the same
                // window again.
                Assert.Equal(window, _db.GetSettingValue(SettingNameEnum.MyMessageProcessedEndDate));
                Assert.False(BLManager.RefreshSpecifiedMessages(US, StandInFixture.SellerUserID, new List<string> { "6001" }).IsSuccessful());
            }
            finally
            {
                // Puts the valid token back even when an assert fails, so later tests use it.
                SetSellerToken(StandInFixture.SellerToken);
            }
        }

        private void SetSellerToken(string token)
        {
            // parameters[0] fills @p1 with the token and parameters[1] fills @p2 with the user ID.
            DbParameter[] parameters = _db.GetDbParameters(2);
            parameters[0].Value = token;
            parameters[1].Value = StandInFixture.SellerUserID;
            _db.ExecuteSQL("UPDATE " + TableNamesEnum.eBaySellerAccounts + " SET eBayAuthToken = @p1 WHERE UserID = @p2", parameters);
        }

        [Fact]
        public void SalesTaxReport_TotalsTheTaxOfTheDateRange()
        {
            DateTime sold = new DateTime(2022, 3, 10, 12, 0, 0, DateTimeKind.Utc);
            // One order with one line taxed 1.75, saved straight to the database;
            // CreatedDateSpecified is set with CreatedDate, as the generated eBay types pair each
            // optional value with a flag.
            OrderType taxed = new OrderType { OrderID = "TAX-1", SellerUserID = StandInFixture.SellerUserID, BuyerUserID = "taxbuyer", CreatedTime = sold,
                TransactionArray = new[] { new TransactionType { OrderLineItemID = "TAX1-1", TransactionID = "1", Item = new ItemType { ItemID = "TAX1" },
                    CreatedDate = sold, CreatedDateSpecified = true, Taxes = new TaxesType { TotalTaxAmount = new AmountType { Value = 1.75 } } } } };
            MySqlResponseType saved;
            Assert.True(_db.SaveOrders(out saved, new[] { taxed }, US, StandInFixture.SellerUserID));

            SalesTaxReportViewModel report = new SalesTaxReportViewModel(null) { StartDate = new DateTime(2022, 3, 1), EndDate = new DateTime(2022, 3, 31) };
            report.ShowReportCommand.Execute(null);
            // The range holds only this sale, so the total equals its 1.75 tax.
            Assert.Equal(1.75m, report.TotalSalesTaxAmount);

            // A range without sales shows an empty report with a total of 0.
            report.StartDate = new DateTime(2021, 3, 1);
            report.EndDate = new DateTime(2021, 3, 31);
            report.ShowReportCommand.Execute(null);
            Assert.Empty(report.SalesTaxReport);
            Assert.Equal(0m, report.TotalSalesTaxAmount);
        }

        [Fact]
        public void PickTicket_ListsTwoOrdersAndIsWrittenAsPdf()
        {
            ImportOrders();

            DataTable pickList = _db.GetPickListReport(new List<string> { "110000000001-3101", "110000000001-3102" });
            // The two orders' lines have quantities 1 and 2, compared after sorting.
            Assert.Equal(new[] { 1, 2 }, pickList.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["QuantityPurchased"])).OrderBy(q => q));
            Assert.All(pickList.Rows.Cast<DataRow>(), r => Assert.Equal("The Stand-in Novel, hardcover", r["Title"]));

            // The pick ticket's grid needs DataSetExtensions (Mono lacks them): its PDF writer on the report.
            string pdf = Path.Combine(Path.GetTempPath(), "PickTicket_" + Guid.NewGuid().ToString("N") + ".pdf");
            // Calls the private static CreatePdf with the table, the output path and the title.
            typeof(PickTicketReportViewModel).GetMethod("CreatePdf", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { pickList, pdf, "Pick Ticket" });
            // A PDF file begins with the "%PDF" header.
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
            File.Delete(pdf);
        }

        [Fact]
        public void SalesReport_TotalsTheSalesOfTheDateRange()
        {
            ImportOrders(4, 5);

            MyObservableCollection<Main.DataObject.SaleReportItemDO> report = BLManager.GetSalesReport(new DateTime(2024, 4, 1), new DateTime(2024, 5, 31));
            // The last row holds the totals, marked by a spaced-out OrderID; quantity 1 means a
            // single unit was sold in the range.
            Main.DataObject.SaleReportItemDO totals = report[report.Count - 1];
            Assert.Equal("T O T A L S . . .", totals.OrderID);
            Assert.Equal(1, totals.Quantity);

            report = BLManager.GetSalesReport(new DateTime(2023, 1, 1), new DateTime(2023, 1, 31));
            // A range with no sales still returns the totals row and nothing else.
            Assert.Single(report);

            // One order of 2 x 18.50 and 3 x 11.25 with 8.50 shipping: each line brings in its own share of the 79.25.
            ImportOrders(7, 7);
            report = BLManager.GetSalesReport(new DateTime(2024, 7, 1), new DateTime(2024, 7, 31));
            // 2 × 18.50 = 37.00 and 3 × 11.25 = 33.75, plus 8.50 shipping, give 79.25; the
            // precision of 2 compares after rounding to two decimals.
            Assert.Equal(79.25, report.Where(r => r.OrderID == "400001").Sum(r => r.TotalIn), 2);
            // The totals row's TotalIn must equal the sum of all rows above it.
            Assert.Equal(report.Take(report.Count - 1).Sum(r => r.TotalIn), report[report.Count - 1].TotalIn, 2);
            // Consigned, under a policy that keeps nothing: the consignor is owed each line's own sale.
            _db.ExecuteSQL("UPDATE " + TableNamesEnum.Transactions + " SET ConsignorID = 1, ConsignorPolicyID = 987654 WHERE OrderID = '400001'");
            Main.DataObject.SaleReportItemDO line = BLManager.GetSalesReport(new DateTime(2024, 7, 1), new DateTime(2024, 7, 31)).Single(r => r.OrderID == "400001" && r.Quantity == 2);
            // The two-unit line's sale is 2 × 18.50 = 37.00; the consignor is owed that plus the
            // line's shipping and adjustment, less its refund.
            Assert.Equal(37.00 + line.ShippingServiceCost + line.AdjustmentAmount - line.RefundAmount, line.AmountPayableToConsignor, 2);

            // A sale of an item whose listing the program never stored: no listing fees, no title.
            ImportOrders(8, 8);
            report = BLManager.GetSalesReport(new DateTime(2024, 8, 1), new DateTime(2024, 8, 31));
            // The title is the empty string, not null, for an item with no stored listing.
            Assert.Equal("", Assert.Single(report, r => r.OrderID == "110000000009-3301").ItemTitle);
        }

        [Fact]
        public void ImportOrdersScreen_ShowsTheErrorOfAnImportThatThrows()
        {
            // With no account list the handler throws; the screen leaves its progress message for the error.
            ImportOrdersViewModel screen = new ImportOrdersViewModel(null) { ListOfSellerAccountsSelected = null };
            screen.ImportOrdersCommand.Execute(null);
            // SpinUntil polls for up to 20000 ms and returns false on timeout, which fails the
            // assert; the error may arrive after Execute returns.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => screen.Message is ErrorMessageType, 20000));
        }

        [Fact]
        public void ImportOrders_StoresOrdersCarryingEbaysOtherStatusAndCountryCodes()
        {
            ImportOrders(9, 9);

            // The stored columns hold eBay's status codes as their names.
            Assert.Equal("Incomplete", Order("110000000001-3401")["CheckoutStatus_Status"]);
            Assert.Equal("Completed", Order("110000000001-3402")["OrderStatus"]);
            Assert.Equal("PaidWithPayPal", _db.GetTransactionByOrderLineItemID("110000000001-3402").Rows[0]["BuyerPaidStatus"]);
            Assert.Equal("Cancelled", Order("110000000001-3403")["OrderStatus"]);
        }

        [Fact]
        public void QueuedOrderRefresh_TakesAnOrderPaidSinceTheLastRun_EvenOfAListingNoLongerOnEbay()
        {
            const string id = "110000000009-3301";
            // Imported once; its listing is no longer on eBay, so the program never stores it.
            new ImportOrdersUseCaseHandler().ImportOrders(new MyObservableCollection<string> { StandInFixture.SellerUserID }, true, new DateTime(2024, 8, 1), new DateTime(2024, 9, 1), false);
            // The item has no stored listing row, the case the refresh below must still handle.
            Assert.Empty(_db.GetListingByeBayItemID("110000000009").Rows);
            // Paid on eBay just before the queue's periodic refresh.
            MyApiResponseType paid = _api.MarkOrderAsPaid(US, Order(id), 15.00m, BuyerPaymentMethodCodeType.PayPal);
            Assert.True(paid.IsSuccessful(), Errors(paid));

            // A one-time RefreshOrders entry for the seller, as the queue would hold it.
            QueueEntryDOType entry = new QueueEntryDOType { RequestCode = RequestCodeType.RefreshOrders, IsOneTimeOnly = true, eBayUserID = StandInFixture.SellerUserID };
            // The entry as the running queue processor runs it (its completion message needs WPF's dispatcher).
            UseCaseResponseType refreshed = (UseCaseResponseType)typeof(QueueProcessor).GetMethod("RunQueueEntry", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(QueueProcessor.GetInstance(), new object[] { entry });

            Assert.NotEqual(DBNull.Value, Order(id)["PaidTime"]);
            // Other message types are allowed; only an exception message fails the test.
            Assert.DoesNotContain(refreshed.Messages, m => m.MessageType == MessageTypeEnum.Exception);
        }
    }
}
