/*
 * Keeps local copies of marketplace reference data (description templates, per-site detail lists,
 * listing durations), messages, offers and payment profiles, and reads them back for callers. Most
 * Save methods follow one pattern: select the existing rows into a DataTable, set an in-memory
 * primary key, call AddDeletedColumnToTable, upsert each incoming item with IsDeleted set to
 * false, call RemoveDeletedColumnFromTable, then hand the table to SaveChanges. Dates are written
 * as UTC and converted to local time by UtilsType.ConvertUtcToLocalDate on read. Most Save and Get
 * methods fill an out or returned MySqlResponseType with timing, and route exceptions to
 * HandleException.
 */
using Common;
using Common.DataObject;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region Methods For eBayDescTemplates

        /// <summary>
        /// Syncs every description template in the API response into the eBayDescTemplates rows for
        /// one site. Returns the SaveChanges result, or false when any step throws and
        /// HandleException returns.
        /// </summary>
        public Boolean SaveeBayDescTemplates(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, GetDescriptionTemplatesResponseType getDescriptionTemplatesResponse, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            TableNamesEnum tableName = TableNamesEnum.eBayDescTemplates;

            #region Performance Code

            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SaveeBayDescTemplates;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            DateTime startTime = DateTime.UtcNow;

            #endregion

            try
            {
                #region Code To Get Data Based On The Paramaters

                // Only this site's rows are loaded, so the upsert and the IsDeleted handling are
                // scoped to one site and never touch other sites' templates.
                String sql = "SELECT * FROM " + tableName + " WHERE SiteID = @p1";
                DbParameter[] dbParameters = GetDbParameters(1);
                dbParameters[0].Value = siteCode.ToString();
                DataTable dteBayDescTemplates = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
                // The composite key (SiteId, Id) is set in memory only; the database schema is not
                // read for it, so these column names must match the selected columns exactly or
                // the key assignment fails.
                DataColumn[] keyColumns = new DataColumn[2];
                keyColumns[0] = dteBayDescTemplates.Columns["SiteId"];
                keyColumns[1] = dteBayDescTemplates.Columns["Id"];
                dteBayDescTemplates.PrimaryKey = keyColumns;

                // Must run before the upsert loop, because UpdateDescTemplateData writes the
                // "IsDeleted" column on every row it touches; rows the response does not mention
                // keep whatever value this call gave them.
                DataColumn isDeletedColumn = AddDeletedColumnToTable(dteBayDescTemplates);

                // Each template is matched on (SiteId, Id); a template ID repeated in the response
                // updates the same row twice, and the later values win.
                foreach (DescriptionTemplateType descriptionTemplate in getDescriptionTemplatesResponse.DescriptionTemplate)
                {
                    UpdateDescTemplateData(siteCode, dteBayDescTemplates, descriptionTemplate);
                }

                // Runs after all upserts so the IsDeleted values set in the loop are complete
                // before that column is handled and removed.
                RemoveDeletedColumnFromTable(dteBayDescTemplates, isDeletedColumn);

                // Returning inside try still runs the finally block, so the execution time is
                // recorded on both the success and the failure path.
                return SaveChanges(dteBayDescTemplates, tableName.ToString(), dbConnection, dbTransaction);

                #endregion
            }
            catch (Exception ex)
            {
                // After HandleException returns, execution falls through to the final return
                // false.
                HandleException(ex);
            }
            finally
            {

                #region Performance Code
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
                #endregion
            }

            // Reached only when an exception was caught; callers see false while mySqlResponse
            // still carries the timing.
            return false;
        }

        /// <summary>
        /// Finds the row for (site, template ID) with DataTable.Select, updates it in place, or
        /// builds a new row and appends it only after every column is filled, so a half-filled row
        /// is never in the table.
        /// </summary>
        private void UpdateDescTemplateData(SiteCodeType siteCode, DataTable dtDescTemplates, DescriptionTemplateType descriptionTemplate)
        {
            // Both values are wrapped in single quotes, so Id is compared as text in the filter
            // expression.
            DataRow[] drs = dtDescTemplates.Select(String.Format("SiteId = '{0}' AND Id = '{1}'", siteCode.ToString(), descriptionTemplate.ID));
            DataRow drNew;
            Boolean addRow = false;
            if (drs.Length > 0)
            {
                drNew = drs[0];
            }
            else
            {
                drNew = dtDescTemplates.NewRow();
                addRow = true;
            }

            // Clearing IsDeleted marks this row as present in the current response, for both
            // updated and newly added rows.
            drNew["IsDeleted"] = false;
            drNew["SiteId"] = siteCode.ToString();
            drNew["Id"] = descriptionTemplate.ID;
            drNew["GroupId"] = descriptionTemplate.GroupID;
            drNew["ImageURL"] = descriptionTemplate.ImageURL;
            drNew["Name"] = descriptionTemplate.Name;
            drNew["TemplateXML"] = descriptionTemplate.TemplateXML;
            drNew["Type"] = descriptionTemplate.Type.ToString();

            // Existing rows from Select are already in the table; only a row made by NewRow needs
            // Rows.Add.
            if (addRow)
            {
                dtDescTemplates.Rows.Add(drNew);
            }
        }

        #endregion

        #region Methods For eBayDetails

        /// <summary>
        /// Maps the site's CurrencyDetails rows to name/value pairs, Description as the name and
        /// ExtraInfo as the value, in the Description order used by GeteBayDetailsForSite.
        /// </summary>
        public MyObservableCollection<NameValueDOType> GetAvailableCurrenciesForSite(SiteCodeType siteCode)
        {
            MyObservableCollection<NameValueDOType> mocdoCurrency = new MyObservableCollection<NameValueDOType>();

            MySqlResponseType mySqlResponse;
            DataTable dt = GeteBayDetailsForSite(out mySqlResponse, siteCode, eBayDetailsDetailTypeEnum.CurrencyDetails);

            string name, value;
            foreach (DataRow dr in dt.Rows)
            {
                // The "as string" casts turn a DBNull column into a null Name or Value instead of
                // throwing.
                name = dr["Description"] as string;
                value = dr["ExtraInfo"] as string;

                NameValueDOType nameValueDO = new NameValueDOType();
                nameValueDO.Name = name;
                nameValueDO.Value = value;

                mocdoCurrency.Add(nameValueDO);
            }

            return mocdoCurrency;

        }

        /// <summary>
        /// Reads the eBayDetails rows for a site, optionally narrowed to one DetailType, sorted by
        /// Description, with UpdateTime converted to local time. Returns null when an exception is
        /// caught and HandleException returns.
        /// </summary>
        public DataTable GeteBayDetailsForSite(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, eBayDetailsDetailTypeEnum? eBayDetailsDetailType = null, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            TableNamesEnum tableName = TableNamesEnum.eBayDetails;

            #region Performance Code

            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.GeteBayDetailsForSite;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            DateTime startTime = DateTime.UtcNow;

            #endregion

            try
            {
                String sql = "SELECT * FROM " + tableName + " WHERE SiteID = @p1";
                DbParameter[] dbParameters = null;
                // The parameter array size follows the filter: two parameters (site, detail type)
                // when a type is given, otherwise one (site only), matching the @p placeholders in
                // the SQL.
                if (eBayDetailsDetailType.HasValue)
                {
                    sql += " AND DetailType = @p2";
                    dbParameters = GetDbParameters(2);
                    dbParameters[0].Value = siteCode.ToString();
                    dbParameters[1].Value = eBayDetailsDetailType.Value.ToString();
                }
                else
                {
                    dbParameters = GetDbParameters(1);
                    dbParameters[0].Value = siteCode.ToString();
                }

                // Appended after the optional DetailType clause so ORDER BY always ends the
                // statement.
                sql += " ORDER BY Description";

                DataTable dt = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
                // Rows are stored with UpdateTime in UTC (see SaveeBayDetails), so the table
                // handed back holds local times.
                UtilsType.ConvertUtcToLocalDate(dt, "UpdateTime");

                return dt;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {

                #region Performance Code
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
                #endregion
            }

            // Reached only after a caught exception; the wrappers below that loop over dt.Rows
            // expect a table here.
            return null;
        }

        /// <summary>
        /// Upserts the given detail objects into the site's eBayDetails rows, keyed on (SiteID,
        /// DetailType, DetailID). Unlike the other Save methods it returns the response object, not
        /// a Boolean, and the SaveChanges result is not passed back.
        /// </summary>
        public MySqlResponseType SaveeBayDetails(
            SiteCodeType siteCode
            , MyObservableCollection<eBayDetailsDOType> listOfeBayDetailsDataObjects
            , DbConnection dbConnection = null
            , DbTransaction dbTransaction = null
            )
        {
            MySqlResponseType mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SaveeBayDetails;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            DateTime startTime = DateTime.UtcNow;

            try
            {
                MySqlResponseType localResponse;
                // Loads all detail types for the site (no DetailType filter), so rows of every
                // type take part in the IsDeleted handling; the read's timing is merged into this
                // method's response.
                DataTable dt = GeteBayDetailsForSite(out localResponse, siteCode);
                mySqlResponse.MergeResponse(localResponse);

                // Three-column key matches the three-part filter in the loop; column names here
                // use "SiteID", as in the SELECT.
                DataColumn[] keyColumns = new DataColumn[3];
                keyColumns[0] = dt.Columns["SiteID"];
                keyColumns[1] = dt.Columns["DetailType"];
                keyColumns[2] = dt.Columns["DetailID"];
                dt.PrimaryKey = keyColumns;

                DataColumn isDeletedColumn = AddDeletedColumnToTable(dt);

                foreach(eBayDetailsDOType objeBayDetailsDataObjects in listOfeBayDetailsDataObjects)
                {
                    // DetailType and DetailID are quoted, so both are compared as text; a second
                    // incoming object with the same three values updates the same row again.
                    DataRow[] drs = dt.Select(String.Format("SiteID = '{0}' AND DetailType = '{1}' AND DetailID = '{2}'", siteCode.ToString(), objeBayDetailsDataObjects.DetailType, objeBayDetailsDataObjects.DetailID));
                    Boolean addRow = false;
                    DataRow drNew;
                    if (drs.Length > 0)
                    {
                        drNew = drs[0];
                    }
                    else
                    {
                        drNew = dt.NewRow();
                        addRow = true;
                    }

                    drNew["IsDeleted"] = false;
                    drNew["SiteID"] = siteCode.ToString();
                    drNew["DetailType"] = objeBayDetailsDataObjects.DetailType;
                    drNew["DetailID"] = objeBayDetailsDataObjects.DetailID;
                    drNew["Description"] = objeBayDetailsDataObjects.Description;
                    drNew["ExtraInfo"] = objeBayDetailsDataObjects.ExtraInfo;
                    drNew["Version"] = objeBayDetailsDataObjects.Version;
                    // Stored as UTC; GeteBayDetailsForSite converts it back to local time when
                    // read.
                    drNew["UpdateTime"] = objeBayDetailsDataObjects.UpdateTime.ToUniversalTime();

                    if (addRow)
                    {
                        dt.Rows.Add(drNew);
                    }
                }

                RemoveDeletedColumnFromTable(dt, isDeletedColumn);

                // The Boolean returned here is discarded; a caller learns of a failure only
                // through HandleException.
                SaveChanges(dt, TableNamesEnum.eBayDetails.ToString(), dbConnection, dbTransaction);

            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {

                #region Performance Code
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
                #endregion
            }

            // Returned on both paths; it carries the merged read timing and this method's total
            // time.
            return mySqlResponse;
        }

        /// <summary>
        /// Returns the raw ShippingLocationDetails rows for the site, or null if the read failed.
        /// </summary>
        public DataTable GetAvailableShipToLocations(SiteCodeType siteCode)
        {
            MySqlResponseType mySqlResponse;
            DataTable dt = GeteBayDetailsForSite(out mySqlResponse, siteCode, eBayDetailsDetailTypeEnum.ShippingLocationDetails);
            return dt;
        }

        /// <summary>
        /// Builds a region tree of shipping locations from the site's
        /// ExcludeShippingLocationDetails rows and returns only the top-level nodes, each with its
        /// children.
        /// </summary>
        public MyObservableCollection<ExcludeShipToLocationDO> GetExcludeShippingLocationDetails(SiteCodeType siteCode)
        {
            MySqlResponseType mySqlResponse;
            DataTable dt = GeteBayDetailsForSite(out mySqlResponse, siteCode, eBayDetailsDetailTypeEnum.ExcludeShippingLocationDetails);

            Dictionary<String, String> dictLocation_Region = new Dictionary<String, String>();
            Dictionary<String, String> dictLocation_Name = new Dictionary<String, String>();

            String extraInfo;
            String[] extraInfoSplit;
            foreach (DataRow dr in dt.Rows)
            {
                extraInfo = dr["ExtraInfo"] as String;
                // ExtraInfo holds two segments joined by ";|;"; the first carries the location id
                // and the second the region id, each after an "=". A row with fewer than two
                // segments makes the index into extraInfoSplit throw.
                extraInfoSplit = extraInfo.Split(new String[] { ";|;" }, StringSplitOptions.RemoveEmptyEntries);

                String name;
                String location;
                String region;
                name = dr["Description"] as String;
                // Only the text after the first "=" is kept; e.g. "Location=DE;|;Region=EU" gives
                // location "DE" and region "EU". If a segment has no "=", IndexOf returns -1 and
                // the whole segment is kept.
                location = extraInfoSplit[0].Substring(extraInfoSplit[0].IndexOf("=") + 1);
                region = extraInfoSplit[1].Substring(extraInfoSplit[1].IndexOf("=") + 1);

                // Both dictionaries are keyed by location; a repeated location throws on the first
                // Add, so the name dictionary is never updated for it and the first row's region
                // and name are kept.
                try
                {
                    dictLocation_Region.Add(location, region);
                    dictLocation_Name.Add(location, name);
                }
                catch (Exception)
                {
                    // The duplicate is only written to the console; the loop continues with the
                    // next row.
                    Console.WriteLine("Duplicate Location: " + location + ", RegionId: " + region + ". Already in Region: " + dictLocation_Region[location]);
                }
            }

            // dictRootNodes holds every node built so far, regions and locations alike, keyed by
            // id, so an id that is both a region and a location maps to one shared node.
            Dictionary<String, ExcludeShipToLocationDO> dictRootNodes = new Dictionary<string, ExcludeShipToLocationDO>();
            MyObservableCollection<ExcludeShipToLocationDO> returnObject = new MyObservableCollection<ExcludeShipToLocationDO>();
            foreach (String location in dictLocation_Region.Keys)
            {
                String regionID = dictLocation_Region[location];

                ExcludeShipToLocationDO rootNode;
                ExcludeShipToLocationDO node;

                // A region id is resolved to a display name through dictLocation_Name when that id
                // also appears as a location; otherwise the id itself is the name.
                if (dictRootNodes.ContainsKey(regionID))
                {
                    rootNode = dictRootNodes[regionID];
                }
                else
                {
                    rootNode = new ExcludeShipToLocationDO();
                    rootNode.Id = regionID;
                    // Checked by key so a region with no row of its own still gets a usable Name.
                    if (dictLocation_Name.ContainsKey(regionID))
                    {
                        rootNode.Name = dictLocation_Name[regionID];
                    }
                    else
                    {
                        rootNode.Name = regionID;
                    }
                    dictRootNodes.Add(regionID, rootNode);
                }

                // If this location was created earlier as some other location's region, the same
                // node is reused, which is how nested regions link up.
                if (dictRootNodes.ContainsKey(location))
                {
                    node = dictRootNodes[location];
                }
                else
                {
                    node = new ExcludeShipToLocationDO();
                    node.Id = location;
                    if (dictLocation_Name.ContainsKey(location))
                    {
                        node.Name = dictLocation_Name[location];
                    }
                    else
                    {
                        node.Name = location;
                    }
                    dictRootNodes.Add(location, node);
                }

                // Re-parenting is what turns a former root into a child: e.g. if "DE" (region
                // "EU") is processed before "EU" (region "Worldwide"), "EU" starts as a root, then
                // gets ParentId "Worldwide" here.
                node.ParentId = rootNode.Id;
                rootNode.Children.Add(node);
                // A region is listed at the top only once and only while it has no parent; a node
                // already given a parent is never added.
                if (!returnObject.Contains(rootNode) && String.IsNullOrWhiteSpace(rootNode.ParentId))
                {
                    returnObject.Add(rootNode);
                }
                // Removes the location in case it was added earlier as a root; continuing the
                // example, "EU" leaves the top level and the result is Worldwide > EU > DE in
                // either processing order.
                returnObject.Remove(node);
            }

            return returnObject;
        }

        public DataTable GetAvailableShippingPackageDetails(SiteCodeType siteCode)
        {
            MySqlResponseType mySqlResponse;
            DataTable dt = GeteBayDetailsForSite(out mySqlResponse, siteCode, eBayDetailsDetailTypeEnum.ShippingPackageDetails);
            return dt;
        }

        /// <summary>
        /// Returns the names of listing features marked Enabled for the site, parsed from the first
        /// ListingFeatureDetails row's Description.
        /// </summary>
        public MyObservableCollection<String> GetListingFeatureDetails(SiteCodeType siteCode)
        {
            MyObservableCollection<String> mocListingFeatureDetails = new MyObservableCollection<String>();
            MySqlResponseType mySqlResponse;
            DataTable dt = GeteBayDetailsForSite(out mySqlResponse, siteCode, eBayDetailsDetailTypeEnum.ListingFeatureDetails);

            // A failed read (null) and a site with no such row both yield an empty collection
            // rather than an exception.
            if (dt == null || dt.Rows.Count == 0)
            {
                return mocListingFeatureDetails;
            }

            // Only the first row is read; the whole feature list is expected as one ";|;"-joined
            // string in its Description.
            String details = dt.Rows[0]["Description"] as String;
            String[] detailsSplit = details.Split(new String[] { ";|;" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (String eachItem in detailsSplit)
            {
                // Each item is "Name=Value"; e.g. "A=Enabled;|;B=Disabled" yields only "A", since
                // the comparison ignores case. An item with no "=" makes itemSplit[1] throw.
                String[] itemSplit = eachItem.Split("=".ToCharArray());
                if (itemSplit[1].Equals("Enabled", StringComparison.CurrentCultureIgnoreCase))
                {
                    mocListingFeatureDetails.Add(itemSplit[0]);
                }
            }

            return mocListingFeatureDetails;
        }

        /// <summary>
        /// Maps the site's CountryDetails rows to name/value pairs, Description as the name and
        /// ExtraInfo as the value, sorted by Description.
        /// </summary>
        public MyObservableCollection<NameValueDOType> GetListOfCountries(SiteCodeType siteCode)
        {
            MyObservableCollection<NameValueDOType> mocdoCountry = new MyObservableCollection<NameValueDOType>();

            MySqlResponseType mySqlResponse;
            DataTable dt = GeteBayDetailsForSite(out mySqlResponse, siteCode, eBayDetailsDetailTypeEnum.CountryDetails);

            string name, value;
            foreach(DataRow dr in dt.Rows)
            {
                // Direct casts, so a DBNull in either column throws an InvalidCastException rather
                // than giving null as in GetAvailableCurrenciesForSite.
                name = (String)dr["Description"];
                value = (String)dr["ExtraInfo"];

                NameValueDOType nameValueDO = new NameValueDOType();
                nameValueDO.Name = name;
                nameValueDO.Value = value;

                mocdoCountry.Add(nameValueDO);
            }

            return mocdoCountry;
        }

        #endregion

        #region Methods For eBayListingDurations

        /// <summary>
        /// Syncs the listing duration definitions from a category features response into the site's
        /// eBayListingDurations rows, one row per (duration set, duration name). Returns the
        /// SaveChanges result, or false after a caught exception.
        /// </summary>
        public Boolean SaveListingDurations(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, GetCategoryFeaturesResponseType apiResponse, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            TableNamesEnum tableName = TableNamesEnum.eBayListingDurations;

            #region Performance Code

            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SaveListingDurations;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            mySqlResponse.PerformanceDataObject.AddInput("UsingApiResponse", "Yes");
            DateTime startTime = DateTime.UtcNow;

            #endregion

            try
            {
                #region Code To Get Data Based On The Paramaters

                String sql = "SELECT * FROM " + tableName + " WHERE SiteID = @p1";
                DbParameter[] dbParameters = GetDbParameters(1);
                dbParameters[0].Value = siteCode.ToString();
                DataTable dtListingDurations = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
                DataColumn[] keyColumns = new DataColumn[3];
                keyColumns[0] = dtListingDurations.Columns["SiteID"];
                keyColumns[1] = dtListingDurations.Columns["DurationSetID"];
                keyColumns[2] = dtListingDurations.Columns["Duration"];
                dtListingDurations.PrimaryKey = keyColumns;

                DataColumn isDeletedColumn = AddDeletedColumnToTable(dtListingDurations);

                // Each level of FeatureDefinitions.ListingDurations.ListingDuration is checked for
                // null; a response without durations still runs RemoveDeletedColumnFromTable and
                // SaveChanges with no row updated.
                if (apiResponse.FeatureDefinitions != null)
                {
                    if (apiResponse.FeatureDefinitions.ListingDurations != null)
                    {
                        if (apiResponse.FeatureDefinitions.ListingDurations.ListingDuration != null)
                        {
                            foreach (ListingDurationDefinitionType ldType in apiResponse.FeatureDefinitions.ListingDurations.ListingDuration)
                            {
                                foreach (String durationName in ldType.Duration)
                                {
                                    // A set with three durations produces or updates three rows
                                    // sharing the same DurationSetID.
                                    UpdateListingDurationData(siteCode, dtListingDurations, ldType.durationSetID, durationName);
                                }
                            }
                        }
                    }
                }

                RemoveDeletedColumnFromTable(dtListingDurations, isDeletedColumn);

                return SaveChanges(dtListingDurations, tableName.ToString(), dbConnection, dbTransaction);

                #endregion
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {

                #region Performance Code
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
                #endregion
            }

            return false;
        }

        /// <summary>
        /// Upserts one (site, duration set, duration) row using the same find-or-create pattern as
        /// the template helper, setting IsDeleted to false.
        /// </summary>
        private void UpdateListingDurationData(SiteCodeType siteCode, DataTable dtListingDurations, Int32 durationSetID, String duration)
        {
            // DurationSetID is written unquoted so it is compared as a number, while SiteID and
            // Duration are quoted text.
            DataRow[] drs = dtListingDurations.Select(String.Format("SiteID = '{0}' AND DurationSetID = {1} AND Duration = '{2}'", siteCode.ToString(), durationSetID, duration));
            DataRow drNew;
            Boolean addRow = false;
            if (drs.Length > 0)
            {
                drNew = drs[0];
            }
            else
            {
                drNew = dtListingDurations.NewRow();
                addRow = true;
            }

            drNew["IsDeleted"] = false;
            drNew["SiteID"] = siteCode.ToString();
            drNew["DurationSetID"] = durationSetID;
            drNew["Duration"] = duration;

            if (addRow)
            {
                dtListingDurations.Rows.Add(drNew);
            }
        }

        /// <summary>
        /// Plain read of one duration set for a site, with no timing record and no exception
        /// handling, so database errors reach the caller.
        /// </summary>
        public DataTable GetListingDurations(SiteCodeType _siteCode, Int32 durationSetID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            TableNamesEnum tableName = TableNamesEnum.eBayListingDurations;

            String sql = "SELECT * FROM " + tableName + " WHERE SiteID = @p1 AND DurationSetID = @p2";
            DbParameter[] dbParameters = GetDbParameters(2);
            dbParameters[0].Value = _siteCode.ToString();
            dbParameters[1].Value = durationSetID;

            return ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
        }

        #endregion

        #region Methods For eBayMessages

        /// <summary>
        /// Inserts or updates one message row identified by MessageID. Returns the SaveChanges
        /// result, or false after a caught exception.
        /// </summary>
        public Boolean SaveMyMessage(out MySqlResponseType mySqlResponse, MyMessageDO myMessageDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            TableNamesEnum tableName = TableNamesEnum.eBayMessages;

            #region Performance Code

            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SaveMyMessage;
            mySqlResponse.PerformanceDataObject.AddInput("MessageID", myMessageDO.MessageID);
            DateTime startTime = DateTime.UtcNow;

            #endregion

            try
            {
                #region Code To Get Data Based On The Paramaters

                // No in-memory key is set and no IsDeleted column is added; the message table is
                // matched only by this MessageID query.
                String sql = "SELECT * FROM " + tableName + " WHERE MessageID = @p1";
                DbParameter[] dbParameters = GetDbParameters(1);
                dbParameters[0].Value = myMessageDO.MessageID;
                DataTable dteBayMessages = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

                // Whether a row exists decides insert versus update inside UpdateMyMessageData.
                UpdateMyMessageData(dteBayMessages, myMessageDO);

                return SaveChanges(dteBayMessages, tableName.ToString(), dbConnection, dbTransaction);

                #endregion
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {

                #region Performance Code
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
                #endregion
            }

            return false;
        }

        /// <summary>
        /// Updates the first selected row or appends a new one, writing every field of the message
        /// object into it.
        /// </summary>
        private void UpdateMyMessageData(DataTable dteBayMessages, MyMessageDO myMessageDO)
        {
            DataRow drNew;
            Boolean addRow = false;
            // With more than one row for the same MessageID, only the first is updated.
            if (dteBayMessages != null && dteBayMessages.Rows.Count > 0)
            {
                drNew = dteBayMessages.Rows[0];
            }
            else
            {
                drNew = dteBayMessages.NewRow();
                addRow = true;
            }

            drNew["MessageID"] = myMessageDO.MessageID;
            drNew["Sender"] = myMessageDO.Sender;
            drNew["RecipientUserID"] = myMessageDO.RecipientUserID;
            drNew["Subject"] = myMessageDO.Subject;
            drNew["Content"] = myMessageDO.Content;
            drNew["Flagged"] = myMessageDO.Flagged;
            drNew["Read"] = myMessageDO.Read;
            // Nullable dates become DBNull when absent and are stored as UTC when present; the
            // message read methods convert them back.
            drNew["ReceiveDate"] = myMessageDO.ReceiveDate.HasValue ? (object)myMessageDO.ReceiveDate.Value.ToUniversalTime() : DBNull.Value;
            drNew["ExpirationDate"] = myMessageDO.ExpirationDate.HasValue ? (object)myMessageDO.ExpirationDate.Value.ToUniversalTime() : DBNull.Value;
            drNew["ResponseEnabled"] = myMessageDO.ResponseEnabled;
            drNew["FolderID"] = myMessageDO.FolderID;
            drNew["Replied"] = myMessageDO.Replied;
            drNew["HighPriority"] = myMessageDO.HighPriority;

            drNew["ItemID"] = myMessageDO.ItemID;
            drNew["ItemTitle"] = myMessageDO.ItemTitle;
            drNew["ItemEndTime"] = myMessageDO.ItemEndTime.HasValue ? (object)myMessageDO.ItemEndTime.Value.ToUniversalTime() : DBNull.Value;

            drNew["ListingStatus"] = myMessageDO.ListingStatus;
            drNew["SiteID"] = myMessageDO.SiteCode;

            // MessageText is written only when non-blank, so an incoming message without text
            // keeps the text already stored; UpdateMessageText sets it on its own.
            if (!String.IsNullOrWhiteSpace(myMessageDO.MessageText))
            {
                drNew["MessageText"] = myMessageDO.MessageText;
            }

            if (addRow)
            {
                dteBayMessages.Rows.Add(drNew);
            }
        }

        /// <summary>
        /// Overwrites only the MessageText of the matching message; if no row has that MessageID,
        /// the statement changes nothing.
        /// </summary>
        public void UpdateMessageText(String messageID, String messageText, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String sql = "UPDATE " + TableNamesEnum.eBayMessages + " SET MessageText = @p1 WHERE MessageID = @p2";
            DbParameter[] dbParameters = GetDbParameters(2);
            dbParameters[0].Value = messageText;
            dbParameters[1].Value = messageID;

            ExecuteSQL(sql, dbParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Returns an unfiltered SELECT with the table alias from GetTablePrefix after the table
        /// name, so the caller can add WHERE or ORDER BY clauses that use that alias.
        /// </summary>
        public String GetMyMessagesViewSQL()
        {
            String prefix = GetTablePrefix(TableNamesEnum.eBayMessages);
            String sql = "SELECT * FROM " + TableNamesEnum.eBayMessages + " " + prefix;
            return sql;
        }

        /// <summary>
        /// Lists unread messages newest first, with the three stored UTC dates converted to local
        /// time.
        /// </summary>
        public DataTable GetAllUnreadMessages(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The column name is bracketed, and Read is compared with the text 'false'.
            String sql = "SELECT * FROM " + TableNamesEnum.eBayMessages + " WHERE [Read] = 'false' ORDER BY ReceiveDate DESC";
            DataTable dt = ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);

            UtilsType.ConvertUtcToLocalDate(dt, "ExpirationDate");
            UtilsType.ConvertUtcToLocalDate(dt, "ReceiveDate");
            UtilsType.ConvertUtcToLocalDate(dt, "ItemEndTime");

            return dt;
        }

        /// <summary>
        /// Same as GetAllUnreadMessages but without the Read filter.
        /// </summary>
        public DataTable GetAllMessages(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            String sql = "SELECT * FROM " + TableNamesEnum.eBayMessages + " ORDER BY ReceiveDate DESC";
            DataTable dt = ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);

            UtilsType.ConvertUtcToLocalDate(dt, "ExpirationDate");
            UtilsType.ConvertUtcToLocalDate(dt, "ReceiveDate");
            UtilsType.ConvertUtcToLocalDate(dt, "ItemEndTime");

            return dt;
        }

        #endregion

        #region Methods For eBayOffers

        /// <summary>
        /// Inserts or updates one offer row keyed on (ItemID, UserID). Returns the SaveChanges
        /// result, or false after a caught exception.
        /// </summary>
        public Boolean SaveOffer(out MySqlResponseType mySqlResponse, OfferDO offerDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            TableNamesEnum tableName = TableNamesEnum.eBayOffers;

            #region Performance Code

            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SaveOffer;
            mySqlResponse.PerformanceDataObject.AddInput("ItemID", offerDO.ItemID);
            mySqlResponse.PerformanceDataObject.AddInput("UserID", offerDO.UserID);
            DateTime startTime = DateTime.UtcNow;

            #endregion

            try
            {
                #region Code To Get Data Based On The Paramaters

                String sql = "SELECT * FROM " + tableName + " WHERE ItemID = @p1 AND UserID = @p2";
                DbParameter[] dbParameters = GetDbParameters(2);
                dbParameters[0].Value = offerDO.ItemID;
                dbParameters[1].Value = offerDO.UserID;
                DataTable dteBayOffers = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);

                // The key is set in memory so the Select in UpdateOfferData and SaveChanges work
                // on the composite (ItemID, UserID).
                DataColumn[] keyColumns = new DataColumn[2];
                keyColumns[0] = dteBayOffers.Columns["ItemID"];
                keyColumns[1] = dteBayOffers.Columns["UserID"];
                dteBayOffers.PrimaryKey = keyColumns;

                // The table holds at most the rows for this item and user, so the helper's Select
                // finds the row to update or none.
                UpdateOfferData(dteBayOffers, offerDO);

                return SaveChanges(dteBayOffers, tableName.ToString(), dbConnection, dbTransaction);

                #endregion
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {

                #region Performance Code
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
                #endregion
            }

            return false;
        }

        /// <summary>
        /// Finds the offer row by ItemID and UserID (both quoted as text), updates it, or appends a
        /// new one after all columns are filled.
        /// </summary>
        private void UpdateOfferData(DataTable dteBayOffers, OfferDO offerDO)
        {
            DataRow[] drs = dteBayOffers.Select(String.Format("ItemID = '{0}' AND UserID = '{1}'", offerDO.ItemID, offerDO.UserID));
            DataRow drNew;
            Boolean addRow = false;
            if (drs.Length > 0)
            {
                drNew = drs[0];
            }
            else
            {
                drNew = dteBayOffers.NewRow();
                addRow = true;
            }

            drNew["ItemID"] = offerDO.ItemID;
            drNew["UserID"] = offerDO.UserID;
            drNew["Action"] = offerDO.Action;
            drNew["Currency"] = offerDO.Currency;
            // Each nullable numeric or date value is stored as DBNull when absent; TimeBid is
            // converted to UTC when present.
            drNew["MaxBid"] = offerDO.MaxBid.HasValue ? (object)offerDO.MaxBid.Value : DBNull.Value;
            drNew["Quantity"] = offerDO.Quantity.HasValue ? (object)offerDO.Quantity.Value : DBNull.Value;
            drNew["SecondChanceEnabled"] = offerDO.SecondChanceEnabled;
            drNew["TimeBid"] = offerDO.TimeBid.HasValue ? (object)offerDO.TimeBid.Value.ToUniversalTime() : DBNull.Value;
            drNew["HighestBid"] = offerDO.HighestBid.HasValue ? (object)offerDO.HighestBid.Value : DBNull.Value;
            drNew["ConvertedPrice"] = offerDO.ConvertedPrice.HasValue ? (object)offerDO.ConvertedPrice.Value : DBNull.Value;

            if (addRow)
            {
                dteBayOffers.Rows.Add(drNew);
            }
        }

        #endregion

        #region Methods For eBayPaymentProfiles

        /// <summary>
        /// Builds a filtered query over payment profiles: optional site and user filters, deleted
        /// profiles excluded unless asked for, sorted by ProfileName, with DeletedDate in local
        /// time.
        /// </summary>
        public DataTable GetAllPaymentProfiles(SiteCodeType? siteCode = null, String eBayUserID = null, Boolean includeDeletedProfiles = false, Boolean onlyIDAndNameEx = false, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            if (siteCode.HasValue)
            {
                // Profiles for eBayMotors are read under US, so both site codes return the same
                // profiles.
                if (siteCode == SiteCodeType.eBayMotors)
                {
                    siteCode = SiteCodeType.US;
                }
            }

            String sql = String.Empty;
            // The short form returns only ids and names plus ProfileNameEx, a label made by
            // concatenating the name, site and user in SQL.
            if(onlyIDAndNameEx)
            {
                sql = "SELECT eBayUserID, SiteID, ProfileID, ProfileName, (ProfileName + ' [Site: ' + SiteID + ', eBayUserID: ' + eBayUserID + ']') AS ProfileNameEx";
            }
            else
            {
                sql = "SELECT *";
            }
            // "1 = 1" lets every optional filter below start with " AND" no matter which filters
            // apply.
            sql += " FROM " + TableNamesEnum.eBayPaymentProfiles + " WHERE 1 = 1";
            // The counter numbers placeholders in the order the filters are added: site and user
            // give @p1 and @p2; user only gives @p1.
            Int32 parameterCounter = 1;
            if (siteCode.HasValue)
            {
                sql += " AND SiteID = @p" + parameterCounter++;
            }
            if (!String.IsNullOrWhiteSpace(eBayUserID))
            {
                sql += " AND eBayUserID = @p" + parameterCounter++;
            }
            if (!includeDeletedProfiles)
            {
                sql += " AND DeletedDate IS NULL";
            }
            sql += " ORDER BY ProfileName";

            // After the increments the counter is one past the last placeholder; e.g. both filters
            // move it from 1 to 3, and this makes it 2, the number of parameters.
            parameterCounter--;
            DbParameter[] dbParameters = null;
            if (parameterCounter > 0)
            {
                dbParameters = GetDbParameters(parameterCounter);
                // Reset to 0 so the same checks, in the same order, fill the array from index 0,
                // matching @p1, @p2 in the SQL.
                parameterCounter = 0;
                if (siteCode.HasValue)
                {
                    dbParameters[parameterCounter++].Value = siteCode.ToString();
                }
                if (!String.IsNullOrWhiteSpace(eBayUserID))
                {
                    dbParameters[parameterCounter++].Value = eBayUserID;
                }
            }

            DataTable dt = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
            // DeletedDate is converted to local time, as are the other stored UTC dates.
            UtilsType.ConvertUtcToLocalDate(dt, "DeletedDate");
            return dt;
        }

        /// <summary>
        /// Reads one profile by site, profile ID and user, with DeletedDate converted to local
        /// time; deleted profiles are not filtered out here.
        /// </summary>
        public DataTable GetPaymentProfileByID(SiteCodeType siteCode, Int64 paymentProfileID, String eBayUserID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Same eBayMotors-to-US mapping as GetAllPaymentProfiles, so an ID listed there can be
            // looked up here with either site code.
            if(siteCode == SiteCodeType.eBayMotors)
            {
                siteCode = SiteCodeType.US;
            }

            String sql = "SELECT * FROM " + TableNamesEnum.eBayPaymentProfiles + " WHERE SiteID = @p1 AND ProfileID = @p2 AND eBayUserID = @p3";
            DbParameter[] dbParameters = GetDbParameters(3);
            dbParameters[0].Value = siteCode.ToString();
            dbParameters[1].Value = paymentProfileID;
            dbParameters[2].Value = eBayUserID;

            DataTable dt = ExecuteSelectSQL(sql, dbParameters, dbConnection, dbTransaction);
            UtilsType.ConvertUtcToLocalDate(dt, "DeletedDate");
            return dt;
        }

        #endregion
    }
}
