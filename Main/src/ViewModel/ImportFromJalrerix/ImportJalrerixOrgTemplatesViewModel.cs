/*
 * Fills in the business name of existing local eBay seller accounts from the source OrgTemplates
 * table. Import runs the list overload of ImportOrgTemplates with no connection. That overload
 * reads every template with an eBayUserID and passes each row to the DataRow overload. The DataRow
 * overload only updates an account that already exists locally and has no BusinessName; it never
 * creates accounts.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Main.ViewModel.ImportFromJalrerix
{
    public class ImportJalrerixOrgTemplatesViewModel : BTImporterViewModel
    {
        public ImportJalrerixOrgTemplatesViewModel(BaseViewModel owner, bool importNewOnly) : base (owner, importNewOnly)
        {
            StatusObj.ImportTitle = "Import eBay Seller Accounts";
        }

        /// <summary>
        /// Calling with no arguments selects the overload whose parameters are all optional, since
        /// the DataRow overload requires an argument.
        /// </summary>
        public void Import()
        {
            ImportOrgTemplates();
        }

        private void ImportOrgTemplates(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM OrgTemplates WHERE eBayUserID IS NOT NULL";
            DataTable dtBTOrgTemplates = btDbManager.ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
            StatusObj.NbrToImport = dtBTOrgTemplates.Rows.Count;
            foreach (DataRow drBTOrgTemplates in dtBTOrgTemplates.Rows)
            {
                ImportOrgTemplates(drBTOrgTemplates);
            }
            StatusObj.ImportEnded = true;
        }

        private void ImportOrgTemplates(DataRow drOrgTemplate)
        {
            string eBayUserID = drOrgTemplate["eBayUserID"] as string;
            if (string.IsNullOrWhiteSpace(eBayUserID))
            {
                StatusObj.NbrSkipped += 1;
                return;
            }

            DataTable dtSellerAccount = DbManager.GetSellerAccountByUserID(eBayUserID);
            DataRow drSellerAccount = null;
            // When the lookup returns null or no account matches, the row adds to no counter, so
            // the counters can total less than NbrToImport.
            if (dtSellerAccount != null && dtSellerAccount.Rows.Count > 0)
            {
                if(ImportNewOnly)
                {
                    StatusObj.NbrSkipped += 1;
                    return;
                }
                else
                {
                    drSellerAccount = dtSellerAccount.Rows[0];
                    // An existing BusinessName is kept. Only a DBNull one is filled from the
                    // template's BusName.
                    if (drSellerAccount["BusinessName"] != DBNull.Value)
                    {
                        StatusObj.NbrSkipped += 1;
                        return;
                    }
                    drSellerAccount["BusinessName"] = drOrgTemplate["BusName"];
                    // The whole seller account table is saved under the eBaySellerAccounts table
                    // name, and the result decides which counter is increased.
                    bool blnSuccess = DbManager.SaveChanges(dtSellerAccount, DatabaseManager.TableNamesEnum.eBaySellerAccounts.ToString());

                    if (blnSuccess)
                    {
                        StatusObj.NbrImportedSuccessfully += 1;
                    }
                    else
                    {
                        StatusObj.NbrInError += 1;
                    }
                }
            }
        }
    }
}
