/*
 * Runs SQL through shared connection helpers, maps result rows to data objects by reflection, and
 * rebuilds the dashboard count table. ExecuteCountSQL and ExecuteSQL open a connection only when
 * none is supplied and close only what they opened. When logging is on or a query fails, they hand
 * a debug or exception message to SaveMessage with the caller's connection and transaction.
 * SaveChanges and SaveChangesToTableWithViewName push a DataTable's pending rows back under the
 * mutex lock, and OnRowUpdated copies new identity values into inserted rows using the
 * identityColumnName field those methods set. RefreshCounts truncates DashboardCounts, then
 * RefreshCountsForSite gathers each site's counts and SaveDashboardCountsForSite upserts them,
 * keeping product counts under SiteCodeType.CustomCode; GetDashboardCounts reads them back and
 * sums them per count ID.
 */
using Common;
using Common.DataObject;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Main.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Main.DatabaseManager
{
	public abstract partial class BaseDatabaseManagerType
	{
        /// <summary>
        /// Runs a query meant to return a count and returns the first column of the first row of
        /// the first result table as an int. The query is filled into a DataSet rather than run as
        /// a scalar, so the number of rows can be logged. When no table comes back at all, the
        /// result is Int32.MinValue. Example: "SELECT COUNT(*) FROM Listing" returning one row
        /// holding 42 gives 42.
        /// </summary>
        public int ExecuteCountSQL(string sql, DbParameter[] parameters = null, DbConnection dbConnection = null, DbTransaction dbTransaction = null, bool logSQL = true)
        {
            DateTime methodStartTime = DateTime.UtcNow;
            DataSet resultDataSet = new DataSet();
            // Records whether the caller supplied a connection. This decides both whether one is
            // opened here and whether it is closed in the finally block; a caller's connection is
            // never closed by this method.
            bool isDbConnectionNull = dbConnection == null;
            DbConnection closeableDbConnection = null;

            // The log message is built before execution so its text and parameters are ready for
            // the finally block. It starts as Debug and becomes an exception message only if the
            // query fails.
            MessageDOType messageDO = new MessageDOType();
            messageDO.MessageType = MessageType.Debug;
            messageDO.MessageText = "SQL: " + sql;
            messageDO.MessageSource = MessageSource.MessageSource_Database_ExecuteSQL_Method;
            messageDO.InputData = SerializeDbParameters(parameters);

            // The exception is held rather than thrown at once, so the connection can be closed
            // and the failure logged first; it is rethrown after logging.
            Exception exceptionThrown = null;
            try
            {
                closeableDbConnection = isDbConnectionNull ? GetConnection(true) : dbConnection;

                DbCommand dbCommand = GetDbCommand(sql, closeableDbConnection);
                // Assigning the caller's transaction, or null when there is none, enlists the
                // command in it; under SqlClient, a command on a connection with a pending
                // transaction must carry that transaction.
                dbCommand.Transaction = dbTransaction;
                if (parameters != null && parameters.Length > 0)
                {
                    dbCommand.Parameters.AddRange(parameters);
                }
                DbDataAdapter dataAdapter = GetDbDataAdapter(dbCommand);
                dataAdapter.Fill(resultDataSet);
            }
            catch (Exception e)
            {
                exceptionThrown = e;
            }
            finally
            {
                // Closes the connection only when this method obtained it. It does so before
                // logging, so the log write below is never handed that connection.
                if (isDbConnectionNull && closeableDbConnection != null)
                {
                    closeableDbConnection.Close();
                }
                // With logSQL false, successful queries leave no message, but failures are still
                // recorded.
                if (logSQL || exceptionThrown != null)
                {
                    try
                    {
                        if (exceptionThrown != null)
                        {
                            messageDO.MessageType = MessageType.MessageType_Exception;
                            messageDO.TechMessage = exceptionThrown.Message;
                            messageDO.TechMessage += Environment.NewLine + exceptionThrown.StackTrace;
                        }
                        else
                        {
                            if (resultDataSet.Tables.Count > 0
                                && resultDataSet.Tables[0] != null)
                            {
                                messageDO.TechMessage = "Number of recs retrieved = " + resultDataSet.Tables[0].Rows.Count + " in " + DateTime.UtcNow.Subtract(methodStartTime).TotalMilliseconds + " ms";
                            }
                        }
                        // The caller's original connection and transaction are passed, not the one
                        // opened here, so a log write made inside a caller's transaction goes with
                        // that transaction; when the caller gave none, SaveMessage receives nulls.
                        SaveMessage(messageDO, dbConnection, dbTransaction);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // A failure while saving the log message is discarded, and the query's own
                        // exception is still rethrown here, so a logging problem does not replace
                        // it.
                        if (exceptionThrown != null)
                        {
                            throw exceptionThrown;
                        }
                    }
                }
            }

            // Convert.ToInt32 accepts the long or decimal a database may return for a count, so a
            // bigint 7 becomes 7.
            if (resultDataSet.Tables.Count > 0)
            {
                return Convert.ToInt32(resultDataSet.Tables[0].Rows[0][0]);
            }
            return Int32.MinValue;
        }

        /// <summary>
        /// Runs a statement that returns no rows and gives back the affected-row count from
        /// ExecuteNonQuery. It follows the same connection, logging and rethrow pattern as
        /// ExecuteCountSQL. An exception whose message contains ignoreExceptionContainingString is
        /// dropped, leaving the result at 0.
        /// </summary>
        public int ExecuteSQL(string sql, DbParameter[] parameters = null, DbConnection dbConnection = null, DbTransaction dbTransaction = null, bool logSQL = true, string ignoreExceptionContainingString = null, int commandTimeout = -1, string databaseName = null)
        {
            DateTime methodStartTime = DateTime.UtcNow;
            int result = 0;
            bool isDbConnectionNull = dbConnection == null;
            DbConnection closeableDbConnection = null;

            MessageDOType messageDO = new MessageDOType();
            messageDO.MessageType = MessageType.Debug;
            messageDO.MessageText = "SQL: " + sql;
            messageDO.MessageSource = MessageSource.MessageSource_Database_ExecuteSQL_Method;
            messageDO.InputData = SerializeDbParameters(parameters);

            Exception exceptionThrown = null;
            try
            {
                // databaseName is passed through only when this method opens its own connection.
                // It is ignored for a connection the caller supplies.
                closeableDbConnection = isDbConnectionNull ? GetConnection(databaseName, true) : dbConnection;

                DbCommand dbCommand = GetDbCommand(sql, closeableDbConnection);
                // A commandTimeout of -1 selects five times DEFAULT_COMMAND_TIMEOUT_IN_SECS, for
                // instance 150 seconds for a 30-second default. Any other value is used as given,
                // including 0, which ADO.NET treats as no limit.
                if (commandTimeout == -1)
                {
                    dbCommand.CommandTimeout = DEFAULT_COMMAND_TIMEOUT_IN_SECS * 5;
                }
                else
                {
                    dbCommand.CommandTimeout = commandTimeout;
                }
                dbCommand.Transaction = dbTransaction;
                if (parameters != null && parameters.Length > 0)
                {
                    dbCommand.Parameters.AddRange(parameters);
                }
                result = dbCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // An exception is suppressed only when a non-blank ignore string is given and
                // appears in the message; the IndexOf match is case-sensitive. Example: ignore
                // string "duplicate" with the message "Cannot insert duplicate key row" is
                // suppressed, so the method returns 0 and, with logSQL on, logs a Debug message
                // saying 0 records were updated.
                if (string.IsNullOrWhiteSpace(ignoreExceptionContainingString)
                    || e.Message.IndexOf(ignoreExceptionContainingString) < 0)
                {
                    exceptionThrown = e;
                }
            }
            finally
            {
                if (isDbConnectionNull && closeableDbConnection != null)
                {
                    closeableDbConnection.Close();
                }
                if (logSQL || exceptionThrown != null)
                {
                    try
                    {
                        if (exceptionThrown != null)
                        {
                            messageDO.MessageType = MessageType.MessageType_Exception;
                            messageDO.TechMessage = exceptionThrown.Message;
                            messageDO.TechMessage += Environment.NewLine + exceptionThrown.StackTrace;
                        }
                        else
                        {
                            // Also reached after a suppressed exception, in which case the count
                            // reads 0.
                            messageDO.TechMessage = "Number of recs updated = " + result + " in " + DateTime.UtcNow.Subtract(methodStartTime).TotalMilliseconds + " ms";
                        }
                        SaveMessage(messageDO, dbConnection, dbTransaction);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        if (exceptionThrown != null)
                        {
                            throw exceptionThrown;
                        }
                    }
                }
            }

            return result;
        }

        private string SerializeDbParameters(DbParameter[] parameters)
        {
            if (parameters == null || parameters.Length == 0)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            foreach (var param in parameters)
            {
                try
                {
                    sb.Append(param.ParameterName + " = " + (param.Value != null ? param.Value.ToString() : string.Empty) + "||");
                }
                catch (Exception)
                {
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Creates a T by its full type name from T's own assembly, which needs a public
        /// parameterless constructor. It then copies row columns into public properties, and after
        /// them into public fields, matching by exact name. Columns that are missing, DBNull, or of
        /// a type that cannot be assigned are skipped silently, so the member keeps its default.
        /// Example: a row with Id = 5 and Name = DBNull sets Id to 5 and leaves Name unset; an int
        /// property given a bigint value stays 0, because SetValue does not convert.
        /// </summary>
        public virtual T CreateDO<T>(DataRow dataRow)
        {
            Type doClass = typeof(T);
            T doToBeReturned = (T)Assembly.GetAssembly(doClass).CreateInstance(doClass.FullName);

            foreach (PropertyInfo property in doToBeReturned.GetType().GetProperties())
            {
                try
                {
                    // The DataRow indexer throws when the table has no column of this name. The
                    // catch turns that into leaving the member alone, so T may carry members that
                    // have no matching column.
                    object val = dataRow[property.Name];
                    if (val == (object)DBNull.Value)
                    {
                        continue;
                    }
                    // Read-only properties are skipped rather than attempted.
                    if (property.CanWrite)
                    {
                        property.SetValue(doToBeReturned, val, null);
                    }
                }
                catch (Exception)
                {
                }
            }

            //
            // set the fields
            //
            FieldInfo[] fieldInfo = doToBeReturned.GetType().GetFields();

            // Public fields get the same name matching as properties, so a member is filled
            // whichever way T defines it.
            foreach (FieldInfo field in fieldInfo)
            {
                try
                {
                    object val = dataRow[field.Name];
                    if (val == (object)DBNull.Value)
                    {
                        continue;
                    }
                    field.SetValue(doToBeReturned, val);
                }
                catch (Exception)
                {
                }
            }


            return doToBeReturned;
        }

        /// <summary>
        /// Maps each row of the table to a data object with CreateDO, in row order; an empty table
        /// gives an empty collection.
        /// </summary>
        public virtual MyObservableCollection<T> CreateDOsAsMyObservableCollection<T>(DataTable dataTable)
        {
            MyObservableCollection<T> myObservableCollectionOfDO = new MyObservableCollection<T>();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                myObservableCollectionOfDO.Add(CreateDO<T>(dataRow));
            }

            return myObservableCollectionOfDO;
        }

        /// <summary>
        /// Performs the same row-by-row mapping as CreateDOsAsMyObservableCollection and returns
        /// the same collection type.
        /// </summary>
        public virtual MyObservableCollection<T> CreateDOsAsObservableCollection<T>(DataTable dataTable)
        {
            MyObservableCollection<T> myObservableCollectionOfDO = new MyObservableCollection<T>();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                myObservableCollectionOfDO.Add(CreateDO<T>(dataRow));
            }

            return myObservableCollectionOfDO;
        }

        /// <summary>
        /// Writes the pending inserts, updates and deletes of dataTable back to tableName through a
        /// data adapter, in the same steps as SaveChanges. It returns true on success, or false
        /// after handing any exception to HandleException.
        /// </summary>
        public bool SaveChangesToTableWithViewName(DataTable dataTable, string tableName, ViewTypeEnum viewType, DbConnection dbConnection = null, DbTransaction dbTransaction = null, string identityColumnName = "")
        {
            bool isSucceeded = false;
            DbDataAdapter dataAdapter = null;
            // The lock serializes saves because identityColumnName is an instance field that
            // OnRowUpdated reads during Update. Without it, two concurrent saves could write
            // identities into the wrong column.
            lock (mutex)
            {
                this.identityColumnName = identityColumnName;
                bool isDbConnectionNull = dbConnection == null;
                try
                {
                    if (dbConnection == null)
                    {
                        dbConnection = GetConnection(true);
                    }
                    if (dbConnection.State != ConnectionState.Open)
                    {
                        dbConnection.Open();
                    }
                    string sqlStatement = "SELECT * FROM " + tableName;

                    DbCommand comm = dbConnection.CreateCommand();
                    comm.CommandTimeout = DEFAULT_COMMAND_TIMEOUT_IN_SECS;
                    comm.CommandText = sqlStatement;
                    comm.CommandType = CommandType.Text;
                    comm.Transaction = dbTransaction;

                    dataAdapter = GetDbDataAdapter(comm);
                    // The handler is attached before Update so each inserted row can receive its
                    // identity value, and it is detached in the finally block even when Update
                    // fails.
                    SetRowUpdatedEventHandler(dataAdapter, OnRowUpdated);

                    // Outside debug mode, a row that fails to save gets its RowError set and
                    // Update moves on to the next row. In debug mode, the first failing row throws
                    // and the method returns false.
                    dataAdapter.ContinueUpdateOnError = !MainWindowViewModel.Instance.IsDebugModeEnabled;
                    // SELECT * gives the adapter the table's full column list. In ADO.NET, a
                    // command builder built on the adapter derives the insert, update and delete
                    // commands from that list, so the DataTable's column names must match the
                    // table's.
                    DbCommandBuilder commandBuilder = GetCommandBuilder(dataAdapter);

                    dataAdapter.Update(dataTable);
                    // AcceptChanges marks every remaining row as unchanged and drops deleted ones,
                    // so saving the same table again sends nothing for rows already handled.
                    dataTable.AcceptChanges();
                    isSucceeded = true;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                finally
                {
                    if (dataAdapter != null)
                    {
                        RemoveRowUpdatedEventHandler(dataAdapter, OnRowUpdated);
                    }
                    // A connection obtained here is closed. A caller's connection stays open, even
                    // when this method opened it from a closed state.
                    if (isDbConnectionNull && dbConnection != null)
                    {
                        dbConnection.Close();
                    }
                }
            }
            return isSucceeded;
        }

        /// <summary>
        /// Saves dataTable's pending changes to tableName under the lock;
        /// SaveDashboardCountsForSite uses this method. It returns false instead of throwing on
        /// failure, so callers need the result to know whether rows were written.
        /// identityColumnName names the column that receives new identity values; an empty string
        /// turns that off.
        /// </summary>
        public bool SaveChanges(DataTable dataTable, string tableName, DbConnection dbConnection = null, DbTransaction dbTransaction = null, string identityColumnName = "")
        {
            bool isSucceeded = false;
            DbDataAdapter dataAdapter = null;
            lock (mutex)
            {
                this.identityColumnName = identityColumnName;
                bool isDbConnectionNull = dbConnection == null;
                try
                {
                    if (dbConnection == null)
                    {
                        dbConnection = GetConnection(true);
                    }
                    if (dbConnection.State != ConnectionState.Open)
                    {
                        dbConnection.Open();
                    }
                    string sqlStatement = "SELECT * FROM " + tableName;

                    DbCommand comm = dbConnection.CreateCommand();
                    comm.CommandTimeout = DEFAULT_COMMAND_TIMEOUT_IN_SECS;
                    comm.CommandText = sqlStatement;
                    comm.CommandType = CommandType.Text;
                    comm.Transaction = dbTransaction;

                    dataAdapter = GetDbDataAdapter(comm);
                    SetRowUpdatedEventHandler(dataAdapter, OnRowUpdated);
                    dataAdapter.ContinueUpdateOnError = !MainWindowViewModel.Instance.IsDebugModeEnabled;
                    DbCommandBuilder commandBuilder = GetCommandBuilder(dataAdapter);

                    dataAdapter.Update(dataTable);
                    dataTable.AcceptChanges();
                    isSucceeded = true;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                finally
                {
                    if (dataAdapter != null)
                    {
                        RemoveRowUpdatedEventHandler(dataAdapter, OnRowUpdated);
                    }
                    if (isDbConnectionNull && dbConnection != null)
                    {
                        dbConnection.Close();
                    }
                }
            }
            return isSucceeded;
        }

        private void OnRowUpdated(object sender, RowUpdatedEventArgs e)
        {
            if ((e.StatementType == StatementType.Insert)
                && (e.Status == UpdateStatus.Continue))
            {
                if (!string.IsNullOrWhiteSpace(identityColumnName))      //  get the new Id 
                {
                    string sqlForID = "SELECT @@IDENTITY";
                    // The query uses the insert command's own connection and transaction, because
                    // the identity value is per session and SqlClient requires a command on a
                    // connection with an open transaction to be enlisted in it.
                    IDbCommand idCommand = e.Command.Connection.CreateCommand();
                    idCommand.CommandText = sqlForID;
                    idCommand.CommandType = CommandType.Text;
                    idCommand.Transaction = e.Command.Transaction;
                    long ID = Convert.ToInt64(idCommand.ExecuteScalar());
                    e.Row[identityColumnName] = ID;
                }
            }
        }

        /// <summary>
        /// Records an exception as a message row by parsing exception.Source as a MessageSource
        /// member name. A blank Source, or one that is not a member name, falls back to
        /// MessageSource_UI_Event_Handler. Example: a Source of "System.Data" makes Enum.Parse
        /// throw, the throw is caught, and the UI event handler source is used. Enum.Parse also
        /// accepts numeric text, so a numeric Source converts to that enum value.
        /// </summary>
        public void SaveException(Exception exception, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            MessageDOType messageDO = new MessageDOType();
            messageDO.MessageType = MessageType.MessageType_Exception;
            messageDO.MessageText = exception.Message;
            if (string.IsNullOrWhiteSpace(exception.Source))
            {
                messageDO.MessageSource = MessageSource.MessageSource_UI_Event_Handler;
            }
            else
            {
                MessageSource? messageSource = null;
                try
                {
                    messageSource = Enum.Parse(typeof(MessageSource), exception.Source) as MessageSource?;
                }
                catch (Exception)
                {
                }
                if (!messageSource.HasValue)
                {
                    messageDO.MessageSource = MessageSource.MessageSource_UI_Event_Handler;
                }
                else
                {
                    messageDO.MessageSource = messageSource.Value;
                }
            }
            // The stack trace goes into the tech message, while the exception message is the main
            // text.
            messageDO.TechMessage = exception.StackTrace;
            SaveMessage(messageDO, dbConnection, dbTransaction);
        }
        /// <summary>
        /// Returns a DataTable with tableName's columns and no rows, ready for new rows to be added
        /// and saved. A clause such as "1 = 0" returns only the schema. If the clause does match
        /// rows, Rows.Clear removes them outright rather than marking them deleted, and
        /// AcceptChanges clears pending state, so a later save sends only rows added afterwards. A
        /// null result is returned as is.
        /// </summary>
        public DataTable GetEmptyDataTable(TableNamesEnum tableName, string dummyWhereClause, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + tableName + " WHERE " + dummyWhereClause;

            DataTable dataTable = ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);

            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                dataTable.Rows.Clear();
                dataTable.AcceptChanges();
            }
            return dataTable;
        }

        /// <summary>
        /// Together with RemoveDeletedColumnFromTable, this marks and sweeps rows. Every existing
        /// row starts flagged true in a temporary IsDeleted column, and any row still flagged true
        /// at removal time is deleted, so a row is kept only if its flag is set to false between
        /// the two calls.
        /// </summary>
        private DataColumn AddDeletedColumnToTable(DataTable dataTable)
        {
            DataColumn dcIsDeleted = new DataColumn("IsDeleted");
            dcIsDeleted.DataType = typeof(bool);
            dataTable.Columns.Add(dcIsDeleted);
            foreach (DataRow dataRow in dataTable.Rows)
            {
                dataRow[dcIsDeleted] = true;
            }
            return dcIsDeleted;
        }

        /// <summary>
        /// Delete marks rows so a later adapter Update removes them from the database. The
        /// temporary column is then dropped, so the table again has only the columns it was loaded
        /// with.
        /// </summary>
        private void RemoveDeletedColumnFromTable(DataTable dataTable, DataColumn dcIsDeleted)
        {
            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (Convert.ToBoolean(dataRow[dcIsDeleted]))
                {
                    dataRow.Delete();
                }
            }
            dataTable.Columns.Remove(dcIsDeleted);
        }

        /// <summary>
        /// Rebuilds the dashboard counts for every configured site. The truncate runs on
        /// ExecuteSQL's own connection, outside any transaction passed in here, so the old counts
        /// are gone before any new count is computed, and each site's save then inserts fresh rows.
        /// </summary>
        public void RefreshCounts(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string deleteSQL = "TRUNCATE TABLE " + TableNamesEnum.DashboardCounts;
            ExecuteSQL(deleteSQL);

            string[] sitesConfigured = GetSitesConfigured();
            foreach (var site in sitesConfigured)
            {
                // Each configured site string must be a SiteCodeType member name; otherwise
                // Enum.Parse throws and the remaining sites are not refreshed.
                SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), site);
                RefreshCountsForSite(siteCode, dbConnection, dbTransaction);
            }
        }

        /// <summary>
        /// Computes every dashboard count for one site and saves them together. The order of the
        /// list has no effect on storage, because SaveDashboardCountsForSite matches rows by
        /// CountID.
        /// </summary>
        public void RefreshCountsForSite(SiteCodeType siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            List<DashboardDO> dashboardDOs = new List<DashboardDO>();
            DashboardDO dashboardDO = null;
            dashboardDO = GetCountOfBestOffersToRespondTo(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfTransactionsForWhichToLeaveFeedback(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfTransactionsForWhichToReceiveFeedback(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfAllPaidUnshippedOrders(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfAllUnPaidUnshippedOrders(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfOrdersThisMonth(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfOrdersForWhichPaymentReceivedThisMonth(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfOrdersWithDisputes(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfOrdersWithOpenDisputes(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfListings(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfActiveListings(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfEndedListings(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfScheduledListings(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfWLSchedulingErrorsSoFar(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfActiveListingsWithBids(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfListingsEndedThisMonthWithSale(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfListingsWithBestOffer(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfActiveListingsHiddenFromeBaySearch(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfListingsWithPendingAutomationRules(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfListingsWithOutdatedProductDescription(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            // The product counts take no site argument and are flagged site-independent, so
            // SaveDashboardCountsForSite stores them under SiteCodeType.CustomCode instead of this
            // site. Refreshing several sites rewrites those same rows each time.
            dashboardDO = GetCountOfProducts(dbConnection, dbTransaction);
            dashboardDO.CountsAreSiteIndependent = true;
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfProductsWithQtyAvailableToListEqualsToZero(dbConnection, dbTransaction);
            dashboardDO.CountsAreSiteIndependent = true;
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfProductsWithQtyAvailableToListLessThanZero(dbConnection, dbTransaction);
            dashboardDO.CountsAreSiteIndependent = true;
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfProductsWithQtyAvailableToListMoreThanZero(dbConnection, dbTransaction);
            dashboardDO.CountsAreSiteIndependent = true;
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfProductsNoyYetListed(dbConnection, dbTransaction);
            dashboardDO.CountsAreSiteIndependent = true;
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfAllMessages(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfAllMessagesFromeBay(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfAllMessagesFromMembers(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfAllUnreadMessages(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfAllUnrepliedMessages(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfWLSchedulingErrorsForToday(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            dashboardDO = GetCountOfWLSchedulingErrorsForYesterday(siteCode, dbConnection, dbTransaction);
            dashboardDOs.Add(dashboardDO);

            SaveDashboardCountsForSite(siteCode, dashboardDOs, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Upserts the counts in two passes over DashboardCounts: first the site's own counts under
        /// siteCode, then the site-independent ones under SiteCodeType.CustomCode. Each pass loads
        /// the existing rows for its SiteID, updates the row with the same CountID or adds a new
        /// one, stamps LastUpdatedOn in UTC, and saves with SaveChanges. Example: for site US, a
        /// BestOffersToRespondTo count of 3 becomes the row (BestOffersToRespondTo, US, 3, now).
        /// </summary>
        private void SaveDashboardCountsForSite(SiteCodeType siteCode, List<DashboardDO> dashboardDOs, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.DashboardCounts + " WHERE SiteID = @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = siteCode.ToString();
            DataTable dataTable = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            foreach (DashboardDO dashboardDO in dashboardDOs)
            {
                if (dashboardDO.CountsAreSiteIndependent)
                {
                    continue;
                }
                // The filter compares CountID with the enum name in quotes, so the stored CountID
                // text must be the enum member name; the first match is the one updated.
                DataRow[] drs = dataTable.Select(string.Format("CountID = '{0}'", dashboardDO.CountID.ToString()));
                DataRow dr = null;
                if (drs != null && drs.Length > 0)
                {
                    dr = drs[0];
                }
                else
                {
                    dr = dataTable.NewRow();
                    dataTable.Rows.Add(dr);
                }

                dr["CountID"] = dashboardDO.CountID;
                dr["SiteID"] = siteCode.ToString();
                dr["Count"] = dashboardDO.Count;
                dr["LastUpdatedOn"] = DateTime.UtcNow;
            }

            // When a transaction is passed, this save takes part in it.
            SaveChanges(dataTable, TableNamesEnum.DashboardCounts.ToString(), dbConnection, dbTransaction);

            //
            // save counts that are site independent for cross-site consumption
            //
            parameters = GetDbParameters(1);
            // The same query text runs again with a new parameter array holding CustomCode, so the
            // second pass sees only site-independent rows.
            parameters[0].Value = SiteCodeType.CustomCode.ToString();
            dataTable = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            foreach (DashboardDO dashboardDO in dashboardDOs)
            {
                if (!dashboardDO.CountsAreSiteIndependent)
                {
                    continue;
                }
                DataRow[] drs = dataTable.Select(string.Format("CountID = '{0}'", dashboardDO.CountID.ToString()));
                DataRow dr = null;
                if (drs != null && drs.Length > 0)
                {
                    dr = drs[0];
                }
                else
                {
                    dr = dataTable.NewRow();
                    dataTable.Rows.Add(dr);
                }

                dr["CountID"] = dashboardDO.CountID;
                dr["SiteID"] = SiteCodeType.CustomCode.ToString();
                dr["Count"] = dashboardDO.Count;
                dr["LastUpdatedOn"] = DateTime.UtcNow;
            }

            SaveChanges(dataTable, TableNamesEnum.DashboardCounts.ToString(), dbConnection, dbTransaction);
        }

        /// <summary>
        /// Reads the stored counts into a dictionary keyed by count ID. With a site, rows for that
        /// site and for CustomCode are read; without one, the OR (1=1) returns every row of every
        /// site. Counts sharing a CountID are added together. Example: with no site,
        /// BestOffersToRespondTo values of 3 for US and 2 for UK give 5, while CustomCode rows,
        /// stored once, are counted once.
        /// </summary>
        public Dictionary<CountIDEnum, DashboardDO> GetDashboardCounts(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.DashboardCounts + SharedNonUIConstantsType.WHERE + " SiteID = @p1 OR (";
            if (siteCode.HasValue)
            {
                sql += "SiteID = @p2";
            }
            else
            {
                sql += "1=1";
            }

            sql += ")";
            DbParameter[] parameters = null;
            if (siteCode.HasValue)
            {
                parameters = GetDbParameters(2);
                parameters[0].Value = SiteCodeType.CustomCode.ToString();
                parameters[1].Value = siteCode.ToString();
            }
            else
            {
                parameters = GetDbParameters(1);
                parameters[0].Value = SiteCodeType.CustomCode.ToString();
            }
            DataTable dataTable = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            Dictionary<CountIDEnum, DashboardDO> counts = new Dictionary<CountIDEnum, DashboardDO>();
            if (dataTable != null)
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    // A CountID text that is not a CountIDEnum member makes Enum.Parse throw,
                    // which fails the whole read.
                    CountIDEnum countID = (CountIDEnum)Enum.Parse(typeof(CountIDEnum), dr["CountID"] as string);
                    Int64 count = Convert.ToInt64(dr["Count"]);
                    DashboardDO dashboardDO = null;
                    // TryGetValue leaves dashboardDO null for a count ID not seen yet, and that
                    // choice decides between adding a new entry and summing into the existing one.
                    counts.TryGetValue(countID, out dashboardDO);
                    if (dashboardDO == null)
                    {
                        dashboardDO = new DashboardDO(countID, count, false);
                        counts.Add(countID, dashboardDO);
                    }
                    else
                    {
                        dashboardDO.Count += count;
                    }

                }
            }

            return counts;
        }

        /// <summary>
        /// Counts distinct listings, by eBayItemID, that have a pending best offer other than a
        /// seller counter offer, on non-archived listings, optionally limited to one site. Example:
        /// item 111 with two such offers and item 222 with one give 2. Offers whose item has no
        /// Listing row get NULL listing columns from the LEFT JOIN, so the IsArchived test excludes
        /// them.
        /// </summary>
        public DashboardDO GetCountOfBestOffersToRespondTo(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The value from GetTablePrefix serves as the table alias in FROM and in every column
            // reference, both here and in the where clause, so both places must take it from the
            // same call.
            string TableNameListing = GetTablePrefix(TableNamesEnum.Listing);
            string TableNameListingBestOffers = GetTablePrefix(TableNamesEnum.ListingBestOffers);
            
            string sql = "SELECT COALESCE(COUNT(DISTINCT " + TableNameListingBestOffers + ".eBayItemID),0)";
            sql += " FROM " + TableNamesEnum.ListingBestOffers + " " + TableNameListingBestOffers;
            sql += " LEFT JOIN " + TableNamesEnum.Listing + " " + TableNameListing;
            sql += " ON " + TableNameListing + ".eBayItemID = " + TableNameListingBestOffers + ".eBayItemID";
            sql += SharedNonUIConstantsType.WHERE;
            sql += GetCountOfBestOffersToRespondToWhereClause(siteCode);

            DbParameter[] parameters = null;
            // The where clause uses @p1 for the status and @p2 for the excluded offer type, and
            // adds @p3 for the site only when a site is given, so the array size and fill order
            // follow the same rule.
            if (siteCode.HasValue)
            {
                parameters = GetDbParameters(3);
            }
            else
            {
                parameters = GetDbParameters(2);
            }
            parameters[0].Value = BestOfferStatusCodeType.Pending.ToString();
            parameters[1].Value = BestOfferTypeCodeType.SellerCounterOffer.ToString();
            if (siteCode.HasValue)
            {
                parameters[2].Value = siteCode.ToString();
            }

            DataTable dataTable = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            int count = 0;
            // A null or empty result leaves the count at 0.
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                count = Convert.ToInt32(dataTable.Rows[0][0]);
            }
            return new DashboardDO(CountIDEnum.BestOffersToRespondTo, count);
        }

        public string GetCountOfBestOffersToRespondToWhereClause(SiteCodeType? siteCode, bool includeArchivedListings = false)
        {
            string TableNameListing = GetTablePrefix(TableNamesEnum.Listing);
            string TableNameListingBestOffers = GetTablePrefix(TableNamesEnum.ListingBestOffers);
           
            string sql = "";
            if (includeArchivedListings)
            {
                sql = TableNameListing + ".IsArchived = 'true'" + " AND ";
            }
            else
            {
                sql = TableNameListing + ".IsArchived = 'false'" + " AND ";
            }
            sql += TableNameListingBestOffers + ".Status = @p1";
            sql += " AND " + TableNameListingBestOffers + ".BestOfferCodeType != @p2";
            sql += " AND ";
            if (siteCode.HasValue)
            {
                sql += TableNameListing + ".Site = @p3";
            }
            else
            {
                sql += "1 = 1";
            }
            return sql;
        }

        /// <summary>
        /// Counts transactions whose FeedbackLeft is 'false', optionally limited to one site by
        /// TransactionSiteID. With no site, the parameter array stays null, matching a clause that
        /// then has no placeholder.
        /// </summary>
        public DashboardDO GetCountOfTransactionsForWhichToLeaveFeedback(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string TableNameTransactions = GetTablePrefix(TableNamesEnum.Transactions);
            string sql = "SELECT COALESCE(COUNT(*),0)";
            sql += " FROM " + TableNamesEnum.Transactions + " " + TableNameTransactions;
            sql += SharedNonUIConstantsType.WHERE;
            sql += GetCountOfTransactionsForWhichToLeaveFeedbackWhereClause(siteCode);

            DbParameter[] parameters = null;
            if (siteCode.HasValue)
            {
                parameters = GetDbParameters(1);
            }
            if (siteCode.HasValue)
            {
                parameters[0].Value = siteCode.ToString();
            }

            DataTable dataTable = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            int count = 0;
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                count = Convert.ToInt32(dataTable.Rows[0][0]);
            }
            return new DashboardDO(CountIDEnum.TransactionsForWhichToLeaveFeedback, count);
        }

        public string GetCountOfTransactionsForWhichToLeaveFeedbackWhereClause(SiteCodeType? siteCode)
        {
            string TableNameTransactions = GetTablePrefix(TableNamesEnum.Transactions);
            string sql = TableNameTransactions + ".FeedbackLeft = 'false'";
            sql += " AND ";
            if (siteCode.HasValue)
            {
                sql += TableNameTransactions + ".TransactionSiteID = @p1";
            }
            else
            {
                sql += "1 = 1";
            }
            return sql;
        }

        public DashboardDO GetCountOfTransactionsForWhichToReceiveFeedback(SiteCodeType? siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string TableNameTransactions = GetTablePrefix(TableNamesEnum.Transactions);
            string sql = "SELECT COALESCE(COUNT(*),0)";
            sql += " FROM " + TableNamesEnum.Transactions + " " + TableNameTransactions;
            sql += SharedNonUIConstantsType.WHERE;
            sql += GetCountOfTransactionsForWhichToReceiveFeedbackWhereClause(siteCode);

            DbParameter[] parameters = null;
            if (siteCode.HasValue)
            {
                parameters = GetDbParameters(1);
            }
            if (siteCode.HasValue)
            {
                parameters[0].Value = siteCode.ToString();
            }

            DataTable dataTable = ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, true);
            int count = 0;
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                // The first cell of the single-row result becomes the count; a null or empty
                // result leaves it at 0.
                count = Convert.ToInt32(dataTable.Rows[0][0]);
            }
            return new DashboardDO(CountIDEnum.TransactionsForWhichToReceiveFeedback, count);
        }
	}
}
