/*
 * Loads picture records that match a where clause into PictureDOType objects for a list, and
 * writes edits back to the Pictures table. Initialize builds the query against the table alias
 * returned by GetTablePrefix and orders the result by PictureID. SaveChangesToPicture compares an
 * edited object with the stored row and updates only the title or local path that differ.
 * ReviseDirectoryOfSelectedPictures points the selected pictures at another directory wherever the
 * same file exists there.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Common;
using Main.DatabaseManager;
using Main.DataObject;

namespace Main.ViewModel
{
    /// <summary>
    /// Lists the pictures that match a where clause on the Pictures table (alias "pi"), and saves
    /// the titles and local paths edited in the list.
    /// </summary>
    public class ShowPicturesViewModel : BaseViewModel
    {
        private MyObservableCollection<PictureDOType> _pictures;
        private MyObservableCollection<PictureDOType> _selectedPictures;

        public ShowPicturesViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Pictures";
        }

        public MyObservableCollection<PictureDOType> Pictures
        {
            get { return _pictures; }
            private set { SetNotifyingProperty(() => Pictures, ref _pictures, value); }
        }

        public MyObservableCollection<PictureDOType> SelectedPictures
        {
            get { return _selectedPictures; }
            set { SetNotifyingProperty(() => SelectedPictures, ref _selectedPictures, value); }
        }

        public void Initialize(string whereClause)
        {
            string pictureTablePrefix = BaseDatabaseManagerType.GetTablePrefix(TableNamesEnum.Pictures);
            // whereClause is inserted as SQL text, so it must refer to columns through the table
            // prefix.
            string sql = "SELECT " + pictureTablePrefix + ".* FROM " + TableNamesEnum.Pictures + " " + pictureTablePrefix +
                SharedNonUIConstantsType.WHERE + whereClause + " ORDER BY " + pictureTablePrefix + ".PictureID";
            DataTable dt = DbManager.ExecuteSelectSQL(sql);
            // A null table is reported as an ArgumentException that carries the where clause.
            if (dt == null)
                throw new ArgumentException(whereClause);

            MyObservableCollection<PictureDOType> pictures = new MyObservableCollection<PictureDOType>();
            foreach (DataRow dr in dt.Rows)
            {
                PictureDOType pictureDO = new PictureDOType();
                pictureDO.UpdateLocalFromDataRow(dr);
                pictures.Add(pictureDO);
            }
            Pictures = pictures;
            // The old selection belongs to the replaced objects, so it is cleared.
            SelectedPictures = null;
            Message = new InfoMessageType(pictures.Count + " pictures found.");
        }

        public void UpdateTitle(PictureDOType pictureDO)
        {
            string sql = "UPDATE " + TableNamesEnum.Pictures + " SET Title = @p1, LastModificationDate = @p2 WHERE PictureID = @p3";
            DbParameter[] parms = DbManager.GetDbParameters(3);
            // A null title is stored as DBNull, and the modification date is set in UTC.
            parms[0].Value = (object)pictureDO.PictureTitle ?? DBNull.Value;
            parms[1].Value = DateTime.UtcNow;
            parms[2].Value = pictureDO.PictureID;
            DbManager.ExecuteSQL(sql, parms);
        }

        /// <summary>
        /// Saves an edited row: the title, and the local path when it changed (which flags the
        /// picture for upload again).
        /// </summary>
        public void SaveChangesToPicture(PictureDOType pictureDO)
        {
            if (pictureDO == null)
                return;

            DataTable dt = DbManager.GetPictureByID(pictureDO.PictureID);
            if (dt == null || dt.Rows.Count == 0)
            {
                Message = new ErrorMessageType("PictureID: " + pictureDO.PictureID + " is invalid.");
                return;
            }
            PictureDOType storedPictureDO = new PictureDOType();
            // Each field is compared with the stored copy, so a row with no changes writes
            // nothing.
            storedPictureDO.UpdateLocalFromDataRow(dt.Rows[0]);

            if (storedPictureDO.PictureTitle != pictureDO.PictureTitle)
                UpdateTitle(pictureDO);
            if (storedPictureDO.LocalPath != pictureDO.LocalPath)
                DbManager.UpdateLocalPathOfPicture(pictureDO);
        }

        /// <summary>
        /// Points each selected picture at the file of the same name in newDirectory; a picture
        /// whose file is not there keeps its path.
        /// </summary>
        public void ReviseDirectoryOfSelectedPictures(string newDirectory)
        {
            int nbrFailed = 0;
            foreach (PictureDOType pictureDO in SelectedPictures)
            {
                if (String.IsNullOrWhiteSpace(pictureDO.LocalPath))
                {
                    // A picture with no local path counts as failed.
                    nbrFailed++;
                    continue;
                }
                // Only the file name is kept. For example, C:\old\a.jpg with newDirectory D:\pics
                // becomes D:\pics\a.jpg, and the path is updated only if that file exists.
                string newPath = Path.Combine(newDirectory, new FileInfo(pictureDO.LocalPath).Name);
                if (!File.Exists(newPath))
                {
                    nbrFailed++;
                    continue;
                }
                pictureDO.LocalPath = newPath;
                DbManager.UpdateLocalPathOfPicture(pictureDO);
            }

            // Both kinds of skipped picture are counted in this one number.
            if (nbrFailed > 0)
                Message = new ErrorMessageType(String.Format("{0} pictures failed to update picture path.", nbrFailed));
            else
                Message = new InfoMessageType("All selected pictures updated with new picture path.");
        }
    }
}
