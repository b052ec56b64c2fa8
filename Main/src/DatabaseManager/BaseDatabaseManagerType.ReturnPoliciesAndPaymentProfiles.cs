/*
 * Persists eBay seller data into local tables by reading matching rows with parameterized SQL,
 * filling a DataTable row field by field, and handing the table to SaveChanges. When no row
 * matches, a new row is filled and then added. Payment and return policy profiles are saved in
 * batches under a shared lock, one profile at a time. Each profile's response is merged into the
 * caller's response, and the batch stops at the first failure. Site-wide return policy details and
 * seller accounts follow the same select, update and save flow. The read methods build filtered
 * queries and convert stored UTC dates to local time, and every save records its elapsed time in a
 * finally block and routes exceptions to HandleException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Common;
using Common.DataObject;
using System.Data.SqlClient;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        /// <summary>
        /// Saves a batch of payment profiles for one eBay user, one profile at a time in array
        /// order. Returns the result of the last profile attempted, so false means the loop stopped
        /// at that profile and the ones after it were not tried. Earlier profiles have already gone
        /// through SaveChanges on the given connection and transaction.
        /// </summary>
        public bool SavePaymentProfiles(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, string eBayUserID,
                eBayAPIManager.SellerProfilesManagementService.PaymentProfile[] paymentProfiles, 
                DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The out response is created first so the finally block and the caller can use it
            // even when an exception is handled.
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.StoredProcedure_SavePaymentProfiles;

            DateTime requestStartTime = DateTime.UtcNow;
            // Starts true, so an empty profile array reports success without touching the
            // database.
            bool successful = true;

            try
            {
                // saveProfilesLock is also taken by SaveReturnPolicyProfiles, so within this
                // process only one profile batch runs its select-then-insert steps at a time. Two
                // threads therefore cannot both see no row for the same profile and both add one.
                lock (saveProfilesLock)
                {
                    foreach (eBayAPIManager.SellerProfilesManagementService.PaymentProfile paymentProfile in paymentProfiles)
                    {
                        MySqlResponseType mySqlResponsePerProfile = new MySqlResponseType();
                        // Each profile gets its own response, which is merged into the batch
                        // response before the success check, so the failing profile's data is kept
                        // as well.
                        successful = SavePaymentProfile(out mySqlResponsePerProfile, eBayUserID, paymentProfile, dbConnection, dbTransaction);
                        mySqlResponse.MergeResponse(mySqlResponsePerProfile);
                        if (!successful)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                // Runs in finally, so the elapsed time is recorded whether the loop finishes,
                // breaks or throws.
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - requestStartTime).TotalMilliseconds;
            }

            return successful;
        }

        /// <summary>
        /// Upserts one payment profile row keyed by user, site and profile ID. Returns the result
        /// of SaveChanges, or false when any step throws and the exception has been passed to
        /// HandleException.
        /// </summary>
        private bool SavePaymentProfile(out MySqlResponseType mySqlResponse, string eBayUserID,
                eBayAPIManager.SellerProfilesManagementService.PaymentProfile paymentProfile,
                DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SubFunction_SavePaymentProfile;

            DateTime requestStartTime = DateTime.UtcNow;

            try
            {
                // Only the table name is concatenated, and it comes from an enum; the key values
                // go through @p1 to @p3, filled in the same order as they appear in the WHERE
                // clause.
                string cmdText = "SELECT * FROM " + TableNamesEnum.eBayPaymentProfiles +
                        " WHERE eBayUserID = @p1 AND SiteID = @p2 AND ProfileID = @p3";

                DbParameter[] parameters = GetDbParameters(3);
                parameters[0].Value = eBayUserID;
                // GetSiteCodeType turns the profile's siteId into a SiteCodeType, and its name is
                // the text stored in SiteID, so this lookup and the SiteID written below use the
                // same value.
                parameters[1].Value = eBayAPIManagerType.GetSiteCodeType(paymentProfile.siteId).ToString();
                parameters[2].Value = paymentProfile.profileId;

                DataTable dataTable = ExecuteSelectSQL(cmdText, parameters, dbConnection, dbTransaction);
                DataRow dataRow = null;
                bool addRow = false;
                // An existing row is edited in place; otherwise a detached new row is filled and
                // only attached to the table at the end.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    dataRow = dataTable.Rows[0];
                }
                else
                {
                    dataRow = dataTable.NewRow();
                    addRow = true;
                }

                // Key columns are rewritten even on an existing row; they hold the same values
                // that were just searched for.
                dataRow["eBayUserID"] = eBayUserID;
                dataRow["SiteID"] = eBayAPIManagerType.GetSiteCodeType(paymentProfile.siteId).ToString();
                dataRow["ProfileID"] = paymentProfile.profileId;
                dataRow["ProfileName"] = paymentProfile.profileName;
                // The proxy's Specified flags tell whether eBay sent the optional value; without
                // one the column gets DBNull rather than the type's default value.
                if (paymentProfile.profileVersionSpecified)
                    dataRow["ProfileVersion"] = paymentProfile.profileVersion;
                else
                    dataRow["ProfileVersion"] = DBNull.Value;
                dataRow["ProfileDesc"] = paymentProfile.profileDesc;

                // Deleted dates are stored as UTC, and the read methods convert DeletedDate back
                // to local time.
                if (paymentProfile.deletedDateSpecified)
                    dataRow["DeletedDate"] = paymentProfile.deletedDate.ToUniversalTime();
                else
                    dataRow["DeletedDate"] = DBNull.Value;

                // category groups
                StringBuilder sb = new StringBuilder();
                // Builds a comma list of group names, so groups "Books" and "Toys" give
                // "Books,Toys" once the trailing comma is cut. A group flagged default sets
                // DefaultCategoryGroupName, and if several are flagged the last one wins. If none
                // is flagged, the column keeps the existing row's value, or the column default on
                // a new row.
                foreach (eBayAPIManager.SellerProfilesManagementService.CategoryGroup group in paymentProfile.categoryGroups)
                {
                    sb.Append(group.name);
                    sb.Append(",");

                    if (group.@default)
                    {
                        dataRow["DefaultCategoryGroupName"] = group.name;
                    }
                }

                // Removes the single trailing comma; with no groups the builder is empty and the
                // column gets an empty string.
                if (sb.Length > 0)
                    sb = sb.Remove(sb.Length - 1, 1);

                dataRow["CategoryGroupNamesAsCSV"] = sb.ToString();

                // payment info
                if (paymentProfile.paymentInfo != null)
                {
                    // accepted payment methods
                    sb = new StringBuilder();
                    // Payment method names are joined the same way as the category groups, for
                    // example "PayPal,CreditCard". eBay sends none for a policy without offline
                    // payment methods, which gives an empty string.
                    foreach (string paymentMethod in paymentProfile.paymentInfo.acceptedPaymentMethod ?? new string[0])
                    {
                        sb.Append(paymentMethod);
                        sb.Append(",");
                    }

                    if (sb.Length > 0)
                        sb = sb.Remove(sb.Length - 1, 1);

                    dataRow["AcceptedPaymentMethodsAsCSV"] = sb.ToString();

                    // ImmediatePay is never left null, because an unspecified flag is stored as
                    // false.
                    if (paymentProfile.paymentInfo.immediatePaySpecified)
                        dataRow["ImmediatePay"] = paymentProfile.paymentInfo.immediatePay;
                    else
                        dataRow["ImmediatePay"] = false;

                    dataRow["PaymentInstructions"] = paymentProfile.paymentInfo.paymentInstructions;
                    dataRow["PaypalEmailAddress"] = paymentProfile.paymentInfo.paypalEmailAddress;
                }
                else
                {
                    // Without paymentInfo the text columns are set to DBNull, but ImmediatePay
                    // still gets false, matching the unspecified case above.
                    dataRow["AcceptedPaymentMethodsAsCSV"] = DBNull.Value;
                    dataRow["ImmediatePay"] = false;
                    dataRow["PaymentInstructions"] = DBNull.Value;
                    dataRow["PaypalEmailAddress"] = DBNull.Value;
                }

                // Only a new row needs adding; an existing row already belongs to the table and
                // carries its edits as a modified row.
                if (addRow)
                    dataTable.Rows.Add(dataRow);

                // Returns straight from the try block; the finally block still records the timing.
                return SaveChanges(dataTable, TableNamesEnum.eBayPaymentProfiles.ToString(),
                        dbConnection, dbTransaction);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - requestStartTime).TotalMilliseconds;
            }

            // Reached only after an exception has been handled.
            return false;
        }

        /// <summary>
        /// Reads the site-wide return policy rows for one site, with no user filter; these are the
        /// rows SaveeBayReturnPolicies writes.
        /// </summary>
        public DataTable GetReturnPolicyForSite(SiteCodeType siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string cmdText = "SELECT * FROM " + TableNamesEnum.eBayReturnPolicies + " WHERE SiteID = @p1";

            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = siteCode.ToString();

            return ExecuteSelectSQL(cmdText, parameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Upserts the site-wide return policy options for one site. A null details object counts
        /// as nothing to save and returns true, and the finally block still records the timing.
        /// </summary>
        public bool SaveeBayReturnPolicies(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, ReturnPolicyDetailsType returnPolicyDetails,
                DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.StoredProcedure_SaveeBayReturnPolicies;
            mySqlResponse.PerformanceDataObject.AddInput("Site", siteCode.ToString());

            DateTime requestStartTime = DateTime.UtcNow;
            bool successful = false;

            try
            {
                // Nothing is read or written when no details were given.
                if (returnPolicyDetails == null)
                    return true;

                string cmdText = "SELECT * FROM " + TableNamesEnum.eBayReturnPolicies + " WHERE SiteID = @p1";

                DbParameter[] parameters = GetDbParameters(1);
                parameters[0].Value = siteCode.ToString();

                DataTable dataTable = ExecuteSelectSQL(cmdText, parameters, dbConnection, dbTransaction);
                // Making SiteID the primary key lets the in-memory table hold at most one row per
                // site while it is edited.
                dataTable.PrimaryKey = new DataColumn[1] { dataTable.Columns["SiteID"] };

                // The returned column is kept so that the same column can be handed to
                // RemoveDeletedColumnFromTable after the update.
                // UpdateDataTable_eBayReturnPolicies writes IsDeleted, so this step must run
                // before it.
                DataColumn isDeletedColumn = AddDeletedColumnToTable(dataTable);

                UpdateDataTable_eBayReturnPolicies(siteCode, dataTable, returnPolicyDetails);

                // Runs after the row update and before SaveChanges, with the column that
                // AddDeletedColumnToTable returned.
                RemoveDeletedColumnFromTable(dataTable, isDeletedColumn);

                // successful stays false if anything above throws.
                successful = SaveChanges(dataTable, TableNamesEnum.eBayReturnPolicies.ToString(), dbConnection, dbTransaction);

            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - requestStartTime).TotalMilliseconds;
            }

            return successful;
        }

        /// <summary>
        /// Fills the site's single row with every option list from the details object, creating the
        /// row when the table has none for the site. Each list is written as its option values,
        /// each followed by a comma, so refund options A and B give "A,B,". A null list gives an
        /// empty string, not DBNull.
        /// </summary>
        private void UpdateDataTable_eBayReturnPolicies(SiteCodeType siteCode, DataTable dataTable, ReturnPolicyDetailsType returnPolicyDetails)
        {
            // Uses DataTable filter syntax, with the site's enum name placed inside quotes.
            DataRow[] dataRows = dataTable.Select(string.Format("SiteID = '{0}'", siteCode.ToString()));
            DataRow dataRow = null;
            bool addRow = false;
            if (dataRows.Length > 0)
            {
                dataRow = dataRows[0];
            }
            else
            {
                dataRow = dataTable.NewRow();
                addRow = true;
            }

            // Every row this update touches is marked not deleted. The IsDeleted column must
            // already exist, because the DataRow indexer throws for an unknown column name.
            dataRow["IsDeleted"] = false;
            dataRow["SiteID"] = siteCode.ToString();


            // Each list below starts from a new StringBuilder, so values from one list do not
            // carry into the next.
            StringBuilder sb = new StringBuilder();

            // refunds csv
            if (returnPolicyDetails.Refund != null)
            {
                foreach (RefundDetailsType type in returnPolicyDetails.Refund)
                {
                    sb.Append(type.RefundOption);
                    sb.Append(",");
                }
            }

            // Stored as built, trailing comma included.
            dataRow["RefundDetails"] = sb.ToString();

            // returns within csv
            sb = new StringBuilder();
            if (returnPolicyDetails.ReturnsWithin != null)
            {
                foreach (ReturnsWithinDetailsType type in returnPolicyDetails.ReturnsWithin)
                {
                    sb.Append(type.ReturnsWithinOption);
                    sb.Append(",");
                }
            }

            dataRow["ReturnsWithinDetails"] = sb.ToString();

            // returns Accepted csv
            sb = new StringBuilder();
            if (returnPolicyDetails.ReturnsAccepted != null)
            {
                foreach (ReturnsAcceptedDetailsType type in returnPolicyDetails.ReturnsAccepted)
                {
                    sb.Append(type.ReturnsAcceptedOption);
                    sb.Append(",");
                }
            }

            dataRow["ReturnsAcceptedDetails"] = sb.ToString();

            // An unspecified Description is stored as DBNull. The cast to object gives both
            // branches of the conditional one type.
            dataRow["Description"] = returnPolicyDetails.DescriptionSpecified ? returnPolicyDetails.Description : (object)DBNull.Value;

            // warrenty offered
            sb = new StringBuilder();
            if (returnPolicyDetails.WarrantyOffered != null)
            {
                foreach (WarrantyOfferedDetailsType type in returnPolicyDetails.WarrantyOffered)
                {
                    sb.Append(type.WarrantyOfferedOption);
                    sb.Append(",");
                }
            }

            dataRow["WarrantyOfferedDetails"] = sb.ToString();

            sb = new StringBuilder();
            if (returnPolicyDetails.WarrantyType != null)
            {
                foreach (WarrantyTypeDetailsType type in returnPolicyDetails.WarrantyType)
                {
                    sb.Append(type.WarrantyTypeOption);
                    sb.Append(",");
                }
            }

            dataRow["WarrantyTypeDetails"] = sb.ToString();

            sb = new StringBuilder();
            if (returnPolicyDetails.WarrantyDuration != null)
            {
                foreach (WarrantyDurationDetailsType type in returnPolicyDetails.WarrantyDuration)
                {
                    sb.Append(type.WarrantyDurationOption);
                    sb.Append(",");
                }
            }

            dataRow["WarrantyDurationDetails"] = sb.ToString();

            // EAN uses the same Specified pattern and the same object cast as Description.
            dataRow["EAN"] = returnPolicyDetails.EANSpecified ? returnPolicyDetails.EAN : (object)DBNull.Value;

            sb = new StringBuilder();
            if (returnPolicyDetails.ShippingCostPaidBy != null)
            {
                foreach (ShippingCostPaidByDetailsType type in returnPolicyDetails.ShippingCostPaidBy)
                {
                    sb.Append(type.ShippingCostPaidByOption);
                    sb.Append(",");
                }
            }

            dataRow["ShippingCostPaidByDetails"] = sb.ToString();

            sb = new StringBuilder();
            if (returnPolicyDetails.RestockingFeeValue != null)
            {
                foreach (RestockingFeeValueDetailsType type in returnPolicyDetails.RestockingFeeValue)
                {
                    sb.Append(type.RestockingFeeValueOption);
                    sb.Append(",");
                }
            }

            dataRow["RestockingFeeValueDetails"] = sb.ToString();


            // A new row joins the table only after every column has been set.
            if (addRow)
            {
                dataTable.Rows.Add(dataRow);
            }
        }

        /// <summary>
        /// Looks up one return policy profile by site, profile ID and user. Before the table is
        /// returned, DeletedDate is converted from stored UTC to local time.
        /// </summary>
        public DataTable GetReturnPolicyProfileByID(SiteCodeType siteCode, long returnProfileID, string eBayUserID,
                DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // override eBay Europe
            if (siteCode == SiteCodeType.eBayEurope)
            {
                // This method never queries the eBayEurope site code; US rows are used in its
                // place.
                siteCode = SiteCodeType.US;
            }

            string cmdText = "SELECT * FROM " + TableNamesEnum.eBayReturnPolicyProfiles +
                    " WHERE SiteID = @p1 AND ProfileID = @p2 AND eBayUserID = @p3";

            DbParameter[] parameters = GetDbParameters(3);
            parameters[0].Value = siteCode.ToString();
            parameters[1].Value = returnProfileID;
            parameters[2].Value = eBayUserID;

            DataTable dataTable = ExecuteSelectSQL(cmdText, parameters, dbConnection, dbTransaction);
            UtilsType.ConvertUtcToLocalDate(dataTable, "DeletedDate");
            return dataTable;
        }

        /// <summary>
        /// Lists return policy profiles, with optional filters for site and user and a switch for
        /// including deleted profiles. With onlyIDAndNameEx, only the key and name columns are
        /// returned, plus a combined ProfileNameEx; otherwise all columns are returned. Rows are
        /// ordered by ProfileName, and DeletedDate is converted to local time.
        /// </summary>
        public DataTable GetAllReturnPolicyProfiles(SiteCodeType? siteCode = null, string eBayUserID = null,
                bool includeDeletedProfiles = false, bool onlyIDAndNameEx = false,
                DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // override eBay Europe
            if (siteCode.HasValue)
            {
                // Applies the same eBayEurope-to-US redirect as the single-profile lookup, but
                // only when a site is given.
                SiteCodeType? _siteCode = siteCode;
                if (_siteCode == SiteCodeType.eBayEurope && _siteCode.HasValue)
                {
                    siteCode = SiteCodeType.US;
                }
            }

            string cmdText = string.Empty;
            if (onlyIDAndNameEx)
            {
                // ProfileNameEx is built in SQL, so name "Returns30", site "US" and user "seller1"
                // give "Returns30 [Site: US, eBayUserID: seller1]".
                cmdText = @"SELECT eBayUserID, SiteID, ProfileID, ProfileName, (ProfileName + ' [Site: ' + SiteID + ', eBayUserID: ' + eBayUserID + ']') AS ProfileNameEx";
            }
            else
            {
                cmdText = "SELECT *";
            }
            // WHERE 1 = 1 lets every optional filter be appended with a leading AND.
            cmdText += " FROM " + TableNamesEnum.eBayReturnPolicyProfiles + " WHERE 1 = 1";

            // numParams holds the number of the next placeholder, starting at 1, and each optional
            // filter uses it and then advances it. With both site and user given, the clauses use
            // @p1 and @p2 and numParams ends at 3.
            int numParams = 1;
            if (siteCode.HasValue)
                cmdText += " AND SiteID = @p" + (numParams++);

            if (!string.IsNullOrWhiteSpace(eBayUserID))
                cmdText += " AND eBayUserID = @p" + (numParams++);

            // Deleted profiles are the ones with a DeletedDate, so leaving them out means
            // requiring DeletedDate to be null.
            if (!includeDeletedProfiles)
                cmdText += " AND DeletedDate IS NULL";


            cmdText += " ORDER BY ProfileName";

            // count of parameters
            numParams--;

            // Get Parameters      
            DbParameter[] parameters = null;
            // After the decrement, numParams is the parameter count, which is 2 in the example
            // above. With no filters it is 0 and a null parameter array is passed on.
            if (numParams > 0)
            {
                parameters = GetDbParameters(numParams);

                int counter = 0;
                // Values are filled in the same order the placeholders were appended, so @p1 is
                // the site whenever a site is given, and the user otherwise.
                if (siteCode.HasValue)
                    parameters[counter++].Value = siteCode.ToString();

                if (!string.IsNullOrWhiteSpace(eBayUserID))
                    parameters[counter++].Value = eBayUserID;
            }

            // Get DataTable
            DataTable dataTable = ExecuteSelectSQL(cmdText, parameters, dbConnection, dbTransaction);
            // Converts the stored UTC deletion dates to local time in place.
            UtilsType.ConvertUtcToLocalDate(dataTable, "DeletedDate");
            return dataTable;
        }


        /// <summary>
        /// Saves a batch of return policy profiles in the same way SavePaymentProfiles saves
        /// payment profiles. It uses the same shared lock and per-profile response merging, stops
        /// at the first failure, and returns the result of the last profile attempted.
        /// </summary>
        public bool SaveReturnPolicyProfiles(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, string eBayUserID,
            eBayAPIManager.SellerProfilesManagementService.ReturnPolicyProfile[] returnPolicyProfiles,
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.StoredProcedure_SaveReturnPolicyProfiles;

            DateTime requestStartTime = DateTime.UtcNow;
            // Starts true, so an empty array reports success.
            bool successful = true;

            try
            {
                lock (saveProfilesLock)
                {
                    foreach (eBayAPIManager.SellerProfilesManagementService.ReturnPolicyProfile returnPolicyProfile in returnPolicyProfiles)
                    {
                        MySqlResponseType mySqlResponsePerProfile = new MySqlResponseType();
                        successful = SaveReturnPolicyProfile(out mySqlResponsePerProfile, eBayUserID, returnPolicyProfile, dbConnection, dbTransaction);
                        mySqlResponse.MergeResponse(mySqlResponsePerProfile);
                        if (!successful)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - requestStartTime).TotalMilliseconds;
            }

            return successful;
        }

        /// <summary>
        /// Upserts one return policy profile row keyed by user, site and profile ID. The common
        /// profile columns, deleted date and category groups are filled as for payment profiles.
        /// Returns the result of SaveChanges, or false after a handled exception.
        /// </summary>
        public bool SaveReturnPolicyProfile(out MySqlResponseType mySqlResponse, string eBayUserID,
            eBayAPIManager.SellerProfilesManagementService.ReturnPolicyProfile returnPolicyProfile,
            DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.SubFunction_SaveReturnPolicyProfile;

            DateTime requestStartTime = DateTime.UtcNow;

            try
            {
                string cmdText = "SELECT * FROM " + TableNamesEnum.eBayReturnPolicyProfiles +
                        " WHERE eBayUserID = @p1 AND SiteID = @p2 AND ProfileID = @p3";

                DbParameter[] parameters = GetDbParameters(3);
                parameters[0].Value = eBayUserID;
                parameters[1].Value = eBayAPIManagerType.GetSiteCodeType(returnPolicyProfile.siteId).ToString();
                parameters[2].Value = returnPolicyProfile.profileId;

                DataTable dataTable = ExecuteSelectSQL(cmdText, parameters, dbConnection, dbTransaction);
                DataRow dataRow = null;
                bool addRow = false;
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    dataRow = dataTable.Rows[0];
                }
                else
                {
                    dataRow = dataTable.NewRow();
                    addRow = true;
                }

                dataRow["eBayUserID"] = eBayUserID;
                dataRow["SiteID"] = eBayAPIManagerType.GetSiteCodeType(returnPolicyProfile.siteId).ToString();
                dataRow["ProfileID"] = returnPolicyProfile.profileId;
                dataRow["ProfileName"] = returnPolicyProfile.profileName;
                if (returnPolicyProfile.profileVersionSpecified)
                    dataRow["ProfileVersion"] = returnPolicyProfile.profileVersion;
                else
                    dataRow["ProfileVersion"] = DBNull.Value;
                dataRow["ProfileDesc"] = returnPolicyProfile.profileDesc;

                if (returnPolicyProfile.deletedDateSpecified)
                    dataRow["DeletedDate"] = returnPolicyProfile.deletedDate.ToUniversalTime();
                else
                    dataRow["DeletedDate"] = DBNull.Value;

                // category groups
                StringBuilder sb = new StringBuilder();
                foreach (eBayAPIManager.SellerProfilesManagementService.CategoryGroup group in returnPolicyProfile.categoryGroups)
                {
                    sb.Append(group.name);
                    sb.Append(",");

                    if (group.@default)
                    {
                        dataRow["DefaultCategoryGroupName"] = group.name;
                    }
                }

                if (sb.Length > 0)
                    sb = sb.Remove(sb.Length - 1, 1);

                dataRow["CategoryGroupNamesAsCSV"] = sb.ToString();

                // return policy info
                dataRow["Description"] = returnPolicyProfile.returnPolicyInfo.description;
                // Like Description, these options are read from returnPolicyInfo without a null
                // check, so a profile lacking it throws and the method returns false through the
                // catch block. Each option is stored as given, one value per column.
                dataRow["ReturnsAcceptedOption"] = returnPolicyProfile.returnPolicyInfo.returnsAcceptedOption;
                dataRow["RefundOption"] = returnPolicyProfile.returnPolicyInfo.refundOption;
                dataRow["ReturnsWithinOption"] = returnPolicyProfile.returnPolicyInfo.returnsWithinOption;
                dataRow["ShippingCostPaidByOption"] = returnPolicyProfile.returnPolicyInfo.shippingCostPaidByOption;
                dataRow["RestockingFeeValueOption"] = returnPolicyProfile.returnPolicyInfo.restockingFeeValue;
                dataRow["WarrantyOfferedOption"] = returnPolicyProfile.returnPolicyInfo.warrantyOfferedOption;
                dataRow["WarrantyDurationOption"] = returnPolicyProfile.returnPolicyInfo.warrantyDurationOption;
                dataRow["WarrantyTypeOption"] = returnPolicyProfile.returnPolicyInfo.warrantyTypeOption;

                // Only a new row needs adding; an edited existing row is already in the table.
                if (addRow)
                    dataTable.Rows.Add(dataRow);

                return SaveChanges(dataTable, TableNamesEnum.eBayReturnPolicyProfiles.ToString(),
                        dbConnection, dbTransaction);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - requestStartTime).TotalMilliseconds;
            }

            return false;
        }

        /// <summary>
        /// Converts the four stored UTC date columns of a seller accounts table to local time in
        /// place; a null table is ignored.
        /// </summary>
        public void ProcessDateColumnsForeBaySellerAccountsTable(DataTable dtSellerAccounts)
        {
            if (dtSellerAccounts == null) return;

            UtilsType.ConvertUtcToLocalDate(dtSellerAccounts, "LastUpdatedOn");
            UtilsType.ConvertUtcToLocalDate(dtSellerAccounts, "HardExpirationTime");
            UtilsType.ConvertUtcToLocalDate(dtSellerAccounts, "RegistrationDate");
            UtilsType.ConvertUtcToLocalDate(dtSellerAccounts, "DateCreated");
        }

        /// <summary>
        /// Upserts the seller account row for userId from the token, the optional hard expiration
        /// time and the GetUser response. UpdateSellerAccountData fills the table and SaveChanges
        /// writes it, and the method returns false after a handled exception.
        /// </summary>
        public bool SaveSellerAccount(out MySqlResponseType mySqlResponse, string userId, string eBayAuthToken, DateTime? hardExpirationTime,
                GetUserResponseType getUserResponse, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.StoredProcedure_SaveSellerAccount;
            mySqlResponse.PerformanceDataObject.AddInput("eBayUserId", userId);

            DateTime requestStartTime = DateTime.UtcNow;

            try
            {
                string cmdText = "SELECT * FROM " + TableNamesEnum.eBaySellerAccounts + " WHERE UserID = @p1";

                DbParameter[] parameters = GetDbParameters(1);
                parameters[0].Value = userId;

                DataTable dataTable = ExecuteSelectSQL(cmdText, parameters, dbConnection, dbTransaction);
                // The key names "UserId" while the query filters on UserID; DataColumnCollection
                // falls back to a case-insensitive name match, so this resolves to the UserID
                // column.
                dataTable.PrimaryKey = new DataColumn[1] { dataTable.Columns["UserId"] };

                UpdateSellerAccountData(dataTable, userId, eBayAuthToken, hardExpirationTime, getUserResponse);

                return SaveChanges(dataTable, TableNamesEnum.eBaySellerAccounts.ToString(), dbConnection, dbTransaction);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                // Runs in finally, so the timing is recorded on success, failure and exception
                // alike.
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - requestStartTime).TotalMilliseconds;
            }

            return false;
        }
    }
}
