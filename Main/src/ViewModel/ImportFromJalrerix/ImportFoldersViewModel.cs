/*
 * Copies each folder of the BT database into three folders of this program's Folders table, one
 * per folder type, each linked back by BTFolderID. Import reads the BT folders, optionally inside
 * a given connection and transaction, and hands each row to ImportFolder. ImportFolder finds or
 * creates the three folders, saves them and updates the counters on StatusObj.
 */
using System;
using System.Data;
using System.Data.Common;
using Main.DataObject;

namespace Main.ViewModel.ImportFromJalrerix
{
    /// <summary>
    /// Creates or updates, for each BT folder, a WL product, listing and sales folder carrying its
    /// BTFolderID, which the listing and sales importers use to place what they import.
    /// </summary>
    public class ImportFoldersViewModel : BTImporterViewModel
    {
        public ImportFoldersViewModel(BaseViewModel owner, bool importNewOnly)
            : base(owner, importNewOnly)
        {
            StatusObj.ImportTitle = "Import Folders";
        }

        public void Import(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            StatusObj.StartTime = DateTime.Now;

            string sql = "SELECT * FROM Folders ORDER BY FolderID";
            DataTable dtBTFolders = btDbManager.ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
            StatusObj.NbrToImport = dtBTFolders.Rows.Count;

            foreach (DataRow drBTFolder in dtBTFolders.Rows)
            {
                ImportFolder(drBTFolder);
            }

            StatusObj.ImportEnded = true;
        }

        void ImportFolder(DataRow drBTFolder)
        {
            long btFolderID = Convert.ToInt64(drBTFolder["FolderID"]);
            bool skipped = false;
            // Each BT folder adds one to exactly one counter, because an error returns before the
            // skipped and success counts. Once Import ends, the three counts therefore add up to
            // NbrToImport.
            foreach (FolderTypeEnum folderType in new[] { FolderTypeEnum.Products, FolderTypeEnum.Listings, FolderTypeEnum.Sales })
            {
                DataTable dtFolder = DbManager.GetFolderByBTFolderID(btFolderID, folderType);
                // With ImportNewOnly an existing folder is left untouched, but missing types are
                // still created, and the BT folder then counts as skipped. For example, an
                // existing products folder with no listings or sales folder gives two new folders
                // and one skip.
                if (this.ImportNewOnly && dtFolder.Rows.Count > 0)
                {
                    skipped = true;
                    continue;
                }

                DataRow drFolder = null;
                if (dtFolder.Rows.Count > 0)
                {
                    drFolder = dtFolder.Rows[0];
                }
                else
                {
                    drFolder = dtFolder.NewRow();
                    drFolder["FolderType"] = folderType.ToString();
                    drFolder["IsSystem"] = false;
                    drFolder["IsRuleBased"] = false;
                    // Places the new folder after those of its type: with 4 such folders it gets
                    // 4.
                    drFolder["DisplayOrder"] = DbManager.GetAllFolders(folderType).Rows.Count;
                    drFolder["DateCreated"] = DateTime.UtcNow;
                    drFolder["BTFolderID"] = btFolderID;
                    dtFolder.Rows.Add(drFolder);
                }
                // The title is copied to new and existing folders alike, so a later full import
                // gives folders their BT names again.
                drFolder["Title"] = drBTFolder["Name"];

                if (!DbManager.SaveChanges(dtFolder, DatabaseManager.TableNamesEnum.Folders.ToString(), null, null, "FolderID"))
                {
                    StatusObj.NbrInError++;
                    return;
                }
            }

            if (skipped)
                StatusObj.NbrSkipped++;
            else
                StatusObj.NbrImportedSuccessfully++;
        }
    }
}
