/*
 * Reads, deletes, sums and rewrites purchase records and their transaction lines through the
 * shared base-class helpers: GetDbParameters supplies a positional parameter array,
 * ExecuteSelectSQL and ExecuteSQL run the text, and SaveChanges writes back an edited DataTable.
 * Each public method takes an optional connection and transaction and hands them to every helper
 * call, so a caller can run several methods as one unit of work. Statements use positional
 * placeholders @p1, @p2 and so on, which must line up with the order in which values are put into
 * the parameter array. Purchase tables pass through ProcessDateColumnsForPurchasesTable before
 * they are returned.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Main.DataObject;
using Common;


namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        public DataTable GetAllPurchases(long supplierID, DateTime? fromPurchaseDate, DateTime? tillPurchaseDate, long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT p.*, s.SupplierName FROM " + TableNamesEnum.Purchases + " p LEFT OUTER JOIN Suppliers s ON s.SupplierID = p.SupplierID";
            if (productID > 0)
            {
                // The join to transaction lines is added only when filtering by product, because
                // the pt alias is needed only for that condition.
                sql = sql + " INNER JOIN PurchaseTransactions pt ON pt.PurchaseID = p.PurchaseID";
            }

            int argCount = 0;
            string whereClause = string.Empty;

            if (supplierID > 0)
            {
                whereClause = whereClause + "p.SupplierID = @p" + (argCount + 1);
                argCount++;
            }

            if (fromPurchaseDate.HasValue)
            {
                if (!String.IsNullOrWhiteSpace(whereClause))
                {
                    whereClause = whereClause + " AND ";
                }
                whereClause = whereClause + "p.PurchaseDate >= @p" + (argCount + 1);
                argCount++;
            }

            if (tillPurchaseDate.HasValue)
            {
                if (!String.IsNullOrWhiteSpace(whereClause))
                {
                    whereClause = whereClause + " AND ";
                }
                whereClause = whereClause + "PurchaseDate <= @p" + (argCount + 1);
                argCount++;
            }

            if (productID > 0)
            {
                if (!String.IsNullOrWhiteSpace(whereClause))
                {
                    whereClause = whereClause + " AND ";
                }
                whereClause = whereClause + "pt.ProductID = @p" + (argCount + 1);
                argCount++;
            }

            if (!String.IsNullOrWhiteSpace(whereClause))
            {
                sql = sql + " WHERE " + whereClause;
            }

            sql = sql + " ORDER BY PurchaseDate DESC";

            DbParameter[] arguments = null;
            // Values must be filled in the same order the clauses were appended; tmpi counts up
            // just like argCount did, so @pN always receives the Nth value.
            if (argCount > 0)
            {
                arguments = this.GetDbParameters(argCount);
                int tmpi = 0;
                if (supplierID > 0)
                {
                    arguments[tmpi++].Value = supplierID;
                }

                if (fromPurchaseDate.HasValue)
                {
                    // Both date bounds are converted to universal time before they are bound.
                    arguments[tmpi++].Value = fromPurchaseDate.Value.ToUniversalTime();
                }

                if (tillPurchaseDate.HasValue)
                {
                    arguments[tmpi++].Value = tillPurchaseDate.Value.ToUniversalTime();
                }

                if (productID > 0)
                {
                    arguments[tmpi++].Value = productID;
                }
            }

            DataTable tmpdt = this.ExecuteSelectSQL(sql, arguments, dbConnection, dbTransaction);
            ProcessDateColumnsForPurchasesTable(tmpdt);

            return tmpdt;
        }

        /// <summary>
        /// Returns an empty table when no purchase has this ID.
        /// </summary>
        public DataTable GetPurchaseByID(long purchaseID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.Purchases + " WHERE PurchaseID = @p1";
            DbParameter[] arguments = this.GetDbParameters(1);
            arguments[0].Value = purchaseID;

            DataTable tmpdt = this.ExecuteSelectSQL(sql, arguments, dbConnection, dbTransaction);
            ProcessDateColumnsForPurchasesTable(tmpdt);

            return tmpdt;
        }

        public void DeletePurchase(long purchaseID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Transaction lines are deleted before the purchase itself, so no line is left
            // referring to a purchase that no longer exists. A fresh parameter array is made for
            // each statement.
            string sql = "DELETE " + TableNamesEnum.PurchaseTransactions + " WHERE PurchaseID = @p1";
            DbParameter[] arguments = this.GetDbParameters(1);
            arguments[0].Value = purchaseID;
            this.ExecuteSQL(sql, arguments, dbConnection, dbTransaction);

            sql = "DELETE " + TableNamesEnum.Purchases + " WHERE PurchaseID = @p1";
            arguments = this.GetDbParameters(1);
            arguments[0].Value = purchaseID;
            this.ExecuteSQL(sql, arguments, dbConnection, dbTransaction);
        }

        public int GetAllQtyPurchased(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // SUM yields NULL when the product has no transaction lines.
            string sql = "SELECT SUM(Quantity) FROM " + TableNamesEnum.PurchaseTransactions + " WHERE ProductID = @p1";
            DbParameter[] arguments = this.GetDbParameters(1);
            arguments[0].Value = productID;

            DataTable tmpdt = this.ExecuteSelectSQL(sql, arguments, dbConnection, dbTransaction);
            try
            {
                return Convert.ToInt32(tmpdt.Rows[0][0]);
            }
            catch (Exception)
            {
                // Converting a NULL sum (DBNull) throws, so this returns 0 for a product never
                // purchased; any other conversion failure, such as overflow, also gives 0.
                return 0;
            }
        }

        /// <summary>
        /// Matches the collection to stored lines by position: the Nth item updates the stored row
        /// with Sno N, or a new row is added. Example: rows stored with Sno 0, 1 and 2 and a
        /// collection of two items update rows 0 and 1; row 2 is not touched in the loop.
        /// </summary>
        private void SavePurchaseTransactions(long purchaseID, MyObservableCollection<PurchaseTransactionDO> purchaseTransactions,
                                              DbConnection dbConnection, DbTransaction dbTransaction)
        {

            string sql = "SELECT * FROM " + TableNamesEnum.PurchaseTransactions + " WHERE PurchaseID = @p1";
            DbParameter[] arguments = this.GetDbParameters(1);
            arguments[0].Value = purchaseID;
            DataTable tmpdt = this.ExecuteSelectSQL(sql, arguments, dbConnection, dbTransaction);
            // The extra column is set to false on every row the loop matches or creates.
            DataColumn tmpDeletedDC = AddDeletedColumnToTable(tmpdt);

            // Starts at -1 so that the increment at the top of the loop gives the first item Sno
            // 0.
            int sno = -1;
            DataRow[] tmpdra;
            DataRow tmpdr;
            bool newRow;
            foreach (PurchaseTransactionDO tmpptdo in purchaseTransactions)
            {
                sno++;

                tmpdra = tmpdt.Select(String.Format("Sno = {0}", sno));
                newRow = false;
                if (tmpdra != null && tmpdra.Length > 0)
                {
                    tmpdr = tmpdra[0];
                }
                else
                {
                    tmpdr = tmpdt.NewRow();
                    newRow = true;
                }

                tmpdr[tmpDeletedDC] = false;
                tmpdr["PurchaseID"] = purchaseID;
                tmpdr["Sno"] = sno;
                tmpdr["ProductID"] = tmpptdo.ProductID;
                tmpdr["Quantity"] = tmpptdo.Quantity;
                tmpdr["SubTotal"] = tmpptdo.SubTotal;

                // New rows join the table only after all their fields are set; existing rows are
                // edited in place.
                if (newRow)
                {
                    tmpdt.Rows.Add(tmpdr);
                }
            }

            // The connection and transaction come from the caller, so this write shares the
            // caller's unit of work.
            SaveChanges(tmpdt, TableNamesEnum.PurchaseTransactions.ToString(), dbConnection, dbTransaction, "");
        }

        public DataTable GetAllPurchaseTransactions(long purchaseID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.PurchaseTransactions + " WHERE PurchaseID = @p1 ORDER BY Sno";
            DbParameter[] arguments = this.GetDbParameters(1);
            arguments[0].Value = purchaseID;

            DataTable tmpdt = this.ExecuteSelectSQL(sql, arguments, dbConnection, dbTransaction);
            return tmpdt;
        }

        public DataTable GetAllPurchaseTransactionsForProduct(long productID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Inner joins drop any line whose purchase or supplier row cannot be found. Ordering
            // is by Sno, the position within each purchase, not by date.
            string sql = "SELECT pt.*, p.PurchaseDate, s.SupplierName FROM " + TableNamesEnum.PurchaseTransactions +
                            " pt INNER JOIN Purchases p ON p.PurchaseID = pt.PurchaseID" +
                            " INNER JOIN Suppliers s ON s.SupplierID = p.SupplierID WHERE ProductID = @p1" +
                            " ORDER BY Sno";
            DbParameter[] arguments = this.GetDbParameters(1);
            arguments[0].Value = productID;

            DataTable tmpdt = this.ExecuteSelectSQL(sql, arguments, dbConnection, dbTransaction);
            return tmpdt;
        }

        public Boolean UpdatePurchaseTransactionsProductID(long targetProductID, long sourceProductID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Moves every transaction line from the source product to the target product in one
            // statement.
            string sql = "UPDATE " + TableNamesEnum.PurchaseTransactions + " SET ProductID = @p1 WHERE ProductID = @p2";
            DbParameter[] arguments = this.GetDbParameters(2);
            arguments[0].Value = targetProductID;
            arguments[1].Value = sourceProductID;

            this.ExecuteSQL(sql, arguments, dbConnection, dbTransaction);
            // Returns true whenever ExecuteSQL returns, whatever the number of rows changed.
            return true;
        }

    }
}
