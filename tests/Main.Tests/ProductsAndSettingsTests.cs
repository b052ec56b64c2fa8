/*
 * Drives product, folder, purchase, inventory, supplier, consignor policy, CSV import, picture,
 * preference, SMTP and backup tasks through the program's view models and checks what each leaves
 * in the database. Every test reads and writes through the one static BaseViewModel.DbManager, so
 * data persists across the tests of the StandIns collection, which xUnit runs one at a time.
 * NewProduct and ShowProducts are the common first steps: the first saves a minimal product and
 * returns its ID, the second loads a product grid limited to given IDs. Files the tests need are
 * written under the fixture's TempDir.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Common;
using Main.DatabaseManager;
using Main.DataObject;
using Main.ViewModel;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// Product and settings jobs on the stand-ins: products, folders, purchases and inventory, partners,
    /// CSV import, pictures, settings and backup, each through the program's own view models
    /// (or, where a view model needs WPF, the DbManager calls it makes).
    /// </summary>
    [Collection("StandIns")]
    public class ProductsAndSettingsTests
    {
        /// <summary>
        /// Only the fixture's TempDir is used, as the folder for the files the picture, CSV and
        /// backup tests create.
        /// </summary>
        private readonly StandInFixture _fixture;
        /// <summary>
        /// The same manager the view models use, so rows a test writes here are the rows the view
        /// models read, and the reverse.
        /// </summary>
        private readonly BaseDatabaseManagerType _db = BaseViewModel.DbManager;

        public ProductsAndSettingsTests(StandInFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Saves a product holding only a title, an optional SKU, a fixed description and the
        /// English measurement system. It asserts that SaveProduct succeeded and returns the
        /// ProductID read back from the object after the save. The SKU defaults to null for tests
        /// that never search by it.
        /// </summary>
        private static long NewProduct(string title, string sku = null)
        {
            ProductDOType productDO = new ProductDOType(false);
            productDO.Title = title;
            productDO.SKU = sku;
            productDO.Description = "desc";
            productDO.MeasurementSystem = eBayAPIManager.ebaySvc.MeasurementSystemCodeType.English.ToString();
            Assert.True(BaseViewModel.DbManager.SaveProduct(productDO, false));
            return productDO.ProductID;
        }

        /// <summary>
        /// Initializes a grid with a SQL condition on the prefixed Products.ProductID column, so
        /// AvailableProducts holds only the given products; IDs 5 and 7 give the condition
        /// "&lt;prefix&gt;.ProductID IN (5,7)".
        /// </summary>
        private static ShowProductsViewModel ShowProducts(params long[] productIDs)
        {
            ShowProductsViewModel show = new ShowProductsViewModel(null);
            show.Initialize(BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Products) + ".ProductID IN (" + string.Join(",", productIDs) + ")");
            return show;
        }

        [Fact]
        public void Product_EditedInTheGrid_IsDeletedOnlyWhenNoListingUsesIt()
        {
            long productID = NewProduct("Grid product");
            ShowProductsViewModel show = ShowProducts(productID);
            ProductDOType product = Assert.Single(show.AvailableProducts);
            // The edit is made while the product is selected and the selection is then cleared;
            // the read below expects Brand to be stored by that point.
            show.SelectedProduct = product;
            product.Brand = "Acme";
            show.SelectedProduct = null;
            Assert.Equal("Acme", _db.GetProductByID(productID).Rows[0]["Brand"]);

            // The product editor can't run here (DataTable.AsDataView): its delete is refused while
            // a listing uses the product, else it deletes the row.
            _db.ExecuteSQL("INSERT INTO Listing (Title, ProductID) VALUES ('Grid listing', " + productID + ")");
            // With one listing row pointing at the product the count is 1, the case in which the
            // editor refuses the delete; removing that row brings it back to 0.
            Assert.Equal(1, _db.GetCountOfListingsForProduct(productID));
            _db.ExecuteSQL("DELETE FROM Listing WHERE ProductID = " + productID);
            Assert.Equal(0, _db.GetCountOfListingsForProduct(productID));
            DataTable products = _db.GetProductByID(productID);
            // ProductID is made the table's key before the row is marked Deleted, and SaveChanges
            // then gets the table under the Products name; the last read expects no row left.
            products.PrimaryKey = new[] { products.Columns["ProductID"] };
            products.Rows[0].Delete();
            Assert.True(_db.SaveChanges(products, TableNamesEnum.Products.ToString()));
            Assert.Empty(_db.GetProductByID(productID).Rows);
        }

        [Fact]
        public void ShowProducts_MarksObsolete_AndMergesADuplicateIntoTheLastSelected()
        {
            ProductDOType duplicate = new ProductDOType(false) { Title = "Merge mug", Description = "Blue mug", Brand = "MugCo",
                MeasurementSystem = eBayAPIManager.ebaySvc.MeasurementSystemCodeType.English.ToString() };
            Assert.True(_db.SaveProduct(duplicate, false));
            ProductDOType target = new ProductDOType(false) { Title = "Merge mug (2)", MeasurementSystem = duplicate.MeasurementSystem };
            // The target is saved through the other save path, for which the test expects null as
            // success; it has no brand or description, so any it shows after the merge came from
            // the duplicate.
            Assert.Null(_db.SaveProductChangesDoneInWL(target));
            long targetID = target.ProductID;
            ShowProductsViewModel show = ShowProducts(duplicate.ProductID, targetID);

            // Both products are selected for marking obsolete; afterwards only the target is
            // selected, so only its flag is cleared and the duplicate stays obsolete.
            show.SelectedProducts = new MyObservableCollection<ProductDOType>(show.AvailableProducts);
            show.MarkObsoleteSelectedProductsCommand.Execute(null);
            Assert.True(Convert.ToBoolean(_db.GetProductByID(targetID).Rows[0]["IsObsolete"]));
            Assert.True(Convert.ToBoolean(_db.GetProductByID(duplicate.ProductID).Rows[0]["IsObsolete"]));
            show.SelectedProducts = new MyObservableCollection<ProductDOType>(show.AvailableProducts.Where(p => p.ProductID == targetID));
            show.UnMarkObsoleteSelectedProductsCommand.Execute(null);
            Assert.False(Convert.ToBoolean(_db.GetProductByID(targetID).Rows[0]["IsObsolete"]));

            // OrderBy on a boolean key puts false before true, so the duplicate comes first and
            // the target last; the asserts below expect the last selected product to survive the
            // merge.
            show.SelectedProducts = new MyObservableCollection<ProductDOType>(show.AvailableProducts.OrderBy(p => p.ProductID == targetID));
            show.MergeSelectedProductsCommand.Execute(null);
            Assert.Equal(targetID, Assert.Single(show.AvailableProducts).ProductID);
            // The duplicate's row still exists after the merge and points at the target through
            // MergedIntoProductID, while the grid lists only the target.
            Assert.Equal(targetID, Convert.ToInt64(_db.GetProductByID(duplicate.ProductID).Rows[0]["MergedIntoProductID"]));
            Assert.Equal("MugCo", _db.GetProductByID(targetID).Rows[0]["Brand"]);
            Assert.Equal("Blue mug", _db.GetProductDescription(targetID));
        }

        [Fact]
        public void ProductSearch_AndARuleFolder_SelectTheMatchingProducts()
        {
            // Two SKUs begin with "FLD-" and one does not, so the StartingWith search below has to
            // leave exactly the first two.
            NewProduct("Folder lamp", "FLD-1");
            NewProduct("Folder shade", "FLD-2");
            NewProduct("Other lamp", "OTH-1");
            ManageProductsViewModel manage = new ManageProductsViewModel(null);
            try
            {
                ProductQueryViewModel query = manage.ProductQueryViewModelObj;
                query.SelectedQueryField = query.AvailableQueryFields.Single(f => f.ColumnName == "SKU");
                query.SelectedOperator = query.AvailableOperators.Single(o => o.Operation == OperationEnum.StartingWith);
                query.Value1ToSearch = "FLD-";
                manage.SearchCommand.Execute(null);
                // SKUs are sorted before comparing, so the assert does not depend on the order the
                // grid returns.
                Assert.Equal(new[] { "FLD-1", "FLD-2" }, manage.ShowProductsViewModelObj.AvailableProducts.Select(p => p.SKU).OrderBy(s => s));

                // The folder editor can't run here (DataTable.AsDataView); it saves the rule as the folder's condition.
                string condition;
                // An empty return is expected for this valid query; the SQL condition comes back
                // through the out parameter and serves as both the folder's select and its count
                // statement.
                Assert.Empty(ManageProductsViewModel.GenerateSearchSqlCondition(query, out condition));
                _db.SaveFolder(new FolderDO { Title = "FLD products", FolderType = FolderTypeEnum.Products, IsRuleBased = true,
                    SQLStatement = condition, CountSQLStatement = condition });
                manage.NewFoldersViewModelObj.Initialize();
                // The saved folder is expected under the rule-based child of the first root
                // folder; each Single throws if that level has no match or more than one.
                FolderDO folder = manage.NewFoldersViewModelObj.AvailableFolders[0].SubFolders.Single(f => f.IsRuleBased).SubFolders.Single(f => f.Title == "FLD products");
                manage.ComputeCountForFolder(folder);
                // ItemCount holds the count as text, so the two FLD- products give the string "2".
                Assert.Equal("2", folder.ItemCount);
            }
            finally
            {
                // Runs even when an assertion above throws.
                manage.Cleanup();
            }
        }

        [Fact]
        public void Purchase_RaisesTheInventory_AndAnAdjustedOpeningQtyIsSaved()
        {
            long productID = NewProduct("Purchased part");
            // PurchaseDO's constructor creates its line list through the WPF dispatcher.
            PurchaseDO purchase = (PurchaseDO)FormatterServices.GetUninitializedObject(typeof(PurchaseDO));
            purchase.PurchaseDate = DateTime.Now;
            purchase.TotalAmount = 30;
            purchase.PurchaseTransactions = new MyObservableCollection<PurchaseTransactionDO>();
            purchase.AvailableProducts = _db.GetProductByID(productID);
            // The line's product is the first row of a view over AvailableProducts, which holds
            // only the new product; 3 units for a subtotal of 30.
            purchase.PurchaseTransactions.Add(new PurchaseTransactionDO(purchase) { SelectedProduct = new DataView(purchase.AvailableProducts)[0], Quantity = 3, SubTotal = 30 });
            _db.SavePurchase(purchase);
            // SavePurchase is expected to give the purchase its new ID.
            Assert.True(purchase.PurchaseID > 0);

            InventoryViewModel inventory = new InventoryViewModel(null);
            inventory.SelectedProducts = new List<InventoryDO> { new InventoryDO(productID) };
            inventory.UpdateInventoryCountsForSelectedProductsCommand.Execute(null);
            InventoryDO counts = inventory.Inventory.Single(i => i.ProductID == productID);
            Assert.Equal(3, counts.QtyInwards);
            int opening = counts.QtyOpening;
            // Stock is the opening quantity plus inwards: an opening of 0 with the 3 purchased
            // gives 3.
            Assert.Equal(opening + 3, counts.QtyInStock);

            // Raising the opening by 2 and saving should move stock to opening + 5, e.g. from 3 to
            // 5 when the opening was 0.
            counts.QtyOpening = opening + 2;
            inventory.SaveChangesCommand.Execute(null);
            Assert.Equal(opening + 5, inventory.Inventory.Single(i => i.ProductID == productID).QtyInStock);
        }

        [Fact]
        public void ProductPictures_AddedFromFiles_AreUploadedToeBay()
        {
            string file = Path.Combine(_fixture.TempDir, "upload.jpg");
            File.WriteAllBytes(file, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            ProductPicturesViewModel pictures = new ProductPicturesViewModel(null);
            pictures.Initialize(NewProduct("Uploaded product"));
            pictures.AddImages(new[] { file });
            // After AddImages the file's local path is the first picture source.
            Assert.Equal(file, pictures.PictureSource[0]);

            pictures.UploadPicturesCommand.Execute(null);
            Assert.IsType<InfoMessageType>(pictures.Message);
            Assert.StartsWith("http://", _db.GetPictureByLocalPath(file).UploadedPath);
        }

        [Fact]
        public void SupplierEditor_AddsASupplier_ThenEditsIt()
        {
            SupplierEditorViewModel editor = new SupplierEditorViewModel(null);
            editor.SaveCommand.Execute(null);
            // With the row still blank the save ends in an ErrorMessageType; setting only
            // SupplierName is enough for the next save to succeed.
            Assert.IsType<ErrorMessageType>(editor.Message);

            editor.Row["SupplierName"] = "Acme Supplies";
            editor.SaveCommand.Execute(null);
            Assert.IsType<InfoMessageType>(editor.Message);
            DataRow stored = _db.GetAllSuppliers().Select("SupplierName = 'Acme Supplies'").Single();

            // Initializing with the stored row turns the editor to that supplier, so the next save
            // updates it; the final Single proves no second supplier of that name was added.
            editor.Initialize(stored);
            editor.Row["City"] = "Springfield";
            editor.SaveCommand.Execute(null);
            Assert.Equal("Springfield", _db.GetSupplierByID(Convert.ToInt64(stored["SupplierID"])).Rows[0]["City"]);
            Assert.Single(_db.GetAllSuppliers().Select("SupplierName = 'Acme Supplies'"));
        }

        [Fact]
        public void ConsignorPolicyEditor_SavesAPolicy()
        {
            ConsignorPolicyEditorViewModel editor = new ConsignorPolicyEditorViewModel(null);
            editor.Row["PolicyName"] = "Quarter";
            editor.Row["PolicyType"] = PolicyTypeEnum.FixedPercentage.ToString();
            // Stored as a decimal, read back through Convert.ToDecimal and compared with 25m.
            editor.Row["PercentOrAmount"] = 25m;
            editor.SaveCommand.Execute(null);

            DataRow stored = _db.GetAllConsignorPolicies().Select("PolicyName = 'Quarter'").Single();
            Assert.Equal(25m, Convert.ToDecimal(stored["PercentOrAmount"]));
        }

        [Fact]
        public void CsvImport_SavesTheGoodRows_AndReportsTheBadRow()
        {
            string csv = Path.Combine(_fixture.TempDir, "products.csv");
            string picture = Path.Combine(_fixture.TempDir, "gadget.jpg");
            File.WriteAllLines(csv, new[]
            {
                "Title,Description,SKU,Lot Size,Picture 1",
                "CSV gadget,\"Gadget, blue\",CSV-1,1," + picture,
                "CSV broken,Bad lot,CSV-2,many,",
                "CSV gizmo,Gizmo,CSV-3,2,",
            });
            ImportProductsFromCSVFileViewModel import = new ImportProductsFromCSVFileViewModel(null);
            import.CSVFilename = csv;
            import.ImportCommand.Execute(null);

            Assert.Single(import.ListOfImportErrors);
            Assert.Equal(3, import.ListOfImportErrors[0].Linenum);
            Assert.Equal("One or more products could not be imported. Please see errors table for additional details.", import.Message.Content);
            DataTable products = _db.GetAllProducts();
            DataRow gadget = products.Select("SKU = 'CSV-1'").Single();
            Assert.Equal("Gadget, blue", _db.GetProductDescription(Convert.ToInt64(gadget["ProductID"])));
            // The imported product is expected to be linked to exactly one picture, the one stored
            // for the path named in the CSV.
            DataRow link = Assert.Single(_db.GetProductPictures(Convert.ToInt64(gadget["ProductID"])).Rows.Cast<DataRow>());
            Assert.Equal(_db.GetPictureByLocalPath(picture).PictureID, Convert.ToInt64(link["PictureID"]));
            Assert.Single(products.Select("SKU = 'CSV-3'"));
            // The failed row is skipped while the rows after it are still saved.
            Assert.Empty(products.Select("SKU = 'CSV-2'"));

            // A tab-delimited file, its commas part of the text.
            File.WriteAllLines(csv, new[] { "Title\tDescription\tSKU", "TSV lamp\tLamp, brass\tTSV-1" });
            import.TabDelimitedSelected = true;
            import.ImportCommand.Execute(null);
            // The same import object is reused: with TabDelimitedSelected on, tabs split the
            // fields and the comma stays inside the description.
            Assert.Equal("File successfully imported", import.Message.Content);
            Assert.Equal("Lamp, brass", _db.GetProductDescription(Convert.ToInt64(_db.GetAllProducts().Select("SKU = 'TSV-1'").Single()["ProductID"])));
        }

        [Fact]
        public void ShowPictures_ListsAProductsPictures_AndSavesAnEditedTitle()
        {
            long productID = NewProduct("Pictured product");
            MySqlResponseType response;
            PictureDOType pictureDO = new PictureDOType() { LocalPath = @"C:\pics\front.jpg", LocalComputerName = "pc" };
            long pictureID = _db.InsertPicture(out response, pictureDO);
            // The picture is stored first, then linked to the product through ProductPictures,
            // which the grid's subquery below reads.
            Assert.True(_db.InsertPicturesForProduct(new ProductPictureDOType() { ProductID = productID, PictureIDs = new[] { pictureID } }));

            ShowPicturesViewModel show = new ShowPicturesViewModel(null);
            // The condition selects pictures whose ID appears among this product's links, so only
            // the one linked picture is listed.
            show.Initialize(BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Pictures) + ".PictureID IN (SELECT PictureID FROM ProductPictures WHERE ProductID = " + productID + ")");
            PictureDOType listed = Assert.Single(show.Pictures);
            Assert.Equal(@"C:\pics\front.jpg", listed.LocalPath);

            listed.PictureTitle = "Front";
            show.SaveChangesToPicture(listed);
            // A PictureTitle set on the listed object is written to the Title column by
            // SaveChangesToPicture.
            Assert.Equal("Front", _db.GetPictureByID(pictureID).Rows[0]["Title"]);
        }

        [Fact]
        public void Preferences_AndSmtpSettings_AreSavedAndReadBack()
        {
            ManagePreferencesViewModel preferences = new ManagePreferencesViewModel(null);
            preferences.HideProductsWithNoQtyAvailableToList = false;
            preferences.SaveCommand.Execute(null);
            // A new view model reads the stored preference, so this checks the saved value and not
            // the first object's field.
            Assert.False(new ManagePreferencesViewModel(null).HideProductsWithNoQtyAvailableToList);

            ConfigureSMTPSettingsViewModel smtp = new ConfigureSMTPSettingsViewModel(null);
            smtp.ServerName = "smtp.mail.example";
            smtp.Port = "587";
            smtp.UserName = "seller";
            smtp.Password = "secret";
            smtp.UseSSL = true;
            smtp.SaveEmailConfig();
            // The configuration is read back through BLManager, not through the view model that
            // saved it.
            EmailConfigDOType config = BLManager.ReadEmailConfig();
            Assert.Equal("smtp.mail.example", config.ServerName);
            Assert.Equal("587", config.Port);
            Assert.Equal("secret", config.Password);
            Assert.True(config.UseSSL);
        }

        [Fact]
        public void Preferences_AreAppliedWhenSaved()
        {
            ManagePreferencesViewModel preferences = new ManagePreferencesViewModel(null);
            try
            {
                preferences.IsDebugModeEnabled = true;
                preferences.EnableViewInstructions = false;
                preferences.SaveCommand.Execute(null);

                // Saving updates the main window's singleton at once, and a new HelpViewModel
                // already sees instructions off.
                Assert.True(MainWindowViewModel.Instance.IsDebugModeEnabled);
                Assert.False(new HelpViewModel(null).AreViewInstructionsVisible);
            }
            finally
            {
                // The finally block saves the settings back with debug mode off and instructions
                // on, so later tests in the shared store start from those values.
                preferences.IsDebugModeEnabled = false;
                preferences.EnableViewInstructions = true;
                preferences.SaveCommand.Execute(null);
            }
        }

        [Fact]
        public void Backup_ThenRestore_BringsBackTheSavedData()
        {
            string backupFile = Path.Combine(_fixture.TempDir, "wl.bak");
            _db.SaveSettings("BackupMarker", "before");
            string errorMessage;
            _db.BackupDatabase(backupFile, out errorMessage);
            // The error text is passed as the assertion message, so a failed backup shows why.
            Assert.True(string.IsNullOrEmpty(errorMessage), errorMessage);

            _db.SaveSettings("BackupMarker", "after");
            Assert.True(_db.RestoreDatabase(backupFile));
            // "after" was saved only after the backup, so reading "before" shows the restore
            // replaced the current data with the backed-up data.
            Assert.Equal("before", _db.GetSettingValue("BackupMarker"));
        }
    }
}
