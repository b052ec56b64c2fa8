using System;
using System.Data.Common;
using System.Data;

namespace Main.ViewModel.ImportFromJalrerix
{
    /// <summary>
    /// This is not an import. It rebuilds the Inventory table from the active products, reusing the
    /// importer status reporting.
    /// </summary>
    public class CalculateInventoryViewModel : BTImporterViewModel
    {
        public CalculateInventoryViewModel(BaseViewModel owner, bool importNewOnly)
            : base(owner, importNewOnly) //calls base class constructor
        {
            //Set the import title
            StatusObj.ImportTitle = "Calculate Inventory";
        }

        //Main import method
        public void Import(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            StatusObj.StartTime = DateTime.Now;

            //Delete any existing inventory records
            string sqlQuery = "TRUNCATE TABLE " + DatabaseManager.TableNamesEnum.Inventory;
            // Everything is truncated before recalculating. If the loop throws partway, the
            // products not yet reached are left with no inventory rows.
            DbManager.ExecuteSQL(sqlQuery);

            //Get the latest version of all active products
            DataTable products = DbManager.GetAllProducts(true);
            StatusObj.NbrToImport = products.Rows.Count;
            long productID;
            foreach (DataRow drProduct in products.Rows)
            {
                // This throws if ProductID is null or not a long.
                productID = (drProduct["ProductID"] as long?).Value;

                //Update the inventory records
                BLManager.CalculateInventoryForLatestVersionOfProduct(productID);
                // Counted as a success unconditionally, because the calculation call returns
                // nothing to check.
                StatusObj.NbrImportedSuccessfully++;
            }


            //Indicate the import has ended
            StatusObj.ImportEnded = true;
        }
    }
}
