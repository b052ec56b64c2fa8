/*
 * Imports products from a CSV file on a background worker and reports progress through the owner's
 * Message property. ImportInBackground reads the first row as a header and maps each column name
 * to its position. It hands every later row to ImportRow, which looks up cells by name, builds and
 * saves a product, and on success saves up to twelve picture paths through SavePictures. A failure
 * in one row is counted and the loop moves on. A failure opening or reading the file, or building
 * the header map, ends the run with an error message.
 */
namespace Main.ViewModel
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq.Expressions;
	using System.Net;

	using Common;
	using DatabaseManager;
	using DataObject;
	using Helper;

	public class BTCSVImporter : BaseViewModel
	{
		#region Member Variables

		/// <summary>
		/// Path opened by CsvFileReader when the background work starts, not when the importer is
		/// built.
		/// </summary>
		private string csvFileName;

		#endregion

		#region Constructors

		public BTCSVImporter(BaseViewModel owner, string csvFileName) : base(owner)
		{
			this.csvFileName = csvFileName;
		}

		#endregion

		#region Methods

		#region Public Methods

		/// <summary>
		/// RunWorkerAsync returns at once, so Import does not wait for any row to be read or saved.
		/// </summary>
		public void Import()
		{
			BackgroundWorker backgroundWorker = this.CreateBackgroundWorker();
			backgroundWorker.RunWorkerAsync();
		}

		#endregion

		#region Protected Methods

		protected override void DoWork(object sender, DoWorkEventArgs e)
		{
			base.DoWork(sender, e);

			ImportInBackground();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Both counters start at zero on each call, so totals never carry over between runs.
		/// </summary>
		public void ImportInBackground()
		{
			int totalRowsProcessed = 0;
			int errorsWhileImportingCount = 0;

			try
			{
				using (CsvFileReader reader = new CsvFileReader(csvFileName))
				{
					// Stays true only until the header row has been consumed, so the header is
					// never counted as a record.
					bool isFirstColumn = true;

					Dictionary<string, int> mapOfColumnNameToItsOrdinalPosition = new Dictionary<string, int>();

					CsvRow csvDataRow = new CsvRow();

					while (reader.ReadRow(csvDataRow))
					{
						if (isFirstColumn)
						{
							isFirstColumn = false;
							mapOfColumnNameToItsOrdinalPosition = CreateMapOfColumnNamesToOrdinalPos(csvDataRow);
						}
						else
						{
							// Posted before the row is imported, so the counts lag by one: while
							// the third data row is imported the message still shows 2 processed.
							this.Owner.Message = new InfoMessageType(string.Format("# of records processed: {0}, import errors: {1}", totalRowsProcessed, errorsWhileImportingCount));

							bool importRowReturnValue = false;
							// Any exception from ImportRow, such as a missing header column or an
							// unparsable number, is swallowed here, and the row counts as an error
							// just as a false return does.
							try
							{
								importRowReturnValue = ImportRow(csvDataRow, mapOfColumnNameToItsOrdinalPosition);
							}
							catch (Exception)
							{
								// Intentionally empty.
							}

							totalRowsProcessed++;

							if (importRowReturnValue == false)
							{
								errorsWhileImportingCount++;
							}
						}
					}
				}

				// Reached only when the whole file was read; an exception from the reader or the
				// header map skips this and shows just the exception text.
				this.Owner.Message = new InfoMessageType(string.Format("Import completed. # of records processed: {0}, import errors: {1}", totalRowsProcessed, errorsWhileImportingCount));
			}
			catch (Exception ex)
			{
				this.Owner.Message = new ErrorMessageType(ex.Message);
			}
		}

		/// <summary>
		/// Every named column and Picture 1 to Picture 12 must be in the header, or the lookup
		/// throws and the row counts as an error. Blank numeric cells become 0, except lot size
		/// and opening quantity which become 1.
		/// </summary>
		private bool ImportRow(CsvRow row, Dictionary<string, int> mapOfColumnNameToItsOrdinalPos)
		{
			int colOrdinalPos_Title = mapOfColumnNameToItsOrdinalPos["Title"];
			int colOrdinalPos_Subtitle = mapOfColumnNameToItsOrdinalPos["Subtitle"];
			int colOrdinalPos_Description = mapOfColumnNameToItsOrdinalPos["Description"];
			int colOrdinalPos_LotSize = mapOfColumnNameToItsOrdinalPos["Lot Size"];
			int colOrdinalPos_WeightUnit = mapOfColumnNameToItsOrdinalPos["Weight Unit"];
			int colOrdinalPos_PackageLength = mapOfColumnNameToItsOrdinalPos["Package Length"];
			int colOrdinalPos_PackageWidth = mapOfColumnNameToItsOrdinalPos["Package Width"];
			int colOrdinalPos_PackageDepth = mapOfColumnNameToItsOrdinalPos["Package Depth"];
			int colOrdinalPos_WeightMajor = mapOfColumnNameToItsOrdinalPos["Weight Major"];
			int colOrdinalPos_WeightMinor = mapOfColumnNameToItsOrdinalPos["Weight Minor"];
			int colOrdinalPos_PartNumber = mapOfColumnNameToItsOrdinalPos["Part Number"];
			int colOrdinalPos_Quantity = mapOfColumnNameToItsOrdinalPos["Total on Hand"];

			ProductDOType productDO = new ProductDOType(false);
			productDO.Title = row[colOrdinalPos_Title];
			productDO.SubTitle = row[colOrdinalPos_Subtitle];
			productDO.Description = row[colOrdinalPos_Description];
			// Convert.ToInt32 rejects fractions, so a lot size of "12.5" throws FormatException
			// and the row counts as an error.
			productDO.LotSize = string.IsNullOrWhiteSpace(row[colOrdinalPos_LotSize]) ? 1 : Convert.ToInt32(row[colOrdinalPos_LotSize]);

			string lengthUnits = row[colOrdinalPos_WeightUnit];
			// Exact, case-sensitive match: only "lbs" selects US, while "LBS", "kg" or a blank
			// cell all give SI.
			if (lengthUnits.Equals("lbs"))
			{
				productDO.MeasurementSystem = MeasurementSystemCodeType.US.ToString();
			}
			else
			{
				productDO.MeasurementSystem = MeasurementSystemCodeType.SI.ToString();
			}

			productDO.MappedPackageLength = string.IsNullOrWhiteSpace(row[colOrdinalPos_PackageLength]) ? 0 : Convert.ToDecimal(row[colOrdinalPos_PackageLength]);
			productDO.MappedPackageWidth = string.IsNullOrWhiteSpace(row[colOrdinalPos_PackageWidth]) ? 0 : Convert.ToDecimal(row[colOrdinalPos_PackageWidth]);
			productDO.MappedPackageHeight = string.IsNullOrWhiteSpace(row[colOrdinalPos_PackageDepth]) ? 0 : Convert.ToDecimal(row[colOrdinalPos_PackageDepth]);

			productDO.MappedWeightMajor = string.IsNullOrWhiteSpace(row[colOrdinalPos_WeightMajor]) ? 0 : Convert.ToDecimal(row[colOrdinalPos_WeightMajor]);
			productDO.MappedWeightMinor = string.IsNullOrWhiteSpace(row[colOrdinalPos_WeightMinor]) ? 0 : Convert.ToDecimal(row[colOrdinalPos_WeightMinor]);

			// Opening quantity comes from the "Total on Hand" column; a blank cell gives 1.
			productDO.OpeningQty = string.IsNullOrWhiteSpace(row[colOrdinalPos_Quantity]) ? 1 : Convert.ToInt32(row[colOrdinalPos_Quantity]);

			productDO.SKU = row[colOrdinalPos_PartNumber];

			// Pictures are saved only after the product save reports success, and SavePictures
			// takes productDO.ProductID from this same object.
			bool retVal = DbManager.SaveProduct(productDO, false);

			if (retVal)
			{
				retVal = SavePictures(row, productDO, mapOfColumnNameToItsOrdinalPos);
			}

			return retVal;
		}

		/// <summary>
		/// A missing "Picture n" header throws after the product is already saved, so the row
		/// counts as an error though the product stays. An insert returning -1 drops only that
		/// picture and leaves the result true. Example: paths in Picture 1 and Picture 3 whose
		/// inserts return 41 and -1 give PictureIDs {41}.
		/// </summary>
		private bool SavePictures(CsvRow row, ProductDOType productDO, Dictionary<string, int> mapOfColumnNameToItsOrdinalPos)
		{
			bool retVal = true;

			ProductPictureDOType productPictureDO = new ProductPictureDOType();
			productPictureDO.ProductID = productDO.ProductID;

			PictureDOType pictureDO = null;

			string localComputerName = Dns.GetHostName();

			MySqlResponseType response = null;
			List<Int64> pictureIDs = new List<long>();

			for (int picIndex = 1; picIndex <= 12; picIndex++)
			{
				int colOrdinalPos_Picture = mapOfColumnNameToItsOrdinalPos[String.Format("Picture {0}", picIndex)];
				string picturePath = row[colOrdinalPos_Picture];

				if (!string.IsNullOrWhiteSpace(picturePath))
				{
					// This row has a picture path, so save it, and get its pictureID
					pictureDO = new PictureDOType();
					pictureDO.LocalComputerName = localComputerName;
					pictureDO.LocalPath = picturePath;

					Int64 pictureID = DbManager.InsertPicture(out response, pictureDO);
					if (pictureID != -1)
					{
						pictureIDs.Add(pictureID);
					}
				}
			}

			// Save the product id -> pictureIDs association
			if (pictureIDs.Count > 0)
			{
				// Written once with all gathered IDs, and not at all when every cell was blank or
				// every insert failed.
				productPictureDO.PictureIDs = pictureIDs.ToArray();
				DbManager.InsertPicturesForProduct(productPictureDO);
			}

			return retVal;
		}

		/// <summary>
		/// Numbers header cells from 0 in file order, so "Title,Subtitle" gives Title 0 and
		/// Subtitle 1. Lookups are case-sensitive, and a repeated header name makes Add throw,
		/// which ends the whole import through the outer catch.
		/// </summary>
		private Dictionary<string, int> CreateMapOfColumnNamesToOrdinalPos(CsvRow headerRow)
		{
			Dictionary<string, int> mapOfColumnNameToItsOrdinalPosition = new Dictionary<string, int>();
			int currentColumnOrdinalPos = 0;

			foreach (string currentHeaderName in headerRow)
			{
				mapOfColumnNameToItsOrdinalPosition.Add(currentHeaderName, currentColumnOrdinalPos++);
			}

			return mapOfColumnNameToItsOrdinalPosition;
		}

		#endregion

		#endregion
	}
}
