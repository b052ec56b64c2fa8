using System;
using System.Data.Common;
using System.Data;

namespace Main.ViewModel.ImportFromJalrerix
{
    /// <summary>
    /// Imports AutoText snippets, keyed on BTAutoTextID so a rerun updates rows rather than
    /// duplicating them.
    /// </summary>
    public class ImportAutoTextViewModel : BTImporterViewModel
    {
        public ImportAutoTextViewModel(BaseViewModel owner, bool importNewOnly)
            : base(owner, importNewOnly) //calls base class constructor
        {
            //Set the import title
            StatusObj.ImportTitle = "Import AutoText";
        }

        //Main import method
        public void Import(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            StatusObj.StartTime = DateTime.Now;

            //Get all the BT AutoText rows
            string sqlQuery = "SELECT * FROM AutoText ORDER BY AutoTextID";
            DataTable btAutoTextRecords = btDbManager.ExecuteSelectSQL(sqlQuery, null, dbConnection, dbTransaction, true);
            StatusObj.NbrToImport = btAutoTextRecords.Rows.Count;

            //Import each AutoText record
            foreach (DataRow drBTAutoText in btAutoTextRecords.Rows)
            {
                ImportAutoText(drBTAutoText);
            }

            //Indicate the import has ended
            StatusObj.ImportEnded = true;
        }

        //Import an AutoText record
        private void ImportAutoText(DataRow drBTAutoText)
        {
            //First see if this AutoText record already exists in the database
            long autoTextID = Convert.ToInt64(drBTAutoText["AutoTextID"]);
            // Null means the lookup failed. That counts as an error, not as "not found".
            DataTable autoTextRecords = DbManager.GetAutoTextByBTAutoTextID(autoTextID);
            if (autoTextRecords == null)
            {
                StatusObj.NbrInError++;
                return;
            }
            //If Importing new only, and the AutoText record already exists, then skip
            if (ImportNewOnly && (autoTextRecords.Rows.Count > 0))
            {
                // With ImportNewOnly set, an existing AutoText row is left unchanged.
                StatusObj.NbrSkipped++;
                return;
            }
            //Get a row to fill in with the new or update data
            DataRow drAutoText = null;
            // If several rows share the same source ID, only the first is updated.
            if (autoTextRecords.Rows.Count > 0)
            {
                //Update the data row associated with the AutoText ID
                drAutoText = autoTextRecords.Rows[0];
            }
            else
            {
                //Prepare a new data row
                drAutoText = autoTextRecords.NewRow();
                // The row must be added to the table before SaveChanges, or it would not be
                // inserted.
                autoTextRecords.Rows.Add(drAutoText);
            }

            //Set the values for the data row
            drAutoText["Name"] = drBTAutoText["Name"];
            drAutoText["AutoTextString"] = drBTAutoText["AutoTextString"];
            // Storing the source ID is what lets later runs match this row.
            drAutoText["BTAutoTextID"] = drBTAutoText["AutoTextID"];

            //Save the row to the record set
            bool success = DbManager.SaveChanges(autoTextRecords, DatabaseManager.TableNamesEnum.AutoText.ToString());
            if (success)
            {
                StatusObj.NbrImportedSuccessfully++;
            }
            else
            {
                StatusObj.NbrInError++;
            }
        }
    }
}
