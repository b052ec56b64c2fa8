/*
 * Reads, assigns and deletes the link rows between listings and rules in ListingRules.
 * SaveListingRule keeps at most one row per listing and clears its execution fields, which is what
 * makes the row appear in GetAllListingRulesPendingExecution (ExecutionTime IS NULL). The read
 * methods convert ExecutionTime from UTC to local time with UtilsType.ConvertUtcToLocalDate before
 * returning.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;

using Common;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region Select
        public DataTable GetListingRuleByListingID(long listingID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.ListingRules + " WHERE ListingID = @p1";

            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = listingID;

            DataTable rules = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
            UtilsType.ConvertUtcToLocalDate(rules, "ExecutionTime");

            return rules;
        }
        #endregion

        #region Insert/Update
        #region Insert/Update Single Entity
        /// <summary>
        /// Assigning a new rule to a listing that already has a row overwrites that row's RuleID
        /// instead of adding a second row.
        /// </summary>
        public bool SaveListingRule(long listingID, long ruleID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.ListingRules + " WHERE ListingID = @p1";

            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = listingID;

            DataTable data = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

            // General
            DataRow row;
            bool isNewRow = false;
            if ((data != null) && (data.Rows.Count > 0))
            {
                row = data.Rows[0];
            }
            else
            {
                row = data.NewRow();
                isNewRow = true;
            }

            row["ListingID"] = listingID;
            row["RuleID"] = ruleID;
            // Clearing ExecutionTime, eBayItemID and ExecutionStatus resets the row to not yet
            // executed, so the rule runs again.
            row["ExecutionTime"] = DBNull.Value;
            row["eBayItemID"] = DBNull.Value;
            row["ExecutionStatus"] = DBNull.Value;

            if (isNewRow)
            {
                data.Rows.Add(row);
            }
            return SaveChanges(data, TableNamesEnum.ListingRules.ToString(), dbConnection, dbTransaction);
        }
        #endregion
        #endregion

        #region Get All Listing Rules Pending Execution
        public DataTable GetAllListingRulesPendingExecution(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.ListingRules + " WHERE ExecutionTime IS NULL";

            // No parameters are needed, so null is passed.
            DataTable rules = ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);

            UtilsType.ConvertUtcToLocalDate(rules, "ExecutionTime");
            return rules;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes rule history for ListingIDs in input collection. Assumes delete operation is going to be successful.
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="dbTransaction"></param>
        /// <param name="ruleID"></param>
        /// <param name="listingIDs">Used to specify which rule history rows to delete</param>
        /// <returns>Number of rows deleted</returns>
        public int DeleteRuleFromSelectedListings(long ruleID, Collection<long> listingIDs, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The listing IDs are joined into a comma-separated list that goes directly into the
            // IN clause; only ruleID is bound as a parameter.
            string commaSeparatedFields = UtilsType.CollectionToCSV(listingIDs, false);

            string sql = "DELETE " + TableNamesEnum.ListingRules + " WHERE RuleID = @p1 AND ListingID IN (" +
                 commaSeparatedFields + ")";

            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = ruleID;

            // Returns ExecuteSQL's result, which the summary above describes as the number of rows
            // deleted.
            return ExecuteSQL(sql, dbParameters, dbConnection, dbTransaction);
        }
        #endregion
    }
}
