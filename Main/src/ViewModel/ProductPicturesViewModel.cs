/*
 * Manages twelve picture slots for a product. _dtPictures holds the picture rows, and
 * PictureSource mirrors them in the same order as display paths, local or uploaded depending on
 * IsLocalPathChecked, padded with nulls. Initialize loads a product's rows, AddImages and
 * SetPictureByID append rows, RemovePicture deletes one and shifts the slots up, and
 * ImageSourceChanged rebuilds the slots from the table. UploadPictures sends every local file
 * through ApiManager and saves the table; UpdateItem fills an ItemType's picture URLs, uploading
 * only rows that need it. Three check flags, where setting one clears the other two, decide what
 * HeightOrWidth sets.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.IO;
using System.Net;
using System.Data;

using Main;
using Main.DataObject;
using Main.Helper;

using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;

namespace Main.ViewModel
{
	public class ProductPicturesViewModel : BaseViewModel
	{
		/// <summary>
		/// PictureSource is padded to this length, and SetPictureByID refuses new pictures once the
		/// table holds this many rows.
		/// </summary>
		private const int MAX_IMAGE_COUNT = 12;

		public object Tag;

		private RelayCommand _uploadPicturesCommand;
		public RelayCommand UploadPicturesCommand
		{
			get
			{
				if (_uploadPicturesCommand == null)
					_uploadPicturesCommand = new RelayCommand(
						p => this.UploadPictures()
					);
				return _uploadPicturesCommand;
			}
		}
		
		private bool _isLocalPathChecked;
		public bool IsLocalPathChecked
		{
			get
			{
				return _isLocalPathChecked;
			}
			set
			{
				SetNotifyingProperty(() => this.IsLocalPathChecked, ref _isLocalPathChecked, value);
				// Every assignment rebuilds PictureSource from _dtPictures, so the slots switch
				// between local and uploaded paths.
				this.ImageSourceChanged();
			}
		}

		public MyObservableCollection<int> AvailableSizes
		{
			get
			{
				return new MyObservableCollection<int>()
				{
					48,
					72,
					96,
					120,
					144,
					168,
					192,
					226,
					240
				};
			}
		}

		private MyObservableCollection<string> _pictureSource;
		public MyObservableCollection<string> PictureSource
		{
			get
			{
				return _pictureSource;
			}
			private set
			{
				if (_pictureSource == value)
				{
					return;
				}
				_pictureSource = value;
				this.OnPropertyChanged("PictureSource");
			}
		}

		private bool _isHeightChecked;
		public bool IsHeightChecked
		{
			get
			{
				return _isHeightChecked;
			}
			set
			{
				if (_isHeightChecked == value)
				{
					return;
				}
				_isHeightChecked = value;
				// Setting one flag true clears the other two, while setting it false leaves them
				// alone, so all three can end up false.
				if (value)
				{
					this.IsWidthChecked = false;
					this.IsHeightAndWidthChecked = false;
				}
				this.OnPropertyChanged("IsHeightChecked");
			}
		}

		private bool _isWidthChecked;
		public bool IsWidthChecked
		{
			get
			{
				return _isWidthChecked;
			}
			set
			{
				if (_isWidthChecked == value)
				{
					return;
				}
				_isWidthChecked = value;
				if (value)
				{
					this.IsHeightChecked = false;
					this.IsHeightAndWidthChecked = false;
				}
				this.OnPropertyChanged("IsWidthChecked");
			}
		}

		private bool _isHeightAndWidthChecked;
		public bool IsHeightAndWidthChecked
		{
			get
			{
				return _isHeightAndWidthChecked;
			}
			set
			{
				if (_isHeightAndWidthChecked == value)
				{
					return;
				}
				_isHeightAndWidthChecked = value;
				if (value)
				{
					this.IsHeightChecked = false;
					this.IsWidthChecked = false;
				}
				this.OnPropertyChanged("IsHeightAndWidthChecked");
			}
		}

		private int _heightOrWidth;
		public int HeightOrWidth
		{
			get
			{
				return _heightOrWidth;
			}
			set
			{
				if (_heightOrWidth == value)
					return;
				_heightOrWidth = value;
				this.OnPropertyChanged("HeightOrWidth");
				// With both flags false this falls through to the width branch; for example,
				// IsHeightChecked true and a value of 96 sets PictureHeight to 96 and leaves
				// PictureWidth unchanged.
				if (IsHeightAndWidthChecked)
				{
					this.PictureHeight = value;
					this.PictureWidth = value;
				}
				else if (IsHeightChecked)
				{
					this.PictureHeight = value;
				}
				else
				{
					this.PictureWidth = value;
				}
			}
		}

		private int _pictureHeight;
		public int PictureHeight
		{
			get
			{
				return _pictureHeight;
			}
			set
			{
				if (_pictureHeight == value)
					return;
				_pictureHeight = value;
				this.OnPropertyChanged("PictureHeight");
			}
		}

		private int _pictureWidth;
		public int PictureWidth
		{
			get
			{
				return _pictureWidth;
			}
			set
			{
				if (_pictureWidth == value)
					return;
				_pictureWidth = value;
				this.OnPropertyChanged("PictureWidth");
			}
		}

		private DataTable _dtPictures;

		public DataTable GetPictures()
		{
			return _dtPictures;
		}

        /// <summary>
        /// Class constructor
        /// </summary>
		public ProductPicturesViewModel(BaseViewModel owner) : base(owner)
		{
			this.Header = "Product Pictures";
			this.ViewTitle = "Pictures";
			this.PictureHeight = 48;
			this.PictureWidth = 48;
			this.IsHeightAndWidthChecked = true;

			this.PictureSource = new MyObservableCollection<string>();
			for (int i = 0; i < MAX_IMAGE_COUNT; i++)
			{
				this.PictureSource.Add(null);
			}

			// This runs ImageSourceChanged while _dtPictures is still null, so PictureSource is
			// replaced by twelve null slots before the empty table is assigned below.
			this.IsLocalPathChecked = true;

            string filterExpression = "PictureID = -1";
			// Starts with an empty Pictures table built with the filter text above, so later
			// methods can read Rows before Initialize is called.
			_dtPictures = DbManager.GetEmptyDataTable(DatabaseManager.TableNamesEnum.Pictures, filterExpression);
		}

		public void Initialize(long productID = 0)
		{
			this.Message = null;
			_dtPictures = DbManager.GetAllPicturesForProduct(productID);
			this.ImageSourceChanged();
		}

		/// <summary>
		/// Builds a new list with one path per row in row order, then pads it with nulls while the
		/// count is below MAX_IMAGE_COUNT, and assigns it to PictureSource; three rows give three
		/// paths followed by nine nulls, while rows past the twelfth are still added unpadded.
		/// </summary>
		private MyObservableCollection<string> ImageSourceChanged()
		{
			MyObservableCollection<string> retVal = new MyObservableCollection<string>();
			int imgCount = 0;

			if (_dtPictures != null)
			{
				string localComputerName, localPath, uploadedPath;
				foreach (DataRow row in _dtPictures.Rows)
				{
                    localComputerName = row["LocalComputerName"] as string;
                    localPath = row["LocalPath"] as string;
					uploadedPath = row["UploadedPath"] as string;

					// Uploaded paths are shown only when the local option is off; a DBNull column
					// becomes null through the as-cast.
					if (!this.IsLocalPathChecked)
					{
						retVal.Add(uploadedPath);
					}
					else
					{
						retVal.Add(localPath);
					}

					imgCount++;
				}
			}

            for (; imgCount < MAX_IMAGE_COUNT; imgCount++)
            {
                retVal.Add(null);
            }

			this.PictureSource = retVal;
			return retVal;
		}

		private bool IsAlreadyInUse(long pictureID)
		{
			bool retVal = false;

			foreach (DataRow row in _dtPictures.Rows)
			{
				if ((row["PictureID"] as long?).Value == pictureID)
				{
					retVal = true;
					break;
				}
			}

			return retVal;
		}

        internal void RemovePicture(int idxToRemove)
        {
			// Out-of-range indexes are ignored, so the slots only change when a row is actually
			// removed.
			if (idxToRemove < 0 || idxToRemove >= _dtPictures.Rows.Count)
				return;

			_dtPictures.Rows.RemoveAt(idxToRemove);

            MyObservableCollection<string> newSrc = new MyObservableCollection<string>();
            // Copying into a new collection and assigning it at the end makes the setter raise a
            // single PictureSource change, since the new reference differs from the old one.
            foreach (string oldSrc in _pictureSource)
            {
                newSrc.Add(oldSrc);
            }

            // roll the other images up by one
            int idx;
            // Example: removing index 1 from A, B, C and nulls moves C into slot 1 and every later
            // slot up by one; the final slot becomes an empty string, which PictureCount treats
            // like null.
            for (idx = idxToRemove; idx < (MAX_IMAGE_COUNT - 1); ++idx)
            {
                newSrc[idx] = newSrc[idx + 1];
            }
			
			// the last image.
			newSrc[MAX_IMAGE_COUNT - 1] = string.Empty;

			this.PictureSource = newSrc;
        }

        internal void SetPictureByID(long pictureID)
        {
			if ( IsAlreadyInUse(pictureID) )
			{
				return;
			}

			// The row count doubles as the index of the next free slot, because slots mirror rows
			// in order; with three rows, the new picture fills slot 3.
			int imgCount = _dtPictures.Rows.Count;
			if (imgCount >= MAX_IMAGE_COUNT)
			{
                return;
			}

            // Only the first row of the lookup is used, and it is imported into _dtPictures after
            // its slot is set.
            DataRow newRow = DbManager.GetPictureByID(pictureID).Rows[0];
            string localPath = newRow["LocalPath"] as string;
			string uploadedPath = newRow["UploadedPath"] as string;

            if ( !this.IsLocalPathChecked)
            {
				this.PictureSource[imgCount] = uploadedPath;
            }
            else
            {
				this.PictureSource[imgCount] = localPath;
            }

			_dtPictures.ImportRow(newRow);
        }

		private void UploadPictures()
		{
			int cnt = 0;
			int errCnt = 0;

			// The marketplace comes from the default seller account's Site text and falls back to
			// US when there is no account row; Enum.Parse throws if the text is not a SiteCodeType
			// name.
			DataTable dtSellerAccount = DbManager.GetDefaultSellerAccount();
			SiteCodeType marketplacID = SiteCodeType.US;
			if ( dtSellerAccount != null && dtSellerAccount.Rows.Count > 0 )
			{
				string Site = dtSellerAccount.Rows[0]["Site"] as string;
				marketplacID = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), Site);
			}

			foreach (DataRow pictureRow in _dtPictures.Rows)
			{
				cnt++;
				this.Message = new InfoMessageType(string.Format("Uploading picture {0}/{1}. Please stand by...", cnt, _dtPictures.Rows.Count));

				// Rows with no local file are counted as errors and keep whatever UploadedPath
				// they had.
				if (string.IsNullOrWhiteSpace(pictureRow["LocalPath"] as string))
				{
					LogManagerType.LogError(LogManager, "Picture # " + cnt + ": Picture has no directory/filename. Upload ignored.");
					errCnt++;
					continue;
				}

				string uploadedURL, eBayTimeStamp;
				uploadedURL = ApiManager.UploadPicture(pictureRow["LocalPath"] as string, marketplacID, out eBayTimeStamp);
				// A blank returned URL is treated as failure, and the out string is logged with
				// the path.
				if (string.IsNullOrWhiteSpace(uploadedURL))
				{
					LogManagerType.LogError(LogManager, "Error uploading image file: '" + pictureRow["LocalPath"] + "', " + eBayTimeStamp );
					errCnt++;
					continue;
				}

				pictureRow["UploadedPath"] = uploadedURL;
				pictureRow["DateUploaded"] = DateTime.UtcNow;
			}

			// The whole table is saved once after the loop, including rows whose upload failed;
			// for example, five rows with one blank path and one failed upload give errCnt 2 and
			// the error message below.
			DbManager.SaveChanges(_dtPictures, DatabaseManager.TableNamesEnum.Pictures.ToString(), null, null, "PictureID");

			if (errCnt > 0)
			{
				this.Message = new ErrorMessageType(string.Format("{0} Pictures could not be uploaded to eBay", errCnt));
			}
			else
			{
				this.Message = new InfoMessageType("All pictures successfully uploaded to eBay");
			}
		}

		internal bool UpdateItem(ItemType item, ListingModesEnum listingMode, out AbstractMessageType errorMessage)
		{
			errorMessage = null;

			// With no rows, the item is left untouched and the call reports success.
			if (this._dtPictures.Rows.Count == 0)
			{
				return true;
			}

			if (item.PictureDetails == null)
			{
				item.PictureDetails = new PictureDetailsType();
			}
			// The array is sized to the row count, but z only advances for rows that yield an
			// entry, so skipped rows leave null entries at the end.
			item.PictureDetails.PictureURL = new string[_dtPictures.Rows.Count];

			int z = 0;
			bool retVal = true;
			SiteCodeType marketplaceID = item.Site;
			bool isResourceSaved = false;

			foreach (DataRow pictureRow in _dtPictures.Rows)
			{
				string localPath = pictureRow["LocalPath"] as string;
				if (string.IsNullOrWhiteSpace(localPath))
				{
					// A row with no local file contributes its stored URL, if it has one, and is
					// never uploaded.
					if (!string.IsNullOrWhiteSpace(pictureRow["UploadedPath"] as string))
						item.PictureDetails.PictureURL[z++] = pictureRow["UploadedPath"] as string;
					continue;
				}

				string uploadedURL = pictureRow["UploadedPath"] as string;
				// A row is uploaded when it has no URL yet or its ReUploadNeeded flag is set; here
				// a non-blank out string marks failure, unlike UploadPictures, which tests the
				// returned URL.
				bool isUploadNeeded = Convert.ToBoolean(pictureRow["ReUploadNeeded"]);
				if (string.IsNullOrWhiteSpace(uploadedURL) || isUploadNeeded)
				{
					try
					{
						string eBayTimeStamp;
						uploadedURL = ApiManager.UploadPicture(localPath, marketplaceID, out eBayTimeStamp);
						if (!string.IsNullOrWhiteSpace(eBayTimeStamp))
						{
							LogManagerType.LogError(LogManager, "Error uploading image file: '" + localPath + "', " + eBayTimeStamp);
						}
						else
						{
							pictureRow["UploadedPath"] = uploadedURL;
							pictureRow["DateUploaded"] = DateTime.UtcNow;
							pictureRow["ReUploadNeeded"] = false;
							isResourceSaved = true;
						}

						// This runs after both branches, so on a logged failure the row's previous
						// UploadedPath, possibly blank, is still placed in the array.
						item.PictureDetails.PictureURL[z++] = pictureRow["UploadedPath"] as string;
					}
					catch (Exception ex)
					{
						// Only the exception's message is kept, so with several failures the last
						// one wins; the row gets no array entry and the loop goes on.
						errorMessage = new ErrorMessageType(ex.Message);
						retVal = false;
						continue;
					}
				}
				else
				{
					item.PictureDetails.PictureURL[z++] = pictureRow["UploadedPath"] as string;
				}
			}

			item.PictureDetails.PhotoDisplay = PhotoDisplayCodeType.PicturePack;
			item.PictureDetails.PhotoDisplaySpecified = true;

			// The table is saved only when some upload succeeded during this call.
			if (isResourceSaved)
			{
				//this lets us know that even before actually attempting to do the revise (etc.),
				//we posted to eBay an image that has references to the listing in the file name
				DbManager.SaveChanges(_dtPictures, DatabaseManager.TableNamesEnum.Pictures.ToString(), null, null, "PictureID");
			}

			return retVal;
		}

		/// <summary>
		/// Counts non-blank slots, so both the null padding and the empty string written by
		/// RemovePicture are excluded.
		/// </summary>
		public int PictureCount
		{
			get
			{
				int retVal = 0;

				foreach(string pictureSource in _pictureSource)
				{
					if (string.IsNullOrWhiteSpace(pictureSource))
						continue;
					retVal++;
				}

				return retVal;
			}
		}

		public void AddImages(string[] filenames)
		{
            string filterExpression = "PictureID = -1";
			// A scratch table used to insert one new picture row at a time; it is cleared after
			// each save.
			DataTable dtPictures = DbManager.GetEmptyDataTable(DatabaseManager.TableNamesEnum.Pictures, filterExpression);

			foreach (string filename in filenames)
			{
				// A file already known by its local path reuses that picture's ID instead of
				// inserting another row.
				PictureDOType picture = DbManager.GetPictureByLocalPath(filename);

				long pictureID = 0;
                if (picture == null)
				{
					DataRow pictureRow = dtPictures.NewRow();
					pictureRow["PictureID"] = DBNull.Value;
					pictureRow["LocalComputerName"] = Dns.GetHostName();
					pictureRow["LocalPath"] = filename;
					pictureRow["UploadedPath"] = DBNull.Value;
					pictureRow["DateUploaded"] = DBNull.Value;
					pictureRow["CreationDate"] = DateTime.UtcNow;
                    pictureRow["Title"] = new FileInfo(filename).Name;

					dtPictures.Rows.Add(pictureRow);
                    
                    // The new ID is read back from the row only when the save reports success;
                    // otherwise pictureID stays 0, and that value is still passed to
                    // SetPictureByID.
                    if (DbManager.SaveChanges(dtPictures, DatabaseManager.TableNamesEnum.Pictures.ToString(), null, null, "PictureID"))
                    {
                        pictureID = Convert.ToInt64(pictureRow["PictureID"]);
                    }

                    dtPictures.Rows.Clear();
				}
                else
                {
                    pictureID = picture.PictureID;
                }

                this.SetPictureByID(pictureID);
			}
		}
	}
}
