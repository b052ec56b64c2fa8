/*
 * Runs the shared database manager against a freshly built database and checks its schema and
 * seeded tasks, settings, product saves and revisions, pictures, product listing filters, orders
 * and performance records. Each test writes through the manager's save methods and reads back
 * through its query methods or raw SQL, asserting what was stored. All tests write to the same
 * database, so each uses its own titles, SKU, order IDs or reference ID. Where a query returns the
 * whole table, the test filters the result down to its own rows.
 */
using System;
using System.Data;
using System.Linq;
using Common;
using Common.DataObject;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.DataObject;
using Main.ViewModel;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// Being in the StandIns collection makes xUnit run this class one after another with the other
    /// classes in that collection, not in parallel with them.
    /// </summary>
    [Collection("StandIns")]
    public class DatabaseManagerTests
    {
        /// <summary>
        /// The static manager exposed on BaseViewModel; every test in this class reads and writes
        /// through this one instance.
        /// </summary>
        private readonly BaseDatabaseManagerType _db = BaseViewModel.DbManager;

        /// <summary>
        /// Builds an unsaved product with only title, description and measurement system set, the
        /// last stored as the enum member's name; every product these tests save starts here.
        /// </summary>
        private static ProductDOType NewProduct(string title, string description)
        {
            ProductDOType productDO = new ProductDOType(false);
            productDO.Title = title;
            productDO.Description = description;
            productDO.MeasurementSystem = eBayAPIManager.ebaySvc.MeasurementSystemCodeType.English.ToString();
            return productDO;
        }

        [Fact]
        public void NewDatabase_HasEveryTable_AndTheSystemTasks()
        {
            // The existence check and the table listing are called on the SQL Server manager type,
            // so the shared manager is cast to it, which throws if it is any other type.
            SQLServerDatabaseManagerType db = (SQLServerDatabaseManagerType)_db;
            Assert.True(db.DoesDatabaseExist(StandInFixture.DatabaseName));
            string[] tables = db.GetListOfTableNames();
            // Each TableNamesEnum name must appear among the tables, compared case-insensitively,
            // so an enum member without a matching table fails here.
            foreach (string table in Enum.GetNames(typeof(TableNamesEnum)))
            {
                Assert.Contains(table, tables, StringComparer.OrdinalIgnoreCase);
            }
            // Queue and Views must already hold rows in a new database, not merely exist.
            Assert.NotEmpty(_db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.Queue).Rows);
            Assert.NotEmpty(_db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.Views).Rows);
        }

        [Fact]
        public void SaveChanges_AddsRows_ThatTheManagersQueriesReadBack()
        {
            // The later save of the same key wins.
            _db.SaveSettings("TestSetting", "first");
            _db.SaveSettings("TestSetting", "second");
            Assert.Equal("second", _db.GetSettingValue("TestSetting"));

            ProductDOType productDO = NewProduct("Round trip", "<b>desc</b>");
            productDO.SKU = "SKU-1";
            // SaveProductChangesDoneInWL returns null on success and an error text otherwise, and
            // fills ProductID on the object it was given.
            Assert.Null(_db.SaveProductChangesDoneInWL(productDO));
            Assert.True(productDO.ProductID > 0);
            DataRow dr = _db.GetProductByID(productDO.ProductID).Rows[0];
            Assert.Equal("Round trip", dr["Title"]);
            Assert.Equal("SKU-1", dr["SKU"]);
            // The description is read through its own query and comes back with its HTML
            // unchanged.
            Assert.Equal("<b>desc</b>", _db.GetProductDescription(productDO.ProductID));
        }

        [Fact]
        public void SaveProductChangesDoneInWL_UpdatesTheSameRow_AndRefusesAnInvalidProduct()
        {
            ProductDOType productDO = NewProduct("Edited", null);
            Assert.Null(_db.SaveProductChangesDoneInWL(productDO));
            long productID = productDO.ProductID;
            productDO.Title = "Edited again";
            // Saving an object that already has a ProductID updates that row instead of inserting,
            // so the ID stays the same.
            Assert.Null(_db.SaveProductChangesDoneInWL(productDO));
            Assert.Equal(productID, productDO.ProductID);
            Assert.Equal("Edited again", _db.GetProductByID(productID).Rows[0]["Title"]);

            // A whitespace-only title counts as missing: the save returns the message and the
            // stored row keeps its previous title.
            productDO.Title = " ";
            Assert.Equal("Title must be entered.", _db.SaveProductChangesDoneInWL(productDO));
            Assert.Equal("Edited again", _db.GetProductByID(productID).Rows[0]["Title"]);
        }

        [Fact]
        public void SaveProduct_ReusesAMatchingProduct_AndRecordsAChangedOneAsRevision()
        {
            ProductDOType first = NewProduct("Imported book", "Good read");
            // SaveProduct returns true on success and matches stored products by content: same
            // title and description reuse the row, while the same title with a changed description
            // adds a new row linked both ways to the old one.
            Assert.True(_db.SaveProduct(first, false));

            ProductDOType same = NewProduct("Imported book", "Good read");
            Assert.True(_db.SaveProduct(same, false));
            Assert.Equal(first.ProductID, same.ProductID);

            ProductDOType changed = NewProduct("Imported book", "Better read");
            Assert.True(_db.SaveProduct(changed, false));
            Assert.NotEqual(first.ProductID, changed.ProductID);
            // The new row points back through RevisedFromProductID and the old row forward through
            // RevisedIntoProductID.
            Assert.Equal(first.ProductID, Convert.ToInt64(_db.GetProductByID(changed.ProductID).Rows[0]["RevisedFromProductID"]));
            Assert.Equal(changed.ProductID, Convert.ToInt64(_db.GetProductByID(first.ProductID).Rows[0]["RevisedIntoProductID"]));

            // The chain that led to the revision holds each product once.
            ProductDOType again = NewProduct("Imported book", "Best read");
            Assert.True(_db.SaveProduct(again, false));
            // The result includes the product asked about as well as the two before it; sorting
            // makes the check ignore the order the method returns, and the expected array in save
            // order assumes later inserts get larger IDs.
            Assert.Equal(new[] { first.ProductID, changed.ProductID, again.ProductID }, _db.GetAllProductIDsRevisedOrMergedThatLedToThisProduct(again.ProductID).OrderBy(id => id));
        }

        [Fact]
        public void SaveProduct_ComparesDescriptionsWithoutThePoweredByFooters()
        {
            // Built from the start and end markers with text between them, so the three
            // descriptions below differ only in their footer.
            string jalrerixFooter = SharedUIConstantsType.POWERED_BY_JALRERIX_START + "eBay Jalrerix 04.14.056" + SharedUIConstantsType.POWERED_BY_JALRERIX_END;
            ProductDOType first = NewProduct("Listed book", "Nice cover" + SharedUIConstantsType.POWERED_BY_WONDERLISTER);
            Assert.True(_db.SaveProduct(first, false));
            ProductDOType again = NewProduct("Listed book", "Nice cover" + SharedUIConstantsType.POWERED_BY_WONDERLISTER);
            Assert.True(_db.SaveProduct(again, false));
            ProductDOType fromJalrerix = NewProduct("Listed book", "Nice cover" + jalrerixFooter);
            Assert.True(_db.SaveProduct(fromJalrerix, false));

            // All three saves land on the first row, so the match ignores both footers; had either
            // footer been compared, a revision row would have been added instead.
            Assert.Equal(first.ProductID, again.ProductID);
            Assert.Equal(first.ProductID, fromJalrerix.ProductID);
        }

        [Fact]
        public void Pictures_AreFoundByLocalPath_AndLinkedToAProductOnce()
        {
            ProductDOType productDO = NewProduct("With pictures", null);
            Assert.Null(_db.SaveProductChangesDoneInWL(productDO));

            MySqlResponseType response;
            PictureDOType pictureDO = new PictureDOType { LocalPath = @"C:\Pictures\front.jpg", PictureTitle = "Front" };
            // InsertPicture returns the new picture's ID and reports the call's outcome through
            // response.
            long pictureID = _db.InsertPicture(out response, pictureDO);
            Assert.True(pictureID > 0);
            Assert.Equal(pictureID, _db.GetPictureByLocalPath(@"C:\Pictures\front.jpg").PictureID);
            // A path with no stored picture gives null.
            Assert.Null(_db.GetPictureByLocalPath(@"C:\Pictures\missing.jpg"));

            ProductPictureDOType productPictureDO = new ProductPictureDOType { ProductID = productDO.ProductID, PictureIDs = new[] { pictureID } };
            Assert.True(_db.InsertPicturesForProduct(productPictureDO));
            // Linking the same picture to the same product a second time still returns true, yet
            // leaves only one link row.
            Assert.True(_db.InsertPicturesForProduct(productPictureDO));
            DataTable links = _db.GetProductPictures(productDO.ProductID);
            Assert.Single(links.Rows);
            Assert.Equal(pictureID, Convert.ToInt64(links.Rows[0]["PictureID"]));
        }

        [Fact]
        public void GetAllProducts_ActiveOnlyLeavesOutRevisedAndObsolete_AndFiltersByCost()
        {
            ProductDOType original = NewProduct("Zz lamp", "Old text");
            Assert.True(_db.SaveProduct(original, false));
            ProductDOType revision = NewProduct("Zz lamp", "New text");
            revision.AverageUnitCost = 20;
            Assert.True(_db.SaveProduct(revision, false));
            ProductDOType obsolete = NewProduct("Zz obsolete", null);
            obsolete.IsObsolete = true;
            Assert.Null(_db.SaveProductChangesDoneInWL(obsolete));
            MySqlResponseType response;
            long pictureID = _db.InsertPicture(out response, new PictureDOType { UploadedPath = "http://example.test/lamp.jpg" });
            Assert.True(_db.InsertPicturesForProduct(new ProductPictureDOType { ProductID = revision.ProductID, PictureIDs = new[] { pictureID } }));

            // Only rows titled with the Zz prefix count, since products from other tests sit in
            // the same table: the original, its revision and the obsolete product.
            Func<DataTable, DataRow[]> lamps = dt => dt.Rows.Cast<DataRow>().Where(r => ((string)r["Title"]).StartsWith("Zz")).ToArray();
            // With no arguments every row is returned, revised and obsolete products included.
            Assert.Equal(3, lamps(_db.GetAllProducts()).Length);
            // Active-only drops the original, because it was revised, and the obsolete product,
            // leaving the revision; includePictures adds its linked PictureID to the row.
            DataRow active = Assert.Single(lamps(_db.GetAllProducts(true, includePictures: true)));
            Assert.Equal(revision.ProductID, Convert.ToInt64(active["ProductID"]));
            Assert.Equal(pictureID, Convert.ToInt64(active["PictureID"]));
            // The revision's AverageUnitCost of 20 passes a bound of 20 but not 20.01, so the
            // bound is a minimum that includes equality.
            Assert.Single(lamps(_db.GetAllProducts(true, 20, true)));
            Assert.Empty(lamps(_db.GetAllProducts(true, 20.01m, true)));
        }

        [Fact]
        public void SaveOrder_KeepsOneRowPerOrder_AndBuyerOrdersComeNewestFirstInLocalTime()
        {
            DateTime created = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc);
            OrderType order = new OrderType { OrderID = "DB-1", SellerUserID = "seller", BuyerUserID = "dbbuyer", CreatedTime = created,
                Total = new AmountType { Value = 12.5, currencyID = CurrencyCodeType.USD } };
            MySqlResponseType response;
            _db.SaveOrder(out response, order, SiteCodeType.US, 0, 0);
            order.PaidTime = created.AddHours(1);
            order.PaidTimeSpecified = true;
            // Saving the same OrderID again updates the existing row, so the added paid time turns
            // IsPaid on without a second row appearing.
            _db.SaveOrder(out response, order, SiteCodeType.US, 0, 0);
            _db.SaveOrder(out response, new OrderType { OrderID = "DB-2", SellerUserID = "seller", BuyerUserID = "dbbuyer", CreatedTime = created.AddDays(1) },
                SiteCodeType.US, 0, 0);

            DataTable dt = _db.GetOrderByID("DB-1");
            Assert.Single(dt.Rows);
            Assert.True(Convert.ToBoolean(dt.Rows[0]["IsPaid"]));
            // The double total 12.5 reads back as decimal 12.5, and an order without a shipping
            // address stores DBNull for ShippingAddressID.
            Assert.Equal(12.5m, Convert.ToDecimal(dt.Rows[0]["Total"]));
            Assert.Equal(DBNull.Value, dt.Rows[0]["ShippingAddressID"]);

            DataTable forBuyer = _db.GetOrdersForBuyer("dbbuyer");
            // DB-2 was created a day after DB-1 and comes first, so buyer orders are sorted by
            // CreatedTime descending; DB-3 is saved later and is not yet in this result.
            Assert.Equal(new[] { "DB-2", "DB-1" }, forBuyer.Rows.Cast<DataRow>().Select(r => (string)r["OrderID"]));
            // The UTC creation time reads back in the machine's local time, e.g. 10:00 UTC comes
            // back as 12:00 on a UTC+2 machine.
            Assert.Equal(created.ToLocalTime(), Convert.ToDateTime(forBuyer.Rows[1]["CreatedTime"]));

            // A line whose taxes carry no total is stored all the same.
            OrderType taxed = new OrderType { OrderID = "DB-3", SellerUserID = "seller", BuyerUserID = "dbbuyer", CreatedTime = created,
                TransactionArray = new[] { new TransactionType { OrderLineItemID = "DB3-1", TransactionID = "1", Item = new ItemType { ItemID = "DB3" }, Taxes = new TaxesType() } } };
            Assert.True(_db.SaveOrders(out response, new[] { taxed }, SiteCodeType.US, "seller"));
            // The line is looked up by its OrderLineItemID, proving a transaction row was written
            // for it.
            Assert.Single(_db.GetTransactionByOrderLineItemID("DB3-1").Rows);
        }

        [Fact]
        public void SavePerformanceData_StoresARowForTheRecordAndEachChild()
        {
            // Parent and child share one ReferenceID so the query below finds exactly these two
            // rows; one SavePerformanceData call on the parent must write the child as well.
            PerformanceDataDOType parent = new PerformanceDataDOType(EntityTypeEnum.Sql, EntityNameEnum.SaveOrder);
            parent.ReferenceID = "perf-test";
            parent.StartTime = DateTime.UtcNow;
            parent.ChildrenPerformanceDataDOs.Add(new PerformanceDataDOType(EntityTypeEnum.Sql, EntityNameEnum.InsertPicture) { ReferenceID = "perf-test", StartTime = DateTime.UtcNow });
            _db.SavePerformanceData(parent);

            DataTable dt = _db.ExecuteSelectSQL("SELECT * FROM " + TableNamesEnum.PerformanceData + " WHERE ReferenceID = 'perf-test'");
            // EntityName holds the EntityNameEnum member name; sorting removes any dependence on
            // the order rows come back.
            Assert.Equal(new[] { "InsertPicture", "SaveOrder" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["EntityName"]).OrderBy(n => n));
        }
    }
}
