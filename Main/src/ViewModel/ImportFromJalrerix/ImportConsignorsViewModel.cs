/*
 * Copies consignors from the source database into the local Consignors table, and fills each one's
 * address fields from the source Addresses row it points to. Import reads every source consignor
 * with an ID above 1 and passes each to ImportConsignor. ImportConsignor finds the local match by
 * BTConsignorID and fetches the linked address through GetBTAddress. It then updates the local row
 * or adds a new one, and saves it. Each outcome adds one to a StatusObj counter: skipped, in error
 * or imported.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Main.ViewModel.ImportFromJalrerix
{
    public class ImportConsignorsViewModel : BTImporterViewModel
    {
        public ImportConsignorsViewModel(BaseViewModel owner, bool importNewOnly) : base (owner, importNewOnly)
        {
            StatusObj.ImportTitle = "Import Consignors";
        }

        /// <summary>
        /// The optional connection and transaction reach only this list query. Lookups, address
        /// reads and saves run without them.
        /// </summary>
        public void Import(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            StatusObj.StartTime = DateTime.Now;

            string sql = "SELECT * FROM Consignors WHERE ConsignorID > 1 ORDER BY ConsignorID";
            DataTable dtBTConsignors = btDbManager.ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
            StatusObj.NbrToImport = dtBTConsignors.Rows.Count;
            foreach (DataRow drBTConsignor in dtBTConsignors.Rows)
            {
                ImportConsignor(drBTConsignor);
            }
            StatusObj.ImportEnded = true;
        }

        private void ImportConsignor(DataRow drBTConsignor)
        {
            // An already imported consignor is matched by its source ID stored in BTConsignorID,
            // not by name.
            long ConsignorID = Convert.ToInt64(drBTConsignor["ConsignorID"]);
            DataTable dtConsignor = DbManager.GetConsignorByBTConsignorID(ConsignorID);
            if (dtConsignor == null)
            {
                StatusObj.NbrInError += 1;
                return;
            }

            // Unlike the address import, when ImportNewOnly is false every existing match is
            // overwritten.
            if (ImportNewOnly)
            {
                if (dtConsignor.Rows.Count > 0)
                {
                    StatusObj.NbrSkipped += 1;
                    return;
                }
            }

            // This check comes after the ImportNewOnly test, so a consignor skipped there never
            // triggers an address query. A consignor whose address row is missing is skipped, not
            // imported without an address.
            long BTAddressID = Convert.ToInt64(drBTConsignor["AddressID"]);
            DataRow drBTAddress = GetBTAddress(BTAddressID);
            if (drBTAddress == null)
            {
                StatusObj.NbrSkipped += 1;
                return;
            }
            DataRow drConsignor = null;
            if (dtConsignor.Rows.Count > 0)
            {
                drConsignor = dtConsignor.Rows[0];
            }
            else
            {
                drConsignor = dtConsignor.NewRow();
                dtConsignor.Rows.Add(drConsignor);
            }

            // Concatenating an object with a string calls ToString on each value, and DBNull gives
            // an empty string. So FirstName "Ann" with a null LastName becomes "Ann ".
            drConsignor["ConsignorName"] = drBTConsignor["FirstName"] + " " + drBTConsignor["LastName"];
            drConsignor["Email01"] = drBTConsignor["Email"];
            drConsignor["WebPage"] = drBTConsignor["WebAddress"];
            drConsignor["BTConsignorID"] = drBTConsignor["ConsignorID"];
            drConsignor["Notes"] = drBTConsignor["Notes"];

            // Address and phone come from the linked source address row, not from the consignor
            // row.
            drConsignor["AddressLine1"] = drBTAddress["AddressLine1"];
            drConsignor["AddressLine2"] = drBTAddress["AddressLine2"];
            drConsignor["AddressLine3"] = drBTAddress["AddressLine3"];
            drConsignor["City"] = drBTAddress["City"];
            drConsignor["State"] = drBTAddress["State"];
            drConsignor["ZipCode"] = drBTAddress["Zip"];
            drConsignor["Country"] = drBTAddress["Country"];
            drConsignor["Tel01"] = drBTAddress["Phone"];

            bool success = DbManager.SaveChanges(dtConsignor, DatabaseManager.TableNamesEnum.Consignors.ToString());
            if (success)
            {
                StatusObj.NbrImportedSuccessfully += 1;
                return;
            }
            else
            {
                StatusObj.NbrInError += 1;
                return;
            }
        }

        /// <summary>
        /// Returns the first source Addresses row with the given ID. It returns null when the query
        /// gives null or no rows, which ImportConsignor treats as a skip.
        /// </summary>
        private DataRow GetBTAddress(long btAddressID)
        {
            string sql = "SELECT * FROM Addresses WHERE AddressID = @p1";
            DbParameter[] parms = btDbManager.GetDbParameters(1);
            parms[0].Value = btAddressID;
            DataTable dt = btDbManager.ExecuteSelectSQL(sql, parms);
            if (dt == null || dt.Rows.Count == 0)
                return null;
            return dt.Rows[0];
        }
    }
}
