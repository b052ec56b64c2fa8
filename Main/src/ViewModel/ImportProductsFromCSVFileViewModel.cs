/*
 * Imports products from a delimited text file chosen by the user, one product per data row. Import
 * opens a GenericParser on CSVFilename with the delimiter chosen by the CSV/tab toggles and the
 * TextQualifier, and checks the header for the mandatory columns when the first row is read. For
 * each row it builds a product through CreateProductDataObject, saves it through DbManager, and
 * links any picture cells through a ProductPicturesViewModel and SaveProductPictures. A failing
 * row does not stop the run: its problem is added to ListOfImportErrors with its file row number,
 * and the final Message reports success or points to that table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using Common;
using GenericParsing;
using Main.DataObject;
using Main.DatabaseManager;
using Main.Helper;
using eBayAPIManager.ebaySvc;
using MeasurementSystemCodeType = Common.MeasurementSystemCodeType;

namespace Main.ViewModel
{
    public class ImportProductsFromCSVFileViewModel : BaseViewModel
    {
        /// <summary>
        /// Most optional fields accept two header spellings, with and without a space;
        /// CreateProductDataObject reads one first and falls back to the other only when the first
        /// gives a blank or missing value.
        /// </summary>
        public const string COL_NM_TITLE = "Title";
        public const string COL_NM_SUB_TITLE = "Sub Title";
        public const string COL_NM_SUBTITLE = "SubTitle";
        public const string COL_NM_DESCRIPTION = "Description";
        public const string COL_NM_CONDITION_DESCRIPTION = "Condition Description";
        public const string COL_NM_CONDITIONDESCRIPTION = "ConditionDescription";
        public const string COL_NM_LOT_SIZE = "Lot Size";
        public const string COL_NM_LOTSIZE = "LotSize";
        public const string COL_NM_MEASUREMENT_SYSTEM = "Measurement System";
        public const string COL_NM_MEASUREMENTSYSTEM = "MeasurementSystem";
        public const string COL_NM_PACKAGE_LENGTH = "Package Length";
        public const string COL_NM_PACKAGELENGTH = "PackageLength";
        public const string COL_NM_PACKAGE_WIDTH = "Package Width";
        public const string COL_NM_PACKAGEWIDTH = "PackageWidth";
        public const string COL_NM_PACKAGE_HEIGHT = "Package Height";
        public const string COL_NM_PACKAGEHEIGHT = "PackageHeight";
        public const string COL_NM_WEIGHT_MAJOR = "Weight Major";
        public const string COL_NM_WEIGHTMAJOR = "WeightMajor";
        public const string COL_NM_WEIGHT_MINOR = "Weight Minor";
        public const string COL_NM_WEIGHTMINOR = "WeightMinor";
        public const string COL_NM_UPC = "UPC";
        public const string COL_NM_ISBN = "ISBN";
        public const string COL_NM_ISBN_13 = "ISBN_13";
        public const string COL_NM_EAN = "EAN";
        public const string COL_NM_BRAND = "Brand";
        public const string COL_NM_MPN = "MPN";
        public const string COL_NM_TRACK_INVENTORY = "Track Inventory";
        public const string COL_NM_TRACKINVENTORY = "TrackInventory";
        public const string COL_NM_SKU = "SKU";
        public const string COL_NM_OPENING_QTY = "Opening Qty";
        public const string COL_NM_OPENINGQTY = "OpeningQty";
        public const string COL_NM_STORAGE_LOCATION_BIN = "Storage Location Bin";
        public const string COL_NM_STORAGELOCATIONBIN = "StorageLocationBin";
        /// <summary>
        /// Base name for the picture columns; CreateProductPictureDataObject appends a space and a
        /// number from 1 to 12, so the headers read are "Picture 1" to "Picture 12".
        /// </summary>
        public const string COL_NM_PICTURE = "Picture";

        #region Constructors ---------------------------------------------------------------------
        /// <summary>
        /// Setting CSVSelected runs its setter, which clears the tab option and stores a comma
        /// delimiter, so an import with no user choice reads comma-separated text with double-quote
        /// qualified fields.
        /// </summary>
        public ImportProductsFromCSVFileViewModel(BaseViewModel owner)
            : base(owner)
        {
            //Initialization stuff
            Header = "Import Products from CSV File";
            CSVSelected = true;
            TextQualifier = '"';
        } 
        #endregion

        #region Commands -------------------------------------------------------------------------
        private RelayCommand _downloadSampleFileCommand;
        /// <summary>
        /// The command is created on first access and reused after that, so bindings always get the
        /// same instance; ImportCommand below works the same way.
        /// </summary>
        public RelayCommand DownloadSampleFileCommand
        {
            get {
                if (_downloadSampleFileCommand == null)
                    _downloadSampleFileCommand = new RelayCommand(param => DownloadSampleFile());

                return _downloadSampleFileCommand;
            }
        }

        private RelayCommand _importCommand;
        public RelayCommand ImportCommand
        {
            get {
                if (_importCommand == null)
                    _importCommand = new RelayCommand(param => Import());

                return _importCommand;
            }
        } 
        #endregion

        #region Properties -----------------------------------------------------------------------
        private string _csvFilename;
        public string CSVFilename
        {
            get { return _csvFilename; }
            set { SetNotifyingProperty(() => CSVFilename, ref _csvFilename, value); }
        }

        private bool _csvSelected;
        public bool CSVSelected
        {
            get { return _csvSelected; }
            // CSVSelected and TabDelimitedSelected act as a radio pair: turning one on turns the
            // other off and stores its delimiter in _columnDelimiter. Turning one off changes
            // neither the other flag nor the delimiter, so the last chosen delimiter stays in
            // effect.
            set {
                SetNotifyingProperty(() => CSVSelected, ref _csvSelected, value);
                if (value) {
                    TabDelimitedSelected = false;
                    _columnDelimiter = ",";
                }
            }
        }

        private bool _tabDelimitedSelected;
        public bool TabDelimitedSelected
        {
            get { return _tabDelimitedSelected; }
            set {
                SetNotifyingProperty(() => TabDelimitedSelected, ref _tabDelimitedSelected, value);
                if (value) {
                    // This re-enters CSVSelected's setter with false, which does not touch
                    // TabDelimitedSelected again, so the mutual update stops after one step.
                    CSVSelected = false;
                    _columnDelimiter = "\t";
                }
            }
        }

        private char? _textQualifier;
        /// <summary>
        /// Passed unchanged to the parser's TextQualifier when Import runs; the constructor starts
        /// it at a double quote.
        /// </summary>
        public char? TextQualifier
        {
            get { return _textQualifier; }
            set { SetNotifyingProperty(() => TextQualifier, ref _textQualifier, value); }
        }

        private List<ImportErrorData> listOfImportErrors = null;
        /// <summary>
        /// Import writes the backing field directly while rows are processed, so bindings are
        /// notified once after the loop rather than on each error.
        /// </summary>
        public List<ImportErrorData> ListOfImportErrors
        {
            get { return listOfImportErrors; }
            set { SetNotifyingProperty(() => ListOfImportErrors, ref listOfImportErrors, value); }
        }
        #endregion

        #region Command methods ------------------------------------------------------------------
        private void DownloadSampleFile()
        {
            // The address is a web-root constant plus the template path; Process.Start hands it to
            // the shell, which opens it with the default handler for that kind of address.
            Process.Start(MainNonUIConstantsType.WL_WEB_ROOT_ADDR + "TemplateImportFiles/Products.csv");
        }
        #endregion

        #region Non-command methods --------------------------------------------------------------
        /// <summary>
        /// Set only by the CSV/tab setters; Import uses just its first character and leaves the
        /// parser's own delimiter in place when it is null or empty.
        /// </summary>
        private string _columnDelimiter;
        private void Import()
        {
            Message = new InfoMessageType("Importing. Please stand by...");

            int totalRows = 0;
            int errorRows = 0;
            // Each run starts a new error list, so errors from an earlier import are dropped.
            listOfImportErrors = new List<ImportErrorData>();

            using (GenericParser parser = new GenericParser()) {
                parser.SetDataSource(CSVFilename);
                if (!string.IsNullOrEmpty(_columnDelimiter)) {
                    parser.ColumnDelimiter = _columnDelimiter.ToCharArray()[0];
                }
                // With FirstRowHasHeader set, the header line becomes the column names, so the
                // first Read already returns the first data row and cells can be looked up by
                // header text.
                parser.FirstRowHasHeader = true;
                parser.MaxBufferSize = 4096;
                parser.TextQualifier = TextQualifier;
                parser.FirstRowSetsExpectedColumnCount = true;
                bool isFirstRow = true;
                bool isValidFile = false;

                while (parser.Read()) {
                    // The header check runs once, on the first data row. A file with a header and
                    // no data rows never reaches it and, with zero errors, is reported as
                    // successfully imported.
                    if (isFirstRow) {
                        isFirstRow = false;
                        isValidFile = ConfirmIfAllMandatoryColumnsExist(parser);
                        if (!isValidFile) {
                            // Counting an error and setting an ErrorMessageType keeps this
                            // missing-columns message at the end, because the closing branch
                            // replaces only messages that are not already errors.
                            errorRows++;
                            Message = new ErrorMessageType("The CSV file does not have all the required columns");
                            break;
                        }
                    }

                    totalRows++;

                    try {
                        string errorMessage = string.Empty;
                        // A null result means validation failed, and errorMessage holds the
                        // reason.
                        ProductDOType dataObj = CreateProductDataObject(parser, out errorMessage);
                        if (dataObj != null) {
                            // When the save returns false, the loop moves to the next row without
                            // processing that row's pictures.
                            if (!DbManager.SaveProduct(dataObj, false, null, null))
                                continue;

                            // Process pictures
                            ProductPictureDOType ProductPictureDOObj = CreateProductPictureDataObject(parser, dataObj.ProductID);
                            // Pictures are handled only after the product save, using the
                            // ProductID the product object holds at that point; a row with no
                            // picture cells gets null and skips this step.
                            if (ProductPictureDOObj != null) {
                                ProductPicturesViewModel ProductPicturesViewModelObj = new ProductPicturesViewModel(this);
                                ProductPicturesViewModelObj.AddImages(ProductPictureDOObj.LocalPaths);

                                // A picture failure is recorded against the row, but the product
                                // saved above stays saved.
                                if (SaveProductPictures(ProductPicturesViewModelObj, dataObj.ProductID) == false) {
                                    listOfImportErrors.Add(new ImportErrorData(parser.FileRowNumber, "One or more pictures could not be saved"));
                                }
                            }
                        } else {
                            listOfImportErrors.Add(new ImportErrorData(parser.FileRowNumber, errorMessage));
                        }
                    }
                    catch (Exception ex) {
                        // Any exception thrown while building, saving or linking pictures for one
                        // row is recorded with that row's file number, and the loop goes on to the
                        // next row.
                        listOfImportErrors.Add(new ImportErrorData(parser.FileRowNumber, ex.Message));
                    }

                    // Recomputed from the list after every row, so it equals the number of
                    // recorded errors; for example, 10 data rows with 2 rejected leave it at 2.
                    errorRows = ListOfImportErrors.Count;
                }//End while
            }

            // Enable the ListOfErrors one last time to make sure it is visible as needed
            OnPropertyChanged("ListOfImportErrors");

            // Zero errors gives the success message. Otherwise an error message already set (the
            // missing-columns case) is kept, and any other message is replaced by the generic
            // pointer to the errors table.
            if (errorRows == 0) {
                Message = new InfoMessageType("File successfully imported");
            }else if (!(Message is ErrorMessageType)) {
                Message = new ErrorMessageType("One or more products could not be imported. Please see errors table for additional details.");
            }
        }

        /// <summary>
        /// Makes the product's picture links in the database match the pictures held by the view
        /// model. The IDs from GetPictures form a set. Each existing link whose ID is in the set is
        /// kept and taken out of the set; every other link is marked deleted; the IDs left over get
        /// new link rows, and the whole table is written with one SaveChanges call. Example:
        /// view-model IDs {5, 7} and existing links {7, 9} keep 7, delete 9 and add 5. If
        /// GetPictures returns null, nothing is written and the result is true.
        /// </summary>
        private bool SaveProductPictures(ProductPicturesViewModel ProductPicturesViewModelObj, long newProductID)
        {
            bool ret = true;

            DataTable dtAllChangesInPictures = ProductPicturesViewModelObj.GetPictures();
            if (dtAllChangesInPictures != null) {
                HashSet<long> insertedPictureIDs = new HashSet<long>();
                foreach (var r in dtAllChangesInPictures.Rows) {
                    DataRow row = (DataRow)r;
                    // A PictureID that is null or not a long makes the as-cast yield null and the
                    // cast to long throw; in Import that exception becomes the row's error.
                    insertedPictureIDs.Add((long)(row["PictureID"] as long?));
                }

                // check if any other existing pictures need to be deleted
                DataTable dtAllProductPictures = DbManager.GetProductPictures(newProductID, null, null);
                foreach (var r in dtAllProductPictures.Rows) {
                    DataRow row = (DataRow)r;
                    long pictureID = (long)(row["PictureID"] as long?);
                    if (insertedPictureIDs.Contains(pictureID)) {
                        //pictures already exist in db
                        insertedPictureIDs.Remove(pictureID);
                    }
                    else {
                        // Links not in the new set are only marked with Delete here; the removal
                        // reaches the database through the SaveChanges call below.
                        row.Delete();
                    }
                }

                // insertedPictureIDs contains all pictures which need to added to the database
                foreach (var pictureID in insertedPictureIDs) {
                    long theID = pictureID;
                    // New link rows carry only the product and picture IDs.
                    DataRow row = dtAllProductPictures.NewRow();
                    row["ProductID"] = newProductID;
                    row["PictureID"] = theID;
                    dtAllProductPictures.Rows.Add(row);
                }

                // One call applies both the deletions and the additions, and its result is what
                // this method returns.
                ret = DbManager.SaveChanges(dtAllProductPictures, TableNamesEnum.ProductPictures.ToString(), null, null, "");
            }

            return ret;
        }
        
        /// <summary>
        /// Builds a product from the current row and stops at the first problem, returning null
        /// with errorMessage set to a fixed text or to a conversion exception's message. For text
        /// fields with two spellings, the second is read when the first is blank. For numeric and
        /// boolean fields, the second is read only when the first gave no value without a
        /// conversion error. Title must not be blank, lot size, dimensions and weights must not be
        /// negative, and the measurement system defaults to English.
        /// </summary>
        private ProductDOType CreateProductDataObject(GenericParser parser, out string errorMessage)
        {
            errorMessage = string.Empty;
            ProductDOType dataObj = new ProductDOType(false);

            // Create the data object with the given column values
            dataObj.Title = this.GetValue(parser, COL_NM_TITLE);
            if (string.IsNullOrWhiteSpace(dataObj.Title)) {
                errorMessage = "Title must be entered";
                return null;
            }

            // SubTitle reads the compact spelling first; the other paired text fields read the
            // spaced one first.
            dataObj.SubTitle = this.GetValue(parser, COL_NM_SUBTITLE);
            if (string.IsNullOrWhiteSpace(dataObj.SubTitle)) {
                dataObj.SubTitle = this.GetValue(parser, COL_NM_SUB_TITLE);
            }

            dataObj.Description = this.GetValue(parser, COL_NM_DESCRIPTION);

            dataObj.ConditionDescription = this.GetValue(parser, COL_NM_CONDITION_DESCRIPTION);
            if (string.IsNullOrWhiteSpace(dataObj.ConditionDescription)) {
                dataObj.ConditionDescription = this.GetValue(parser, COL_NM_CONDITIONDESCRIPTION);
            }

            // Each numeric helper resets errorMessage, so a non-empty message means the cell held
            // text that did not convert, such as "ten" or "2.5" for an integer. A blank cell gives
            // null with no message and leads to the fallback column.
            dataObj.LotSize = this.GetValueAsInt(parser, COL_NM_LOT_SIZE, out errorMessage);
            if (!string.IsNullOrWhiteSpace(errorMessage)) {
                return null;
            }
            if (!dataObj.LotSize.HasValue) {
                dataObj.LotSize = this.GetValueAsInt(parser, COL_NM_LOTSIZE, out errorMessage);
                if (!string.IsNullOrWhiteSpace(errorMessage)) {
                    return null;
                }
            }

            if (dataObj.LotSize.HasValue) {
                // Zero is accepted; only values below zero reject the row.
                if (dataObj.LotSize.Value < 0) {
                    errorMessage = "Lot size can not be negative";
                    return null;
                }
            }

            dataObj.MeasurementSystem = this.GetValue(parser, COL_NM_MEASUREMENT_SYSTEM);
            if (string.IsNullOrWhiteSpace(dataObj.MeasurementSystem)) {
                dataObj.MeasurementSystem = this.GetValue(parser, COL_NM_MEASUREMENTSYSTEM);
            }

            // A blank or absent value becomes English. Any other value must equal an enum name
            // exactly, so "metric" in lower case rejects the row.
            if (string.IsNullOrWhiteSpace(dataObj.MeasurementSystem)) {
                dataObj.MeasurementSystem = MeasurementSystemCodeType.English.ToString();
            }
            else {
                if (dataObj.MeasurementSystem != MeasurementSystemCodeType.English.ToString() &&
                    dataObj.MeasurementSystem != MeasurementSystemCodeType.Metric.ToString()) {
                    errorMessage = "Measurement system must be one of Metric or English";
                    return null;
                }
            }

            // Each dimension and weight goes through the same steps: spaced column, compact column
            // when that is blank, then the negative check. Convert.ToDecimal uses the current
            // culture, so the decimal separator accepted depends on the machine's settings.
            dataObj.MappedPackageLength = this.GetValueAsDecimal(parser, COL_NM_PACKAGE_LENGTH, out errorMessage);
            if (!string.IsNullOrWhiteSpace(errorMessage)) {
                return null;
            }

            if (!dataObj.MappedPackageLength.HasValue) {
                dataObj.MappedPackageLength = this.GetValueAsDecimal(parser, COL_NM_PACKAGELENGTH, out errorMessage);
                if (!string.IsNullOrWhiteSpace(errorMessage)) {
                    return null;
                }
            }

            if (dataObj.MappedPackageLength.HasValue && dataObj.MappedPackageLength < 0) {
                errorMessage = "Package length can not be negative";
                return null;
            }

            dataObj.MappedPackageWidth = this.GetValueAsDecimal(parser, COL_NM_PACKAGE_WIDTH, out errorMessage);
            if (!string.IsNullOrWhiteSpace(errorMessage)) {
                return null;
            }

            if (!dataObj.MappedPackageWidth.HasValue) {
                dataObj.MappedPackageWidth = this.GetValueAsDecimal(parser, COL_NM_PACKAGEWIDTH, out errorMessage);
                if (!string.IsNullOrWhiteSpace(errorMessage)) {
                    return null;
                }
            }

            if (dataObj.MappedPackageWidth.HasValue && dataObj.MappedPackageWidth < 0) {
                errorMessage = "Package width can not be negative";
                return null;
            }

            dataObj.MappedPackageHeight = this.GetValueAsDecimal(parser, COL_NM_PACKAGE_HEIGHT, out errorMessage);
            if (!string.IsNullOrWhiteSpace(errorMessage)) {
                return null;
            }

            if (!dataObj.MappedPackageHeight.HasValue) {
                dataObj.MappedPackageHeight = this.GetValueAsDecimal(parser, COL_NM_PACKAGEHEIGHT, out errorMessage);
                if (!string.IsNullOrWhiteSpace(errorMessage)) {
                    return null;
                }
            }

            if (dataObj.MappedPackageHeight.HasValue && dataObj.MappedPackageHeight < 0) {
                errorMessage = "Package height can not be negative";
                return null;
            }

            dataObj.MappedWeightMajor = this.GetValueAsDecimal(parser, COL_NM_WEIGHT_MAJOR, out errorMessage);
            if (!string.IsNullOrWhiteSpace(errorMessage)) {
                return null;
            }

            if (!dataObj.MappedWeightMajor.HasValue) {
                dataObj.MappedWeightMajor = this.GetValueAsDecimal(parser, COL_NM_WEIGHTMAJOR, out errorMessage);
                if (!string.IsNullOrWhiteSpace(errorMessage)) {
                    return null;
                }
            }

            if (dataObj.MappedWeightMajor.HasValue && dataObj.MappedWeightMajor < 0) {
                errorMessage = "Package weight major can not be negative";
                return null;
            }

            dataObj.MappedWeightMinor = this.GetValueAsDecimal(parser, COL_NM_WEIGHT_MINOR, out errorMessage);
            if (!string.IsNullOrWhiteSpace(errorMessage)) {
                return null;
            }

            if (!dataObj.MappedWeightMinor.HasValue) {
                dataObj.MappedWeightMinor = this.GetValueAsDecimal(parser, COL_NM_WEIGHTMINOR, out errorMessage);
                if (!string.IsNullOrWhiteSpace(errorMessage)) {
                    return null;
                }
            }

            if (dataObj.MappedWeightMinor.HasValue && dataObj.MappedWeightMinor < 0) {
                errorMessage = "Package weight minor can not be negative";
                return null;
            }

            dataObj.UPC = this.GetValue(parser, COL_NM_UPC);
            dataObj.ISBN = this.GetValue(parser, COL_NM_ISBN);
            dataObj.ISBN_13 = this.GetValue(parser, COL_NM_ISBN_13);
            dataObj.EAN = this.GetValue(parser, COL_NM_EAN);
            dataObj.Brand = this.GetValue(parser, COL_NM_BRAND);
            dataObj.MPN = this.GetValue(parser, COL_NM_MPN);

            // Convert.ToBoolean accepts only "true" or "false", in any letter case, so a value
            // such as "yes" or "1" sets an error and rejects the row.
            bool? trackInventory = this.GetValueAsBool(parser, COL_NM_TRACK_INVENTORY, out errorMessage);
            if (!string.IsNullOrWhiteSpace(errorMessage)) {
                return null;
            }

            if (!trackInventory.HasValue) {
                trackInventory = this.GetValueAsBool(parser, COL_NM_TRACKINVENTORY, out errorMessage);
                if (!string.IsNullOrWhiteSpace(errorMessage)) {
                    return null;
                }
            }
            // A missing or blank value in both columns means inventory is not tracked.
            dataObj.TrackInventory = trackInventory.HasValue && trackInventory.Value == true ? true : false;

            dataObj.SKU = this.GetValue(parser, COL_NM_SKU);

            int? openingQty = this.GetValueAsInt(parser, COL_NM_OPENING_QTY, out errorMessage);
            if (!string.IsNullOrWhiteSpace(errorMessage)) {
                return null;
            }

            if (!openingQty.HasValue) {
                openingQty = this.GetValueAsInt(parser, COL_NM_OPENINGQTY, out errorMessage);
                if (!string.IsNullOrWhiteSpace(errorMessage)) {
                    return null;
                }
            }

            // When neither column holds a value, the opening quantity is stored as 0.
            dataObj.OpeningQty = openingQty.HasValue ? openingQty.Value : 0;

            dataObj.StorageLocationBin = this.GetValue(parser, COL_NM_STORAGE_LOCATION_BIN);
            if (string.IsNullOrWhiteSpace(dataObj.StorageLocationBin)) {
                dataObj.StorageLocationBin = this.GetValue(parser, COL_NM_STORAGELOCATIONBIN);
            }
            
            return dataObj;
        }

        /// <summary>
        /// Collects the non-blank cells from Picture 1 to Picture 12, in column order, as local
        /// paths, skipping gaps: cells in Picture 1 and Picture 3 give a two-element array. Returns
        /// null when none are filled, so Import skips picture handling.
        /// </summary>
        private ProductPictureDOType CreateProductPictureDataObject(GenericParser parser, long productID)
        {
            List<string> pictureList = new List<string>();
            for (int i = 1; i <= 12; i++) {
                if (!string.IsNullOrWhiteSpace(parser[COL_NM_PICTURE + " " + i])) {
                    pictureList.Add(parser[COL_NM_PICTURE + " " + i]);
                }
            }

            if (pictureList.Count == 0)
                return null;

            return new ProductPictureDOType {
                ProductID = productID,
                LocalPaths = pictureList.ToArray()
            };
        }

        /// <summary>
        /// Only Title and Description are mandatory, and GetColumnIndex returns -1 for a header
        /// that is absent. This checks header presence only; an empty Title cell is caught later in
        /// CreateProductDataObject.
        /// </summary>
        private bool ConfirmIfAllMandatoryColumnsExist(GenericParser parser)
        {
            if (parser.GetColumnIndex(COL_NM_TITLE) == -1) {
                return false;
            }
            else if (parser.GetColumnIndex(COL_NM_DESCRIPTION) == -1) {
                return false;
            }

            return true;
        }

        private string GetValue(GenericParser parser, string columnName)
        {
            // The header is checked first so that optional text columns can be left out of the
            // file; an absent column reads as an empty string.
            if (parser.GetColumnIndex(columnName) == -1) {
                return string.Empty;
            }
            else {
                return parser[columnName];
            }
        }

        /// <summary>
        /// A blank or whitespace cell gives null with no error. When the conversion throws, the
        /// exception's message is returned through errorMessage with a null result, which callers
        /// treat as a rejected row.
        /// </summary>
        private int? GetValueAsInt(GenericParser parser, string columnName, out string errorMessage)
        {
            errorMessage = null;
            try {
                string valueStr = parser[columnName];
                if (string.IsNullOrWhiteSpace(valueStr))
                    return null;
                else
                    return Convert.ToInt32(valueStr);
            }
            catch (Exception ex) {
                errorMessage = ex.Message;
            }

            return null;
        }

        /// <summary>
        /// Same contract as GetValueAsInt, for 64-bit integers.
        /// </summary>
        private long? GetValueAsLong(GenericParser parser, string columnName, out string errorMessage)
        {
            errorMessage = null;
            try {
                string valueStr = parser[columnName];
                if (string.IsNullOrWhiteSpace(valueStr))
                    return null;
                else
                    return Convert.ToInt64(valueStr);
            }
            catch (Exception ex) {
                errorMessage = ex.Message;
            }

            return null;
        }

        /// <summary>
        /// Same contract as GetValueAsInt, with the decimal conversion following the current
        /// culture.
        /// </summary>
        private decimal? GetValueAsDecimal(GenericParser parser, string columnName, out string errorMessage)
        {
            errorMessage = null;
            try {
                string valueStr = parser[columnName];
                if (string.IsNullOrWhiteSpace(valueStr))
                    return null;
                else
                    return Convert.ToDecimal(valueStr);
            }
            catch (Exception ex) {
                errorMessage = ex.Message;
            }

            return null;
        }

        /// <summary>
        /// Same contract as GetValueAsInt, with boolean text as input.
        /// </summary>
        private bool? GetValueAsBool(GenericParser parser, string columnName, out string errorMessage)
        {
            errorMessage = null;
            try {
                string valueStr = parser[columnName];
                if (string.IsNullOrWhiteSpace(valueStr))
                    return null;
                else
                    return Convert.ToBoolean(valueStr);
            }
            catch (Exception ex) {
                errorMessage = ex.Message;
            }

            return null;
        }
        #endregion
    }
}
