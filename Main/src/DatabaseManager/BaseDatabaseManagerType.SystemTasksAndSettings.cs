/*
 * Queues recurring system tasks and one-time user tasks, reads queue rows back, and stores and
 * reads key/value settings, plus saving shipping service options for shipping profiles. Queue work
 * goes through InsertQueueEntry. The recurring tasks are first checked with
 * DoesActiveSystemEntryExist, so only missing request codes are added. Settings live in the
 * Settings table, keyed by SettingName plus an optional SiteID, where a blank site means a row
 * whose SiteID is NULL. GetSettingValue and SaveSettings form the read and upsert pair that every
 * typed helper here wraps, from the scheduling plan and customer data to the subscription level
 * and selected sites. Most database methods take an optional connection and transaction and pass
 * them through, so callers can run several of them in one transaction. The enum-based overloads
 * pass none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Common;
using Common.DataObject;
using Main.DataObject;
using System.Windows.Controls;
using eBayAPIManager.ebaySvc;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region public methods
        /// <summary>
        /// For each of seventeen request codes, inserts a low priority entry only when
        /// DoesActiveSystemEntryExist reports none for that code. Calling this repeatedly therefore
        /// adds only the codes that are missing instead of duplicating them. A new QueueEntryDOType
        /// is built for every entry, so no field set for one request carries over to the next.
        /// </summary>
        public void InsertSystemTasksInQueue()
        {
            QueueEntryDOType queueEntryDO;

            if (DoesActiveSystemEntryExist(RequestCodeType.GetUserPreferences) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.GetUserPreferences;
                queueEntryDO.Priority = PriorityCodeType.Low;
                // Uses local DateTime.Now; called at 10:15:30, the entry is scheduled for
                // 10:16:30.
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.GetSellerProfiles) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.GetSellerProfiles;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.RefreshStore) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.RefreshStore;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.RefresheBayDetails) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.RefresheBayDetails;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.RefreshCategories) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.RefreshCategories;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }
            
            if (DoesActiveSystemEntryExist(RequestCodeType.RefreshCategorySpecifics) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.RefreshCategorySpecifics;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.RefreshDescriptionTemplates) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.RefreshDescriptionTemplates;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.RefreshCompatibilitiesSearchNamesAndValues) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.RefreshCompatibilitiesSearchNamesAndValues;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.ExecuteAutomationRules) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.ExecuteAutomationRules;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.RefreshFees) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.RefreshFees;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.RefreshListings) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.RefreshListings;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.RefreshOrders) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.RefreshOrders;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.RefreshFeedbackReceived) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.RefreshFeedbackReceived;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.GetMyMessages) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.GetMyMessages;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.GetDisputesSummary) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.GetDisputesSummary;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.ClearOldMessages) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.ClearOldMessages;
                queueEntryDO.Priority = PriorityCodeType.Low;
                queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
                InsertQueueEntry(queueEntryDO);
            }

            if (DoesActiveSystemEntryExist(RequestCodeType.BackupDatabase) == false)
            {
                queueEntryDO = new QueueEntryDOType();
                queueEntryDO.RequestCode = RequestCodeType.BackupDatabase;
                queueEntryDO.Priority = PriorityCodeType.Low;
                // Builds today's date at 23:00:00 and then adds one day, so the backup is always
                // set for tomorrow at 23:00 whatever the current time is. Called on the 5th at
                // either 22:00 or 23:30, it is scheduled for the 6th at 23:00.
                queueEntryDO.ScheduledTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 0, 0).AddDays(1);
                InsertQueueEntry(queueEntryDO);
            }
        }
        /// <summary>
        /// Unlike InsertSystemTasksInQueue, this method makes no DoesActiveSystemEntryExist check.
        /// Each call hands three new urgent entries to InsertQueueEntry, all marked IsOneTimeOnly
        /// and due one minute from now.
        /// </summary>
        public void InsertUserSpecificTasksInQueueIfNecessary()
        {
            QueueEntryDOType queueEntryDO = new QueueEntryDOType();

            queueEntryDO.RequestCode = RequestCodeType.ImportListings;
            queueEntryDO.Priority = PriorityCodeType.Urgent;
            // IsOneTimeOnly is set only on these three entries; the system task entries above
            // leave it at its default.
            queueEntryDO.IsOneTimeOnly = true;
            queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
            InsertQueueEntry(queueEntryDO);

            queueEntryDO = new QueueEntryDOType();
            queueEntryDO.RequestCode = RequestCodeType.ImportBestOffers;
            queueEntryDO.Priority = PriorityCodeType.Urgent;
            queueEntryDO.IsOneTimeOnly = true;
            queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
            InsertQueueEntry(queueEntryDO);

            queueEntryDO = new QueueEntryDOType();
            queueEntryDO.RequestCode = RequestCodeType.UpdateInventoryCounts;
            queueEntryDO.Priority = PriorityCodeType.Urgent;
            queueEntryDO.IsOneTimeOnly = true;
            queueEntryDO.ScheduledTime = DateTime.Now.AddMinutes(1);
            InsertQueueEntry(queueEntryDO);
        }
        
        /// <summary>
        /// A null currentStatus adds no WHERE clause, so every queue row is returned. The default
        /// is Ready. The status goes into the SQL text as the enum name in quotes rather than as a
        /// parameter, which is why ExecuteSelectSQL gets null parameters. For example, Completed
        /// gives "... WHERE CurrentStatus = 'Completed' ORDER BY EndTime DESC".
        /// </summary>
        public DataTable GetAllQueueEntries(CurrentStatusCodeType? currentStatus = CurrentStatusCodeType.Ready, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlStatement = "SELECT EntryID, RequestCode, Priority, CreationTime, CurrentStatus, CompletionStatus, ScheduledTime, StartTime, EndTime, CompletionMessage FROM " + TableNamesEnum.Queue;
            if(currentStatus.HasValue)
            {
                sqlStatement += " WHERE CurrentStatus = '" + currentStatus.Value.ToString() + "'";
            }
            // A lifted comparison of a null status with Ready is false, so the unfiltered query
            // also takes the EndTime DESC ordering.
            if (currentStatus == CurrentStatusCodeType.Ready)
            {
                // Ready rows are ordered by StartTime and then ScheduledTime, ascending.
                sqlStatement += " ORDER BY StartTime, ScheduledTime";
            }
            else
            {
                sqlStatement += " ORDER BY EndTime DESC";
            }

            DataTable dataTable = this.ExecuteSelectSQL(sqlStatement, null, dbConnection: dbConnection, dbTransaction: dbTransaction);
            // The table and the set of date column names are passed to
            // UtilsType.ConvertUtcToLocalDate. No value is taken back from that call, so the table
            // returned is the same instance that was handed to it.
            HashSet<string> colName = new HashSet<string>() { "CreationTime", "StartTime", "EndTime", "ScheduledTime", "StartDate_01", "EndDate_01", "StartDate_02", "EndDate_02" };
            UtilsType.ConvertUtcToLocalDate(dataTable, colName);
            return dataTable;
        }
        public DataTable GetAllUniqueCompletedQueueRequests(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlStatement = "SELECT RequestCode FROM " + TableNamesEnum.Queue + " WHERE CurrentStatus = @p1 GROUP BY RequestCode";

            DbParameter[] parameters = this.GetDbParameters(1);
            parameters[0].Value = CurrentStatusCodeType.Completed.ToString();

            return this.ExecuteSelectSQL(sqlStatement, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction);
        }

        /// <summary>
        /// Same grouping as above, but filtered on CompletionStatus (default Success) instead of
        /// CurrentStatus, so rows in any current status can match.
        /// </summary>
        public DataTable GetAllUniqueQueueRequestsWithCompletionStatus(CompletionStatusCodeType completionStatusCode = CompletionStatusCodeType.Success, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlStatement = "SELECT RequestCode FROM " + TableNamesEnum.Queue + " WHERE CompletionStatus = @p1 GROUP BY RequestCode";

            DbParameter[] parameters = this.GetDbParameters(1);
            parameters[0].Value = completionStatusCode.ToString();

            return this.ExecuteSelectSQL(sqlStatement, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction);
        }

        /// <summary>
        /// Looks up a single setting by name and optional site, returning the SettingValue of the
        /// first matching row. The result is an empty string when no row matches, when the table is
        /// null, or when an exception is passed to HandleException and control comes back here. The
        /// caller cannot tell these cases from a stored empty value.
        /// </summary>
        public string GetSettingValue(string settingName, SiteCodeType? siteCode = null, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            MySqlResponseType mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.Setting;
            DateTime startProcessingTimestamp = DateTime.UtcNow;

            string settingValue = string.Empty;
            try
            {
                string sqlStatement;
                DbParameter[] parameters;
                // A null site must be matched with IS NULL, because "SiteID = NULL" is never true
                // in SQL and would return no rows.
                if (siteCode != null)
                {
                    sqlStatement = "SELECT * FROM " + TableNamesEnum.Settings + " WHERE SettingName = @p1 AND SiteID = @p2";
                    parameters = this.GetDbParameters(2);
                    parameters[0].Value = settingName.ToString();
                    // The site code is bound as its enum name, so stored SiteID values must hold
                    // those names for the lookup to match.
                    parameters[1].Value = siteCode.Value.ToString();
                }
                else
                {
                    sqlStatement = "SELECT * FROM " + TableNamesEnum.Settings + " WHERE SettingName = @p1 AND SiteID IS NULL";
                    parameters = this.GetDbParameters(1);
                    parameters[0].Value = settingName.ToString();
                }

                DataTable dataTable = this.ExecuteSelectSQL(sqlStatement, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction);

                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // Convert.ToString turns DBNull.Value into an empty string, so a NULL
                    // SettingValue reads the same as a missing row. If several rows match, only
                    // the first one counts.
                    settingValue = Convert.ToString(dataTable.Rows[0]["SettingValue"]);
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startProcessingTimestamp).TotalMilliseconds;
            }
            return settingValue;
        }
        /// <summary>
        /// Uses the enum name as the setting name and passes no connection or transaction, so this
        /// lookup cannot join a caller's transaction.
        /// </summary>
        public string GetSettingValue(SettingNameEnum settingName, SiteCodeType? siteCode = null)
        {
            return GetSettingValue(settingName.ToString(), siteCode);
        }
        /// <summary>
        /// Counts as configured when the SystemSuccessfullyConfiguredOn setting holds any non-blank
        /// text; the value itself is not parsed.
        /// </summary>
        public bool IsSystemSuccessfullyConfigured()
        {
            string settingValue = this.GetSettingValue(SettingNameEnum.SystemSuccessfullyConfiguredOn);
            return !string.IsNullOrWhiteSpace(settingValue);
        }
        /// <summary>
        /// Returns NotSet when the setting is missing or blank. Otherwise Enum.Parse is used, which
        /// is case-sensitive, throws ArgumentException for an unknown name, and accepts a numeric
        /// string even when no member has that value. Nothing here catches a parse failure.
        /// </summary>
        public SendErrorReportsToCSEnum GetSendErrorReportsToCSOption()
        {
            SendErrorReportsToCSEnum sendErrorReportsToCS = SendErrorReportsToCSEnum.NotSet;
            string sendErrorReportsToCSStringValue = this.GetSettingValue(SettingNameEnum.SendErrorReportsToCSOption);
            if (!string.IsNullOrWhiteSpace(sendErrorReportsToCSStringValue))
            {
                sendErrorReportsToCS = (SendErrorReportsToCSEnum)Enum.Parse(typeof(SendErrorReportsToCSEnum), sendErrorReportsToCSStringValue);
            }
            return sendErrorReportsToCS;
        }
        /// <summary>
        /// Upserts one setting. It selects rows with the same name and site, updates the first
        /// match or adds a new row, and writes the table back with SaveChanges. A null, empty or
        /// whitespace siteID is treated as a global setting. The returned response carries only
        /// timing, and an exception goes to HandleException, after which the response is still
        /// returned.
        /// </summary>
        public MySqlResponseType SaveSettings(string settingName, string settingValue, string siteID = null, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            MySqlResponseType mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.Permission;
            DateTime startProcessingTimestamp = DateTime.UtcNow;

            try
            {
                string sqlStatement;
                DbParameter[] parameters;
                if (!string.IsNullOrWhiteSpace(siteID))
                {
                    sqlStatement = "SELECT * FROM " + TableNamesEnum.Settings + " WHERE SettingName = @p1 AND SiteID = @p2";
                    parameters = this.GetDbParameters(2);
                    parameters[0].Value = settingName;
                    parameters[1].Value = siteID;
                }
                else
                {
                    sqlStatement = "SELECT * FROM " + TableNamesEnum.Settings + " WHERE SettingName = @p1 AND SiteID IS NULL";
                    parameters = this.GetDbParameters(1);
                    parameters[0].Value = settingName;
                }
                // SELECT * loads the full Settings schema, so NewRow below gets every column,
                // including SettingName, SettingValue and SiteID.
                DataTable dataTable = this.ExecuteSelectSQL(sqlStatement, parameters, dbConnection: dbConnection, dbTransaction: dbTransaction);

                DataRow[] dataRow;
                if (!string.IsNullOrWhiteSpace(siteID))
                {
                    // Re-applies the query's condition in memory with DataTable.Select, so the row
                    // edited is one of the rows just fetched.
                    dataRow = dataTable.Select(string.Format("SettingName = '{0}' AND SiteID = '{1}'", settingName, siteID));
                }
                else
                {
                    dataRow = dataTable.Select(string.Format("SettingName = '{0}' AND SiteID IS NULL", settingName));
                }

                DataRow dr;
                bool mustAddDataRowToTable = false;
                if (dataRow.Length > 0)
                {
                    // When several rows share the name and site, only the first one is updated.
                    dr = dataRow[0];
                }
                else
                {
                    dr = dataTable.NewRow();
                    mustAddDataRowToTable = true;
                }

                dr["SettingName"] = settingName;
                dr["SettingValue"] = settingValue;
                // A blank siteID is written as DBNull, so the row later matches the IS NULL lookup
                // in GetSettingValue; writing an empty string would not match it.
                dr["SiteID"] = (string.IsNullOrWhiteSpace(siteID)) ? (Object)DBNull.Value : (Object)siteID;

                if (mustAddDataRowToTable)
                {
                    // Only a new row needs adding; an existing row edited in place is already in
                    // the table, and its changes are saved with it.
                    dataTable.Rows.Add(dr);
                }
                // Persists the added or edited row of this table to Settings, using the caller's
                // connection and transaction when they are given.
                this.SaveChanges(dataTable, TableNamesEnum.Settings.ToString(), dbConnection: dbConnection, dbTransaction: dbTransaction);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startProcessingTimestamp).TotalMilliseconds;
            }
            return mySqlResponse;
        }
        /// <summary>
        /// The enum name becomes the setting name. A SiteID with a value is passed as its string
        /// form, and an empty one as null, which makes the setting global. No connection or
        /// transaction is passed.
        /// </summary>
        public MySqlResponseType SaveSettings(SettingsDOType settingsDO)
        {
            return this.SaveSettings(settingsDO.SettingName.ToString(), settingsDO.SettingValue, settingsDO.SiteID.HasValue ? settingsDO.SiteID.ToString() : null);
        }
        /// <summary>
        /// Stores twenty-four frequency settings, all global, each through its own SaveSettings
        /// upsert. Running it again overwrites whatever values those settings hold. The calls share
        /// no transaction, so one failure handled by HandleException does not stop the later writes
        /// if control returns.
        /// </summary>
        public void SaveSystemTasksSchedulingPlan()
        {
            // save default frequencies for all system tasks
            SettingsDOType settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.RefreshCharitiesFrequency;
            // The int cast makes the stored text a whole number, so 168 is saved as "168" with no
            // decimal part.
            settingsDO.SettingValue = ((int)168).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.RefresheBayDetailsFrequency;
            settingsDO.SettingValue = ((int)168).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.RefreshCategoriesFrequency;
            settingsDO.SettingValue = ((int)24).ToString();
            SaveSettings(settingsDO);
            
            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.RefreshCategorySpecificsFrequency;
            settingsDO.SettingValue = ((int)24).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.RefreshDescriptionTemplatesFrequency;
            settingsDO.SettingValue = ((int)168).ToString();
            SaveSettings(settingsDO);
            
            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.UploadPicturesToeBayFrequency;
            settingsDO.SettingValue = ((int)24).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.ClearOldMessagesFrequency;
            settingsDO.SettingValue = ((int)168).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.RefreshCompatibilitiesFrequency;
            settingsDO.SettingValue = ((int)168).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.ImportListingsFrequency;
            // Fractional values go through double.ToString under the current culture. This gives
            // "0.5" where the decimal separator is a point and "0,5" where it is a comma, so
            // readers must parse with a matching culture.
            settingsDO.SettingValue = (0.5).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.RefreshListingsFrequency;
            settingsDO.SettingValue = (0.25).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.RefreshOrdersFrequency;
            settingsDO.SettingValue = (0.25).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.ImportBestOffersFrequency;
            settingsDO.SettingValue = (0.5).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.ImportOrdersFrequency;
            settingsDO.SettingValue = (0.5).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.RefreshFeesFrequency;
            settingsDO.SettingValue = ((int)24).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.ComputeTotalTransactionFeesFrequency;
            settingsDO.SettingValue = ((int)24).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.RefreshFeedbackReceivedFrequency;
            settingsDO.SettingValue = ((int)24).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.GetUserPreferencesFrequency;
            settingsDO.SettingValue = ((int)24).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.GetSellerProfilesFrequency;
            settingsDO.SettingValue = ((int)24).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.RefreshStoreFrequency;
            settingsDO.SettingValue = ((int)24).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.ExecuteAutomationRulesFrequency;
            // Stored as "0.17" under a culture whose decimal separator is a point, with the same
            // culture dependence as the other fractional values.
            settingsDO.SettingValue = (0.17).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.UpdateInventoryCountsFrequency;
            settingsDO.SettingValue = ((int)(1)).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.GetMyMessagesFrequency;
            settingsDO.SettingValue = ((int)(1)).ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.GetDisputesSummaryFrequency;
            settingsDO.SettingValue = ((int)(1)).ToString();
            SaveSettings(settingsDO);
            
            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.BackupDatabaseFrequency;
            settingsDO.SettingValue = ((int)24).ToString();
            SaveSettings(settingsDO);
        }
        /// <summary>
        /// Writes two global settings, CustomerId and PackageCode. The id is saved as its decimal
        /// text, so 42 becomes "42".
        /// </summary>
        public void SaveCustomerIdAndPackageCode(long customerId, string packageCode)
        {
            SettingsDOType settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.CustomerId;
            settingsDO.SettingValue = customerId.ToString();
            SaveSettings(settingsDO);

            settingsDO = new SettingsDOType();
            settingsDO.SettingName = SettingNameEnum.PackageCode;
            settingsDO.SettingValue = packageCode;
            SaveSettings(settingsDO);
        }
        /// <summary>
        /// Returns 0 when the CustomerId setting is missing or blank, is not a number, or lies
        /// outside the long range. In each of those cases long.Parse throws and the empty catch
        /// keeps the initial 0. For example, "123" gives 123 and "" gives 0.
        /// </summary>
        public long GetCustomerId()
        {
            long customerId = 0;
            string customerIdStringValue = this.GetSettingValue(SettingNameEnum.CustomerId);
            try
            {
                customerId = long.Parse(customerIdStringValue);
            }
            catch (Exception) { }
            return customerId;
        }
        public string GetPackageCode()
        {
            return this.GetSettingValue(SettingNameEnum.PackageCode);
        }
        /// <summary>
        /// The setting name is the CSSL enum name with computerId appended and no separator, so
        /// computerId "ABC" reads the setting named "CSSLABC". SaveSubscriptionLevelInDb builds the
        /// same key, and the two must keep building it the same way.
        /// </summary>
        public string GetSubscriptionLevel(string computerId)
        {
            return this.GetSettingValue(SettingNameEnum.CSSL.ToString() + computerId);
        }

        /// <summary>
        /// Stored as a global setting, without a caller's connection or transaction.
        /// </summary>
        public void SaveSubscriptionLevelInDb(string computerId, string subscriptionLevel)
        {
            string settingName = SettingNameEnum.CSSL.ToString() + computerId;
            string settingValue = subscriptionLevel;
            this.SaveSettings(settingName, settingValue);
        }

        /// <summary>
        /// A blank SelectedSites setting yields an empty array. Otherwise the text is split on
        /// commas with no trimming and no removal of empty parts, so "1,2, 3" gives "1", "2" and "
        /// 3", and "1,,2" gives an empty middle element.
        /// </summary>
        public string[] GetSitesConfigured()
        {
            string siteIDsCommaDelimited = this.GetSettingValue(SettingNameEnum.SelectedSites);
            if(string.IsNullOrWhiteSpace(siteIDsCommaDelimited))
            {
                return new string[] { };
            }
            return siteIDsCommaDelimited.Split(",".ToCharArray());
        }

        /// <summary>
        /// Inserts every shipping service option of every profile with the caller's connection and
        /// transaction. After each successful insert, the option's ShippingServiceOptionID is
        /// recorded on its profile. The out response is assigned before anything else and gets its
        /// timing in the finally block, including on early returns. An empty dictionary returns
        /// true, a failed insert returns false, and an exception is passed to HandleException and
        /// gives false.
        /// </summary>
        private bool SaveShippingServiceOptions(out MySqlResponseType mySqlResponse, IDictionary<string, ShippingProfileDOType> shippingProfileDOs, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.ShippingServiceOption;
            mySqlResponse.PerformanceDataObject.AddInput("Number of Shipping Service Options", shippingProfileDOs.Count.ToString());

            DateTime startProcessingTimestamp = DateTime.UtcNow;
            try
            {
                // Returning from inside try still runs the finally block, so the timing is
                // recorded on this path too.
                if (shippingProfileDOs.Count == 0)
                {
                    return true;
                }
                bool operationResult = false;
                foreach (ShippingProfileDOType shippingProfileDO in shippingProfileDOs.Values)
                {
                    // A profile with no options is skipped with a true result, and the profiles
                    // after it in the dictionary are still visited.
                    if (shippingProfileDO.ShippingServiceOptions.Count == 0)
                    {
                        operationResult = true;
                        continue;
                    }
                    foreach (ShippingServiceOptionDOType shippingServiceOptionDO in shippingProfileDO.ShippingServiceOptions)
                    {
                        // Inserts with the caller's connection and transaction, so the options are
                        // written alongside whatever else the caller does in that transaction.
                        operationResult = this.InsertShippingServiceOption(shippingServiceOptionDO, dbConnection, dbTransaction);
                        if (!operationResult)
                        {
                            // A failed insert ends the method with a false result.
                            return false;
                        }
                        // Any value other than true takes the international branch.
                        if (shippingServiceOptionDO.IsDomestic == true)
                        {
                            if (shippingProfileDO.ShippingServiceOptionID1 == null)
                            {
                                // IDs are placed into the first slot that is still null. Slots set
                                // before this call are kept, and new IDs only fill the remaining
                                // ones.
                                shippingProfileDO.ShippingServiceOptionID1 = shippingServiceOptionDO.ShippingServiceOptionID;
                            }
                            else if (shippingProfileDO.ShippingServiceOptionID2 == null)
                            {
                                shippingProfileDO.ShippingServiceOptionID2 = shippingServiceOptionDO.ShippingServiceOptionID;
                            }
                            else if (shippingProfileDO.ShippingServiceOptionID3 == null)
                            {
                                shippingProfileDO.ShippingServiceOptionID3 = shippingServiceOptionDO.ShippingServiceOptionID;
                            }
                            else if (shippingProfileDO.ShippingServiceOptionID4 == null)
                            {
                                shippingProfileDO.ShippingServiceOptionID4 = shippingServiceOptionDO.ShippingServiceOptionID;
                            }
                            else
                            {
                                // Once slots 1 to 4 are filled, each further domestic option is
                                // written to slot 5. With six domestic options, slot 5 ends up
                                // holding the sixth option's ID.
                                shippingProfileDO.ShippingServiceOptionID5 = shippingServiceOptionDO.ShippingServiceOptionID;
                            }
                        }
                        // international
                        else
                        {
                            if (shippingProfileDO.InternationalShippingServiceOptionID1 == null)
                            {
                                shippingProfileDO.InternationalShippingServiceOptionID1 = shippingServiceOptionDO.ShippingServiceOptionID;
                            }
                            else if (shippingProfileDO.InternationalShippingServiceOptionID2 == null)
                            {
                                shippingProfileDO.InternationalShippingServiceOptionID2 = shippingServiceOptionDO.ShippingServiceOptionID;
                            }
                            else if (shippingProfileDO.InternationalShippingServiceOptionID3 == null)
                            {
                                shippingProfileDO.InternationalShippingServiceOptionID3 = shippingServiceOptionDO.ShippingServiceOptionID;
                            }
                            else if (shippingProfileDO.InternationalShippingServiceOptionID4 == null)
                            {
                                shippingProfileDO.InternationalShippingServiceOptionID4 = shippingServiceOptionDO.ShippingServiceOptionID;
                            }
                            else
                            {
                                // Same overflow rule as the domestic branch: once international
                                // slots 1 to 4 are full, slot 5 receives each further option's ID.
                                shippingProfileDO.InternationalShippingServiceOptionID5 = shippingServiceOptionDO.ShippingServiceOptionID;
                            }
                        }
                    }
                }
                // Any failed insert has already returned false. Because the dictionary is
                // non-empty, at least one profile has set operationResult, so the value returned
                // here is true.
                return operationResult;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startProcessingTimestamp).TotalMilliseconds;
            }
            // Reached only after an exception has been passed to HandleException and control has
            // come back.
            return false;
        }
        #endregion
    }
}
