using System;
using System.Data;
using System.IO;
using System.Linq;
using Common;
using Main.DatabaseManager;
using Main.DataObject;
using Main.ViewModel;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// Issue 10's jobs on the stand-ins: partners, CSV import, pictures, settings and
    /// backup, each through the program's own view models.
    /// </summary>
    [Collection("StandIns")]
    public class ProductsAndSettingsTests
    {
        private readonly StandInFixture _fixture;
        private readonly BaseDatabaseManagerType _db = BaseViewModel.DbManager;

        public ProductsAndSettingsTests(StandInFixture fixture)
        {
            _fixture = fixture;
        }

        private static long NewProduct(string title)
        {
            ProductDOType productDO = new ProductDOType(false);
            productDO.Title = title;
            productDO.Description = "desc";
            productDO.MeasurementSystem = eBayAPIManager.ebaySvc.MeasurementSystemCodeType.English.ToString();
            Assert.True(BaseViewModel.DbManager.SaveProduct(productDO, false));
            return productDO.ProductID;
        }

        [Fact]
        public void SupplierEditor_AddsASupplier_ThenEditsIt()
        {
            SupplierEditorViewModel editor = new SupplierEditorViewModel(null);
            editor.SaveCommand.Execute(null);
            Assert.IsType<ErrorMessageType>(editor.Message);

            editor.Row["SupplierName"] = "Acme Supplies";
            editor.SaveCommand.Execute(null);
            Assert.IsType<InfoMessageType>(editor.Message);
            DataRow stored = _db.GetAllSuppliers().Select("SupplierName = 'Acme Supplies'").Single();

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
            editor.Row["PercentOrAmount"] = 25m;
            editor.SaveCommand.Execute(null);

            DataRow stored = _db.GetAllConsignorPolicies().Select("PolicyName = 'Quarter'").Single();
            Assert.Equal(25m, Convert.ToDecimal(stored["PercentOrAmount"]));
        }

        [Fact]
        public void CsvImport_SavesTheGoodRows_AndReportsTheBadRow()
        {
            string csv = Path.Combine(_fixture.TempDir, "products.csv");
            File.WriteAllLines(csv, new[]
            {
                "Title,Description,SKU,Lot Size",
                "CSV gadget,\"Gadget, blue\",CSV-1,1",
                "CSV broken,Bad lot,CSV-2,many",
                "CSV gizmo,Gizmo,CSV-3,2",
            });
            ImportProductsFromCSVFileViewModel import = new ImportProductsFromCSVFileViewModel(null);
            import.CSVFilename = csv;
            import.ImportCommand.Execute(null);

            Assert.Single(import.ListOfImportErrors);
            Assert.Equal(3, import.ListOfImportErrors[0].Linenum);
            DataTable products = _db.GetAllProducts();
            DataRow gadget = products.Select("SKU = 'CSV-1'").Single();
            Assert.Equal("Gadget, blue", _db.GetProductDescription(Convert.ToInt64(gadget["ProductID"])));
            Assert.Single(products.Select("SKU = 'CSV-3'"));
            Assert.Empty(products.Select("SKU = 'CSV-2'"));
        }

        [Fact]
        public void ShowPictures_ListsAProductsPictures_AndSavesAnEditedTitle()
        {
            long productID = NewProduct("Pictured product");
            MySqlResponseType response;
            PictureDOType pictureDO = new PictureDOType() { LocalPath = @"C:\pics\front.jpg", LocalComputerName = "pc" };
            long pictureID = _db.InsertPicture(out response, pictureDO);
            Assert.True(_db.InsertPicturesForProduct(new ProductPictureDOType() { ProductID = productID, PictureIDs = new[] { pictureID } }));

            ShowPicturesViewModel show = new ShowPicturesViewModel(null);
            show.Initialize(BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Pictures) + ".PictureID IN (SELECT PictureID FROM ProductPictures WHERE ProductID = " + productID + ")");
            PictureDOType listed = Assert.Single(show.Pictures);
            Assert.Equal(@"C:\pics\front.jpg", listed.LocalPath);

            listed.PictureTitle = "Front";
            show.SaveChangesToPicture(listed);
            Assert.Equal("Front", _db.GetPictureByID(pictureID).Rows[0]["Title"]);
        }

        [Fact]
        public void Preferences_AndSmtpSettings_AreSavedAndReadBack()
        {
            ManagePreferencesViewModel preferences = new ManagePreferencesViewModel(null);
            preferences.HideProductsWithNoQtyAvailableToList = false;
            preferences.SaveCommand.Execute(null);
            Assert.False(new ManagePreferencesViewModel(null).HideProductsWithNoQtyAvailableToList);

            ConfigureSMTPSettingsViewModel smtp = new ConfigureSMTPSettingsViewModel(null);
            smtp.ServerName = "smtp.mail.example";
            smtp.Port = "587";
            smtp.UserName = "seller";
            smtp.Password = "secret";
            smtp.UseSSL = true;
            smtp.SaveEmailConfig();
            EmailConfigDOType config = BLManager.ReadEmailConfig();
            Assert.Equal("smtp.mail.example", config.ServerName);
            Assert.Equal("587", config.Port);
            Assert.Equal("secret", config.Password);
            Assert.True(config.UseSSL);
        }

        [Fact]
        public void Backup_ThenRestore_BringsBackTheSavedData()
        {
            string backupFile = Path.Combine(_fixture.TempDir, "wl.bak");
            _db.SaveSettings("BackupMarker", "before");
            string errorMessage;
            _db.BackupDatabase(backupFile, out errorMessage);
            Assert.True(string.IsNullOrEmpty(errorMessage), errorMessage);

            _db.SaveSettings("BackupMarker", "after");
            Assert.True(_db.RestoreDatabase(backupFile));
            Assert.Equal("before", _db.GetSettingValue("BackupMarker"));
        }
    }
}
