/*
 * Copies supplier rows from the BT database into WL Suppliers. Import reads every BT supplier and
 * hands each row to ImportSupplier. ImportSupplier finds the matching WL supplier by BT ID, joins
 * in the BT address through GetBTAddress, then inserts or overwrites and saves. On each path that
 * returns, ImportSupplier raises exactly one StatusObj counter.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace Main.ViewModel.ImportFromJalrerix
{
    public class ImportSuppliersViewModel : BTImporterViewModel
    {
        public ImportSuppliersViewModel(BaseViewModel owner, bool importNewOnly)
            : base(owner, importNewOnly)
        {
            StatusObj.ImportTitle = "Import Suppliers";
        }

        public void Import(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            StatusObj.StartTime = DateTime.Now;

            //Determine how many to import: 
            string sql = "SELECT * FROM Suppliers WHERE SupplierID > 1 ORDER BY SupplierID";
            // Only SupplierID values above 1 are read, and the row count becomes the expected
            // total before any row is processed.
            DataTable dtBTSuppliers = btDbManager.ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);

            StatusObj.NbrToImport = dtBTSuppliers.Rows.Count;

            foreach (DataRow drBTSupplier in dtBTSuppliers.Rows)
            {
                // No exception is caught here, so a failing conversion in one supplier stops the
                // rest of the loop and leaves ImportEnded unset.
                ImportSupplier(drBTSupplier);
            }

            StatusObj.ImportEnded = true;
        }

        /// <summary>
        /// Creates or updates the WL Supplier for a BT Supplier row.
        /// </summary>
        /// <param name="drBTSupplier"></param>
        void ImportSupplier(DataRow drBTSupplier)
        {
            long btSupplierID = Convert.ToInt64(drBTSupplier["SupplierID"]);

            // A null table means the lookup failed and counts as an error; an empty table means no
            // WL supplier has this BT ID yet.
            DataTable dtSupplier = DbManager.GetSupplierByBTSupplierID(btSupplierID);
            if (dtSupplier == null)
            {
                StatusObj.NbrInError++;
                return;
            }

            // When ImportNewOnly is false, an existing match is overwritten field by field below.
            if (this.ImportNewOnly && dtSupplier.Rows.Count > 0)
            {
                StatusObj.NbrSkipped++;
                return;
            }

            //Get the Address
            long addressID = Convert.ToInt64(drBTSupplier["AddressID"]);
            DataRow drBTAddress = GetBTAddress(addressID);
            // A supplier whose BT address row is missing counts as skipped, not as an error, and
            // nothing is saved for it.
            if(drBTAddress == null)
            {
                StatusObj.NbrSkipped++;
                return;
            }

            //Save the Supplier:
            DataRow drSupplier = null;
            if (dtSupplier.Rows.Count > 0)
            {
                drSupplier = dtSupplier.Rows[0];
            }
            else
            {
                drSupplier = dtSupplier.NewRow();
                dtSupplier.Rows.Add(drSupplier);
            }

            // DBNull concatenates as an empty string, so FirstName "Ann" with a null LastName
            // gives "Ann " with a trailing space.
            drSupplier["SupplierName"] = drBTSupplier["FirstName"] + " " + drBTSupplier["LastName"];
            drSupplier["Email01"] = drBTSupplier["Email"];
            drSupplier["WebPage"] = drBTSupplier["WebAddress"];
            // Storing the BT ID is what lets GetSupplierByBTSupplierID find this row on a later
            // import.
            drSupplier["BTSupplierID"] = drBTSupplier["SupplierID"];
            drSupplier["Notes"] = drBTSupplier["Notes"];
            drSupplier["AddressLine1"] = drBTAddress["AddressLine1"];
            drSupplier["AddressLine2"] = drBTAddress["AddressLine2"];
            drSupplier["AddressLine3"] = drBTAddress["AddressLine3"];
            drSupplier["City"] = drBTAddress["City"];
            drSupplier["State"] = drBTAddress["State"];
            drSupplier["ZipCode"] = drBTAddress["Zip"];
            drSupplier["Country"] = drBTAddress["Country"];
            drSupplier["Tel01"] = drBTAddress["Phone"];

            bool success = DbManager.SaveChanges(dtSupplier, DatabaseManager.TableNamesEnum.Suppliers.ToString(),
                null, null, "");
            if (success == false)
            {
                StatusObj.NbrInError++;
                return;
            }

            StatusObj.NbrImportedSuccessfully++;
        }

        DataRow GetBTAddress(long btAddressID)
        {
            string sql = "SELECT * FROM Addresses WHERE AddressID = @p1";
            DbParameter[] parameters = btDbManager.GetDbParameters(1);
            parameters[0].Value = btAddressID;
            DataTable dt = btDbManager.ExecuteSelectSQL(sql, parameters);
            // Returns the first matching row, or null when the query fails or finds nothing.
            if (dt == null || dt.Rows.Count == 0)
                return null;
            return dt.Rows[0];
        }
    }
}
