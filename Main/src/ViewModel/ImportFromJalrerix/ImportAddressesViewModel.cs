/*
 * Copies addresses from the source database into the local Addresses table, one row at a time.
 * Import selects the candidate source rows and hands each one to ImportAddresses. ImportAddresses
 * looks up the local row by its eBay address ID, then decides whether to skip it, update it or add
 * it. It then maps the columns across and saves the table. Each path through ImportAddresses adds
 * one to exactly one StatusObj counter (skipped, in error or imported), so the totals can be
 * checked against NbrToImport.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Main.ViewModel.ImportFromJalrerix
{
    public class ImportAddressesViewModel : BTImporterViewModel
    {
        public ImportAddressesViewModel(BaseViewModel owner, bool importNewOnly) : base (owner, importNewOnly)
        {
            StatusObj.ImportTitle = "Import Addresses";
        }

        /// <summary>
        /// The optional connection and transaction are passed only to the source query. The local
        /// lookups and saves in ImportAddresses go through DbManager without them.
        /// </summary>
        public void Import(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            StatusObj.StartTime = DateTime.Now;

            string sql = "SELECT * FROM Addresses WHERE AddressID > 1 AND (eBayAddressID IS NOT NULL AND eBayAddressID != '0' AND eBayAddressID != '') OR (IsWarehouseAddress = 'true') ORDER BY AddressID";
            DataTable dtBTAddresses = btDbManager.ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
            // NbrToImport is set from the row count before the loop, so progress can be measured
            // against it while rows are processed.
            StatusObj.NbrToImport = dtBTAddresses.Rows.Count;
            foreach (DataRow drBTAddressInfo in dtBTAddresses.Rows)
            {
                ImportAddresses(drBTAddressInfo);
            }
            // ImportEnded is set only after every selected row has been handled.
            StatusObj.ImportEnded = true;
        }

        private void ImportAddresses(DataRow drBTAddress)
        {
            // The as cast yields null for DBNull or a non-string value, so those rows are skipped
            // along with blank IDs. This includes warehouse rows picked by the query that have no
            // eBay address ID.
            string eBayAddressID = drBTAddress["eBayAddressID"] as string;
            if (string.IsNullOrWhiteSpace(eBayAddressID))
            {
                StatusObj.NbrSkipped += 1;
                return;
            }

            DataTable dtAddress = DbManager.GetAddressByeBayAddressID(eBayAddressID);
            // A null table means the local lookup failed, so the row counts as an error rather
            // than as new.
            if (dtAddress == null)
            {
                StatusObj.NbrInError += 1;
                return;
            }

            // With ImportNewOnly, any existing match is left untouched. Otherwise a match is
            // updated only when it already carries a BTAddressID, so local addresses not linked to
            // a source row are not overwritten.
            if (ImportNewOnly)
            {
                if (dtAddress.Rows.Count > 0)
                {
                    StatusObj.NbrSkipped += 1;
                    return;
                }
            }
            else
            {
                if (dtAddress.Rows.Count > 0)
                {
                    if (dtAddress.Rows[0]["BTAddressID"] == DBNull.Value)
                    {
                        StatusObj.NbrSkipped += 1;
                        return;
                    }
                }
            }
            // A match is edited in place. With no match, a new row is added to the same table so
            // that SaveChanges saves it along with the table.
            DataRow drPKAddress = null;
            if (dtAddress.Rows.Count > 0)
            {
                drPKAddress = dtAddress.Rows[0];
            }
            else
            {
                drPKAddress = dtAddress.NewRow();
                dtAddress.Rows.Add(drPKAddress);
            }

            drPKAddress["FirstName"] = drBTAddress["FirstName"];
            drPKAddress["LastName"] = drBTAddress["LastName"];
            drPKAddress["CompanyName"] = drBTAddress["Company"];
            drPKAddress["Street"] = drBTAddress["AddressLine1"];
            drPKAddress["Street1"] = drBTAddress["AddressLine2"];
            drPKAddress["Street2"] = drBTAddress["AddressLine3"];
            drPKAddress["CityName"] = drBTAddress["City"];
            drPKAddress["StateOrProvince"] = drBTAddress["State"];
            drPKAddress["PostalCode"] = drBTAddress["Zip"];
            drPKAddress["Country"] = drBTAddress["Country"];
            drPKAddress["Phone"] = drBTAddress["Phone"];
            drPKAddress["eBayAddressID"] = drBTAddress["eBayAddressID"];
            // Storing the source AddressID in BTAddressID is what lets the update check above
            // recognise this row on a later run.
            drPKAddress["BTAddressID"] = drBTAddress["AddressID"];

            bool success = DbManager.SaveChanges(dtAddress, DatabaseManager.TableNamesEnum.Addresses.ToString());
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
    }
}
