/*
 * Keeps a local copy of eBay seller accounts, shipping profiles and the profiles' shipping service
 * options in database tables, and reads them back. Writes follow one pattern: select the matching
 * rows into a DataTable, reuse the first row or create a new one, copy fields from the eBay
 * response object, then pass the table to SaveChanges. Public save methods return false after an
 * exception has gone to HandleException, and they record elapsed time in the response's
 * performance data in a finally block. Every method accepts an optional connection and transaction
 * and hands them on to each query, so a caller can group several calls into one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Windows;
using eBayAPIManager.SellerProfilesManagementService;
using ShippingPolicyInfoService = eBayAPIManager.SellerProfilesManagementService.ShippingPolicyInfoService;

namespace Main.DatabaseManager
{
    using System;

    using Common;
    using Common.DataObject;

    using eBayAPIManager;
    using eBayAPIManager.ebaySvc;
    

    public abstract partial class BaseDatabaseManagerType
    {
        #region Methods
        #region Other Functions


        #region UpdateSellerAccountData

        /// <summary>
        /// Fills or updates, in memory only, the row for userId in an already loaded seller account
        /// table; nothing is written to the database here, so the caller must save dtSellerAccount
        /// afterwards. For an existing row, an optional field that eBay marks as unspecified keeps
        /// its stored value. For a new row, that field stays at its column default.
        /// </summary>
        private void UpdateSellerAccountData(
           DataTable dtSellerAccount,
           string userId,
           string eBayAuthToken,
           DateTime? hardExpirationTime,
           GetUserResponseType getUserResponse)
        {
            // Check if UserId exists in the system
            DataRow[] drSellerAccount = dtSellerAccount.Select(
                string.Format("UserId = '{0}'", userId == null ? null : userId.Replace("'", "''")));

            // The filter passed to Select above doubles each single quote so that a name such as
            // o'brien stays a literal inside the expression. A null userId formats as UserId = ''
            // and matches no row.
            DataRow dataRow;
            bool isNew = false;
            if (drSellerAccount.Length > 0)
            {
                // record exists
                dataRow = drSellerAccount[0];
            }
            else
            {
                // NewRow only creates a detached row, so the row is added to the table at the end
                // of the method, after every field has been set.
                dataRow = dtSellerAccount.NewRow();
                isNew = true;
            }


            dataRow["UserID"] = userId;
            dataRow["eBayAuthToken"] = eBayAuthToken;

            if (hardExpirationTime.HasValue)
            {
                // Times are stored as UTC, and the read methods convert dates for display.
                dataRow["HardExpirationTime"] = hardExpirationTime.Value.ToUniversalTime();
            }
            
            dataRow["LastUpdatedOn"] = DateTime.UtcNow;
            dataRow["BillingEmail"] = getUserResponse.User.BillingEmail;
            dataRow["Email"] = getUserResponse.User.Email;
            dataRow["RegistrationDate"] = getUserResponse.User.RegistrationDateSpecified
                                              ? (object)getUserResponse.User.RegistrationDate.ToUniversalTime()
                                              : DBNull.Value;
            // Enum values such as Site are stored by name, not by number.
            dataRow["Site"] = getUserResponse.User.Site.ToString();

            if (getUserResponse.User.FeedbackRatingStarSpecified)
            {
                dataRow["FeedbackRatingStar"] = getUserResponse.User.FeedbackRatingStar.ToString();
            }
            
            if (getUserResponse.User.FeedbackScoreSpecified)
            {
                dataRow["FeedbackScore"] = getUserResponse.User.FeedbackScore;
            }
            
            dataRow["MotorsDealer"] = getUserResponse.User.MotorsDealer;
            
            if (getUserResponse.User.PayPalAccountLevelSpecified)
            {
                dataRow["PayPalAccountLevel"] = getUserResponse.User.PayPalAccountLevel.ToString();
            }

            if (getUserResponse.User.PayPalAccountStatusSpecified)
            {
                dataRow["PayPalAccountStatus"] = getUserResponse.User.PayPalAccountStatus.ToString();
            }

            if (getUserResponse.User.PayPalAccountTypeSpecified)
            {
                dataRow["PayPalAccountType"] = getUserResponse.User.PayPalAccountType.ToString();
            }

            // Seller and store fields are copied only when eBay returns SellerInfo, and the
            // eligibility flags only when FeatureEligibility is also present. Otherwise, an
            // existing row keeps its stored values.
            if (getUserResponse.User.SellerInfo != null)
            {
                dataRow["DomesticRateTable"] = getUserResponse.User.SellerInfo.DomesticRateTable;
                if (getUserResponse.User.SellerInfo.FeatureEligibility != null)
                {
                    dataRow["QualifiedForAuctionOneDayDuration"] =
                        getUserResponse.User.SellerInfo.FeatureEligibility.QualifiedForAuctionOneDayDuration;
                    dataRow["QualifiesForBuyItNow"] = getUserResponse.User.SellerInfo.FeatureEligibility.QualifiesForBuyItNow;
                    dataRow["QualifiesForBuyItNowMultiple"] =
                        getUserResponse.User.SellerInfo.FeatureEligibility.QualifiesForBuyItNowMultiple;
                    dataRow["QualifiesForVariations"] = getUserResponse.User.SellerInfo.FeatureEligibility.QualifiesForVariations;
                }

                dataRow["StoreOwner"] = getUserResponse.User.SellerInfo.StoreOwner;
                if (getUserResponse.User.SellerInfo.StoreSiteSpecified)
                {
                    dataRow["StoreSite"] = getUserResponse.User.SellerInfo.StoreSite.ToString();
                }
                
                dataRow["StoreURL"] = getUserResponse.User.SellerInfo.StoreURL;
                dataRow["TopRatedSeller"] = getUserResponse.User.SellerInfo.TopRatedSeller;
            }

            if (getUserResponse.User.SkypeID != null)
            {
                // convert array to CSV string to store in database
                StringBuilder sb = new StringBuilder();

                // Builds a comma-separated list with no trailing comma. For example, IDs a and b
                // become "a,b", and an empty array stores an empty string.
                foreach (string skypeId in getUserResponse.User.SkypeID)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(",");
                    }

                    sb.Append(skypeId);
                }
                dataRow["SkypeID"] = sb.ToString();
            }

            // Subscriptions are stored as comma-joined enum names.
            // IsAnyeBayUserIDSubscribedToJalrerix searches this text without regard to case, so
            // the stored format and that search have to stay in step.
            if (getUserResponse.User.UserSubscription != null)
            {
                StringBuilder sb = new StringBuilder();

                foreach (EBaySubscriptionTypeCodeType subscription in getUserResponse.User.UserSubscription)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(",");
                    }

                    sb.Append(subscription.ToString());
                }

                dataRow["UserSubscription"] = sb.ToString();
            }

            
            // NewUserID is written only when eBay reports a changed ID that differs from the
            // stored key. Rows with NewUserID set are then skipped by GetAllSellerAccounts and
            // GetDefaultSellerAccount.
            if (getUserResponse.User.UserIDChangedSpecified && getUserResponse.User.UserIDChanged
                && userId != getUserResponse.User.UserID)
            {
                dataRow["NewUserID"] = getUserResponse.User.UserID;
            }
            
            // DateCreated is set only on insert, so GetDefaultSellerAccount can order accounts by
            // their first save.
            if (isNew)
            {
                dataRow["DateCreated"] = DateTime.UtcNow;
            }
            
            if (isNew)
            {
                dtSellerAccount.Rows.Add(dataRow);
            }
        }

        #endregion

        /// <summary>
        /// Writes the opt-in and global shipping preferences from a GetUserPreferences response
        /// onto an account that must already be stored. If no row exists for userId, it adds an
        /// error message to mySqlResponse and returns false without inserting anything.
        /// </summary>
        public bool UpdateSellerAccount(out MySqlResponseType mySqlResponse, string userId, GetUserPreferencesResponseType getUserPreferencesResponse, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBaySellerAccount;
            mySqlResponse.PerformanceDataObject.AddInput("eBayUserId", userId);

            // start a timer
            DateTime entryTime = DateTime.UtcNow;

            try
            {
                // The table name comes from an enum value, while the user ID goes in as parameter
                // @p1.
                string selectSQL = "SELECT * FROM " + TableNamesEnum.eBaySellerAccounts + " WHERE UserID = @p1";


                DbParameter[] dbParameters = GetDbParameters(1);
                dbParameters[0].Value = userId;

                DataTable dt = ExecuteSelectSQL(
                    selectSQL, 
                    dbParameters, 
                    dbConnection, 
                    dbTransaction, 
                    true, 
                    null);

                if (dt.Rows.Count == 0)
                {
                    mySqlResponse.AddErrorMessage("UserId: " + userId + " not found in local database.");
                    return false;
                }

                // The key is set on the loaded table before it is handed to SaveChanges.
                dt.PrimaryKey = new DataColumn[] { dt.Columns["UserId"] };

                DataRow dataRow = dt.Rows[0];

                // Each preference is written only when eBay marks it as specified; otherwise the
                // stored value stays unchanged.
                if (getUserPreferencesResponse.SellerProfilePreferences != null)
                {
                    if (getUserPreferencesResponse.SellerProfilePreferences.SellerProfileOptedInSpecified)
                    {
                        dataRow["SellerProfileOptedIn"] =
                            getUserPreferencesResponse.SellerProfilePreferences.SellerProfileOptedIn;
                    }
                }

                if (getUserPreferencesResponse.OfferGlobalShippingProgramPreferenceSpecified)
                {
                    dataRow["OfferGlobalShippingProgramPreference"] =
                        getUserPreferencesResponse.OfferGlobalShippingProgramPreference;
                }

                // Save changes to database
                bool success = SaveChanges(dt, TableNamesEnum.eBaySellerAccounts.ToString(), dbConnection, dbTransaction);

                return success;

            }
            catch (Exception ex)
            {
                // An exception is handed to HandleException and the method then returns false; the
                // finally block still records the elapsed time.
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(entryTime).TotalMilliseconds;
            }

            return false;
        }




        #endregion

        #region Auth Token Management

        #region Seller Account
        /// <summary>
        /// Gets all eBay seller accounts that have no new UserID.
        /// </summary>
        public DataTable GetAllSellerAccounts(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Accounts whose eBay ID has changed (NewUserID set) are left out, so only current IDs
            // are returned.
            string selectSQL = "SELECT * FROM " + TableNamesEnum.eBaySellerAccounts
                               + " WHERE NewUserID IS NULL";

            DataTable dataTable = ExecuteSelectSQL(selectSQL, null, dbConnection, dbTransaction, true, null);

            ProcessDateColumnsForeBaySellerAccountsTable(dataTable);

            return dataTable;
        }

        /// <summary>
        /// Retrieves the default eBay seller account (A default is the oldest account that has no new UserID).
        /// </summary>
        public DataTable GetDefaultSellerAccount(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // TOP 1 with an ascending DateCreated order picks the oldest current account. The
            // table is empty when no account qualifies.
            string selectSQL = "SELECT TOP 1 * FROM " + TableNamesEnum.eBaySellerAccounts
                               + " WHERE NewUserID IS NULL ORDER BY DateCreated";

            DataTable dataTable = ExecuteSelectSQL(selectSQL, null, dbConnection, dbTransaction, true, null);

            ProcessDateColumnsForeBaySellerAccountsTable(dataTable);

            return dataTable;
        }

        /// <summary>
        /// Searches a table that is already loaded instead of querying the database, and returns
        /// the first row whose UserID equals eBayUserId under a case-sensitive ordinal comparison.
        /// It returns null when there is no match.
        /// </summary>
        public DataRow GetSellerAccountDataRow(DataTable dtSellerAccounts, string eBayUserId)
        {
            DataRow dataRow = null;

            foreach (DataRow row in dtSellerAccounts.Rows)
            {
                // The cast to string means a row whose UserID is not a string gives null here, and
                // calling Equals on that null would throw.
                if ((row["UserID"] as string).Equals(eBayUserId))
                {
                    dataRow = row;
                    break;
                }
            }

            return dataRow;
        }

        /// <summary>
        /// Gets an eBay seller account by the eBay UserID.
        /// </summary>
        public DataTable GetSellerAccountByUserID(string userID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string selectSQL = "SELECT * FROM " + TableNamesEnum.eBaySellerAccounts
                             + " WHERE UserID = @p1";

            // get parameters
            DbParameter[] dbParams = GetDbParameters(1);
            dbParams[0].Value = userID;

            // Returns an empty table when no account has this ID; renamed accounts are included
            // because there is no NewUserID filter.
            DataTable dataTable = ExecuteSelectSQL(selectSQL, dbParams, dbConnection, dbTransaction, true);

            ProcessDateColumnsForeBaySellerAccountsTable(dataTable);

            return dataTable;
        }

        /// <summary>
        /// Retrieves all eBay seller accounts to finder out if any of them are subscribed to Jalrerix.
        /// </summary>
        public bool IsAnyeBayUserIDSubscribedToJalrerix()
        {
            bool value = false;

            // Uses the default connection and no transaction, and renamed accounts are skipped by
            // GetAllSellerAccounts.
            DataTable dataTable = GetAllSellerAccounts();

            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    string subscription = dataRow["UserSubscription"] as string;

                    // Lowercasing first makes the substring test ignore case. For example,
                    // "PicturePack,SellerAssistant" becomes "picturepack,sellerassistant" and
                    // matches. The loop stops at the first match.
                    if (!string.IsNullOrWhiteSpace(subscription) && subscription.ToLower().Contains("sellerassistant"))
                    {
                        value = true;
                        break;
                    }
                }
            }

            return value;
        }
        #endregion

        #endregion

        #region Seller Profile


        #region Shipping Policy Info Service

        /// <summary>
        /// Loads the service options of one profile for one direction (domestic or international),
        /// sorted by SortOrderID. The comma join with the shipping service table adds each
        /// service's Description as ShippingServiceDescription, and options whose ShippingService
        /// has no row in that table are not returned.
        /// </summary>
        private DataTable GetAllShippingPolicyInfoService(string eBayUserID, SiteCodeType siteCode, long profileID,
            bool isDomestic, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            string selectSQL = "SELECT spis.*, ss.Description As ShippingServiceDescription"
                + " FROM " + TableNamesEnum.eBayShippingPolicyInfoService + " spis"
                    + ", " + TableNamesEnum.eBayShippingService + " ss"
                    + " WHERE ss.ShippingService = spis.ShippingService"
                + " AND spis.eBayUserID = @p1"
                + " AND spis.SiteID = @p2"
                + " AND spis.ProfileID = @p3"
                + " AND spis.IsDomestic = @p4"
                + " ORDER BY spis.SortOrderID";


            // get parameters
            DbParameter[] dbParams = GetDbParameters(4);
            dbParams[0].Value = eBayUserID;
            // The site is matched by its enum name, the same form the save methods store.
            dbParams[1].Value = siteCode.ToString();
            dbParams[2].Value = profileID;
            dbParams[3].Value = isDomestic;

            return ExecuteSelectSQL(selectSQL, dbParams, dbConnection, dbTransaction, true);
        }

        /// <summary>
        /// Thin wrapper that fixes the direction to domestic.
        /// </summary>
        public DataTable GetAllDomesticShippingPolicyInfoService(string eBayUserID, SiteCodeType siteCode, long profileID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            return GetAllShippingPolicyInfoService(eBayUserID, siteCode, profileID, true, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Thin wrapper that fixes the direction to international.
        /// </summary>
        public DataTable GetAllInternationalShippingPolicyInfoService(string eBayUserID, SiteCodeType siteCode,
            long profileID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            return GetAllShippingPolicyInfoService(eBayUserID, siteCode, profileID, false, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Removes every stored service option of one profile and direction, so that the options
        /// saved afterwards are the only ones kept.
        /// </summary>
        private void DeleteShippingPolicyInfoServices(string eBayUserID, SiteCodeType siteCode, long profileID,
            bool isDomestic, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            // The filter uses the same four columns as the select in
            // GetAllShippingPolicyInfoService, so whatever that method would return for this
            // profile and direction is removed.
            string deleteSQL = "DELETE " + TableNamesEnum.eBayShippingPolicyInfoService
                          + " WHERE eBayUserID = @p1"
                          + " AND SiteID = @p2"
                          + " AND ProfileID = @p3"
                          + " AND IsDomestic = @p4";

            DbParameter[] dbParameters = GetDbParameters(4);
            dbParameters[0].Value = eBayUserID;
            dbParameters[1].Value = siteCode.ToString();
            dbParameters[2].Value = profileID;
            dbParameters[3].Value = isDomestic;

            ExecuteSQL(deleteSQL, dbParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Upserts one service option, keyed by user, site, profile, direction and sortOrderId.
        /// SaveShippingProfile deletes the options of that profile and direction just before
        /// calling this, so the select normally finds nothing and a new row is inserted. A
        /// duplicate sortOrderId within one save overwrites the earlier option.
        /// </summary>
        private bool SaveShippingPolicyInfoService(out MySqlResponseType mySqlResponse, string eBayUserID, SiteCodeType siteCode, long profileID,
            bool isDomestic, ShippingPolicyInfoService shippingPolicyInfoService, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBayShippingPolicyInfoService;

            // start a timer
            DateTime entryTime = DateTime.UtcNow;

            try
            {
                string selectSQL = "SELECT * FROM " + TableNamesEnum.eBayShippingPolicyInfoService
                              + " WHERE eBayUserID = @p1"
                              + " AND SiteID = @p2"
                              + " AND ProfileID = @p3"
                              + " AND IsDomestic = @p4"
                              + " AND SortOrderID = @p5";

                DbParameter[] dbParameters = GetDbParameters(5);
                dbParameters[0].Value = eBayUserID;
                dbParameters[1].Value = siteCode.ToString();
                dbParameters[2].Value = profileID;
                dbParameters[3].Value = isDomestic;
                // sortOrderId is part of the key, and the read method uses it as the display
                // order.
                dbParameters[4].Value = shippingPolicyInfoService.sortOrderId;

                // Step 1: Check if the shipping service option already exists or not
                DataTable dt = ExecuteSelectSQL(selectSQL, dbParameters, dbConnection, dbTransaction, true);

                DataRow dr;
                bool isNew = false;
                if (dt != null && dt.Rows.Count > 0)
                {
                    dr = dt.Rows[0];
                }
                else
                {
                    dr = dt.NewRow();
                    isNew = true;
                }

                dr["eBayUserID"] = eBayUserID;
                dr["SiteID"] = siteCode.ToString();
                dr["ProfileID"] = profileID;
                dr["IsDomestic"] = isDomestic;

                dr["SortOrderId"] = shippingPolicyInfoService.sortOrderId;
                dr["ShippingService"] = shippingPolicyInfoService.shippingService;

                // Missing cost fields are stored as 0, not NULL. For example, an option with no
                // surcharge gets ShippingSurcharge 0.
                if (shippingPolicyInfoService.shippingServiceCost != null)
                {
                    dr["ShippingServiceCost"] = shippingPolicyInfoService.shippingServiceCost.Value;
                }
                else
                {
                    dr["ShippingServiceCost"] = 0;
                }

                if (shippingPolicyInfoService.shippingServiceAdditionalCost != null)
                {
                    dr["ShippingServiceAdditionalCost"] = shippingPolicyInfoService.shippingServiceAdditionalCost.Value;
                }
                else
                {
                    dr["ShippingServiceAdditionalCost"] = 0;
                }

                if (shippingPolicyInfoService.shippingSurcharge != null)
                {
                    dr["ShippingSurcharge"] = shippingPolicyInfoService.shippingSurcharge.Value;
                }
                else
                {
                    dr["ShippingSurcharge"] = 0;
                }

                if (shippingPolicyInfoService.codFee != null)
                {
                    dr["CODFee"] = shippingPolicyInfoService.codFee.Value;
                }
                else
                {
                    dr["CODFee"] = 0;
                }

                // Flags that eBay marks as unspecified are stored as false, so the column never
                // holds NULL.
                if (shippingPolicyInfoService.freeShippingSpecified)
                {
                    dr["FreeShipping"] = shippingPolicyInfoService.freeShipping;
                }
                else
                {
                    dr["FreeShipping"] = false;
                }

                if (shippingPolicyInfoService.fastShippingSpecified)
                {
                    dr["FastShipping"] = shippingPolicyInfoService.fastShipping;
                }
                else
                {
                    dr["FastShipping"] = false;
                }

                if (shippingPolicyInfoService.buyerResponsibleForShippingSpecified)
                {
                    dr["BuyerResponsibleForShipping"] = shippingPolicyInfoService.buyerResponsibleForShipping;
                }
                else
                {
                    dr["BuyerResponsibleForShipping"] = false;
                }

                if (shippingPolicyInfoService.buyerResponsibleForPickupSpecified)
                {
                    dr["BuyerResponsibleForPickup"] = shippingPolicyInfoService.buyerResponsibleForPickup;
                }
                else
                {
                    dr["BuyerResponsibleForPickup"] = false;
                }

                // Ship-to locations are flattened into one CSV text column, and a null list is
                // stored as NULL.
                if (shippingPolicyInfoService.shipToLocation != null)
                {
                    dr["ShipToLocationsAsCSV"] = UtilsType.StringArrayToCSV(shippingPolicyInfoService.shipToLocation);
                }
                else
                {
                    dr["ShipToLocationsAsCSV"] = DBNull.Value;
                }

                if (isNew)
                {
                    dt.Rows.Add(dr);
                }

                // Step 2: Save to database
                bool success = SaveChanges(dt, TableNamesEnum.eBayShippingPolicyInfoService.ToString(), dbConnection, dbTransaction);

                return success;
                
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(entryTime).TotalMilliseconds;
            }


            return false;
        }

        #endregion

        #region Shipping Profile

        /// <summary>
        /// Gets all shipping profiles in the database.
        /// </summary>
        /// <param name="siteCode">The site code which which the shipping profiles are associated.</param>
        /// <param name="eBayUserID">The eBay UserID for whom the shipping profiles are applicable.</param>
        /// <param name="currency">The currency used by the shipping profile.</param>
        /// <param name="includeDeletedProfiles">When set to false, deleted profiles are not included in the result.</param>
        public DataTable GetAllShippingProfiles(SiteCodeType? siteCode = null, string eBayUserID = null, string currency = null, bool includeDeletedProfiles = false, bool onlyIDAndNameEx = false, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // hack for a odd site with a SiteCodeType enumeration value that we don't use
            if (siteCode.HasValue && siteCode == SiteCodeType.eBayMotors)
            {
                // eBayMotors profiles are looked up under the US site.
                siteCode = SiteCodeType.US;
            }

            string selectSQL = string.Empty;

            if (onlyIDAndNameEx)
            {
                // The reduced column set adds ProfileNameEx, which is built in SQL. For example,
                // name Std, site US and user u1 give "Std [Site: US, eBayUserID: u1]".
                selectSQL = "SELECT eBayUserID, SiteID, ProfileID, ProfileName, (ProfileName + ' [Site: ' + SiteID + ', eBayUserID: ' + eBayUserID + ']') AS ProfileNameEx";
            }
            else
            {
                selectSQL = "SELECT *";
            }

            // WHERE 1 = 1 lets every later filter start with AND, whichever of them are present.
            selectSQL = selectSQL + " FROM " + TableNamesEnum.eBayShippingProfiles + " WHERE 1 = 1";

            // count params
            int numParams = 1;

            if (siteCode.HasValue)
            {
                // The post-increment uses the current number and then advances it. With only
                // siteCode and currency given, the filters become SiteID = @p1 and CurrencyID =
                // @p2, and numParams ends at 3.
                selectSQL = selectSQL + " AND SiteID = @p" + numParams++;
            }

            if (!string.IsNullOrWhiteSpace(eBayUserID))
            {
                selectSQL = selectSQL + " AND eBayUserID = @p" + numParams++;
            }

            if (!string.IsNullOrWhiteSpace(currency))
            {
                selectSQL = selectSQL + " AND CurrencyID = @p" + numParams++;
            }

            if (!includeDeletedProfiles)
            {
                selectSQL = selectSQL + " AND DeletedDate IS NULL";
            }
            selectSQL = selectSQL + " ORDER BY ProfileName";

            // numParams started at 1, so subtracting one gives the number of placeholders: 3
            // becomes 2 in the example above. When no filter is given it becomes 0 and no
            // parameters are passed.
            numParams--;
            DbParameter[] dbParameters = null;

            if (numParams > 0)
            {
                dbParameters = GetDbParameters(numParams);

                // The values are filled in the same order the filters were appended. The two
                // sequences of conditions must stay in step, or a value lands on the wrong
                // placeholder.
                numParams = 0;

                if (siteCode.HasValue)
                {
                    dbParameters[numParams++].Value = siteCode.ToString();
                }

                if (!string.IsNullOrWhiteSpace(eBayUserID))
                {
                    dbParameters[numParams++].Value = eBayUserID;
                }

                if (!string.IsNullOrWhiteSpace(currency))
                {
                    dbParameters[numParams++].Value = currency;
                }
            }

            DataTable dataTable = ExecuteSelectSQL(selectSQL, dbParameters, dbConnection, dbTransaction, true);


            // Stored dates are UTC, as SaveShippingProfile writes them, so they are shown here in
            // local time.
            UtilsType.ConvertUtcToLocalDate(dataTable, "DeletedDate");                

            return dataTable;
        }

        /// <summary>
        /// Looks up one profile by site, profile ID and user, with the same eBayMotors-to-US
        /// mapping used in GetAllShippingProfiles. Deleted profiles are returned too, because there
        /// is no DeletedDate filter.
        /// </summary>
        public DataTable GetShippingProfileByID(SiteCodeType siteCode, long shippingProfileID, string eBayUserID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // hack for a odd site with a SiteCodeType enumeration value that we don't use
            if (siteCode == SiteCodeType.eBayMotors)
            {
                siteCode = SiteCodeType.US;
            }

            string selectSQL = "SELECT * FROM " + TableNamesEnum.eBayShippingProfiles + " WHERE SiteID = @p1 AND ProfileID = @p2 AND eBayUserID = @p3";

            DbParameter[] parameters = GetDbParameters(3);
            parameters[0].Value = siteCode.ToString();
            parameters[1].Value = shippingProfileID;
            parameters[2].Value = eBayUserID;

            DataTable dataTable = ExecuteSelectSQL(selectSQL, parameters, dbConnection, dbTransaction, true);


            UtilsType.ConvertUtcToLocalDate(dataTable, "DeletedDate");

            return dataTable;
        }



        /// <summary>
        /// Saves all the given shipping profiles.
        /// </summary>
        /// <param name="mySqlResponse">The results of the update.</param>
        /// <param name="siteCode">The site code for which the shipping profiles are applicable.</param>
        /// <param name="eBayUserID">The eBay UserIDfor which the shipping profiles are applicable.</param>
        /// <param name="shippingPolicyProfiles">The list of ShippingPolicyProfile objects.</param>
        public bool SaveShippingProfiles(out MySqlResponseType mySqlResponse, SiteCodeType siteCode, string eBayUserID, 
            ShippingPolicyProfile[] shippingPolicyProfiles, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBayShippingProfiles;

            // start a timer
            DateTime entryTime = DateTime.UtcNow;

            bool success = true;
            try
            {
                // The shared saveProfilesLock lets only one thread in this process save profiles
                // at a time, so two threads cannot interleave the delete and re-insert of the same
                // profile's options.
                lock (saveProfilesLock)
                {
                    // Profiles are saved in array order and the loop stops at the first failure,
                    // leaving earlier profiles saved. Each profile's messages are merged into the
                    // combined response, and an empty array returns true.
                    foreach (ShippingPolicyProfile shippingProfile in shippingPolicyProfiles)
                    {
                        MySqlResponseType spResponse = new MySqlResponseType();

                        success = SaveShippingProfile(out spResponse, eBayUserID, shippingProfile, dbConnection, dbTransaction);

                        mySqlResponse.MergeResponse(spResponse);

                        if (!success)
                        {
                            break;
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(entryTime).TotalMilliseconds;
            }

            return success;
        }

        /// <summary>
        /// Inserts or updates the profile row identified by user, site and profileId, and first
        /// replaces its stored service options with the ones in the profile.
        /// </summary>
        private bool SaveShippingProfile(out MySqlResponseType mySqlResponse, string eBayUserID, ShippingPolicyProfile shippingProfile, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            // The returned success reflects only the profile row's SaveChanges.
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.eBayShippingProfile;

            // start a timer
            DateTime entryTime = DateTime.UtcNow;

            try
            {
                string selectSQL = "SELECT * FROM " + TableNamesEnum.eBayShippingProfiles
                              + " WHERE eBayUserID = @p1"
                              + " AND SiteID = @p2"
                              + " AND ProfileID = @p3";

                DbParameter[] dbParameters = GetDbParameters(3);
                dbParameters[0].Value = eBayUserID;
                // The site is resolved from the profile's own siteId, not passed in, so one batch
                // can hold profiles for different sites.
                dbParameters[1].Value = eBayAPIManagerType.GetSiteCodeType(shippingProfile.siteId).ToString();
                dbParameters[2].Value = shippingProfile.profileId;

                // Step 1: Check if ShippingProfileType already exists or not
                DataTable dt = ExecuteSelectSQL(selectSQL, dbParameters, dbConnection, dbTransaction, true);

                DataRow dr;
                bool isNew = false;
                if (dt != null && dt.Rows.Count > 0)
                {
                    dr = dt.Rows[0];
                }
                else
                {
                    dr = dt.NewRow();
                    isNew = true;
                }


                // Resolved again so the same SiteCodeType value is used both for the row and for
                // the option delete and save calls.
                SiteCodeType siteID = eBayAPIManagerType.GetSiteCodeType(shippingProfile.siteId);

                #region Shipping Profile data
                
                dr["eBayUserID"] = eBayUserID;
                dr["SiteID"] = siteID.ToString();
                dr["ProfileID"] = shippingProfile.profileId;
                dr["ProfileName"] = shippingProfile.profileName;

                // ProfileVersion and DeletedDate are cleared to NULL when unspecified, so a
                // profile that is no longer deleted loses its stored DeletedDate.
                if (shippingProfile.profileVersionSpecified)
                {
                    dr["ProfileVersion"] = shippingProfile.profileVersion;
                }
                else
                {
                    dr["ProfileVersion"] = DBNull.Value;
                }

                dr["ProfileDesc"] = shippingProfile.profileDesc;

                if (shippingProfile.deletedDateSpecified)
                {
                    dr["DeletedDate"] = shippingProfile.deletedDate.ToUniversalTime();
                }
                else
                {
                    dr["DeletedDate"] = DBNull.Value;
                }

                // this section handles all the category groups attached to this profile

                StringBuilder sb = new StringBuilder();

                // Group names are joined with a trailing comma that is removed below. For example,
                // groups A and B give "A,B," and then "A,B". If several groups are marked default,
                // the last one wins; if none is, DefaultCategoryGroupName keeps its stored value.
                foreach (CategoryGroup categoryGroup in shippingProfile.categoryGroups)
                {
                    sb.Append(categoryGroup.name);
                    sb.Append(",");

                    if (categoryGroup.@default)
                    {
                        dr["DefaultCategoryGroupName"] = categoryGroup.name;
                    }

                }

                // remove last comma if present
                if (sb.Length > 0)
                {
                    sb = sb.Remove(sb.Length - 1, 1);
                }

                dr["CategoryGroupNamesAsCSV"] = sb.ToString();

                // When the profile has no shipping policy info, its policy columns and stored
                // service options are left as they were.
                if (shippingProfile.shippingPolicyInfo != null)
                {
                    #region Shipping Policy Info

                    // Optional values such as DispatchTimeMax, the location lists, handling costs
                    // and discount IDs are written only when present, so an existing row keeps its
                    // old value when eBay omits one.
                    if (shippingProfile.shippingPolicyInfo.dispatchTimeMaxSpecified)
                    {
                        dr["DispatchTimeMax"] = shippingProfile.shippingPolicyInfo.dispatchTimeMax;
                    }

                    dr["DispatchTimeReason"] = shippingProfile.shippingPolicyInfo.dispatchTimeReason;

                    dr["ShippingOption"] = shippingProfile.shippingPolicyInfo.shippingOption;

                    if (shippingProfile.shippingPolicyInfo.excludeShipToLocation != null)
                    {
                        dr["ExcludeShipToLocationsAsCSV"] = UtilsType.StringArrayToCSV(shippingProfile.shippingPolicyInfo.excludeShipToLocation);
                    }

                    if (shippingProfile.shippingPolicyInfo.shipToLocations != null)
                    {
                        dr["ShipToLocationsAsCSV"] = UtilsType.StringArrayToCSV(shippingProfile.shippingPolicyInfo.shipToLocations);
                    }

                    // domestic
                    dr["DomesticShippingType"] = shippingProfile.shippingPolicyInfo.domesticShippingType;

                    if (shippingProfile.shippingPolicyInfo.packagingHandlingCosts != null)
                    {
                        dr["DomesticPackagingHandlingCosts"] = shippingProfile.shippingPolicyInfo.packagingHandlingCosts.Value;
                    }

                    dr["DomesticRateTable"] = shippingProfile.shippingPolicyInfo.domesticRateTable;

                    if (shippingProfile.shippingPolicyInfo.shippingProfileDiscountInfo != null)
                    {
                        if (shippingProfile.shippingPolicyInfo.shippingProfileDiscountInfo.domesticFlatCalcDiscountProfileIdSpecified)
                        {
                            dr["DomesticShippingDiscountProfileID"] = shippingProfile.shippingPolicyInfo.shippingProfileDiscountInfo.domesticFlatCalcDiscountProfileId;
                        }

                        if (shippingProfile.shippingPolicyInfo.shippingProfileDiscountInfo.applyDomesticPromoShippingProfileSpecified)
                        {
                            dr["ApplyDomesticPromoShippingProfile"] = shippingProfile.shippingPolicyInfo.shippingProfileDiscountInfo.applyDomesticPromoShippingProfile;
                        }
                        
                    }
                  
                    // international
                    dr["InternationalShippingType"] = shippingProfile.shippingPolicyInfo.intlShippingType;

                    if (shippingProfile.shippingPolicyInfo.internationalPackagingHandlingCosts != null)
                    {
                        dr["InternationalPackagingHandlingCosts"] = shippingProfile.shippingPolicyInfo.internationalPackagingHandlingCosts.Value;
                    }

                    dr["InternationalRateTable"] = shippingProfile.shippingPolicyInfo.intlRateTable;

                    if (shippingProfile.shippingPolicyInfo.shippingProfileDiscountInfo != null)
                    {
                        if (shippingProfile.shippingPolicyInfo.shippingProfileDiscountInfo.intlFlatCalcDiscountProfileIdSpecified)
                        {
                            dr["InternationalShippingDiscountProfileID"] = shippingProfile.shippingPolicyInfo.shippingProfileDiscountInfo.intlFlatCalcDiscountProfileId;
                        }

                        if (shippingProfile.shippingPolicyInfo.shippingProfileDiscountInfo.applyIntlPromoShippingProfileSpecified)
                        {
                            dr["ApplyInternationalPromoShippingProfile"] = shippingProfile.shippingPolicyInfo.shippingProfileDiscountInfo.applyIntlPromoShippingProfile;
                        }
                        
                    }

                    // other
                    dr["CurrencyID"] = shippingProfile.shippingPolicyInfo.shippingPolicyCurrency.ToString();

                    #endregion

                    #region Shipping Service options

                    MySqlResponseType serviceResponse;

                    // save the domestic shipping service options
                    DeleteShippingPolicyInfoServices(eBayUserID, siteID, shippingProfile.profileId, true, dbConnection, dbTransaction);
                    if (shippingProfile.shippingPolicyInfo.domesticShippingPolicyInfoService != null)
                    {
                        foreach (ShippingPolicyInfoService shippingPolicyInfoService in shippingProfile.shippingPolicyInfo.domesticShippingPolicyInfoService)
                        {
                            // The result of each option save is not checked, so a failed option
                            // does not stop the profile save.
                            SaveShippingPolicyInfoService(out serviceResponse, eBayUserID, siteID,  shippingProfile.profileId,
                                true, shippingPolicyInfoService, dbConnection, dbTransaction);
                        }
                    }

                    // save the international shipping service options
                    DeleteShippingPolicyInfoServices(eBayUserID, siteID, shippingProfile.profileId, false, dbConnection, dbTransaction);
                    if (shippingProfile.shippingPolicyInfo.intlShippingPolicyInfoService != null)
                    {
                        foreach (ShippingPolicyInfoService shippingPolicyInfoService in shippingProfile.shippingPolicyInfo.intlShippingPolicyInfoService)
                        {
                            SaveShippingPolicyInfoService(out serviceResponse, eBayUserID, siteID, shippingProfile.profileId,
                                false, shippingPolicyInfoService, dbConnection, dbTransaction);
                        }
                    }
                    #endregion
                }

                // The new row joins the table only after its fields and its service options have
                // been written.
                if (isNew)
                {
                    dt.Rows.Add(dr);
                }

                #endregion

                // Step 2: Save to database
                bool success = SaveChanges(dt, TableNamesEnum.eBayShippingProfiles.ToString(), dbConnection, dbTransaction);

                return success;
                
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = DateTime.UtcNow.Subtract(entryTime).TotalMilliseconds;
            }


            return false;
        }

        #endregion
        #endregion



        #endregion
    }
}
