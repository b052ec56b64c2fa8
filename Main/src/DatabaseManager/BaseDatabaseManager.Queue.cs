/*
 * Keeps the Queue table that drives background work: entries are inserted as Ready, claimed one at
 * a time as InProgress, and finished as Completed. InsertQueueEntry optionally checks for a
 * duplicate system entry first, using DoesSystemEntryExist for one-time requests and
 * DoesActiveSystemEntryExist for the rest. GetNextQueueEntry selects the next due entry and claims
 * it through UpdateQueueEntryStatusToInProgress inside one transaction. CreateQueueEntryDO turns a
 * stored row back into an object, parsing enum names and converting the UTC times to local time.
 * Most methods pass exceptions to HandleException and, if it returns, report failure as false or
 * null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Main.DataObject;
using eBayAPIManager;
using Common;
using eBayAPIManager.ebaySvc;
using System.Windows;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        /// <summary>
        /// Returns true without inserting when a matching system entry already exists. For one-time
        /// requests any earlier system entry counts, even a completed one. For other requests only
        /// an entry that is not completed counts. Pass false to skip this check.
        /// </summary>
        public Boolean InsertQueueEntry(QueueEntryDOType qedo, Boolean checkForExistingEntry = true, DbConnection dbConnection = null,
            DbTransaction dbTransaction = null)
        {
            // The existence helpers open their own connection rather than using the caller's
            // connection and transaction. If one of them hits an exception, it hands it to
            // HandleException and returns false, so the insert still goes ahead.
            if (checkForExistingEntry)
            {
                if (qedo.IsOneTimeOnly)
                {
                    if (DoesSystemEntryExist(qedo.RequestCode))
                    {
                        return true;
                    }
                }
                else
                {
                    if (DoesActiveSystemEntryExist(qedo.RequestCode))
                    {
                        return true;
                    }
                }
            }

            String executingMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Timing starts only after the duplicate check, so the early returns above are never
            // timed. The finally block below stops the watch on every path that reaches the try.
            Int32 startWatchID = StopWatchType.Start();

            try
            {
                // EntryID 0 matches no row. The query only supplies an empty table with the Queue
                // schema for building the new row.
                string sql = "SELECT * FROM " + TableNamesEnum.Queue.ToString() + " WHERE EntryID = 0";

                // No arguments are passed because the filter is a literal.
                DataTable tmpdt = this.ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
                DataRow tmpdr;

                tmpdr = tmpdt.NewRow();
                // Enum values are stored as their member names, and CreateQueueEntryDO reads them
                // back with Enum.Parse. Renaming an enum member therefore makes existing rows of
                // that value unreadable.
                tmpdr["RequestCode"] = qedo.RequestCode.ToString();
                tmpdr["Priority"] = qedo.Priority.ToString();
                // All queue times are stored in UTC. CreateQueueEntryDO converts them back to
                // local time when reading.
                tmpdr["CreationTime"] = DateTime.UtcNow;
                tmpdr["IsOneTimeOnly"] = qedo.IsOneTimeOnly;
                // Every new entry starts as Ready, which is the status GetNextQueueEntry looks
                // for.
                tmpdr["CurrentStatus"] = CurrentStatusCodeType.Ready.ToString();
                // These NULL columns are filled in later. UpdateQueueEntryStatusToInProgress sets
                // StartTime and ServerComputerName, and UpdateQueueEntryStatusToCompleted sets
                // EndTime, CompletionStatus and CompletionMessage.
                tmpdr["CompletionStatus"] = DBNull.Value;
                tmpdr["CompletionMessage"] = DBNull.Value;
                // With no schedule the column is left unset. GetNextQueueEntry treats a NULL
                // ScheduledTime as due at once.
                if (qedo.ScheduledTime.HasValue)
                {
                    tmpdr["ScheduledTime"] = qedo.ScheduledTime.Value.ToUniversalTime();
                }
                tmpdr["StartTime"] = DBNull.Value;
                tmpdr["EndTime"] = DBNull.Value;
                tmpdr["IsUserCreated"] = qedo.IsUserCreated;
                // This records the machine that asked for the work. The machine that runs it is
                // written to ServerComputerName when the entry is claimed.
                tmpdr["ClientComputerName"] = qedo.ClientComputerName;
                tmpdr["ServerComputerName"] = DBNull.Value;
                tmpdr["RetryCount"] = qedo.RetryCount;

                // SiteID is stored as the enum member name and parsed back by name in
                // CreateQueueEntryDO.
                if (qedo.SiteID.HasValue)
                {
                    tmpdr["SiteID"] = qedo.SiteID.ToString();
                }

                // Blank or whitespace-only strings are left unset rather than stored as empty
                // text.
                if (!String.IsNullOrWhiteSpace(qedo.eBayUserID))
                {
                    tmpdr["eBayUserID"] = qedo.eBayUserID;
                }

                if (!String.IsNullOrWhiteSpace(qedo.CategoryID))
                {
                    tmpdr["CategoryID"] = qedo.CategoryID;
                }

                if (!String.IsNullOrWhiteSpace(qedo.eBayItemID))
                {
                    tmpdr["eBayItemID"] = qedo.eBayItemID;
                }

                if (!String.IsNullOrWhiteSpace(qedo.TransactionID))
                {
                    tmpdr["TransactionID"] = qedo.TransactionID;
                }

                if (!String.IsNullOrWhiteSpace(qedo.OrderLineItemID))
                {
                    tmpdr["OrderLineItemID"] = qedo.OrderLineItemID;
                }

                if (!String.IsNullOrWhiteSpace(qedo.OrderID))
                {
                    tmpdr["OrderID"] = qedo.OrderID;
                }

                if (qedo.ItemID.HasValue)
                {
                    tmpdr["ItemID"] = qedo.ItemID;
                }

                if (qedo.RuleID.HasValue)
                {
                    tmpdr["RuleID"] = qedo.RuleID;
                }

                if (qedo.ProductID.HasValue)
                {
                    tmpdr["ProductID"] = qedo.ProductID;
                }

                // The date ranges follow the same UTC rule as ScheduledTime. ToUniversalTime
                // treats a value whose Kind is Unspecified as local, so a bare date is shifted by
                // the machine's offset before it is stored.
                if (qedo.StartDate_01.HasValue)
                {
                    tmpdr["StartDate_01"] = qedo.StartDate_01.Value.ToUniversalTime();
                }

                if (qedo.EndDate_01.HasValue)
                {
                    tmpdr["EndDate_01"] = qedo.EndDate_01.Value.ToUniversalTime();
                }

                if (qedo.StartDate_02.HasValue)
                {
                    tmpdr["StartDate_02"] = qedo.StartDate_02.Value.ToUniversalTime();
                }

                if (qedo.EndDate_02.HasValue)
                {
                    tmpdr["EndDate_02"] = qedo.EndDate_02.Value.ToUniversalTime();
                }

                // The row must be in the table before SaveChanges, or there is nothing for it to
                // insert.
                tmpdt.Rows.Add(tmpdr);

                // The key column name is passed so that SaveChanges can fill in the generated
                // EntryID, which is then copied back to the caller's object.
                Boolean retValue = this.SaveChanges(tmpdt, TableNamesEnum.Queue.ToString(), dbConnection, dbTransaction, "EntryID");
                // EntryID is read from the same row object that SaveChanges filled in, so it is
                // only trusted when the save succeeded.
                if (retValue)
                {
                    qedo.EntryID = Convert.ToInt64(tmpdr["EntryID"]);
                }

                return retValue;
            }
            catch (Exception exc)
            {
                this.HandleException(exc);
            }
            finally
            {
                TimeSpan tmpTimeSpan = StopWatchType.Stop(startWatchID);
            }

            // This is reached only when an exception was handled and HandleException returned.
            return false;
        }

        /// <summary>
        /// Claims the highest-priority due entry, taking the oldest EntryID first within a
        /// priority. The select and the status change run in one transaction on a dedicated
        /// connection. Returns null when nothing is due, or when the entry stopped being Ready
        /// before the update ran.
        /// </summary>
        public QueueEntryDOType GetNextQueueEntry()
        {
            String executingMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Int32 startWatchID = StopWatchType.Start();
            // These are declared outside the try so the catch can roll back and the finally can
            // close the connection.
            DbConnection qConn = null;
            DbTransaction tran = null;
            QueueEntryDOType qedo = null;
            try
            {
                // TOP 1 picks a single row. Within one priority the lowest EntryId wins: for two
                // due Ready entries 7 and 9 of equal priority, entry 7 is returned.
                string sql = "SELECT TOP 1 * FROM " + TableNamesEnum.Queue.ToString() + " WHERE CurrentStatus = @p1 AND (ScheduledTime IS NULL OR ScheduledTime <= @p2) ORDER BY Priority Desc, EntryId";
                DbParameter[] arguments = this.GetDbParameters(2);
                arguments[0].Value = CurrentStatusCodeType.Ready.ToString();
                // ScheduledTime is stored in UTC, so it is compared with the current UTC time.
                arguments[1].Value = DateTime.UtcNow;
                arguments[0].DbType = DbType.String;
                arguments[1].DbType = DbType.DateTime;
                // A dedicated connection keeps this claim's transaction separate from any
                // connection the caller holds.
                qConn = this.GetConnection();
                if (qConn.State != ConnectionState.Open)
                {
                    qConn.Open();
                }

                tran = qConn.BeginTransaction();

                DataTable tmpdt = this.ExecuteSelectSQL(sql, arguments, qConn, tran);
                if (tmpdt != null && tmpdt.Rows.Count > 0)
                {
                    // CreateQueueEntryDO reads the entry again through GetQueueEntryByID, which
                    // passes no connection or transaction, so that read runs outside tran.
                    qedo = this.CreateQueueEntryDO(tmpdt.Rows[0]);
                    // The update only matches while the entry is still Ready. If another worker
                    // claimed it first, zero rows change and this caller gets nothing.
                    if (!UpdateQueueEntryStatusToInProgress(qedo, qConn, tran))
                    {
                        qedo = null;
                    }
                }

                // The refresh happens after the commit so the returned object shows InProgress,
                // the StartTime and the server name. A failed refresh is ignored and leaves the
                // pre-claim values in place.
                tran.Commit();
                if (qedo != null)
                {
                    try
                    {
                        this.SelectQueueEntryById(qedo);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception exc)
            {
                // tran is still null if the failure came before BeginTransaction, such as when
                // opening the connection, so there is nothing to roll back.
                if (tran != null)
                {
                    tran.Rollback();
                }

                this.HandleException(exc);
            }
            finally
            {
                // The dedicated connection is closed on every path, whether the claim succeeded,
                // found nothing or failed.
                if (qConn != null && qConn.State == ConnectionState.Open)
                {
                    qConn.Close();
                }

                TimeSpan tmpTimeSpan = StopWatchType.Stop(startWatchID);
            }

            return qedo;
        }

        /// <summary>
        /// Runs on the default connection with no exception handling, so any error reaches the
        /// caller.
        /// </summary>
        public DataTable GetQueueEntryByID(Int64 entryID)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.Queue.ToString() + " WHERE EntryID = @p1";
            DbParameter[] arguments = this.GetDbParameters(1);
            arguments[0].Value = entryID;
            DataTable tmpdt = this.ExecuteSelectSQL(sql, arguments);
            return tmpdt;
        }

        /// <summary>
        /// Only the EntryID is taken from the given row. The entry is read again on its own query,
        /// so null is returned if it has been removed. Enum columns are parsed by name, and an
        /// unknown name throws.
        /// </summary>
        public QueueEntryDOType CreateQueueEntryDO(DataRow tmpdrQueue)
        {
            // Only the key is used; the other columns of the given row are ignored.
            Int64 entryID = Convert.ToInt64(tmpdrQueue["EntryID"]);
            DataTable tmpdt = GetQueueEntryByID(entryID);
            if (tmpdt == null || tmpdt.Rows.Count == 0)
            {
                return null;
            }

            DataRow drQueue = tmpdt.Rows[0];
            // The enum columns hold member names, so they are set explicitly below after CreateDO.
            QueueEntryDOType qedo = this.CreateDO<QueueEntryDOType>(drQueue);
            qedo.RequestCode = (RequestCodeType)Enum.Parse(typeof(RequestCodeType), Convert.ToString(drQueue["RequestCode"]));
            qedo.Priority = (PriorityCodeType)Enum.Parse(typeof(PriorityCodeType), Convert.ToString(drQueue["Priority"]));
            qedo.CurrentStatus = (CurrentStatusCodeType)Enum.Parse(typeof(CurrentStatusCodeType), Convert.ToString(drQueue["CurrentStatus"]));
            // CompletionStatus stays NULL until UpdateQueueEntryStatusToCompleted runs, and NULL
            // maps to a null status.
            if (drQueue["CompletionStatus"] != DBNull.Value)
            {
                qedo.CompletionStatus = (CompletionStatusCodeType)Enum.Parse(typeof(CompletionStatusCodeType), Convert.ToString(drQueue["CompletionStatus"]));
            }
            else
            {
                qedo.CompletionStatus = null;
            }

            if (drQueue["SiteID"] != DBNull.Value)
            {
                qedo.SiteID = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), Convert.ToString(drQueue["SiteID"]));
            }
            else
            {
                qedo.SiteID = null;
            }

            // Times stored as UTC come back without a kind. They are marked as UTC first, so
            // ToLocalTime converts them rather than leaving them unchanged.
            qedo.CreationTime = DateTime.SpecifyKind(qedo.CreationTime, DateTimeKind.Utc).ToLocalTime();
            // Each optional time is converted only when present. For example, 14:00 stored as UTC
            // becomes 16:00 on a machine two hours ahead of UTC.
            if (qedo.EndTime.HasValue == true)
            {
                qedo.EndTime = DateTime.SpecifyKind(qedo.EndTime.Value, DateTimeKind.Utc).ToLocalTime();
            }
            if (qedo.ScheduledTime.HasValue == true)
            {
                qedo.ScheduledTime = DateTime.SpecifyKind(qedo.ScheduledTime.Value, DateTimeKind.Utc).ToLocalTime();
            }
            if (qedo.StartTime.HasValue == true)
            {
                qedo.StartTime = DateTime.SpecifyKind(qedo.StartTime.Value, DateTimeKind.Utc).ToLocalTime();
            }
            if (qedo.StartDate_01.HasValue == true)
            {
                qedo.StartDate_01 = DateTime.SpecifyKind(qedo.StartDate_01.Value, DateTimeKind.Utc).ToLocalTime();
            }
            if (qedo.EndDate_01.HasValue == true)
            {
                qedo.EndDate_01 = DateTime.SpecifyKind(qedo.EndDate_01.Value, DateTimeKind.Utc).ToLocalTime();
            }
            if (qedo.StartDate_02.HasValue == true)
            {
                qedo.StartDate_02 = DateTime.SpecifyKind(qedo.StartDate_02.Value, DateTimeKind.Utc).ToLocalTime();
            }
            if (qedo.EndDate_02.HasValue == true)
            {
                qedo.EndDate_02 = DateTime.SpecifyKind(qedo.EndDate_02.Value, DateTimeKind.Utc).ToLocalTime();
            }

            return qedo;
        }

        /// <summary>
        /// Overwrites the given object with the stored entry. Returns true even when no row is
        /// found, in which case the object is left as it was.
        /// </summary>
        public Boolean SelectQueueEntryById(QueueEntryDOType queueEntryDO)
        {
            String executingMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Int32 startWatchID = StopWatchType.Start();
            Boolean retValue = false;
            DbConnection qConn = null;
            // tran is never assigned, so the query below runs on the fresh connection without a
            // transaction.
            DbTransaction tran = null;
            try
            {
                string sql = "SELECT * FROM " + TableNamesEnum.Queue.ToString() + " WHERE EntryId = @p1";
                qConn = this.GetConnection();
                if (qConn.State != ConnectionState.Open)
                {
                    qConn.Open();
                }

                DbParameter[] arguments = this.GetDbParameters(1);
                arguments[0].Value = queueEntryDO.EntryID;
                // This query only confirms the row exists. CreateQueueEntryDO then reads it again
                // through GetQueueEntryByID.
                DataTable tmpdt = this.ExecuteSelectSQL(sql, arguments, qConn, tran);
                if (tmpdt != null && tmpdt.Rows.Count > 0)
                {
                    QueueEntryDOType qedo = CreateQueueEntryDO(tmpdt.Rows[0]);
                    queueEntryDO.CopyFrom(qedo);
                }

                retValue = true;
            }
            catch (Exception exc)
            {
                // After a handled exception retValue is still false. That is the only way this
                // method returns false.
                this.HandleException(exc);
            }
            finally
            {
                if (qConn != null && qConn.State == ConnectionState.Open)
                {
                    qConn.Close();
                }

                TimeSpan tmpTimeSpan = StopWatchType.Stop(startWatchID);
            }

            return retValue;
        }

        /// <summary>
        /// True when any system entry with this request code exists, whatever its status.
        /// InsertQueueEntry uses it for one-time requests, so such a request is queued by the
        /// system at most once unless the check is skipped.
        /// </summary>
        public Boolean DoesSystemEntryExist(RequestCodeType requestType)
        {
            String executingMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Int32 startWatchID = StopWatchType.Start();
            Boolean retValue = false;
            DbConnection qConn = null;
            DbTransaction tran = null;
            try
            {
                // Only system entries count: user-created ones are excluded. COUNT already returns
                // 0 on no match.
                string sql = "SELECT COALESCE(COUNT(*),0)  FROM " + TableNamesEnum.Queue.ToString() + " WHERE RequestCode = @p1" +
                              " AND IsUserCreated = 'False'";
                qConn = this.GetConnection();
                if (qConn.State != ConnectionState.Open)
                {
                    qConn.Open();
                }

                DbParameter[] arguments = this.GetDbParameters(1);
                // The request code is matched by its member name, the same form InsertQueueEntry
                // stores.
                arguments[0].Value = requestType.ToString();
                DataTable tmpdt = this.ExecuteSelectSQL(sql, arguments, qConn, tran);
                if (tmpdt != null && tmpdt.Rows.Count > 0)
                {
                    // Convert.ToInt64 accepts the count whatever integer type the provider
                    // returns.
                    retValue = Convert.ToInt64(tmpdt.Rows[0][0]) > 0;
                }
            }
            catch (Exception exc)
            {
                this.HandleException(exc);
            }
            finally
            {
                if (qConn != null && qConn.State == ConnectionState.Open)
                {
                    qConn.Close();
                }

                TimeSpan tmpTimeSpan = StopWatchType.Stop(startWatchID);
            }

            return retValue;
        }

        /// <summary>
        /// Used for repeating requests. A Ready or InProgress system entry blocks a new one, while
        /// a Completed one does not: with only a Completed entry of a code, this returns false and
        /// a new entry can be inserted.
        /// </summary>
        public Boolean DoesActiveSystemEntryExist(RequestCodeType requestType)
        {
            String executingMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Int32 startWatchID = StopWatchType.Start();
            Boolean retValue = false;
            DbConnection qConn = null;
            DbTransaction tran = null;
            try
            {
                // Counts system entries of this type in any status except Completed, including
                // Ready and InProgress.
                string sql = "SELECT COALESCE(COUNT(*),0)  FROM " + TableNamesEnum.Queue.ToString() + " WHERE RequestCode = @p1" +
                             " AND CurrentStatus != @p2 AND IsUserCreated = 'False'";


                qConn = this.GetConnection();
                if (qConn.State != ConnectionState.Open)
                {
                    qConn.Open();
                }

                DbParameter[] arguments = this.GetDbParameters(2);
                arguments[0].Value = requestType.ToString();
                // Completed is matched by name, as CurrentStatus is stored.
                arguments[1].Value = CurrentStatusCodeType.Completed.ToString();
                DataTable tmpdt = this.ExecuteSelectSQL(sql, arguments, qConn, tran);
                if (tmpdt != null && tmpdt.Rows.Count > 0)
                {
                    retValue = Convert.ToInt64(tmpdt.Rows[0][0]) > 0;
                }
            }
            catch (Exception exc)
            {
                this.HandleException(exc);
            }
            finally
            {
                if (qConn != null && qConn.State == ConnectionState.Open)
                {
                    qConn.Close();
                }

                TimeSpan tmpTimeSpan = StopWatchType.Stop(startWatchID);
            }

            return retValue;
        }

        /// <summary>
        /// Called from GetNextQueueEntry with its open connection and transaction, so the claim
        /// commits or rolls back with the select.
        /// </summary>
        private Boolean UpdateQueueEntryStatusToInProgress(QueueEntryDOType queueEntryDO, DbConnection conn, DbTransaction transaction)
        {
            String executingMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Int32 startWatchID = StopWatchType.Start();
            Boolean retValue = false;
            try
            {
                // The CurrentStatus = Ready condition is the guard against claiming an entry
                // twice. StartTime and ServerComputerName overwrite any values left from an
                // earlier claim.
                string sql = "UPDATE " + TableNamesEnum.Queue.ToString() + " SET CurrentStatus = @p1, StartTime = @p2, ServerComputerName = @p3 WHERE CurrentStatus = @p4" +
                             " AND EntryId = @p5";
                DbParameter[] arguments = this.GetDbParameters(5);
                arguments[0].Value = CurrentStatusCodeType.InProgress.ToString();
                arguments[1].Value = DateTime.UtcNow;
                // The host name of the machine running this code is recorded as the server doing
                // the work.
                arguments[2].Value = System.Net.Dns.GetHostName();
                arguments[3].Value = CurrentStatusCodeType.Ready.ToString();
                arguments[4].Value = queueEntryDO.EntryID;

                arguments[0].DbType = DbType.String;
                arguments[1].DbType = DbType.DateTime;
                arguments[2].DbType = DbType.String;
                arguments[3].DbType = DbType.String;
                arguments[4].DbType = DbType.Int64;

                Int32 affectedRows = this.ExecuteSQL(sql, arguments, conn, transaction);
                // The conditional update changes at most the one row with this EntryId, so true
                // means this caller now owns the entry.
                if (affectedRows > 0)
                {
                    retValue = true;
                }
            }
            catch (Exception exc)
            {
                // After a handled exception this returns false. GetNextQueueEntry treats that like
                // a lost race, returns null and still commits.
                this.HandleException(exc);
            }
            finally
            {
                TimeSpan tmpTimeSpan = StopWatchType.Stop(startWatchID);
            }

            return retValue;
        }

        /// <summary>
        /// Marks the entry as finished whatever its current status. An empty message is stored as
        /// NULL. Returns false when no row has this EntryID.
        /// </summary>
        public Boolean UpdateQueueEntryStatusToCompleted(QueueEntryDOType queueEntryDO, DbConnection conn = null, DbTransaction transaction = null)
        {
            String executingMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Int32 startWatchID = StopWatchType.Start();
            Boolean retValue = false;
            try
            {
                string sql = "UPDATE " + TableNamesEnum.Queue.ToString() + " SET CurrentStatus = @p1, EndTime = @p2, CompletionStatus = @p3, CompletionMessage = @p4" +
                             " WHERE EntryId = @p5";
                DbParameter[] arguments = this.GetDbParameters(5);
                arguments[0].Value = CurrentStatusCodeType.Completed.ToString();
                arguments[1].Value = DateTime.UtcNow;
                // A CompletionStatus with no value is written as an empty string by Nullable
                // ToString, not as NULL, unlike the message below.
                arguments[2].Value = queueEntryDO.CompletionStatus.ToString();
                // Whitespace-only messages are also stored as NULL.
                arguments[3].Value = !String.IsNullOrWhiteSpace(queueEntryDO.CompletionMessage) ? queueEntryDO.CompletionMessage : (object)DBNull.Value;
                // EntryID must already be set, either by InsertQueueEntry or by a claim through
                // GetNextQueueEntry.
                arguments[4].Value = queueEntryDO.EntryID;

                arguments[0].DbType = DbType.String;
                arguments[1].DbType = DbType.DateTime;
                arguments[2].DbType = DbType.String;
                arguments[3].DbType = DbType.String;
                arguments[4].DbType = DbType.Int64;

                Int32 affectedRows = this.ExecuteSQL(sql, arguments, conn, transaction);
                if (affectedRows > 0)
                {
                    retValue = true;
                }
            }
            catch (Exception exc)
            {
                this.HandleException(exc);
            }
            finally
            {
                TimeSpan tmpTimeSpan = StopWatchType.Stop(startWatchID);
            }

            return retValue;
        }

        /// <summary>
        /// Puts every InProgress entry back to Ready so it can be claimed again, for example after
        /// workers stopped without finishing. StartTime and ServerComputerName keep their old
        /// values until the next claim overwrites them.
        /// </summary>
        public Boolean UpdateInProgressQueueEntriesToReady(DbConnection conn = null, DbTransaction transaction = null)
        {
            String executingMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Int32 startWatchID = StopWatchType.Start();
            Boolean retValue = false;
            try
            {
                // Only the status is matched, so entries claimed by every machine are reset, not
                // just those of this host.
                string sql = "UPDATE " + TableNamesEnum.Queue.ToString() + " SET CurrentStatus = @p1 WHERE CurrentStatus = @p2";
                DbParameter[] arguments = this.GetDbParameters(2);
                arguments[0].Value = CurrentStatusCodeType.Ready.ToString();
                arguments[1].Value = CurrentStatusCodeType.InProgress.ToString();

                Int32 affectedRows = this.ExecuteSQL(sql, arguments, conn, transaction);
                // False also means no entry was InProgress, not only that an error occurred.
                if (affectedRows > 0)
                {
                    retValue = true;
                }
            }
            catch (Exception exc)
            {
                this.HandleException(exc);
            }
            finally
            {
                TimeSpan tmpTimeSpan = StopWatchType.Stop(startWatchID);
            }

            return retValue;
        }
    }
}
