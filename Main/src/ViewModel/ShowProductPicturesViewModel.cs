/*
 * Lists the picture paths of one product, choosing for every picture row between its local path
 * and its uploaded path. Initialize reads the rows from DbManager. ImageSourceChanged rebuilds
 * PictureSource from them whenever Initialize runs or IsLocalPathChecked is set. A row whose
 * chosen path is blank is skipped, so the list can hold fewer entries than the table has rows.
 */
using System;
using System.Windows;
using Main.Helper;
using System.Windows.Controls.Primitives;
using Common;
using System.Data;
using Main.DatabaseManager;

namespace Main.ViewModel
{
    //=========================================================================================
    // Class ShowProductPicturesViewModel
    //=========================================================================================
    public class ShowProductPicturesViewModel : BaseViewModel
    {
        // ************************************************************************
        // Public properties
        // ************************************************************************
        #region Public Properties
        #region IsLocalPathChecked Property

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
                // The list is rebuilt on every set, independent of whether the value actually
                // changed.
                ImageSourceChanged();
            }
        }
        #endregion // IsLocalPathChecked Property

        #region PictureSource Property

        private MyObservableCollection<String> _pictureSource;
        public MyObservableCollection<String> PictureSource
        {
            get
            {
                return _pictureSource;
            }
            set
            {
                SetNotifyingProperty(() => this.PictureSource, ref _pictureSource, value);
            }
        }

        #endregion // PictureSource Property

        #endregion
        // ************************************************************************
        // Constructor
        // ************************************************************************
        #region Constructor
        //==================================================================
        // Constructor
        //==================================================================
        DataTable _dtPictures;
        public ShowProductPicturesViewModel(BaseViewModel owner)
            : base(owner)
        {
            PictureSource = new MyObservableCollection<string>();
            // This runs before _dtPictures is assigned, so the first rebuild sees a null table and
            // produces an empty list.
            IsLocalPathChecked = true;
            String where = "PictureID = -1";
            // Until Initialize runs, the table holds whatever GetEmptyDataTable returns for this
            // filter, and the list is not rebuilt from it here.
            _dtPictures = DbManager.GetEmptyDataTable(TableNamesEnum.Pictures, where);
        }

        #endregion
        // ************************************************************************
        // Public methods    
        // ************************************************************************
        #region Public Methods
        public void Initialize(long productID = 0)
        {

            
            // productID defaults to 0. The rows returned replace the previous table entirely, and
            // the list is rebuilt right after from the new rows.
            _dtPictures = DbManager.GetAllPicturesForProduct(productID);

            
            ImageSourceChanged();
            
        }

        /// <summary>
        /// Builds a new collection and assigns it in one step, so PictureSource is replaced as a
        /// whole rather than changed item by item.
        /// </summary>
        private void ImageSourceChanged()
        {
            MyObservableCollection<String> pictures = new MyObservableCollection<String>();
            if (_dtPictures != null)
            {
                String localComputerName;
                String localPath;
                String uploadedPath;
                foreach (DataRow dr in _dtPictures.Rows)
                {
                    localComputerName = dr["LocalComputerName"] as String;
                    localPath = dr["LocalPath"] as String;
                    uploadedPath = dr["UploadedPath"] as String;
                    // Each row adds at most one path: the checkbox decides which column is used,
                    // and a blank value in that column does not fall back to the other one.
                    if (IsLocalPathChecked)
                    {
                        if (!String.IsNullOrWhiteSpace(localPath))
                        {
                            pictures.Add(localPath);
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrWhiteSpace(uploadedPath))
                        {
                            pictures.Add(uploadedPath);
                        }
                    }
                }

            }

            PictureSource = pictures;

        }
        #endregion //  Public Methods   
    } // End of Class ShowProductPicturesViewModel
}
