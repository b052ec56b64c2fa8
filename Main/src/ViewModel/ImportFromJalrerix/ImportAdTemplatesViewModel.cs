using System;
using System.Data.Common;
using System.Data;

namespace Main.ViewModel.ImportFromJalrerix
{
    /// <summary>
    /// Imports DescTemplates as AD templates, keyed on BTTemplateID so a rerun updates rows rather
    /// than duplicating them.
    /// </summary>
    public class ImportAdTemplatesViewModel : BTImporterViewModel
    {
        public ImportAdTemplatesViewModel(BaseViewModel owner, bool importNewOnly)
            : base(owner, importNewOnly) //calls base class constructor
        {
            //Set the import title
            StatusObj.ImportTitle = "Import AD Templates";
        }

        //Main import method
        public void Import(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            StatusObj.StartTime = DateTime.Now;

            //Get all the BT DescTemplates rows
            string sqlQuery = "SELECT * FROM DescTemplates ORDER BY DescTemplateID";
            DataTable btDescTemplates = btDbManager.ExecuteSelectSQL(sqlQuery, null, dbConnection, dbTransaction, true);
            StatusObj.NbrToImport = btDescTemplates.Rows.Count;

            //Import each DescTemplate as an AD Template
            foreach (DataRow drBTDescTemplates in btDescTemplates.Rows)
            {
                ImportDescTemplate(drBTDescTemplates);
            }

            //Indicate the import has ended
            StatusObj.ImportEnded = true;
        }

        //Import AD templates
        private void ImportDescTemplate(DataRow drBTDescTemplates)
        {
            //First see if an AD template for this DescTemplate already exists in the database
            long descTemplateID = Convert.ToInt64(drBTDescTemplates["DescTemplateID"]);
            // Null means the lookup failed. That counts as an error, not as "not found".
            DataTable adTemplates = DbManager.GetADTemplateByBTDescTemplateID(descTemplateID);
            if (adTemplates == null)
            {
                StatusObj.NbrInError++;
                return;
            }
            //If Importing new only, and the template already exists, then skip
            if (ImportNewOnly && (adTemplates.Rows.Count > 0))
            {
                // With ImportNewOnly set, a template already imported is never overwritten.
                StatusObj.NbrSkipped++;
                return;
            }

            //Get a row to fill in with the new or update data
            DataRow drADTemplates = null;
            // If several rows share the same source ID, only the first is updated.
            if (adTemplates.Rows.Count > 0)
            {
                //Update the data row associated with the template ID
                drADTemplates = adTemplates.Rows[0];
            }
            else
            {
                //Prepare a new data row
                drADTemplates = adTemplates.NewRow();
                // The row must be added to the table before SaveChanges, or it would not be
                // inserted.
                adTemplates.Rows.Add(drADTemplates);
            }

            //Set the values for the data row
            drADTemplates["Title"] = drBTDescTemplates["Name"];
            drADTemplates["HTMLContent"] = drBTDescTemplates["HtmlContent"];
            // Writing the source ID links the row, so later runs find it through
            // GetADTemplateByBTDescTemplateID.
            drADTemplates["BTTemplateID"] = drBTDescTemplates["DescTemplateID"];

            //Save the row to the record set
            bool success = DbManager.SaveChanges(adTemplates, DatabaseManager.TableNamesEnum.AdTemplates.ToString());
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
