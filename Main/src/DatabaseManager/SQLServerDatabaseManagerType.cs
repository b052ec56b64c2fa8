/*
 * Implements the SQL Server database manager: it turns server, instance, database and login
 * settings into connection strings, opens connections with retries, and creates the application's
 * schema one table at a time. CreateAllTables walks every TableNamesEnum name, optionally drops
 * the table, and dispatches through CreateTable to a per-table method that returns early when the
 * table is already listed; it then confirms the table exists. Server-wide work such as creating,
 * dropping, backing up and restoring databases runs over connections to master, while table work
 * uses the cached connection string of the current database, which SwitchDatabase replaces.
 * Restore builds a RESTORE ... WITH REPLACE, MOVE statement from the backup's own file list and
 * runs a second thread that polls the restoring session's progress. The factory overrides return
 * SqlClient commands, adapters, command builders and @p-numbered parameters, typed as their Db
 * base classes.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Threading;

using Common;

using Path = System.IO.Path;

#endregion //using

namespace Main.DatabaseManager
{
    /// <summary>
    /// Holds one set of server, instance and login settings plus a current database name. Every
    /// connection it opens is built from these fields, and only the database name can change after
    /// construction, so an instance always talks to the same server with the same credentials.
    /// </summary>
    public class SQLServerDatabaseManagerType : BaseDatabaseManagerType
    {
        #region constants

        /// <summary>
        /// System database that server-wide statements connect to instead of the target database:
        /// create, drop, restore, file lookups and progress polling. A drop or restore needs this
        /// because the target database must not be in use by the connection that issues the
        /// statement.
        /// </summary>
        private const string MASTER = "master";

        #endregion //constants

        #region locals

        /// <summary>
        /// Host part of the data source. BuildConnectionString uses it as given and appends the
        /// instance name after a backslash when one is set.
        /// </summary>
        private string _serverName;
        /// <summary>
        /// Optional named instance. When not blank it is trimmed and appended after a backslash;
        /// for example server "db01" with instance " SQLEXPRESS " gives the data source
        /// "db01\SQLEXPRESS".
        /// </summary>
        private string _instanceName;
        /// <summary>
        /// Current database. It is the catalog of the cached connection string, the catalog
        /// restriction in GetListOfTableNames, and the database that BackupDatabase and
        /// RestoreDatabase act on. Only the constructor and SwitchDatabase assign it.
        /// </summary>
        private string _databaseName;
        /// <summary>
        /// True selects Windows integrated security. In that case _userName and _password are never
        /// written into the connection string, even when they hold values.
        /// </summary>
        private bool _isNTAuthentication;
        /// <summary>
        /// SQL login name. BuildConnectionString reads it only when _isNTAuthentication is false.
        /// </summary>
        private string _userName;
        /// <summary>
        /// SQL login password. Like _userName, it is used only when integrated security is off.
        /// </summary>
        private string _password;
        /// <summary>
        /// Connection string for _databaseName, cached so that GetConnection with no database name
        /// does not rebuild it on every call. It must be rebuilt whenever _databaseName changes,
        /// which the constructor and SwitchDatabase both do.
        /// </summary>
        private string _connectionString;

        #endregion //locals

        #region implementation of virtual functions

        /// <summary>
        /// Creates database tables
        /// </summary>
        /// <param name="dropTableBeforeCreating">if true, existing tables will be dropped before they are created</param>
        public override void CreateAllTables(bool dropTableBeforeCreating = false)
        {
            // Enum.GetNames returns the member names ordered by their underlying values, so tables
            // are created in that order. None of the CREATE TABLE statements here declares a
            // foreign key, so the order does not affect whether a table can be created.
            string[] tableNames = Enum.GetNames(typeof(TableNamesEnum));
            for (int i = 0; i < tableNames.Length; i++)
            {
                string tableName = tableNames[i];
                // Turns the name back into the enum value that CreateTable switches on. The parse
                // always succeeds because the name came from the same enum.
                var tableNameEnum = (TableNamesEnum)Enum.Parse(typeof(TableNamesEnum), tableName);
                if (dropTableBeforeCreating)
                {
                    // DropTable ignores errors whose message says the table does not exist.
                    // Passing true against an empty database therefore still continues on to
                    // creation.
                    DropTable(tableNameEnum.ToString());
                }

                // CreateTable yields false only for an enum member that has no case in its switch.
                // Failures inside the per-table methods surface as exceptions instead, because
                // each of those methods returns true on every path that does not throw.
                bool result = CreateTable(tableNameEnum);
                Ensure.IsTrue(result, "Table: " + tableName + " could not be created");

                // This is a second, independent check that re-reads the table list. That list is
                // restricted to the dbo schema of _databaseName, so a table created under a login
                // whose default schema is not dbo would fail here.
                result = DoesTableExist(tableNameEnum.ToString());
                Ensure.IsTrue(result, "Table: " + tableName + " does not exist.");
            }
        }

        #endregion //implementation of virtual functions

        #region CreateTable functions

        /// <summary>
        /// Creates the table specified.
        /// </summary>
        /// <param name="tableNameEnum">The table to create.</param>
        /// <returns></returns>
        public bool CreateTable(TableNamesEnum tableNameEnum)
        {
            bool result = false;
            // Each case forwards to the matching CreateTable_ method. A member added to
            // TableNamesEnum without a case here leaves result false, and CreateAllTables then
            // reports that the table could not be created.
            switch (tableNameEnum)
            {
                case TableNamesEnum.AccountEntries:
                    result = CreateTable_AccountEntries();
                    break;
                case TableNamesEnum.Addresses:
                    result = CreateTable_Addresses();
                    break;
                case TableNamesEnum.AdTemplates:
                    result = CreateTable_AdTemplates();
                    break;
                case TableNamesEnum.AutoText:
                    result = CreateTable_AutoText();
                    break;
                case TableNamesEnum.CharityProfiles:
                    result = CreateTable_CharityProfiles();
                    break;
                case TableNamesEnum.CISNamesAndValues:
                    result = CreateTable_CISNamesAndValues();
                    break;
                case TableNamesEnum.ClientComputerSessions:
                    result = CreateTable_ClientComputerSessions();
                    break;
                case TableNamesEnum.Consignors:
                    result = CreateTable_Consignors();
                    break;
                case TableNamesEnum.ConsignorPolicies:
                    result = CreateTable_ConsignorPolicies();
                    break;
                case TableNamesEnum.CustomFields:
                    result = CreateTable_CustomFields();
                    break;
                case TableNamesEnum.DashboardCounts:
                    result = CreateTable_DashboardCounts();
                    break;
                case TableNamesEnum.DisputeMessages:
                    result = CreateTable_DisputeMessages();
                    break;
                case TableNamesEnum.Disputes:
                    result = CreateTable_Disputes();
                    break;
                case TableNamesEnum.DisputeSummary:
                    result = CreateTable_DisputeSummary();
                    break;
                case TableNamesEnum.eBayCategories:
                    result = CreateTable_eBayCategories();
                    break;
                case TableNamesEnum.eBayCategoryFeatures:
                    result = CreateTable_eBayCategoryFeatures();
                    break;
                case TableNamesEnum.eBayCategorySpecificsNames:
                    result = CreateTable_eBayCategorySpecificsNames();
                    break;
                case TableNamesEnum.eBayCategorySpecificsValues:
                    result = CreateTable_eBayCategorySpecificsValues();
                    break;
                case TableNamesEnum.eBayCategoryMappings:
                    result = CreateTable_eBayCategoryMappings();
                    break;
                case TableNamesEnum.eBayCharities:
                    result = CreateTable_eBayCharities();
                    break;
                case TableNamesEnum.eBayCompatibilitySearchDataVersion:
                    result = CreateTable_eBayCompatibilitySearchDataVersion();
                    break;
                case TableNamesEnum.eBayCompatibilitySearchNames:
                    result = CreateTable_eBayCompatibilitySearchNames();
                    break;
                case TableNamesEnum.eBayCompatibilitySearchValues:
                    result = CreateTable_eBayCompatibilitySearchValues();
                    break;
                case TableNamesEnum.eBayDescTemplateGroups:
                    result = CreateTable_eBayDescTemplateGroups();
                    break;
                case TableNamesEnum.eBayDescTemplates:
                    result = CreateTable_eBayDescTemplates();
                    break;
                case TableNamesEnum.eBayDetails:
                    result = CreateTable_eBayDetails();
                    break;
                case TableNamesEnum.Folders:
                    result = CreateTable_Folders();
                    break;
                case TableNamesEnum.Listing:
                    result = CreateTable_Listing();
                    break;
                case TableNamesEnum.ListingAutomationRules:
                    result = CreateTable_ListingAutomationRules();
                    break;
                case TableNamesEnum.ListingRules:
                    result = CreateTable_ListingRules();
                    break;
                case TableNamesEnum.ListingBestOffers:
                    result = CreateTable_ListingBestOffers();
                    break;
                case TableNamesEnum.ListingBRD:
                    result = CreateTable_ListingBRD();
                    break;
                case TableNamesEnum.ListingCompatibilities:
                    result = CreateTable_ListingCompatibilities();
                    break;
                case TableNamesEnum.ListingItemSpecifics:
                    result = CreateTable_ListingItemSpecifics();
                    break;
                case TableNamesEnum.ListingVariationPictures:
                    result = CreateTable_ListingVariationPictures();
                    break;
                case TableNamesEnum.ListingVariations:
                    result = CreateTable_ListingVariations();
                    break;
                case TableNamesEnum.eBayListingDurations:
                    result = CreateTable_eBayListingDurations();
                    break;
                case TableNamesEnum.eBayMessages:
                    result = CreateTable_eBayMessages();
                    break;
                case TableNamesEnum.eBayOffers:
                    result = CreateTable_eBayOffers();
                    break;
                case TableNamesEnum.eBayPaymentProfiles:
                    result = CreateTable_eBayPaymentProfiles();
                    break;
                case TableNamesEnum.Purchases:
                    result = CreateTable_Purchases();
                    break;
                case TableNamesEnum.PurchaseTransactions:
                    result = CreateTable_PurchaseTransactions();
                    break;
                case TableNamesEnum.eBayReturnPolicies:
                    result = CreateTable_eBayReturnPolicies();
                    break;
                case TableNamesEnum.eBayReturnPolicyProfiles:
                    result = CreateTable_eBayReturnPolicyProfiles();
                    break;
                case TableNamesEnum.eBaySellerAccounts:
                    result = CreateTable_eBaySellerAccounts();
                    break;
                case TableNamesEnum.eBayShippingService:
                    result = CreateTable_eBayShippingService();
                    break;
                case TableNamesEnum.eBaySiteProperties:
                    result = CreateTable_eBaySiteProperties();
                    break;
                case TableNamesEnum.StorageLocations:
                    result = CreateTable_StorageLocations();
                    break;
                case TableNamesEnum.StoreCategories:
                    result = CreateTable_StoreCategories();
                    break;
                case TableNamesEnum.Suppliers:
                    result = CreateTable_Suppliers();
                    break;
                case TableNamesEnum.Transactions:
                    result = CreateTable_Transactions();
                    break;
                case TableNamesEnum.Pictures:
                    result = CreateTable_Pictures();
                    break;
                case TableNamesEnum.ProductPictures:
                    result = CreateTable_ProductPictures();
                    break;
                case TableNamesEnum.Inventory:
                    result = CreateTable_Inventory();
                    break;
                case TableNamesEnum.Products:
                    result = CreateTable_Products();
                    break;
                case TableNamesEnum.ProductsDescription:
                    result = CreateTable_ProductsDescription();
                    break;
                case TableNamesEnum.Queue:
                    result = CreateTable_Queue();
                    break;
                case TableNamesEnum.Messages:
                    result = CreateTable_Messages();
                    break;
                case TableNamesEnum.Orders:
                    result = CreateTable_Orders();
                    break;
                case TableNamesEnum.PerformanceData:
                    result = CreateTable_PerformanceData();
                    break;
                case TableNamesEnum.Settings:
                    result = CreateTable_Settings();
                    break;
                case TableNamesEnum.eBayShippingProfiles:
                    result = CreateTable_eBayShippingProfiles();
                    break;
                case TableNamesEnum.eBayShippingPolicyInfoService:
                    result = CreateTable_eBayShippingPolicyInfoService();
                    break;
                case TableNamesEnum.ShippingServiceOptions:
                    result = CreateTable_ShippingServiceOptions();
                    break;
                case TableNamesEnum.PropertyNameAndValueGroups:
                    result = CreateTable_PropertyNameAndValueGroups();
                    break;
                case TableNamesEnum.PropertyNamesAndValues:
                    result = CreateTable_PropertyNamesAndValues();
                    break;
                case TableNamesEnum.Users:
                    result = CreateTable_Users();
                    break;
                case TableNamesEnum.Views:
                    result = CreateTable_Views();
                    break;
                case TableNamesEnum.ViewColumns:
                    result = CreateTable_ViewColumns();
                    break;
            }
            return result;
        }

        /// <summary>
        /// Creates Table: AccountEntries
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_AccountEntries()
        {
            // The existence check makes every CreateTable_ method safe to run again: a table
            // already in the dbo table list is left untouched and reported as created. Any indexes
            // a method adds are built only when it creates the table, so a rerun never adds a
            // missing index to a table that already exists.
            if (DoesTableExist(TableNamesEnum.AccountEntries.ToString()))
                return true;

            #region create SQL statement

            // The table name is the enum member's name with no brackets. Renaming the member
            // therefore renames both the table this creates and the table DoesTableExist looks
            // for.
            string sql = "CREATE TABLE " + TableNamesEnum.AccountEntries + "(";
            sql += "Date DATETIME NOT NULL,";
            sql += "EntryType NVARCHAR(50) NOT NULL,";
            sql += "ItemID NVARCHAR(25) NOT NULL,";
            sql += "RefNumber NVARCHAR(100) NOT NULL,";
            sql += "Memo NVARCHAR(255) NOT NULL,";
            sql += "TransactionID NVARCHAR(25) NULL,";
            sql += "OrderLineItemID NVARCHAR(75) NULL,";
            sql += "GrossDetailAmount DECIMAL(15,2) NULL,";
            sql += "NetDetailAmount DECIMAL(15,2) NULL,";
            sql += "VATPercent DECIMAL(15,2) NULL,";
            sql += "Balance DECIMAL(15,2) NULL,";
            sql += "ConversionRate DECIMAL(15,2) NULL,";
            sql += "Description NVARCHAR(MAX) NULL,";
            sql += "Title NVARCHAR(255) NULL,";
            sql += "ReceivedTopRatedDiscount BIT NULL,";
            sql += "Processed BIT NULL,";
            // This is a five-column natural key: two entries count as duplicates only if date,
            // entry type, item, reference number and memo all match. Because Memo is part of the
            // key it has to be NOT NULL, and it is capped at 255 characters.
            sql += "CONSTRAINT PK_AccountEntries PRIMARY KEY (Date, EntryType, ItemID, RefNumber, Memo)";
            sql += ")";

            #endregion // create SQL statement

            // GetConnection returns an already opened connection, or null after all its retries
            // fail; in the null case ExecuteNonQuery throws because the command has no connection.
            // The using block closes the connection when the statement finishes.
            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                // Any SqlException, such as a name clash, propagates out of the method. There is
                // no path that returns false.
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Addresses
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Addresses()
        {
            if (DoesTableExist(TableNamesEnum.Addresses.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Addresses + "(";
            // IDENTITY with no seed or step starts at 1 and grows by 1. AddressID is therefore
            // assigned by the server, and callers read it back with GetIdentityValue on the same
            // connection as the insert.
            sql += "AddressID BIGINT NOT NULL IDENTITY,";
            sql += "eBayAddressID NVARCHAR(50),";
            sql += "AddressOwner NVARCHAR(15) NULL,";
            sql += "AddressUsage  NVARCHAR(25) NULL,";
            sql += "CityName NVARCHAR(100) NULL,";
            sql += "CompanyName NVARCHAR(100) NULL,";
            sql += "Country NVARCHAR(2) NULL,";
            sql += "CountryName NVARCHAR(100) NULL,";
            sql += "County NVARCHAR(100) NULL,";
            sql += "ExternalAddressID NVARCHAR(50) NULL,";
            sql += "FirstName NVARCHAR(50) NULL,";
            sql += "LastName NVARCHAR(50) NULL,";
            sql += "Name NVARCHAR(100) NULL,";
            sql += "InternationalName NVARCHAR(50) NULL,";
            sql += "InternationalStateAndCity NVARCHAR(50) NULL,";
            sql += "InternationalStreet NVARCHAR(50) NULL,";
            sql += "Phone NVARCHAR(50) NULL,";
            sql += "PhoneAreaOrCityCode NVARCHAR(10) NULL,";
            sql += "PhoneCountryCode NVARCHAR(2) NULL,";
            sql += "PhoneCountryPrefix NVARCHAR(10) NULL,";
            sql += "PhoneLocalNumber NVARCHAR(25) NULL,";
            sql += "Phone2 NVARCHAR(50) NULL,";
            sql += "Phone2AreaOrCityCode NVARCHAR(10) NULL,";
            sql += "Phone2CountryCode NVARCHAR(2) NULL,";
            sql += "Phone2CountryPrefix NVARCHAR(10) NULL,";
            sql += "Phone2LocalNumber NVARCHAR(25) NULL,";
            sql += "PostalCode NVARCHAR(25) NULL,";
            sql += "ReferenceID NVARCHAR(25) NULL,";
            sql += "StateOrProvince NVARCHAR(100) NULL,";
            sql += "Street NVARCHAR(100) NULL,";
            sql += "Street1 NVARCHAR(100) NULL,";
            sql += "Street2 NVARCHAR(100) NULL,";
            sql += "BTAddressID BIGINT NULL,";
            // Only the surrogate AddressID is unique. eBayAddressID and BTAddressID may repeat and
            // may be NULL, which is why they get plain, non-unique indexes below rather than
            // unique ones.
            sql += "CONSTRAINT PK_Addresses PRIMARY KEY (AddressID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // Index statements reuse the open connection after CREATE TABLE has already
                // committed under autocommit. This statement spells the table name literally, so
                // it has to change together with the enum member if that member is renamed.
                sql = "CREATE INDEX IDX_Addresses_BTAddressID ON [Addresses] (BTAddressID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // This is the same kind of lookup index for eBayAddressID. It names the table
                // through the enum, so it follows a rename of the member automatically.
                sql = "CREATE INDEX IDX_Addresses_eBayAddressID ON [" + TableNamesEnum.Addresses + "] (eBayAddressID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }

            return true;
        }

        /// <summary>
        /// Creates Table: AdTemplates
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_AdTemplates()
        {
            if (DoesTableExist(TableNamesEnum.AdTemplates.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.AdTemplates + "(";
            sql += "TemplateID BIGINT NOT NULL IDENTITY,";
            sql += "Title NVARCHAR(50),";
            sql += "HTMLContent NVARCHAR(MAX) NULL,";
            sql += "BTTemplateID BIGINT NULL,";
            // TemplateID, the identity, is the only key. Title is nullable and not unique, so two
            // templates may share a title or have none.
            sql += "CONSTRAINT PK_AdTemplates PRIMARY KEY (TemplateID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: AutoText
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_AutoText()
        {
            if (DoesTableExist(TableNamesEnum.AutoText.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.AutoText + "(";
            sql += "AutoTextID BIGINT NOT NULL IDENTITY,";
            sql += "Name NVARCHAR(100),";
            sql += "AutoTextString NVARCHAR(MAX) NULL,";
            sql += "BTAutoTextID BIGINT NULL,";
            // AutoTextID alone keys the table. Name is nullable and not unique, and AutoTextString
            // is NVARCHAR(MAX), so its length is not capped the way the 255-character columns
            // elsewhere are.
            sql += "CONSTRAINT PK_AutoText PRIMARY KEY (AutoTextID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: CharityProfiles
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_CharityProfiles()
        {
            if (DoesTableExist(TableNamesEnum.CharityProfiles.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.CharityProfiles + "(";
            sql += "CharityProfileID BIGINT NOT NULL IDENTITY,";
            sql += "CharityID NVARCHAR(255) NOT NULL,";
            sql += "CharityName NVARCHAR(255) NULL,";
            sql += "CharityNumber INT NULL,";
            // DECIMAL(5,2) holds at most 999.99. For example 12.5 is stored as 12.50, and a value
            // of 1000 fails the insert with an arithmetic overflow error.
            sql += "DonationPercent DECIMAL(5,2) NULL,";
            sql += "LogoURL NVARCHAR(255) NULL,";
            sql += "Status NVARCHAR(255) NULL,";
            // CharityID is required but not unique here, so the same charity can appear in several
            // profiles, each with its own identity CharityProfileID.
            sql += "CONSTRAINT PK_CharityProfiles PRIMARY KEY (CharityProfileID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: CISNamesAndValues
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_CISNamesAndValues()
        {
            if (DoesTableExist(TableNamesEnum.CISNamesAndValues.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.CISNamesAndValues + "(";
            sql += "CISName NVARCHAR(50) NOT NULL,";
            sql += "CISValue NVARCHAR(100) NOT NULL,";
            // The whole row is the key, so each name and value pair can be stored once. Inserting
            // the same pair a second time violates PK_CISNamesAndValues.
            sql += "CONSTRAINT PK_CISNamesAndValues PRIMARY KEY (CISName, CISValue)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: ClientComputerSessions
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ClientComputerSessions()
        {
            if (DoesTableExist(TableNamesEnum.ClientComputerSessions.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ClientComputerSessions + "(";
            sql += "SessionID NVARCHAR(255) NOT NULL,";
            sql += "ComputerName NVARCHAR(255) NOT NULL,";
            sql += "DateAdded DATETIME NOT NULL,";
            sql += "LastLoginAt DATETIME NULL,";
            sql += "LastLogoutAt DATETIME NULL,";
            sql += "LastPingAt DATETIME NULL,";
            sql += "IsQueueProcessor BIT NOT NULL,";
            // SessionID alone identifies a row, so one computer name can have several sessions.
            // IsQueueProcessor and DateAdded have no default, so every insert must supply them.
            sql += "CONSTRAINT PK_ClientComputerSessions PRIMARY KEY (SessionID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: ConsignorPolicies
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ConsignorPolicies()
        {
            if (DoesTableExist(TableNamesEnum.ConsignorPolicies.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ConsignorPolicies + "(";
            sql += "ConsignorPolicyID BIGINT IDENTITY NOT NULL,";
            sql += "PolicyName NVARCHAR(100) NOT NULL,";
            sql += "PolicyType NVARCHAR(50) NOT NULL,";
            // One DECIMAL(15,2) column serves both kinds of policy value, with PolicyType kept
            // beside it. Fifteen digits with two after the point allow magnitudes up to
            // 9999999999999.99.
            sql += "PercentOrAmount DECIMAL(15,2) NOT NULL,";
            sql += "DateCreated DATETIME NOT NULL,";
            sql += "DateLastUpdated DATETIME NULL,";
            // ConsignorPolicyID is the only unique column. PolicyName is required but may repeat
            // across policies.
            sql += "CONSTRAINT PK_ConsignorPolicies PRIMARY KEY (ConsignorPolicyID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: CustomFields
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_CustomFields()
        {
            if (DoesTableExist(TableNamesEnum.CustomFields.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.CustomFields + "(";
            sql += "CFType NVARCHAR(15) NOT NULL,";
            sql += "CFName NVARCHAR(255) NOT NULL,";
            sql += "DateCreated DATETIME NOT NULL,";
            sql += "DateLastUpdated DATETIME NULL,";
            // The key is type plus name, so the same CFName may exist once for each CFType value.
            // DateCreated has no default, so every insert must give it.
            sql += "CONSTRAINT PK_CustomFields PRIMARY KEY (CFType, CFName)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Consignors
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Consignors()
        {
            if (DoesTableExist(TableNamesEnum.Consignors.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Consignors + "(";
            sql += "ConsignorID BIGINT IDENTITY NOT NULL,";
            sql += "ConsignorName NVARCHAR(100) NOT NULL,";
            sql += "AddressLine1 NVARCHAR(100) NULL,";
            sql += "AddressLine2 NVARCHAR(100) NULL,";
            sql += "AddressLine3 NVARCHAR(100) NULL,";
            sql += "City NVARCHAR(100) NULL,";
            sql += "State NVARCHAR(100) NULL,";
            sql += "ZipCode NVARCHAR(100) NULL,";
            sql += "Country NVARCHAR(100) NULL,";
            sql += "Tel01 NVARCHAR(100) NULL,";
            sql += "Tel02 NVARCHAR(100) NULL,";
            sql += "Email01 NVARCHAR(100) NULL,";
            sql += "Email02 NVARCHAR(100) NULL,";
            sql += "WebPage NVARCHAR(100) NULL,";
            sql += "BTConsignorID BIGINT NULL,";
            sql += "Notes NVARCHAR(MAX) NULL,";
            sql += "CFNamesAndValues NVARCHAR(MAX) NULL,";
            // ConsignorName is required but not unique. Only the identity ConsignorID keys the
            // row, and BTConsignorID has no index, unlike the BT columns of Addresses and Listing.
            sql += "CONSTRAINT PK_Consignors PRIMARY KEY (ConsignorID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: DashboardCounts
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_DashboardCounts()
        {
            if (DoesTableExist(TableNamesEnum.DashboardCounts.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.DashboardCounts + "(";
            sql += "CountID NVARCHAR(50) NOT NULL,";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            // Count defaults to 0, so an insert may leave it out. LastUpdatedOn has no default and
            // must be given.
            sql += "Count BIGINT NOT NULL DEFAULT 0,";
            sql += "LastUpdatedOn DATETIME NOT NULL,";
            sql += "CONSTRAINT PK_DashboardCounts PRIMARY KEY (CountID, SiteID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // The primary key (CountID, SiteID) serves lookups that start from CountID. This
                // extra index covers filters on SiteID alone, which cannot use the key because
                // SiteID is its second column.
                sql = "CREATE INDEX IDX_DashboardCounts_SiteID ON [DashboardCounts] (SiteID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: DisputeMessages
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_DisputeMessages()
        {
            if (DoesTableExist(TableNamesEnum.DisputeMessages.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.DisputeMessages + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "DisputeID NVARCHAR(20) NOT NULL,";
            sql += "MessageID INT NOT NULL,";
            sql += "MessageSource NVARCHAR(50) NULL,";
            sql += "MessageCreationTime DATETIME NULL,";
            sql += "MessageText NVARCHAR(MAX) NULL,";
            // The key has three parts, so MessageID only needs to be unique within one dispute on
            // one site. For example (site A, dispute 5, message 1) and (site A, dispute 6, message
            // 1) can both exist.
            sql += "CONSTRAINT PK_DisputeMessages PRIMARY KEY (SiteID, DisputeID, MessageID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Disputes
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Disputes()
        {
            if (DoesTableExist(TableNamesEnum.Disputes.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Disputes + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "DisputeID NVARCHAR(20) NOT NULL,";
            sql += "eBayUserID NVARCHAR(50) NULL,";
            sql += "DisputeRecordType NVARCHAR(50) NULL,";
            sql += "DisputeState NVARCHAR(50) NULL,";
            sql += "DisputeStatus NVARCHAR(50) NULL,";
            sql += "OtherPartyRole NVARCHAR(10) NULL,";
            sql += "OtherPartyName NVARCHAR(50) NULL,";
            sql += "OrderLineItemID NVARCHAR(50) NULL,";
            sql += "ItemID NVARCHAR(25) NULL,";
            sql += "TransactionID NVARCHAR(25) NULL,";
            sql += "DisputeReason NVARCHAR(50) NULL,";
            sql += "DisputeExplanation NVARCHAR(50) NULL,";
            sql += "DisputeCreditEligibility NVARCHAR(50) NULL,";
            sql += "DisputeCreatedTime DATETIME NULL,";
            sql += "DisputeModifiedTime DATETIME NULL,";
            sql += "DisputeResolutionTypes NVARCHAR(MAX) NULL,";
            // The key (SiteID, DisputeID) matches the first two key columns of DisputeMessages,
            // which is how message rows line up with their dispute. No foreign key enforces that
            // link.
            sql += "CONSTRAINT PK_Disputes PRIMARY KEY (SiteID, DisputeID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: DisputeSummary
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_DisputeSummary()
        {
            if (DoesTableExist(TableNamesEnum.DisputeSummary.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.DisputeSummary + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "eBayUserID NVARCHAR(50) NOT NULL,";
            // Every counter column defaults to 0, so an insert that names only SiteID and
            // eBayUserID produces a row whose counts are all zero.
            sql += "AllInvolvedDisputesCount INT NOT NULL DEFAULT 0,";
            sql += "DisputesAwaitingMyResponseCount INT NOT NULL DEFAULT 0,";
            sql += "DisputesAwaitingOtherPartyResponseCount INT NOT NULL DEFAULT 0,";
            sql += "AllInvolvedClosedDisputesCount INT NOT NULL DEFAULT 0,";
            sql += "EligibleForCreditCount INT NOT NULL DEFAULT 0,";
            sql += "UnpaidItemDisputesCount INT NOT NULL DEFAULT 0,";
            sql += "ItemNotReceivedDisputesCount INT NOT NULL DEFAULT 0,";
            // There is one summary row per user per site. Saving a new summary for the same pair
            // must update that row rather than insert a second one.
            sql += "CONSTRAINT PK_DisputeSummary PRIMARY KEY (SiteID, eBayUserID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayCategories
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayCategories()
        {
            if (DoesTableExist(TableNamesEnum.eBayCategories.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayCategories + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "CategoryID NVARCHAR(15) NOT NULL,";
            sql += "AutoPayEnabled BIT NULL,";
            sql += "B2BVATEnabled BIT NULL,";
            sql += "BestOfferEnabled BIT NULL,";
            sql += "CategoryLevel INT NULL,";
            sql += "CategoryName NVARCHAR(255) NULL,";
            sql += "CategoryParentID NVARCHAR(15) NULL,";
            sql += "CatalogEnabled BIT NULL,";
            sql += "Expired BIT NULL,";
            sql += "IntlAutosFixedCat BIT NULL,";
            sql += "LeafCategory BIT NULL, ";
            sql += "LSD BIT NULL, ";
            sql += "ORPA BIT NULL, ";
            sql += "ORRA BIT NULL, ";
            sql += "SellerGuaranteeEligible BIT NULL, ";
            sql += "Virtual BIT NULL, ";
            // (SiteID, CategoryID) key: the same category ID may appear once on each site.
            sql += "CONSTRAINT PK_eBayCategories PRIMARY KEY (SiteID, CategoryID)";
            sql += ")";

            #endregion //create sql statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // This composite index starts with SiteID and then CategoryParentID, so lookups by
                // parent ID within a site can seek on it. The primary key cannot serve those
                // lookups because its second column is CategoryID.
                sql = "CREATE INDEX IDX_eBayCategories_SiteID_CategoryParentID ON [eBayCategories] (SiteID, CategoryParentID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayCategoryFeatures
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayCategoryFeatures()
        {
            if (DoesTableExist(TableNamesEnum.eBayCategoryFeatures.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayCategoryFeatures + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "CategoryID NVARCHAR(15) NOT NULL,";
            // The row is very wide: more than a hundred nullable flag, text and number columns
            // follow. Several of them, such as ConditionValues and ListingDuration, are
            // NVARCHAR(MAX), so their length is not capped.
            sql += "AdFormatEnabled NVARCHAR(50) NULL,";
            sql += "AttributeConversionEnabled NVARCHAR(50) NULL,";
            sql += "BestOfferAutoAcceptEnabled BIT NULL,";
            sql += "BestOfferAutoDeclineEnabled BIT NULL,";
            sql += "BestOfferCounterEnabled BIT NULL,";
            sql += "BestOfferEnabled BIT NULL,";
            sql += "BuyerGuaranteeEnabled BIT NULL,";
            sql += "ClassifiedAdAutoAcceptEnabled BIT NULL,";
            sql += "ClassifiedAdAutoDeclineEnabled BIT NULL, ";
            sql += "ClassifiedAdBestOfferEnabled NVARCHAR(50) NULL, ";
            sql += "ClassifiedAdCompanyNameEnabled BIT NULL, ";
            sql += "ClassifiedAdContactByAddressEnabled BIT NULL, ";
            sql += "ClassifiedAdContactByEmailEnabled BIT NULL, ";
            sql += "ClassifiedAdContactByPhoneEnabled BIT NULL, ";
            sql += "ClassifiedAdCounterOfferEnabled BIT NULL, ";
            sql += "ClassifiedAdPaymentMethodEnabled NVARCHAR(50) NULL, ";
            sql += "ClassifiedAdPayPerLeadEnabled BIT NULL, ";
            sql += "ClassifiedAdPhoneCount INT NULL, ";
            sql += "ClassifiedAdShippingMethodEnabled BIT NULL, ";
            sql += "ClassifiedAdStreetCount INT NULL, ";
            sql += "CombinedFixedPriceTreatmentEnabled BIT NULL, ";
            sql += "CompatibleVehicleType NVARCHAR(50) NULL, ";
            sql += "ConditionEnabled NVARCHAR(50) NULL, ";
            sql += "ConditionValues NVARCHAR(MAX) NULL, ";
            sql += "CrossBorderTradeAustraliaEnabled BIT NULL, ";
            sql += "CrossBorderTradeGBEnabled BIT NULL, ";
            sql += "CrossBorderTradeNorthAmericaEnabled BIT NULL, ";
            sql += "DepositSupported BIT NULL, ";
            sql += "DutchBINEnabled BIT NULL, ";
            sql += "EANIdentifierEnabled BIT NULL, ";
            sql += "eBayMotorsProAdFormatEnabled NVARCHAR(50) NULL, ";
            sql += "eBayMotorsProAutoAcceptEnabled BIT NULL, ";
            sql += "eBayMotorsProAutoDeclineEnabled BIT NULL, ";
            sql += "eBayMotorsProBestOfferEnabled NVARCHAR(50) NULL, ";
            sql += "eBayMotorsProCompanyNameEnabled BIT NULL, ";
            sql += "eBayMotorsProContactByAddressEnabled BIT NULL, ";
            sql += "eBayMotorsProContactByEmailEnabled BIT NULL, ";
            sql += "eBayMotorsProContactByPhoneEnabled BIT NULL, ";
            sql += "eBayMotorsProCounterOfferEnabled BIT NULL, ";
            sql += "eBayMotorsProPaymentMethodCheckOutEnabled NVARCHAR(50) NULL, ";
            sql += "eBayMotorsProPhoneCount INT NULL, ";
            sql += "eBayMotorsProSellerContactDetailsEnabled BIT NULL, ";
            sql += "eBayMotorsProShippingMethodEnabled BIT NULL, ";
            sql += "eBayMotorsProStreetCount INT NULL, ";
            sql += "ExpressConditionRequired BIT NULL, ";
            sql += "ExpressEnabled BIT NULL, ";
            sql += "ExpressPicturesRequired BIT NULL, ";
            sql += "FreeGalleryPlusEnabled BIT NULL, ";
            sql += "FreePicturePackEnabled BIT NULL, ";
            sql += "GalleryFeaturedDurations NVARCHAR(MAX) NULL, ";
            sql += "GlobalShippingEnabled BIT NULL, ";
            sql += "Group1MaxFlatShippingCost DECIMAL(15,2) NULL, ";
            sql += "Group1MaxFlatShippingCostCurrency NVARCHAR(20) NULL, ";
            sql += "Group2MaxFlatShippingCost DECIMAL(15,2) NULL, ";
            sql += "Group2MaxFlatShippingCostCurrency NVARCHAR(20) NULL, ";
            sql += "Group3MaxFlatShippingCost DECIMAL(15,2) NULL, ";
            sql += "Group3MaxFlatShippingCostCurrency NVARCHAR(20) NULL, ";
            sql += "HandlingTimeEnabled BIT NULL, ";
            sql += "HomePageFeaturedEnabled BIT NULL, ";
            sql += "INEscrowWorkflowTimeline NVARCHAR(50) NULL, ";
            sql += "ISBNIdentifierEnabled BIT NULL, ";
            sql += "ItemCompatibilityEnabled NVARCHAR(50) NULL, ";
            sql += "ItemSpecificsEnabled NVARCHAR(50) NULL, ";
            sql += "ListingDuration NVARCHAR(MAX) NULL, ";
            sql += "LocalMarketAdFormatEnabled NVARCHAR(50) NULL, ";
            sql += "LocalMarketAutoAcceptEnabled BIT NULL, ";
            sql += "LocalMarketAutoDeclineEnabled BIT NULL, ";
            sql += "LocalMarketBestOfferEnabled NVARCHAR(50) NULL, ";
            sql += "LocalMarketCompanyNameEnabled BIT NULL, ";
            sql += "LocalMarketContactByAddressEnabled BIT NULL, ";
            sql += "LocalMarketContactByEmailEnabled BIT NULL, ";
            sql += "LocalMarketContactByPhoneEnabled BIT NULL, ";
            sql += "LocalMarketCounterOfferEnabled BIT NULL, ";
            sql += "LocalMarketNonSubscription BIT NULL, ";
            sql += "LocalMarketPaymentMethodCheckOutEnabled NVARCHAR(50) NULL, ";
            sql += "LocalMarketPhoneCount INT NULL, ";
            sql += "LocalMarketPremiumSubscription BIT NULL, ";
            sql += "LocalMarketRegularSubscription BIT NULL, ";
            sql += "LocalMarketSellerContactDetailsEnabled BIT NULL, ";
            sql += "LocalMarketShippingMethodEnabled BIT NULL, ";
            sql += "LocalMarketSpecialitySubscription BIT NULL, ";
            sql += "LocalMarketStreetCount INT NULL, ";
            sql += "MaxFlatShippingCost DECIMAL(15,2) NULL, ";
            sql += "MaxFlatShippingCostCurrency NVARCHAR(20) NULL, ";
            sql += "MaxGranularFitmentCount INT NULL, ";
            sql += "MaxItemCompatibility INT NULL, ";
            sql += "MinimumReservePrice DECIMAL(15,2) NULL, ";
            sql += "MinItemCompatibility INT NULL, ";
            sql += "NonSubscription NVARCHAR(50) NULL, ";
            sql += "PaisaPayFullEscrowEnabled BIT NULL, ";
            sql += "PaymentMethod NVARCHAR(MAX) NULL, ";
            sql += "PaymentOptionsGroup NVARCHAR(50) NULL, ";
            sql += "PaymentProfileCategoryGroup NVARCHAR(50) NULL, ";
            sql += "PayPalBuyerProtectionEnabled BIT NULL, ";
            sql += "PayPalRequired BIT NULL, ";
            sql += "PayPalRequiredForStoreOwner BIT NULL, ";
            sql += "PremiumSubscription NVARCHAR(50) NULL, ";
            sql += "ProductCreationEnabled NVARCHAR(50) NULL, ";
            sql += "ProPackEnabled BIT NULL, ";
            sql += "ProPackPlusEnabled BIT NULL, ";
            sql += "RegularSubscription NVARCHAR(50) NULL, ";
            sql += "ReturnPolicyEnabled BIT NULL, ";
            sql += "ReturnPolicyProfileCategoryGroup NVARCHAR(50) NULL, ";
            sql += "RevisePriceAllowed BIT NULL, ";
            sql += "ReviseQuantityAllowed BIT NULL, ";
            sql += "SafePaymentRequired BIT NULL, ";
            sql += "SellerContactDetailsEnabled BIT NULL, ";
            sql += "ShippingProfileCategoryGroup NVARCHAR(50) NULL, ";
            sql += "ShippingTermsRequired BIT NULL, ";
            sql += "SkypeMeNonTransactionalEnabled BIT NULL, ";
            sql += "SkypeMeTransactionalEnabled BIT NULL, ";
            sql += "SpecialitySubscription NVARCHAR(50) NULL, ";
            sql += "StoreInventoryEnabled BIT NULL, ";
            sql += "StoreOwnerExtendedListingDurations NVARCHAR(MAX) NULL, ";
            sql += "TransactionConfirmationRequestEnabled BIT NULL, ";
            sql += "UPCIdentifierEnabled BIT NULL, ";
            sql += "UserConsentRequired BIT NULL, ";
            sql += "ValueCategory BIT NULL, ";
            sql += "ValuePackEnabled BIT NULL, ";
            sql += "VariationsEnabled BIT NULL, ";
            sql += "VINSupported BIT NULL, ";
            sql += "VRMSupported BIT NULL, ";
            // This table is keyed the same way as eBayCategories, so each category on a site has
            // at most one features row.
            sql += "CONSTRAINT PK_eBayCategoryFeatures PRIMARY KEY (SiteID, CategoryID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayCategoryMappings
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayCategoryMappings()
        {
            if (DoesTableExist(TableNamesEnum.eBayCategoryMappings.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayCategoryMappings + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "OldCategoryID NVARCHAR(15) NOT NULL,";
            sql += "NewCategoryID NVARCHAR(15) NULL,";
            // One mapping row per old category per site. NewCategoryID is nullable, so a row can
            // record an old ID that has no replacement.
            sql += "CONSTRAINT PK_eBayCategoryMappings PRIMARY KEY (SiteID, OldCategoryID)";
            sql += ")";

            #endregion //create sql statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayCategorySpecificsNames
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayCategorySpecificsNames()
        {
            if (DoesTableExist(TableNamesEnum.eBayCategorySpecificsNames.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayCategorySpecificsNames + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "CategoryID NVARCHAR(15) NOT NULL,";
            sql += "Name NVARCHAR(50) NOT NULL,";
            sql += "HelpText NVARCHAR(MAX) NULL,";
            sql += "HelpURL NVARCHAR(MAX) NULL,";
            sql += "MinValues INT NULL,";
            sql += "MaxValues INT NULL,";
            sql += "SelectionMode NVARCHAR(50) NULL,";
            sql += "ValueType NVARCHAR(50) NULL,";
            sql += "ValueFormat NVARCHAR(50) NULL,";
            sql += "VariationPicture NVARCHAR(50) NULL,";
            sql += "VariationSpecifics NVARCHAR(50) NULL,";
            // ParentNames and ChildrenNames are NVARCHAR(4000), the largest NVARCHAR length short
            // of MAX.
            sql += "ParentNames NVARCHAR(4000) NULL,";
            sql += "LastUpdatedTime DATETIME NULL,";
            sql += "IsUserCreated BIT NULL,";
            sql += "ChildrenNames NVARCHAR(4000) NULL,";
            // Name is part of the key and limited to 50 characters. A longer name is rejected by
            // the insert rather than shortened.
            sql += "CONSTRAINT PK_eBayCategorySpecificsNames PRIMARY KEY (SiteID, CategoryID, Name)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayCategorySpecificsValues
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayCategorySpecificsValues()
        {
            if (DoesTableExist(TableNamesEnum.eBayCategorySpecificsValues.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayCategorySpecificsValues + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "CategoryID NVARCHAR(15) NOT NULL,";
            sql += "Name NVARCHAR(50) NOT NULL,";
            sql += "Value NVARCHAR(100) NOT NULL,";
            sql += "ParentName NVARCHAR(50) NULL,";
            sql += "ParentValue NVARCHAR(100) NULL,";
            sql += "IsUserCreated BIT NULL,";
            // This table uses a UNIQUE constraint instead of a primary key, so it has no primary
            // key at all. Because all four columns are NOT NULL, it still rejects any repeated
            // (site, category, name, value) combination.
            sql += "CONSTRAINT UK_eBayCategorySpecificsValues UNIQUE (SiteID, CategoryID, Name, Value)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayCharities
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayCharities()
        {
            if (DoesTableExist(TableNamesEnum.eBayCharities.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayCharities + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "CharityID NVARCHAR(15) NOT NULL,";
            sql += "CharityDomain1 INT NULL,";
            sql += "CharityDomain2 INT NULL,";
            sql += "CharityDomain3 INT NULL,";
            sql += "CharityRegion INT NULL,";
            sql += "Description NVARCHAR(MAX) NULL,";
            // ExternalID is NVARCHAR(4000), while Description and Mission are NVARCHAR(MAX), so
            // only those two are unlimited in length.
            sql += "ExternalID NVARCHAR(4000) NULL,";
            sql += "LogoURL NVARCHAR(255) NULL,";
            sql += "LogoURLSelling NVARCHAR(255) NULL,";
            sql += "Mission NVARCHAR(MAX) NULL,";
            sql += "Name NVARCHAR(255) NULL,";
            sql += "ShowMultipleDonationAmountInCheckout BIT NULL,";
            sql += "PopularityIndex INT NULL,";
            sql += "EIN NVARCHAR(25) NULL,";
            sql += "LastUpdatedOn DATETIME NULL,";
            // One row per charity per site. The same CharityID may appear under several site IDs.
            sql += "CONSTRAINT PK_eBayCharities PRIMARY KEY (SiteID, CharityID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayCompatibilitySearchDataVersion
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayCompatibilitySearchDataVersion()
        {
            if (DoesTableExist(TableNamesEnum.eBayCompatibilitySearchDataVersion.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayCompatibilitySearchDataVersion + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "CompatibleVehicleType NVARCHAR(255) NOT NULL,";
            sql += "NamesVersion NVARCHAR(50) NULL,";
            sql += "ValuesVersion NVARCHAR(50) NULL,";
            // One version row per site and vehicle type. NamesVersion and ValuesVersion are
            // nullable, so a row can exist before either version is known.
            sql += "CONSTRAINT PK_eBayCompatibilitySearchDataVersion PRIMARY KEY (SiteID, CompatibleVehicleType)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayCompatibilitySearchNames
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayCompatibilitySearchNames()
        {
            if (DoesTableExist(TableNamesEnum.eBayCompatibilitySearchNames.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayCompatibilitySearchNames + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "CompatibleVehicleType NVARCHAR(255) NOT NULL,";
            sql += "Name NVARCHAR(50) NOT NULL,";
            sql += "DisplayName NVARCHAR(50) NOT NULL,";
            sql += "DisplaySequence INT NOT NULL,";
            // DisplayName and DisplaySequence are both NOT NULL with no default, so every insert
            // must provide them along with the three key columns.
            sql += "CONSTRAINT PK_eBayCompatibilitySearchNames PRIMARY KEY (SiteID, CompatibleVehicleType, Name)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayCompatibilitySearchValues
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayCompatibilitySearchValues()
        {
            if (DoesTableExist(TableNamesEnum.eBayCompatibilitySearchValues.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayCompatibilitySearchValues + "(";
            sql += "CompatibilitySearchValueID BIGINT NOT NULL IDENTITY,";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "CompatibleVehicleType NVARCHAR(255) NOT NULL,";
            sql += "PropertyValue1 NVARCHAR(255) NULL,";
            sql += "PropertyValue2 NVARCHAR(255) NULL,";
            sql += "PropertyValue3 NVARCHAR(255) NULL,";
            sql += "PropertyValue4 NVARCHAR(255) NULL,";
            sql += "PropertyValue5 NVARCHAR(255) NULL,";
            sql += "PropertyValue6 NVARCHAR(255) NULL,";
            sql += "PropertyValue7 NVARCHAR(255) NULL,";
            sql += "PropertyValue8 NVARCHAR(255) NULL,";
            sql += "PropertyValue9 NVARCHAR(255) NULL,";
            sql += "PropertyValue10 NVARCHAR(255) NULL,";
            // PropertyValues is required and, through UIDX_CSV_PV below, unique across the whole
            // table. It therefore acts as a second key alongside the identity
            // CompatibilitySearchValueID.
            sql += "PropertyValues NVARCHAR(4000) NOT NULL,";
            sql += "CONSTRAINT PK_eBayCompatibilitySearchValues PRIMARY KEY (CompatibilitySearchValueID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // The index lists PropertyValue3, then PropertyValue2, then PropertyValue1, after
                // site and vehicle type. A query can seek on it only through a leading prefix of
                // that order, for example site, type and PropertyValue3.
                sql = "CREATE INDEX IDX_CSV_SC321 ON [eBayCompatibilitySearchValues] (SiteID, CompatibleVehicleType, PropertyValue3, PropertyValue2, PropertyValue1)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // A unique index on the combined PropertyValues column: inserting a row whose
                // combined text already exists fails, whatever its site or vehicle type.
                sql = "CREATE UNIQUE INDEX UIDX_CSV_PV ON [" + TableNamesEnum.eBayCompatibilitySearchValues + "] (PropertyValues)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }
        /// <summary>
        /// Creates Table: eBayDescTemplateGroups
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayDescTemplateGroups()
        {
            if (DoesTableExist(TableNamesEnum.eBayDescTemplateGroups.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayDescTemplateGroups + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "GroupID NVARCHAR(25) NOT NULL,";
            sql += "GroupName NVARCHAR(255) NULL,";
            // Groups are identified per site by GroupID. GroupName is nullable and not unique.
            sql += "CONSTRAINT PK_eBayDescTemplateGroups PRIMARY KEY (SiteID, GroupID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayDescTemplates
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayDescTemplates()
        {
            if (DoesTableExist(TableNamesEnum.eBayDescTemplates.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayDescTemplates + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "ID NVARCHAR(25) NOT NULL,";
            sql += "GroupID NVARCHAR(25) NOT NULL,";
            sql += "ImageURL NVARCHAR(255) NULL,";
            sql += "Name NVARCHAR(255) NULL,";
            sql += "TemplateXML NVARCHAR(MAX) NULL,";
            sql += "Type NVARCHAR(25) NULL,";
            // GroupID is required but is not part of the key or any index. The same template ID
            // therefore cannot be reused for a second group on the same site.
            sql += "CONSTRAINT PK_eBayDescTemplates PRIMARY KEY (SiteID, ID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayDetails
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayDetails()
        {
            if (DoesTableExist(TableNamesEnum.eBayDetails.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayDetails + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "DetailType NVARCHAR(255) NOT NULL,";
            sql += "DetailID NVARCHAR(255) NOT NULL,";
            sql += "Description NVARCHAR(255) NULL,";
            sql += "ExtraInfo NVARCHAR(4000) NULL,";
            sql += "Version INT NULL,";
            sql += "UpdateTime DATETIME NULL,";
            // The three-part key lets one site hold many detail types, each with its own set of
            // DetailIDs. For example the same DetailID may appear under two different DetailType
            // values.
            sql += "CONSTRAINT PK_eBayDetails PRIMARY KEY (SiteID, DetailType, DetailID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }


        /// <summary>
        /// Creates Table: eBayListingDurations
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayListingDurations()
        {
            if (DoesTableExist(TableNamesEnum.eBayListingDurations.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayListingDurations + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "DurationSetID INT NOT NULL,";
            sql += "Duration NVARCHAR(10) NOT NULL,";
            // The whole row is the key, so a duration set on a site lists each Duration value
            // once.
            sql += "CONSTRAINT PK_eBayListingDurations PRIMARY KEY (SiteID, DurationSetID, Duration)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: EBayMessages
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayMessages()
        {
            if (DoesTableExist(TableNamesEnum.eBayMessages.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayMessages + "(";
            sql += "MessageID NVARCHAR(255) NOT NULL,";
            sql += "Sender NVARCHAR(50) NULL,";
            sql += "RecipientUserID NVARCHAR(50) NULL,";
            sql += "Subject NVARCHAR(255) NULL,";
            sql += "Content NVARCHAR(MAX) NULL,";
            // The BIT NOT NULL DEFAULT 0 columns let an insert leave out these flags and get 0,
            // meaning false.
            sql += "Flagged BIT NOT NULL DEFAULT 0,";
            // READ is a reserved word in T-SQL, so this column is bracketed. Queries that name the
            // column must bracket it too.
            sql += "[Read] BIT NOT NULL DEFAULT 0,";
            sql += "ReceiveDate DATETIME NULL,";
            sql += "ExpirationDate DATETIME NULL,";
            sql += "ResponseEnabled BIT NOT NULL DEFAULT 0,";
            sql += "FolderID BIGINT NULL,";
            sql += "Replied BIT NOT NULL DEFAULT 0,";
            sql += "HighPriority  BIT NOT NULL DEFAULT 0,";
            sql += "ItemID NVARCHAR(50) NULL,";
            sql += "ItemTitle NVARCHAR(255) NULL,";
            sql += "ItemEndTime DATETIME NULL,";
            sql += "ListingStatus NVARCHAR(20) NULL,";
            sql += "MessageText NVARCHAR(MAX) NULL,";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            // MessageID alone is the key. SiteID is required but is not part of the key and has no
            // index.
            sql += "CONSTRAINT PK_eBayMessages PRIMARY KEY (MessageID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayOffers
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayOffers()
        {
            if (DoesTableExist(TableNamesEnum.eBayOffers.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayOffers + "(";
            sql += "ItemID NVARCHAR(20) NOT NULL,";
            sql += "UserID NVARCHAR(50) NOT NULL ,";
            sql += "Action NVARCHAR(25) NULL,";
            sql += "Currency NVARCHAR(25) NULL,";
            sql += "MaxBid DECIMAL(15,2) NULL,";
            sql += "Quantity INT NULL,";
            // DEFAULT 'false' on a BIT column is converted by SQL Server to 0, the same stored
            // value that DEFAULT 0 gives elsewhere.
            sql += "SecondChanceEnabled BIT NOT NULL DEFAULT 'false',";
            sql += "TimeBid DATETIME NULL,";
            sql += "HighestBid DECIMAL(15,2) NULL,";
            sql += "ConvertedPrice DECIMAL(15,2) NULL,";
            // One offer row per bidder per item. A later bid by the same user on the same item
            // must update the existing row, because a second insert would violate the key.
            sql += "CONSTRAINT PK_eBayOffers PRIMARY KEY (ItemID, UserID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayPaymentProfiles
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayPaymentProfiles()
        {
            if (DoesTableExist(TableNamesEnum.eBayPaymentProfiles.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayPaymentProfiles + "(";
            sql += "eBayUserID NVARCHAR(50) NOT NULL,";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "ProfileID BIGINT NOT NULL,";
            sql += "ProfileName NVARCHAR(100) NOT NULL,";
            sql += "ProfileVersion NVARCHAR(25) NULL,";
            sql += "ProfileDesc NVARCHAR(255) NULL,";
            sql += "DeletedDate DATETIME NULL,";
            // CategoryGroupNamesAsCSV is capped at 25 characters, so only a short comma-separated
            // list fits. Longer values fail with a truncation error rather than being cut.
            sql += "CategoryGroupNamesAsCSV NVARCHAR(25) NULL,";
            sql += "DefaultCategoryGroupName NVARCHAR(25) NULL,";
            sql += "AcceptedPaymentMethodsAsCSV NVARCHAR(500) NULL,";
            sql += "ImmediatePay BIT NOT NULL,";
            sql += "PaymentInstructions NVARCHAR(MAX) NULL,";
            sql += "PaypalEmailAddress NVARCHAR(255) NULL,";
            // Profiles are keyed by user, site and profile ID. The same ProfileID may exist under
            // another user or site.
            sql += "CONSTRAINT PK_eBayPaymentProfiles PRIMARY KEY (eBayUserID, SiteID, ProfileID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayReturnPolicies
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayReturnPolicies()
        {
            if (DoesTableExist(TableNamesEnum.eBayReturnPolicies.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayReturnPolicies + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "RefundDetails NVARCHAR(500) NULL,";
            sql += "ReturnsWithinDetails NVARCHAR(500) NULL,";
            sql += "ReturnsAcceptedDetails NVARCHAR(500) NULL,";
            sql += "Description NVARCHAR(100) NULL,";
            sql += "WarrantyOfferedDetails NVARCHAR(500) NULL,";
            sql += "WarrantyTypeDetails NVARCHAR(500) NULL,";
            sql += "WarrantyDurationDetails NVARCHAR(500) NULL,";
            sql += "EAN BIT NULL,";
            sql += "ShippingCostPaidByDetails NVARCHAR(500) NULL,";
            sql += "RestockingFeeValueDetails NVARCHAR(500) NULL,";
            // Keyed by SiteID alone, so each site has at most one return policy row.
            sql += "CONSTRAINT PK_eBayReturnPolicies PRIMARY KEY (SiteID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayReturnPolicyProfiles
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayReturnPolicyProfiles()
        {
            if (DoesTableExist(TableNamesEnum.eBayReturnPolicyProfiles.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayReturnPolicyProfiles + "(";
            sql += "eBayUserID NVARCHAR(50) NOT NULL,";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "ProfileID BIGINT NOT NULL,";
            sql += "ProfileName NVARCHAR(100) NOT NULL,";
            sql += "ProfileVersion NVARCHAR(25) NULL,";
            sql += "ProfileDesc NVARCHAR(255) NULL,";
            sql += "DeletedDate DATETIME NULL,";
            sql += "CategoryGroupNamesAsCSV NVARCHAR(25) NULL,";
            sql += "DefaultCategoryGroupName NVARCHAR(25) NULL,";
            sql += "Description NVARCHAR(MAX) NULL,";
            sql += "ReturnsAcceptedOption NVARCHAR(255) NULL,";
            sql += "RefundOption NVARCHAR(255) NULL,";
            sql += "ReturnsWithinOption NVARCHAR(255) NULL,";
            sql += "ShippingCostPaidByOption NVARCHAR(255) NULL,";
            sql += "RestockingFeeValueOption NVARCHAR(255) NULL,";
            sql += "WarrantyOfferedOption NVARCHAR(255) NULL,";
            sql += "WarrantyDurationOption NVARCHAR(255) NULL,";
            sql += "WarrantyTypeOption NVARCHAR(255) NULL,";
            // The constraint name does not match the table name. Code that looks up or drops this
            // key by name must use PK_eBayReturnProfiles.
            sql += "CONSTRAINT PK_eBayReturnProfiles PRIMARY KEY (eBayUserID, SiteID, ProfileID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBaySellerAccounts
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBaySellerAccounts()
        {
            if (DoesTableExist(TableNamesEnum.eBaySellerAccounts.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBaySellerAccounts + "(";
            sql += "UserID NVARCHAR(50) NOT NULL,";
            // The token column is NVARCHAR(4000) and required, so an account row cannot be
            // inserted without one.
            sql += "eBayAuthToken NVARCHAR(4000) NOT NULL,";
            sql += "Site NVARCHAR(15) NOT NULL,";
            sql += "HardExpirationTime DATETIME NULL,";
            sql += "LastUpdatedOn DATETIME NULL,";
            sql += "BillingEmail NVARCHAR(255) NULL,";
            sql += "Email NVARCHAR(255) NULL,";
            sql += "RegistrationDate DATETIME NULL,";
            sql += "FeedbackRatingStar NVARCHAR(25) NULL,";
            sql += "FeedbackScore INT NULL,";
            // Each DEFAULT 'FALSE' on a BIT column stores 0 when the insert leaves the column out.
            sql += "MotorsDealer BIT NOT NULL DEFAULT 'FALSE',";
            sql += "PayPalAccountLevel NVARCHAR(25) NULL,";
            sql += "PayPalAccountStatus NVARCHAR(25) NULL,";
            sql += "PayPalAccountType NVARCHAR(25) NULL,";
            sql += "DomesticRateTable BIT NOT NULL DEFAULT 'FALSE',";
            sql += "QualifiedForAuctionOneDayDuration BIT NOT NULL DEFAULT 'FALSE',";
            sql += "QualifiesForBuyItNow BIT NOT NULL DEFAULT 'FALSE',";
            sql += "QualifiesForBuyItNowMultiple BIT NOT NULL DEFAULT 'FALSE',";
            sql += "QualifiesForVariations BIT NOT NULL DEFAULT 'FALSE',";
            sql += "StoreOwner BIT NOT NULL DEFAULT 'FALSE',";
            sql += "StoreSite NVARCHAR(25) NULL,";
            sql += "StoreURL NVARCHAR(255) NULL,";
            sql += "TopRatedSeller BIT NOT NULL DEFAULT 'FALSE',";
            sql += "SkypeID NVARCHAR(MAX) NULL,";
            sql += "UserSubscription NVARCHAR(MAX) NULL,";
            sql += "SellerProfileOptedIn BIT NOT NULL DEFAULT 'FALSE',";
            sql += "OfferGlobalShippingProgramPreference BIT NOT NULL DEFAULT 'FALSE',";
            sql += "NewUserID NVARCHAR(50) NULL,";
            sql += "DateCreated DATETIME NULL,";
            sql += "BusinessName NVARCHAR(250) NULL,";
            // UserID alone is the key, so there is one account row per user regardless of Site.
            // Adding the same user again must update that row.
            sql += "CONSTRAINT PK_eBaySellerAccounts PRIMARY KEY (UserID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayShippingPolicyInfoService
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayShippingPolicyInfoService()
        {
            if (DoesTableExist(TableNamesEnum.eBayShippingPolicyInfoService.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayShippingPolicyInfoService + "(";
            sql += "eBayUserID NVARCHAR(50) NOT NULL,";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "ProfileID BIGINT NOT NULL,";
            sql += "IsDomestic BIT NOT NULL,";
            sql += "SortOrderID INT NOT NULL,";
            sql += "ShippingService NVARCHAR(255) NULL,";
            // The cost columns are NOT NULL and have no default, so an insert must give all four
            // amounts, zero included.
            sql += "ShippingServiceCost DECIMAL(15,2) NOT NULL,";
            sql += "ShippingServiceAdditionalCost DECIMAL(15,2) NOT NULL,";
            sql += "ShippingSurcharge DECIMAL(15,2) NOT NULL,";
            sql += "CODFee DECIMAL(15,2) NOT NULL,";
            sql += "FreeShipping BIT NOT NULL,";
            sql += "FastShipping BIT NOT NULL,";
            sql += "BuyerResponsibleForShipping BIT NOT NULL,";
            sql += "BuyerResponsibleForPickup BIT NOT NULL,";
            sql += "ShipToLocationsAsCSV NVARCHAR(255) NULL,";
            // This is a five-part key: within one profile, domestic and international services are
            // numbered separately by SortOrderID. For example (profile 7, domestic, 1) and
            // (profile 7, international, 1) are two distinct rows.
            sql += "CONSTRAINT PK_eBayShippingPolicyInfoService PRIMARY KEY (eBayUserID, SiteID, ProfileID, IsDomestic, SortOrderID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayShippingProfiles
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayShippingProfiles()
        {
            if (DoesTableExist(TableNamesEnum.eBayShippingProfiles.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayShippingProfiles + "(";
            sql += "eBayUserID NVARCHAR(50) NOT NULL,";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "ProfileID BIGINT NOT NULL,";
            sql += "ProfileName NVARCHAR(100) NOT NULL,";
            sql += "ProfileVersion NVARCHAR(25) NULL,";
            sql += "ProfileDesc NVARCHAR(255) NULL,";
            sql += "DeletedDate DATETIME NULL,";
            sql += "CategoryGroupNamesAsCSV NVARCHAR(25) NULL,";
            sql += "DefaultCategoryGroupName NVARCHAR(25) NULL,";
            sql += "DispatchTimeMax INT NULL,";
            sql += "DispatchTimeReason NVARCHAR(255) NULL,";
            sql += "ShippingOption NVARCHAR(10) NULL,";
            sql += "ExcludeShipToLocationsAsCSV NVARCHAR(MAX) NULL,";
            sql += "ShipToLocationsAsCSV NVARCHAR(MAX) NULL,";
            sql += "DomesticShippingType NVARCHAR(25) NULL,";
            sql += "DomesticPackagingHandlingCosts DECIMAL(15,2) NULL,";
            sql += "DomesticRateTable NVARCHAR(255) NULL,";
            sql += "ApplyDomesticPromoShippingProfile BIT NULL,";
            sql += "DomesticShippingDiscountProfileID BIGINT NULL,";
            sql += "InternationalShippingType NVARCHAR(25) NULL,";
            sql += "InternationalPackagingHandlingCosts DECIMAL(15,2) NULL,";
            sql += "InternationalRateTable NVARCHAR(255) NULL,";
            sql += "ApplyInternationalPromoShippingProfile BIT NULL,";
            sql += "InternationalShippingDiscountProfileID BIGINT NULL,";
            sql += "CurrencyID NVARCHAR(10) NULL,";
            // This uses the same (eBayUserID, SiteID, ProfileID) key as the payment and return
            // profile tables, so a profile ID lines up across all three.
            sql += "CONSTRAINT PK_eBayShippingProfiles PRIMARY KEY (eBayUserID, SiteID, ProfileID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBayShippingService
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBayShippingService()
        {
            if (DoesTableExist(TableNamesEnum.eBayShippingService.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBayShippingService + "(";
            sql += "SiteID  NVARCHAR(15) NOT NULL,";
            sql += "ShippingServiceID INT NOT NULL,";
            sql += "Description NVARCHAR(255) NULL,";
            sql += "ExpeditedService BIT NULL,";
            sql += "InternationalService BIT NULL,";
            sql += "ShippingService NVARCHAR(255) NULL,";
            sql += "ShippingTimeMax INT NULL,";
            sql += "ShippingTimeMin INT NULL,";
            sql += "ShippingServiceCode NVARCHAR(50) NULL,";
            sql += "DimensionsRequired BIT NULL,";
            sql += "ValidForSellingFlow BIT NULL,";
            sql += "SurchargeApplicable BIT NULL,";
            sql += "CODService BIT NULL,";
            sql += "MappedToShippingServiceID INT NULL,";
            sql += "CostGroupFlat NVARCHAR(50) NULL,";
            sql += "WeightRequired BIT NULL,";
            sql += "ShippingCategory NVARCHAR(50) NULL,";
            sql += "ServiceTypes NVARCHAR(500) NULL,";
            sql += "ShippingPackages NVARCHAR(500) NULL,";
            sql += "ShippingCarriers NVARCHAR(500) NULL,";
            // Services are numbered per site, so the same ShippingServiceID may mean different
            // services on different sites.
            sql += "CONSTRAINT PK_eBayShippingService PRIMARY KEY (SiteID, ShippingServiceID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: eBaySiteProperties
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_eBaySiteProperties()
        {
            if (DoesTableExist(TableNamesEnum.eBaySiteProperties.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.eBaySiteProperties + "(";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "LatestCategoryVersion NVARCHAR(25) NOT NULL,";
            sql += "MinimumReservePrice DECIMAL(15,2) NOT NULL,";
            sql += "ReduceReserveAllowed BIT NULL,";
            sql += "ReservePriceAllowed BIT NULL,";
            sql += "AttributeSystemVersion NVARCHAR(25) NULL,";
            sql += "LastUpdatedOn DATETIME NULL,";
            // One row per site. LatestCategoryVersion and MinimumReservePrice are required with no
            // default.
            sql += "CONSTRAINT PK_eBaySiteProperties PRIMARY KEY (SiteID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Folders
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Folders()
        {
            if (DoesTableExist(TableNamesEnum.Folders.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Folders + "(";
            sql += "FolderID BIGINT NOT NULL IDENTITY,";
            sql += "Title NVARCHAR(100) NOT NULL,";
            sql += "FolderType NVARCHAR(15) NOT NULL,";
            sql += "ParentFolderID BIGINT NULL,";
            sql += "IsSystem BIT NOT NULL,";
            sql += "IsRuleBased BIT NOT NULL,";
            sql += "DisplayOrder INT NOT NULL,";
            sql += "SQLStatement NVARCHAR(MAX) NULL,";
            sql += "CountSQLStatement NVARCHAR(MAX) NULL,";
            sql += "DateCreated DATETIME NOT NULL,";
            sql += "BTFolderID BIGINT NULL,";
            sql += "CONSTRAINT PK_Folders PRIMARY KEY (FolderID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // Unique on (FolderType, Title): two folders of the same type cannot share a
                // title, even under different ParentFolderID values.
                sql = "CREATE UNIQUE INDEX UIDX_Folders_Title ON [" + TableNamesEnum.Folders + "] (FolderType, Title)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Inventory
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Inventory()
        {
            if (DoesTableExist(TableNamesEnum.Inventory.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Inventory + "(";
            sql += "ProductID BIGINT NOT NULL,";
            sql += "QtyOpening INT NOT NULL DEFAULT 0,";
            sql += "QtyInwards INT NOT NULL DEFAULT 0,";
            sql += "QtySold INT NOT NULL DEFAULT 0,";
            sql += "QtySoldAndShipped INT NOT NULL DEFAULT 0,";
            sql += "QtyShippedReturned INT NOT NULL DEFAULT 0,";
            sql += "QtyInStock INT NOT NULL DEFAULT 0,";
            sql += "QtyScheduled INT NOT NULL DEFAULT 0,";
            sql += "QtyActive INT NOT NULL DEFAULT 0,";
            sql += "QtyToShip INT NOT NULL DEFAULT 0,";
            sql += "QtyAvailableToList INT NOT NULL DEFAULT 0,";
            sql += "NumListings INT NOT NULL DEFAULT 0,";
            sql += "UpdatedOn DATETIME NULL,";
            // ProductID is not an identity here, so the caller supplies it. There is at most one
            // inventory row per product, and every quantity counter starts at 0 when omitted.
            sql += "CONSTRAINT PK_Inventory PRIMARY KEY (ProductID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Listing
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Listing()
        {
            if (DoesTableExist(TableNamesEnum.Listing.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Listing + "(";
            sql += "ListingID BIGINT NOT NULL IDENTITY,";
            sql += "eBayItemID NVARCHAR(20) NULL,";
            sql += "Title NVARCHAR(100) NOT NULL,";
            sql += "ListingStatus NVARCHAR(255) NULL,";
            sql += "Site NVARCHAR(15) NULL,";
            sql += "PrimaryCategoryID NVARCHAR(15) NULL,";
            sql += "SecondaryCategory_CategoryID NVARCHAR(15) NULL,";
            sql += "FreeAddedCategory_CategoryID NVARCHAR(15) NULL,";
            sql += "ListingType NVARCHAR(255) NULL,";
            sql += "ListingDuration NVARCHAR(10) NULL,";
            sql += "Quantity INT NULL,";
            sql += "QuantitySold INT NULL DEFAULT 0,";
            sql += "Country NVARCHAR(255) NULL,";
            sql += "Currency NVARCHAR(25) NULL,";
            sql += "StartPrice DECIMAL(15,2) NULL,";
            sql += "CurrentPrice DECIMAL(15,2) NULL,";
            sql += "ConvertedCurrentPrice DECIMAL(15,2) NULL,";
            sql += "BuyItNowPrice DECIMAL(15,2) NULL,";
            sql += "ReservePrice DECIMAL(15,2) NULL,";
            sql += "BestOfferAmount DECIMAL(15,2) NULL,";
            sql += "TotaleBayFees DECIMAL(15,2) NULL,";
            sql += "MaxBid DECIMAL(15,2) NULL,";
            sql += "BestOfferAutoAcceptPrice DECIMAL(15,2) NULL,";
            sql += "MinimumBestOfferPrice DECIMAL(15,2) NULL,";
            sql += "BestOfferCount INT NULL,";
            sql += "BestOfferStatus NVARCHAR(255) NULL,";
            sql += "TotalQuestionCount BIGINT NULL,";
            sql += "WatchCount BIGINT NULL,";
            sql += "ScheduleTime DATETIME NULL,";
            sql += "StartTime DATETIME NULL,";
            sql += "EndTime DATETIME NULL,";
            sql += "AdminEnded BIT NULL,";
            sql += "ApplyShippingDiscount BIT NULL,";
            sql += "AutoPay BIT NULL,";
            sql += "BestOfferEnabled BIT NULL,";
            sql += "BuyerResponsibleForShipping BIT NULL,";
            sql += "CategoryBasedAttributesPrefill BIT NULL,";
            sql += "CategoryMappingAllowed BIT NULL,";
            sql += "DisableBuyerRequirements BIT NULL,";
            sql += "GetItFast BIT NULL,";
            sql += "IntegratedMerchantCreditCardEnabled BIT NULL,";
            sql += "ListingDesigner_OptimalPictureSize BIT NULL,";
            sql += "PrivateListing BIT NULL,";
            sql += "ThirdPartyCheckoutIntegration BIT NULL,";
            sql += "Adult BIT NULL,";
            sql += "BindingAuction BIT NULL,";
            sql += "CheckoutEnabled BIT NULL,";
            sql += "HasPublicMessages BIT NULL,";
            sql += "HasReservePrice BIT NULL,";
            sql += "HasUnansweredQuestions BIT NULL,";
            sql += "PayPerLeadEnabled BIT NULL,";
            sql += "ReserveMet BIT NULL,";
            sql += "SecondChanceEligible BIT NULL,";
            sql += "DispatchTimeMax INT NULL,";
            sql += "Location NVARCHAR(255) NULL,";
            sql += "PaymentMethods NVARCHAR(255) NULL,";
            sql += "PayPalEmailAddress NVARCHAR(255) NULL,";
            sql += "PostalCode NVARCHAR(25) NULL,";
            sql += "ShipToLocations NVARCHAR(MAX) NULL,";
            sql += "ExcludeShipToLocations NVARCHAR(MAX) NULL,";
            sql += "ConditionDisplayName NVARCHAR(255) NULL,";
            sql += "ConditionID NVARCHAR(15) NULL,";
            sql += "ApplicationData NVARCHAR(255) NULL,";
            sql += "GiftIcon INT NULL,";
            sql += "HitCount BIGINT NULL,";
            sql += "HitCounter NVARCHAR(255) NULL,";
            sql += "ItemPolicyViolation_PolicyID BIGINT NULL,";
            sql += "ItemPolicyViolation_PolicyText NVARCHAR(MAX) NULL,";
            sql += "ListingCheckoutRedirectPreference_ProStoresStoreName NVARCHAR(255) NULL,";
            sql += "ListingCheckoutRedirectPreference_SellerThirdPartyUsername NVARCHAR(255) NULL,";
            sql += "ListingDesigner_LayoutID INT NULL,";
            sql += "ListingDesigner_ThemeID INT NULL,";
            sql += "ListingEnhancement NVARCHAR(255) NULL,";
            sql += "ListingSubtype2 NVARCHAR(255) NULL,";
            sql += "GalleryDuration NVARCHAR(255) NULL,";
            sql += "GalleryType NVARCHAR(255) NULL,";
            sql += "GalleryURL NVARCHAR(255) NULL,";
            sql += "PhotoDisplay NVARCHAR(255) NULL,";
            sql += "PictureSource NVARCHAR(255) NULL,";
            sql += "Storefront_StoreCategory2ID BIGINT NULL,";
            sql += "Storefront_StoreCategoryID BIGINT NULL,";
            sql += "Storefront_StoreURL NVARCHAR(255) NULL,";
            sql += "PictureVariationSpecificName NVARCHAR(255) NULL,";
            sql += "PictureDetails_GalleryErrorInfo NVARCHAR(MAX) NULL,";
            sql += "PictureDetails_GalleryStatus NVARCHAR(25) NULL,";
            sql += "RelistedItemID NVARCHAR(20) NULL,";
            sql += "ViewItemURL NVARCHAR(255) NULL,";
            sql += "BidCount INT NULL,";
            sql += "LeadCount INT NULL,";
            sql += "MinimumToBid DECIMAL(15,2) NULL,";
            sql += "BTListingID BIGINT NULL,";
            sql += "eBayUserID NVARCHAR(50) NULL,";
            sql += "ProductID BIGINT NULL,";
            sql += "CharityID NVARCHAR(15) NULL,";
            sql += "DonationPercent DECIMAL(6,2) NULL,";
            sql += "PaymentProfileID BIGINT NULL,";
            sql += "ReturnProfileID BIGINT NULL,";
            sql += "ShippingProfileID BIGINT NULL,";
            sql += "WLSchedulingError NVARCHAR(MAX) NULL,";
            sql += "WLScheduleProcessedOn DATETIME NULL,";
            sql += "StorageLocationID BIGINT NOT NULL DEFAULT 0,"; //0 means NONE
            sql += "ConsignorID BIGINT NULL,";
            sql += "ConsignorPolicyID BIGINT NULL,";
            sql += "SecondChanceOriginalItemID NVARCHAR(20) NULL,";
            // HideFromSearch and IsArchived default to false, so a newly inserted listing is
            // visible and not archived unless the insert says otherwise.
            sql += "HideFromSearch BIT NOT NULL DEFAULT 'false',";
            sql += "ReasonHideFromSearch NVARCHAR(25) NULL,";
            sql += "IsArchived BIT NOT NULL DEFAULT 'false',";
            sql += "FolderID BIGINT NULL,";
            sql += "FeeXML NVARCHAR(MAX) NULL,";
            sql += "CFNamesAndValues NVARCHAR(MAX) NULL,";
            // Only ListingID, the identity, is unique. eBayItemID, BTListingID, ProductID and
            // ConsignorID are nullable and non-unique, and each gets a lookup index below.
            sql += "CONSTRAINT PK_Listing PRIMARY KEY (ListingID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // Each index is created in its own statement on the same connection. If one fails,
                // the table and the earlier indexes remain, and a later call skips everything
                // because the table is found.
                sql = "CREATE INDEX IDX_Listing_BTListingID ON [Listing] (BTListingID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                sql = "CREATE INDEX IDX_Listing_eBayItemID ON [Listing] (eBayItemID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                sql = "CREATE INDEX IDX_Listing_ProductID ON [Listing] (ProductID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                sql = "CREATE INDEX IDX_Listing_ConsignorID ON [Listing] (ConsignorID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: ListingAutomationRules
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ListingAutomationRules()
        {
            if (DoesTableExist(TableNamesEnum.ListingAutomationRules.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ListingAutomationRules + "(";
            sql += "RuleID BIGINT NOT NULL IDENTITY,";
            sql += "RuleName NVARCHAR(100) NOT NULL,";
            sql += "ExecuteOnlyIfUnsold BIT NOT NULL,";
            sql += "OriginalQuantity BIT NOT NULL,";
            sql += "OriginalPrice BIT NOT NULL,";
            sql += "NewPricePercentage DECIMAL(6,2) NULL,";
            sql += "Immediately BIT NOT NULL,";
            sql += "Hours INT NULL,";
            sql += "Minutes INT NULL,";
            sql += "WillBorrow BIT NOT NULL,";
            // IsDisabled defaults to false, so a new rule is active unless the insert says
            // otherwise.
            sql += "IsDisabled BIT NOT NULL DEFAULT 'False',";
            sql += "CreatedOn DATETIME NOT NULL,";
            sql += "CONSTRAINT PK_ListingAutomationRules PRIMARY KEY (RuleID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // RuleName must be unique across all rules. Inserting a duplicate name fails on
                // UIDX_LAR_RN even though RuleID is new.
                sql = "CREATE UNIQUE INDEX UIDX_LAR_RN ON [" + TableNamesEnum.ListingAutomationRules + "] (RuleName)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }
        /// <summary>
        /// Creates Table: ListingRules
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ListingRules()
        {
            if (DoesTableExist(TableNamesEnum.ListingRules.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ListingRules + "(";
            sql += "ListingID BIGINT NOT NULL,";
            sql += "RuleID BIGINT NOT NULL,";
            sql += "ExecutionTime DATETIME NULL,";
            sql += "eBayItemID NVARCHAR(20) NULL,";
            sql += "ExecutionStatus NVARCHAR(MAX) NULL,";
            // ListingID alone is the key, so a listing can hold at most one rule row at a time.
            // Assigning another rule must update that row.
            sql += "CONSTRAINT PK_ListingRules PRIMARY KEY (ListingID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // Supports finding every listing attached to a rule. Without this index such a
                // query would scan the table, because RuleID is not in the key.
                sql = "CREATE INDEX IDX_ListingRules_RuleID ON [ListingRules] (RuleID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: ListingBestOffers
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ListingBestOffers()
        {
            if (DoesTableExist(TableNamesEnum.ListingBestOffers.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ListingBestOffers + "(";
            sql += "BestOfferID NVARCHAR(20) NOT NULL,";
            sql += "eBayItemID NVARCHAR(20) NOT NULL,";
            sql += "ExpirationTime DATETIME NULL,";
            sql += "BuyerUserID NVARCHAR(50) NULL,";
            sql += "Price DECIMAL(15,2) NULL,";
            sql += "Status NVARCHAR(50) NULL,";
            sql += "Quantity INT NULL,";
            sql += "BuyerMessage NVARCHAR(MAX) NULL,";
            sql += "BestOfferCodeType NVARCHAR(50) NULL,";
            // BestOfferID alone keys the row. eBayItemID is required but not indexed, so per-item
            // lookups scan the table.
            sql += "CONSTRAINT PK_ListingBestOffers PRIMARY KEY (BestOfferID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: ListingBRD
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ListingBRD()
        {
            if (DoesTableExist(TableNamesEnum.ListingBRD.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ListingBRD + "(";
            sql += "ListingID BIGINT NOT NULL,";
            sql += "LinkedPayPalAccount BIT NULL,";
            sql += "MaximumBuyerPolicyViolationsCount INT NULL,";
            sql += "MaximumBuyerPolicyViolationsPeriod NVARCHAR(255) NULL,";
            sql += "MaximumItemRequirements_ItemCount INT NULL,";
            sql += "MaximumItemRequirements_MinFeedbackScore INT NULL,";
            sql += "MaximumUnpaidItemStrikes_Count INT NULL,";
            sql += "MaximumUnpaidItemStrikes_Period NVARCHAR(255) NULL,";
            sql += "MinimumFeedbackScore INT NULL,";
            sql += "ShipToRegistrationCountry BIT NULL,";
            sql += "VerifiedUserRequirements_MinimumFeedbackScore INT NULL,";
            sql += "VerifiedUserRequirements_VerifiedUser BIT NULL,";
            sql += "ZeroFeedbackScore BIT NULL,";
            // One buyer-requirements row per listing, keyed by the same ListingID value.
            sql += "CONSTRAINT PK_ListingBRD PRIMARY KEY (ListingID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }
        /// <summary>
        /// Creates Table: ListingCompatibilities
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ListingCompatibilities()
        {
            if (DoesTableExist(TableNamesEnum.ListingCompatibilities.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ListingCompatibilities + "(";
            sql += "CompatibilityID BIGINT NOT NULL IDENTITY,";
            sql += "ListingID NVARCHAR(20) NOT NULL,";
            sql += "CompatibilityNamesAndValues NVARCHAR(MAX) NULL,";
            sql += "CompatibilityNotes NVARCHAR(255) NULL,";
            // The identity CompatibilityID is the only key, so one listing can have any number of
            // compatibility rows, including identical ones.
            sql += "CONSTRAINT PK_ListingCompatibilities PRIMARY KEY (CompatibilityID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: ListingItemSpecifics
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ListingItemSpecifics()
        {
            if (DoesTableExist(TableNamesEnum.ListingItemSpecifics.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ListingItemSpecifics + "(";
            sql += "ListingID BIGINT NOT NULL,";
            sql += "Name NVARCHAR(50) NOT NULL,";
            sql += "Value NVARCHAR(255) NOT NULL,";
            sql += "Source NVARCHAR(255) NULL,";
            sql += "IsUsedByVariations BIT NULL,";
            // The (ListingID, Name, Value) key allows several values for one name on a listing,
            // but not the same value twice.
            sql += "CONSTRAINT PK_ListingItemSpecifics PRIMARY KEY (ListingID, Name, Value)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: ListingVariationPictures
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ListingVariationPictures()
        {
            if (DoesTableExist(TableNamesEnum.ListingVariationPictures.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ListingVariationPictures + "(";
            sql += "ListingID BIGINT NOT NULL,";
            sql += "VariationSpecificValue NVARCHAR(255) NOT NULL,";
            sql += "PictureID BIGINT NOT NULL,";
            // The whole row is the key, so the same picture can be linked to several variation
            // values, but to each pair only once.
            sql += "CONSTRAINT PK_ListingVariationPictures PRIMARY KEY (ListingID, VariationSpecificValue, PictureID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: ListingVariations
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ListingVariations()
        {
            if (DoesTableExist(TableNamesEnum.ListingVariations.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ListingVariations + "(";
            sql += "VariationID BIGINT NOT NULL IDENTITY,";
            sql += "ListingID NVARCHAR(20) NOT NULL,";
            sql += "SKU NVARCHAR(255) NULL,";
            sql += "StartPrice DECIMAL(15,2) NULL,";
            sql += "Quantity INT NULL,";
            sql += "VariationSpecifics NVARCHAR(MAX) NULL,";
            // QuantitySold defaults to 0 only when the insert leaves it out; an explicit NULL
            // stays NULL because the column is nullable.
            sql += "QuantitySold INT NULL DEFAULT 0,";
            sql += "CONSTRAINT PK_ListingVariations PRIMARY KEY (VariationID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Messages
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Messages()
        {
            if (DoesTableExist(TableNamesEnum.Messages.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Messages + "(";
            sql += "MessageID BIGINT NOT NULL IDENTITY,";
            sql += "MessageType NVARCHAR(15) NOT NULL,";
            // MessageText is required and capped at 255 characters. Longer detail fits in
            // TechMessage or InputData, which are NVARCHAR(MAX).
            sql += "MessageText NVARCHAR(255) NOT NULL,";
            sql += "MessageSource NVARCHAR(25) NULL,";
            sql += "TechMessage NVARCHAR(MAX) NULL,";
            sql += "InputData NVARCHAR(MAX) NULL,";
            sql += "CreationDate DATETIME NOT NULL,";
            sql += "CONSTRAINT PK_Messages PRIMARY KEY (MessageID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Orders
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Orders()
        {
            if (DoesTableExist(TableNamesEnum.Orders.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Orders + "(";
            sql += "OrderID NVARCHAR(50) NOT NULL,";
            sql += "SellerUserID NVARCHAR(50) NOT NULL,";
            sql += "SiteID NVARCHAR(15) NOT NULL,";
            sql += "ActualHandlingCost DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "ActualShippingCost DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "AdjustmentAmount DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "AmountPaid DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "AmountSaved DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "BuyerCheckoutMessage NVARCHAR(MAX) NULL,";
            sql += "BuyerUserID NVARCHAR(50) NULL,";
            sql += "CheckoutStatus_eBayPaymentStatus NVARCHAR(50) NULL,";
            sql += "CheckoutStatus_IntegratedMerchantCreditCardEnabled BIT NULL,";
            sql += "CheckoutStatus_LastModifiedTime DATETIME NULL,";
            sql += "CheckoutStatus_PaymentMethod NVARCHAR(25) NULL,";
            sql += "CheckoutStatus_Status NVARCHAR(25) NULL,";
            sql += "CreatedTime DATETIME NULL,";
            sql += "CreatingUserRole NVARCHAR(25) NULL,";
            sql += "IntegratedMerchantCreditCardEnabled BIT NULL,";
            sql += "IsMultiLegShipping BIT NULL,";
            sql += "ML_ShippingService NVARCHAR(50) NULL,";
            sql += "ML_TotalShippingCost DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "ML_ShippingTimeMax INT NULL,";
            sql += "ML_ShippingTimeMin INT NULL,";
            sql += "ML_ShipToAddressID NVARCHAR(50) NULL,";
            sql += "OrderStatus NVARCHAR(25) NULL,";
            sql += "PaidTime DATETIME NULL,";
            sql += "PaymentHoldDetails_ExpectedReleaseDate DATETIME NULL,";
            sql += "PaymentHoldDetails_NumOfReqSellerActions INT NULL,";
            sql += "PaymentHoldDetails_RequiredSellerActions NVARCHAR(MAX) NULL,";
            sql += "PaymentHoldStatus NVARCHAR(50) NULL,";
            sql += "PaymentMethods NVARCHAR(MAX) NULL,";
            sql += "RefundAmount DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "RefundStatus NVARCHAR(50) NULL,";
            sql += "ShippedTime DATETIME NULL,";
            sql += "ShippingAddressID BIGINT NULL,";
            sql += "BillingAddressID BIGINT NULL,";
            sql += "ShippingServiceSelected NVARCHAR(255) NULL,";
            sql += "ShippingServiceCost DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "Subtotal DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "Total DECIMAL(15,2) NOT NULL DEFAULT 0,";
            // SalesTaxPercent is DECIMAL(5,2), so the largest value is 999.99; 8.875 would be
            // rounded to 8.88 when stored.
            sql += "SalesTaxPercent DECIMAL(5,2) NOT NULL DEFAULT 0,";
            sql += "SalesTaxState NVARCHAR(25) NULL,";
            sql += "ShippingIncludedInTax BIT NOT NULL DEFAULT 'false',";
            sql += "SalesTaxAmount DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "PaymentTotals_Amount DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "PaymentTotals_FeeOrCreditAmount DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "RefundTotals_Amount DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "RefundTotals_FeeOrCreditAmount DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "Currency NVARCHAR(25) NULL,";
            sql += "IsPureBTImported BIT NOT NULL DEFAULT 'false',";
            sql += "IsPaid BIT NOT NULL DEFAULT 'false',";
            sql += "IsShipped BIT NOT NULL DEFAULT 'false',";
            sql += "IsArchived BIT NOT NULL DEFAULT 'false',";
            sql += "IsReimbursed BIT NOT NULL DEFAULT 'false',";
            // OrderID alone is the key. SellerUserID and SiteID are required but have no index.
            sql += "CONSTRAINT PK_Orders PRIMARY KEY (OrderID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: PerformanceData
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_PerformanceData()
        {
            if (DoesTableExist(TableNamesEnum.PerformanceData.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.PerformanceData + "(";
            sql += "PerformanceDataID BIGINT NOT NULL IDENTITY,";
            sql += "ReferenceID NVARCHAR(64) NOT NULL,";
            sql += "EntityType NVARCHAR(25) NOT NULL,";
            sql += "EntityName NVARCHAR(50) NOT NULL,";
            sql += "TotalNumInvocations INT NOT NULL,";
            // DECIMAL(19) has scale 0, so the execution time in milliseconds is stored as a whole
            // number of up to 19 digits. Fractions are rounded on insert, for example 12.6 becomes
            // 13.
            sql += "TotalExecutionTimeInMS DECIMAL(19) NOT NULL,";
            sql += "StartTime DATETIME NOT NULL,";
            sql += "Input NVARCHAR(MAX) NULL,";
            sql += "CONSTRAINT PK_PerformanceData PRIMARY KEY (PerformanceDataID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Pictures
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Pictures()
        {
            if (DoesTableExist(TableNamesEnum.Pictures.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Pictures + "(";
            sql += "PictureID BIGINT NOT NULL IDENTITY,";
            sql += "LocalComputerName NVARCHAR(255) NULL,";
            sql += "LocalPath NVARCHAR(255) NULL,";
            sql += "UploadedPath NVARCHAR(255) NULL,";
            sql += "PictureSource NVARCHAR(255) NULL,";
            sql += "UseByDate DATETIME NULL,";
            sql += "DateUploaded DATETIME NULL,";
            sql += "CreationDate DATETIME NULL,";
            sql += "LastModificationDate DATETIME NULL,";
            sql += "Title NVARCHAR(50) NULL,";
            // ReUploadNeeded defaults to false, so a new picture row is not marked for re-upload
            // unless the insert says so.
            sql += "ReUploadNeeded BIT NOT NULL DEFAULT 'false',";
            sql += "CONSTRAINT PK_Pictures PRIMARY KEY (PictureID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: ProductPictures
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ProductPictures()
        {
            if (DoesTableExist(TableNamesEnum.ProductPictures.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ProductPictures + "(";
            sql += "ProductID BIGINT NOT NULL,";
            sql += "PictureID BIGINT NOT NULL,";
            // Link table whose whole row is the key: a product and picture pair can be stored
            // once.
            sql += "CONSTRAINT PK_ProductPictures PRIMARY KEY (ProductID, PictureID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Products
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Products()
        {
            if (DoesTableExist(TableNamesEnum.Products.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Products + "(";
            sql += "ProductID BIGINT NOT NULL IDENTITY,";
            sql += "RevisedIntoProductID BIGINT NULL,";
            sql += "RevisedFromProductID BIGINT NULL,";
            sql += "MergedIntoProductID BIGINT NULL,";
            sql += "Title NVARCHAR(255) NOT NULL,";
            sql += "SubTitle NVARCHAR(255) NULL,";
            sql += "ConditionDescription NVARCHAR(MAX) NULL,";
            sql += "LotSize INT NULL,";
            sql += "MeasurementSystem NVARCHAR(10) NULL,";
            sql += "PackageLength DECIMAL(15,2) NULL,";
            sql += "PackageWidth DECIMAL(15,2) NULL,";
            sql += "PackageHeight DECIMAL(15,2) NULL,";
            sql += "WeightMajor DECIMAL(15,2) NULL,";
            sql += "WeightMinor DECIMAL(15,2) NULL,";
            sql += "MetricPackageLength DECIMAL(15,2) NULL,";
            sql += "MetricPackageWidth DECIMAL(15,2) NULL,";
            sql += "MetricPackageHeight DECIMAL(15,2) NULL,";
            sql += "MetricWeightMajor DECIMAL(15,2) NULL,";
            sql += "MetricWeightMinor DECIMAL(15,2) NULL,";
            sql += "UPC NVARCHAR(15) NULL,";
            sql += "ISBN NVARCHAR(15) NULL,";
            sql += "ISBN_13 NVARCHAR(15) NULL,";
            sql += "EAN NVARCHAR(15) NULL,";
            sql += "Brand NVARCHAR(50) NULL,";
            sql += "MPN NVARCHAR(25) NULL,";
            sql += "eBayProductReferenceID NVARCHAR(50) NULL,";
            sql += "eBayProductID NVARCHAR(255) NULL,";
            sql += "eBayProductDetailsURL NVARCHAR(255) NULL,";
            sql += "TrackInventory BIT NOT NULL DEFAULT 'false',";
            sql += "SKU NVARCHAR(50) NULL,";
            sql += "OpeningQty INT NOT NULL DEFAULT 0,";
            sql += "AverageUnitCost DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TotalQtyInwards DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TotalQtySold DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TotalQtySoldAndShipped DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TotalQtyShippedReturned DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TotalQtyInStock DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TotalQtyScheduled DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TotalQtyActive DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TotalQtyToShip DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TotalQtyAvailableToList DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "NumListings INT NOT NULL DEFAULT 0,";
            sql += "InventoryCountsUpdatedOn DATETIME NULL,";
            sql += "IsObsolete BIT NOT NULL DEFAULT 'false',";
            sql += "ConsignorID BIGINT NULL,";
            sql += "ConsignorPolicyID BIGINT NULL,";
            sql += "FolderID BIGINT NULL,";
            sql += "AdTemplateID BIGINT NULL,";
            sql += "CISNameValueGroupID BIGINT NULL,";
            sql += "CFNamesAndValues NVARCHAR(MAX) NULL,";
            sql += "StorageLocationBin NVARCHAR(25) NULL,";
            // ProductID is the identity key. The Revised and Merged ID columns point at other
            // Products rows by value only, with no foreign key.
            sql += "CONSTRAINT PK_Products PRIMARY KEY (ProductID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // These lookup indexes on the three self-referencing ID columns let queries find
                // the products that point at a given product without scanning.
                sql = "CREATE INDEX IDX_Products_RevisedIntoProductID ON [Products] (RevisedIntoProductID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                sql = "CREATE INDEX IDX_Products_RevisedFromProductID ON [Products] (RevisedFromProductID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                sql = "CREATE INDEX IDX_Products_MergedIntoProductID ON [Products] (MergedIntoProductID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // This index on Title serves title searches and sorts. It is not unique, so
                // products may share a title.
                sql = "CREATE INDEX IDX_Products_Title ON [Products] (Title)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: ProductDescription
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ProductsDescription()
        {
            if (DoesTableExist(TableNamesEnum.ProductsDescription.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ProductsDescription + "(";
            sql += "ProductID BIGINT NOT NULL,";
            sql += "Description NVARCHAR(MAX) NULL,";
            // ProductID is the key here too, giving at most one description row per product, kept
            // apart from the Products row.
            sql += "CONSTRAINT PK_ProductsDescription PRIMARY KEY (ProductID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Purchases
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Purchases()
        {
            if (DoesTableExist(TableNamesEnum.Purchases.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Purchases + "(";
            sql += "PurchaseID BIGINT IDENTITY NOT NULL,";
            sql += "SupplierID BIGINT NOT NULL,";
            sql += "PurchaseDate DATETIME NOT NULL,";
            sql += "TotalAmount DECIMAL(15,2) NOT NULL,";
            // InvoiceNbr is VARCHAR rather than NVARCHAR like the other text columns. It therefore
            // stores text only in the database's code page, and characters outside it are
            // replaced.
            sql += "InvoiceNbr VARCHAR(25) NULL,";
            sql += "CONSTRAINT PK_Purchases PRIMARY KEY (PurchaseID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: PurchaseTransactions
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_PurchaseTransactions()
        {
            if (DoesTableExist(TableNamesEnum.PurchaseTransactions.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.PurchaseTransactions + "(";
            sql += "PurchaseID BIGINT NOT NULL,";
            sql += "Sno INT NOT NULL,";
            sql += "ProductID BIGINT NOT NULL,";
            sql += "Quantity INT NOT NULL,";
            sql += "SubTotal DECIMAL(15,2) NOT NULL,";
            // The (PurchaseID, Sno) key numbers the lines inside one purchase. Sno is supplied by
            // the caller, not generated, so the caller has to avoid reusing a number within a
            // purchase.
            sql += "CONSTRAINT PK_PurchaseTransactions PRIMARY KEY (PurchaseID, Sno)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Queue
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Queue()
        {
            if (DoesTableExist(TableNamesEnum.Queue.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Queue + "(";
            sql += "EntryID BIGINT NOT NULL IDENTITY,";
            sql += "RequestCode NVARCHAR(50) NOT NULL,";
            sql += "Priority NVARCHAR(50) NULL,";
            sql += "CreationTime DATETIME NULL,";
            sql += "IsOneTimeOnly BIT NOT NULL DEFAULT 'FALSE',";
            sql += "CurrentStatus NVARCHAR(50) NULL,";
            sql += "CompletionStatus NVARCHAR(50) NULL,";
            sql += "CompletionMessage NVARCHAR(MAX) NULL,";
            sql += "ScheduledTime DATETIME NULL,";
            sql += "StartTime DATETIME NULL,";
            sql += "EndTime DATETIME NULL,";
            sql += "IsUserCreated BIT NULL,";
            sql += "ClientComputerName NVARCHAR(255) NULL,";
            sql += "ServerComputerName NVARCHAR(255) NULL,";
            // RetryCount defaults to 0 only when the insert leaves it out. Because the column is
            // nullable, an explicit NULL is stored as NULL.
            sql += "RetryCount INT NULL DEFAULT 0,";
            sql += "SiteID NVARCHAR(15) NULL,";
            sql += "eBayUserID NVARCHAR(50) NULL,";
            sql += "CategoryID NVARCHAR(10) NULL,";
            sql += "eBayItemID NVARCHAR(20) NULL,";
            sql += "TransactionID NVARCHAR(20) NULL,";
            sql += "OrderLineItemID NVARCHAR(50) NULL,";
            sql += "OrderID NVARCHAR(50) NULL,";
            sql += "ItemID BIGINT NULL,";
            sql += "RuleID BIGINT NULL,";
            sql += "ProductID BIGINT NULL,";
            sql += "StartDate_01 DATETIME NULL,";
            sql += "EndDate_01 DATETIME NULL,";
            sql += "StartDate_02 DATETIME NULL,";
            sql += "EndDate_02 DATETIME NULL,";
            // EntryID, the identity, is the only key, so the same request can be queued any number
            // of times.
            sql += "CONSTRAINT PK_Queue PRIMARY KEY (EntryID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Settings
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Settings()
        {
            if (DoesTableExist(TableNamesEnum.Settings.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Settings + "(";
            sql += "SettingID INT NOT NULL IDENTITY,";
            sql += "SettingName NVARCHAR(50) NOT NULL,";
            sql += "SettingValue NVARCHAR(MAX) NOT NULL,";
            sql += "SiteID NVARCHAR(15) NULL,";
            sql += "CONSTRAINT PK_Settings PRIMARY KEY (SettingID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }

            // This index statement opens a second connection rather than reusing the first. SiteID
            // is nullable, and a SQL Server unique index treats NULLs as equal, so only one row
            // per SettingName may have no SiteID.
            sql = "CREATE UNIQUE INDEX UIDX_Settings_1 ON [" + TableNamesEnum.Settings + "] (SettingName, SiteID)";
            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: ShippingServiceOptions
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ShippingServiceOptions()
        {
            if (DoesTableExist(TableNamesEnum.ShippingServiceOptions.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ShippingServiceOptions + "(";
            sql += "ShippingServiceOptionID BIGINT NOT NULL IDENTITY,";
            sql += "IsDomestic BIT NULL,";
            sql += "ExpeditedService BIT NULL,";
            sql += "FreeShipping BIT NULL,";
            sql += "ShippingInsuranceCost DECIMAL(15,2) NULL,";
            sql += "ShippingService NVARCHAR(255) NULL,";
            sql += "ShippingServiceAdditionalCost DECIMAL(15,2) NULL,";
            sql += "ShippingServiceCost DECIMAL(15,2) NULL,";
            sql += "ShippingServicePriority INT NULL,";
            sql += "ShippingSurcharge DECIMAL(15,2) NULL,";
            sql += "ShippingTimeMax INT NULL,";
            sql += "ShippingTimeMin INT NULL,";
            sql += "ShipToLocation NVARCHAR(255) NULL,";
            // Options are keyed only by their identity. Nothing here ties an option row to a
            // listing or profile.
            sql += "CONSTRAINT PK_ShippingServiceOptions PRIMARY KEY (ShippingServiceOptionID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: StorageLocations
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_StorageLocations()
        {
            if (DoesTableExist(TableNamesEnum.StorageLocations.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.StorageLocations + "(";
            sql += "LocationID BIGINT NOT NULL IDENTITY,";
            sql += "LocationName NVARCHAR(255) NOT NULL,";
            sql += "Country NVARCHAR(25) NOT NULL,";
            sql += "PostalCode NVARCHAR(25) NULL,";
            sql += "Location NVARCHAR(100) NULL,";
            sql += "CONSTRAINT PK_StorageLocations PRIMARY KEY (LocationID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // LocationName must be unique across all storage locations.
                sql = "CREATE UNIQUE INDEX UIDX_SL_LocationName ON [" + TableNamesEnum.StorageLocations + "] (LocationName)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // A second uniqueness rule: no two locations may share country, postal code and
                // location text. NULLs count as equal in a SQL Server unique index, so two rows
                // with the same country and both optional parts NULL collide.
                sql = "CREATE UNIQUE INDEX UIDX_SL_Country_PC_Loation ON [" + TableNamesEnum.StorageLocations + "] (Country, PostalCode, Location)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: StoreCategories
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_StoreCategories()
        {
            if (DoesTableExist(TableNamesEnum.StoreCategories.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.StoreCategories + "(";
            sql += "eBayUserID NVARCHAR(50) NOT NULL,";
            sql += "CategoryID BIGINT NOT NULL,";
            sql += "Name NVARCHAR(255) NULL,";
            // ORDER is a reserved word, so the column is bracketed. Queries that name it must
            // bracket it the same way.
            sql += "[Order] INT NULL,";
            sql += "ParentCategoryID BIGINT NULL,";
            // Store categories are keyed per user, so the same CategoryID may exist under
            // different users.
            sql += "CONSTRAINT PK_StoreCategories PRIMARY KEY (eBayUserID, CategoryID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Suppliers
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Suppliers()
        {
            if (DoesTableExist(TableNamesEnum.Suppliers.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Suppliers + "(";
            sql += "SupplierID BIGINT IDENTITY NOT NULL,";
            sql += "SupplierName NVARCHAR(100) NOT NULL,";
            sql += "ContactName NVARCHAR(100) NULL,";
            sql += "AddressLine1 NVARCHAR(100) NULL,";
            sql += "AddressLine2 NVARCHAR(100) NULL,";
            sql += "AddressLine3 NVARCHAR(100) NULL,";
            sql += "City NVARCHAR(100) NULL,";
            sql += "State NVARCHAR(100) NULL,";
            sql += "ZipCode NVARCHAR(100) NULL,";
            sql += "Country NVARCHAR(100) NULL,";
            sql += "Tel01 NVARCHAR(100) NULL,";
            sql += "Tel02 NVARCHAR(100) NULL,";
            sql += "Email01 NVARCHAR(100) NULL,";
            sql += "Email02 NVARCHAR(100) NULL,";
            sql += "WebPage NVARCHAR(100) NULL,";
            sql += "BTSupplierID BIGINT NULL,";
            sql += "Notes NVARCHAR(MAX) NULL,";
            sql += "CFNamesAndValues NVARCHAR(MAX) NULL,";
            // SupplierID, the identity, is the only key. SupplierName is required but may repeat.
            sql += "CONSTRAINT PK_Suppliers PRIMARY KEY (SupplierID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Transactions
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Transactions()
        {
            if (DoesTableExist(TableNamesEnum.Transactions.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Transactions + "(";
            sql += "OrderLineItemID NVARCHAR(50) NOT NULL,";
            sql += "ItemID NVARCHAR(25) NOT NULL,";
            sql += "TransactionID NVARCHAR(25) NOT NULL,";
            sql += "OrderID NVARCHAR(50) NULL,";
            sql += "ActualHandlingCost DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "ActualShippingCost DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "AdjustmentAmount DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "AmountPaid DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "BestOfferSale BIT NULL,";
            sql += "BuyerCheckoutMessage NVARCHAR(MAX) NULL,";
            sql += "BuyerGuaranteePrice DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "BuyerPaidStatus NVARCHAR(50) NULL,";
            sql += "ConvertedAdjustmentAmount DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "ConvertedAmountPaid DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "ConvertedTransactionPrice DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "CreatedDate DATETIME NULL,";
            sql += "DepositType NVARCHAR(50) NULL,";
            sql += "FeedbackLeft BIT NOT NULL DEFAULT 'false',";
            sql += "FeedbackLeft_CommentText NVARCHAR(MAX) NULL,";
            sql += "FeedbackLeft_CommentType NVARCHAR(50) NULL,";
            sql += "FeedbackReceived INT NOT NULL DEFAULT 0,";
            sql += "FeedbackReceived_CommentText NVARCHAR(MAX) NULL,";
            sql += "FeedbackReceived_CommentType NVARCHAR(50) NULL,";
            sql += "TotaleBayFees DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "FinalValueFee DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "IntangibleItem BIT NULL,";
            sql += "InvoiceSentTime DATETIME NULL,";
            sql += "IsMultiLegShipping BIT NULL,";
            sql += "LCRP_ProStoresStoreName NVARCHAR(255) NULL,";
            sql += "LCRP_SellerThirdPartyUsername NVARCHAR(255) NULL,";
            sql += "PaisaPayID NVARCHAR(50) NULL,";
            sql += "PayPalEmailAddress NVARCHAR(255) NULL,";
            sql += "Platform NVARCHAR(50) NULL,";
            sql += "QuantityPurchased INT NULL,";
            sql += "RefundAmount DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "SellerContactBuyerByEmail BIT NULL,";
            sql += "SellerPaidStatus NVARCHAR(50) NULL,";
            sql += "ShipmentTrackingDetails NVARCHAR(1024) NULL,";
            sql += "Status_BuyerSelectedShipping BIT NULL,";
            sql += "Status_CheckoutStatus NVARCHAR(50) NULL,";
            sql += "Status_CompleteStatus NVARCHAR(50) NULL,";
            sql += "Status_eBayPaymentStatus NVARCHAR(50) NULL,";
            sql += "Status_IntegratedMerchantCreditCardEnabled BIT NULL,";
            sql += "Status_LastTimeModified DATETIME NULL,";
            sql += "Status_PaymentHoldStatus NVARCHAR(50) NULL,";
            sql += "Status_PaymentMethodUsed NVARCHAR(50) NULL,";
            sql += "Taxes_TotalTaxAmount DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TotalPrice DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TotalTransactionPrice DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TransactionPrice DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "TransactionSiteID NVARCHAR(15) NULL,";
            sql += "UnpaidItem_Status NVARCHAR(50) NULL,";
            sql += "UnpaidItem_Type NVARCHAR(50) NULL,";
            sql += "Variation_Quantity INT NULL,";
            sql += "Variation_SKU NVARCHAR(255) NULL,";
            sql += "Variation_StartPrice DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "Variation_UnitCost DECIMAL(15,2) NULL,";
            sql += "Variation_UnitsAvailable INT NULL,";
            sql += "BTSaleID BIGINT NULL,";
            sql += "BuyerEmailAddress NVARCHAR(255) NULL,";
            sql += "ConsignorID BIGINT NULL,";
            sql += "ConsignorPolicyID BIGINT NULL,";
            sql += "ConsignorCommission DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "AmountPayableToConsignor DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "DisputeID NVARCHAR(25) NULL,";
            sql += "IsConsignorPaid BIT NULL,";
            sql += "Notes NVARCHAR(MAX) NULL,";
            sql += "InsuranceCost DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "InsuranceValue DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "ItemCost DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "ShippingCost DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "PaypalFees DECIMAL(15,2) NOT NULL DEFAULT 0,";
            sql += "AdjustmentCost DECIMAL(15,2) NOT NULL DEFAULT 0,";
            // The exchange rates are FLOAT rather than DECIMAL and default to 1, so rows inserted
            // without a rate get 1.
            sql += "ExchangeRate FLOAT NOT NULL DEFAULT 1,";
            sql += "ExchangeRate2 FLOAT NOT NULL DEFAULT 1,";
            sql += "SaleStatus NVARCHAR(50) NULL,";
            sql += "FolderID BIGINT NULL,";
            sql += "CFNamesAndValues NVARCHAR(MAX) NULL,";
            // OrderLineItemID alone is the key. OrderID is nullable, so a line item can exist
            // before it is attached to an order.
            sql += "CONSTRAINT PK_Transactions PRIMARY KEY (OrderLineItemID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // A second uniqueness rule next to the key: an (ItemID, TransactionID) pair may
                // appear on only one line item.
                sql = "CREATE UNIQUE INDEX UIDX_Transactions_ItemID_TransID ON [" + TableNamesEnum.Transactions + "] (ItemID, TransactionID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // BTSaleID, OrderID and ConsignorID each get a plain lookup index. None of them is
                // unique, so many line items may share an order or a consignor.
                sql = "CREATE INDEX IDX_Transactions_BTSaleID ON [" + TableNamesEnum.Transactions + "] (BTSaleID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                sql = "CREATE INDEX IDX_Transactions_OrderID ON [" + TableNamesEnum.Transactions + "] (OrderID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                sql = "CREATE INDEX IDX_Transactions_ConsignorID ON [" + TableNamesEnum.Transactions + "] (ConsignorID)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: PropertyNameAndValueGroups
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_PropertyNameAndValueGroups()
        {
            if (DoesTableExist(TableNamesEnum.PropertyNameAndValueGroups.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.PropertyNameAndValueGroups + "(";
            sql += "NameValueGroupID BIGINT NOT NULL IDENTITY,";
            sql += "GroupTitle NVARCHAR(255) NOT NULL,";
            sql += "GroupType NVARCHAR(15) NOT NULL,";
            sql += "BTCISPresetID INT NULL,";
            sql += "CONSTRAINT PK_PropertyNameAndValueGroups PRIMARY KEY (NameValueGroupID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // Group titles are unique within a GroupType, so the same title can be reused for
                // a different type.
                sql = "CREATE UNIQUE INDEX UIDX_PNVG_GT_GT ON [" + TableNamesEnum.PropertyNameAndValueGroups + "] (GroupType, GroupTitle)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: PropertyNamesAndValues
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_PropertyNamesAndValues()
        {
            if (DoesTableExist(TableNamesEnum.PropertyNamesAndValues.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.PropertyNamesAndValues + "(";
            sql += "NameValueID BIGINT NOT NULL IDENTITY,";
            sql += "NameValueGroupID BIGINT NOT NULL,";
            sql += "PropertyName NVARCHAR(255) NOT NULL,";
            sql += "PropertyValue NVARCHAR(255) NOT NULL,";
            sql += "Title NVARCHAR(255) NOT NULL,";
            sql += "DataType NVARCHAR(15) NOT NULL,";
            sql += "CONSTRAINT PK_PropertyNamesAndValues PRIMARY KEY (NameValueID)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();

                // Within one group each PropertyName appears once. PropertyValue, Title and
                // DataType may repeat.
                sql = "CREATE UNIQUE INDEX UIDX_PNV_GID_Name ON [" + TableNamesEnum.PropertyNamesAndValues + "] (NameValueGroupID, PropertyName)";
                cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }
        /// <summary>
        /// Creates Table: Users
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Users()
        {
            if (DoesTableExist(TableNamesEnum.Users.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Users + "(";
            sql += "UserName NVARCHAR(12) NOT NULL,";
            sql += "Password NVARCHAR(20) NOT NULL,";
            sql += "EmailAddress NVARCHAR(255) NULL,";
            sql += "IsAdmin BIT NOT NULL,";
            sql += "IsDisabled BIT NOT NULL,";
            sql += "Permissions BIGINT NOT NULL DEFAULT 0,";
            sql += "DefaultSiteID NVARCHAR(15) NULL,";
            sql += "CreationDateTime DATETIME NULL,";
            sql += "LastLoginDateTime DATETIME NULL,";
            // UserName is the key and limited to 12 characters. Views.CreatedBy uses the same
            // NVARCHAR(12) size.
            sql += "CONSTRAINT PK_Users PRIMARY KEY (UserName)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: ViewColumns
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_ViewColumns()
        {
            if (DoesTableExist(TableNamesEnum.ViewColumns.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.ViewColumns + "(";
            sql += "ViewType NVARCHAR(15) NOT NULL,";
            sql += "ViewName NVARCHAR(50) NOT NULL,";
            sql += "TableName NVARCHAR(100) NOT NULL,";
            sql += "ColumnName NVARCHAR(100) NOT NULL,";
            sql += "DisplayIndex INT NULL,";
            // This is a four-part key. ViewType and ViewName match the key of Views, but no
            // foreign key links the two tables.
            sql += "CONSTRAINT PK_ViewColumns PRIMARY KEY (ViewType, ViewName, TableName, ColumnName)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>
        /// Creates Table: Views
        /// </summary>
        /// <returns></returns>
        public bool CreateTable_Views()
        {
            if (DoesTableExist(TableNamesEnum.Views.ToString()))
                return true;

            #region create SQL statement

            string sql = "CREATE TABLE " + TableNamesEnum.Views + "(";
            sql += "ViewType NVARCHAR(15) NOT NULL,";
            sql += "ViewName NVARCHAR(50) NOT NULL,";
            sql += "IsSystem BIT NOT NULL,";
            sql += "IsPublic BIT NOT NULL,";
            sql += "CreatedBy NVARCHAR(12) NOT NULL,";
            // Views are unique per type and name, so the same view name can exist for different
            // view types.
            sql += "CONSTRAINT PK_Views PRIMARY KEY (ViewType, ViewName)";
            sql += ")";

            #endregion // create SQL statement

            using (SqlConnection cn = (SqlConnection)GetConnection())
            {
                var cmd = new SqlCommand(sql, cn);
                cmd.ExecuteNonQuery();
            }
            return true;
        }
        #endregion //CreateTable functions

        /// <summary>
        /// SQLServerDatabaseManagerType
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="instanceName"></param>
        /// <param name="databaseName"></param>
        /// <param name="isNTAuthentication"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public SQLServerDatabaseManagerType(string serverName, string instanceName, 
                string databaseName = null, bool isNTAuthentication = true, string userName = null, string password = null)
        {
            // Settings are stored as given. Nothing is checked against the server until the first
            // connection is opened.
            _serverName = serverName;
            _instanceName = instanceName;
            _databaseName = databaseName;
            _isNTAuthentication = isNTAuthentication;
            _userName = userName;
            _password = password;

            // The connection string is built once here and cached. Changing the database later
            // requires rebuilding it, which SwitchDatabase does.
            _connectionString = this.BuildConnectionString(_databaseName);

            // The logger comes from a static on BaseViewModel at construction time, so every later
            // log call from this instance goes to whatever object that static held at that moment.
            LogManager = Main.ViewModel.BaseViewModel.LogManager;
        }

        #region utility functions

        /// <summary>
        /// Escapes a name for use inside square brackets.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private static string EscapeIdentifier(string name)
        {
            // Doubling each ']' keeps a name inside [ ... ] from closing the bracket early. For
            // example 'a]b' becomes 'a]]b', which SQL Server reads as the name a]b. A null name
            // passes through as null.
            return name == null ? null : name.Replace("]", "]]");
        }

        /// <summary>
        /// Escapes a value for use inside single quotes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private static string EscapeLiteral(string value)
        {
            // Doubling each single quote keeps the value inside one string literal. For example
            // it's becomes it''s within '...'. A null value passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// BuildConnectionString
        /// </summary>
        /// <param name="dbName"></param>
        /// <returns></returns>
        private string BuildConnectionString(string dbName=null)
        {
            string dataSource = _serverName;
            // A blank or whitespace-only instance name is treated as no instance, so the data
            // source is the server name alone.
            if (!string.IsNullOrWhiteSpace(_instanceName))
            {
                dataSource += @"\" + _instanceName.Trim();
            }

            // SqlConnectionStringBuilder quotes each value as needed, so a semicolon or quote in a
            // password or name does not split the string into extra keywords.
            var connectionBuilder = new SqlConnectionStringBuilder();
            connectionBuilder.DataSource = dataSource;
            connectionBuilder.InitialCatalog = dbName;
            // Integrated security and a SQL login are used one at a time: UserID and Password are
            // set only when Windows authentication is off.
            connectionBuilder.IntegratedSecurity = _isNTAuthentication;
            if (!_isNTAuthentication)
            {
                connectionBuilder.UserID = _userName;
                connectionBuilder.Password = _password;
            }

            return connectionBuilder.ConnectionString;
        }

        /// <summary>
        /// Creates a database with the name specified.
        /// </summary>
        /// <param name="databaseName">The database name.</param>
        /// <returns></returns>
        public override bool CreateDatabase(string databaseName)
        {
            bool result = false;

            // The database name is bracketed and escaped, so names with spaces or ']' produce
            // valid SQL. The statement runs on a connection to master.
            string sql = "CREATE DATABASE [" + EscapeIdentifier(databaseName) + "]";
            using (var conn = (SqlConnection)GetConnection(MASTER))
            {
                var cmd = new SqlCommand(sql, conn);
                try
                {
                    cmd.ExecuteNonQuery();
                    result = true;
                }
                catch (SqlException ex)
                {
                    // Every SqlException is logged at debug level before its message is examined.
                    LogManager.LogDebug("Create database caused exception: " + ex.Message);
                    // Only an "already exists" message leads to the attach attempt. Any other
                    // SqlException is rethrown to the caller, and exceptions of other types are
                    // not caught here at all.
                    if (!ex.Message.Contains("already exists"))
                    {
                        throw;
                    }

                    // The data files are looked for in the folder that holds master's primary data
                    // file. Their names are fixed and do not depend on databaseName.
                    string dbPath = GetDefaultDatabasePath();

                    string mdfPath = dbPath + "WonderLister.mdf";
                    string ldfPath = dbPath + "WonderLister_Log.ldf";

                    // The original CREATE DATABASE text is extended into an attach, for example
                    // CREATE DATABASE [Shop] ON (FILENAME = N'C:\Data\<fixed>.mdf'), (FILENAME =
                    // N'C:\Data\<fixed>_Log.ldf') FOR ATTACH.
                    sql = sql + " ON (FILENAME = N'" + EscapeLiteral(mdfPath) + "'),  (FILENAME = N'" + EscapeLiteral(ldfPath) + "') FOR ATTACH";
                    try
                    {
                        LogManager.LogDebug("Trying attach database command: " + sql);
                        cmd = new SqlCommand(sql, conn);
                        cmd.ExecuteNonQuery();
                        result = true;
                    }
                    catch (Exception attchEx)
                    {
                        LogManager.LogDebug("Attach database caused exception: " + attchEx.Message);
                        // Unable to attach, so return false
                    }
                }
            }
            // True after a plain create or a successful attach. False only when the create said
            // the database already exists and the attach also failed.
            return result;
        }

        /// <summary>
        /// Gets the default database path.
        /// </summary>
        /// <returns></returns>
        private string GetDefaultDatabasePath()
        {
            string result = null;
            // database_id 1 and file_id 1 select master's primary data file. The query keeps the
            // text up to the file name; for example 'C:\Data\master.mdf' has 'master.mdf' at
            // position 9, so SUBSTRING(..., 1, 8) returns 'C:\Data\' with its trailing backslash.
            string sql = "SELECT SUBSTRING(physical_name, 1, CHARINDEX(N'master.mdf', LOWER(physical_name)) - 1) FROM master.sys.master_files WHERE database_id = 1 AND file_id = 1";
            using (var conn = (SqlConnection)GetConnection(MASTER))
            {
                var cmd = new SqlCommand(sql, conn);
                try
                {
                    // Null comes back when no row is found and also when SQL raises an error,
                    // which the empty catch absorbs. A physical name without 'master.mdf' gives
                    // CHARINDEX 0, which makes the SUBSTRING length -1 and the statement fail.
                    result = (string)cmd.ExecuteScalar();
                }
                catch (SqlException) { } //Do nothing
            }
            return result;
        }

        /// <summary>
        /// Drops the database with the name specified.
        /// </summary>
        /// <param name="databaseName">The database name.</param>
        /// <returns></returns>
        public bool DropDatabase(string databaseName)
        {
            // Runs on a connection to master, because a database cannot be dropped while the
            // issuing connection is using it.
            string sql = "DROP DATABASE [" + EscapeIdentifier(databaseName) + "]";
            using (var conn = (SqlConnection)GetConnection(MASTER))
            {
                var cmd = new SqlCommand(sql, conn);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException sqlEx)
                {
                    // Only SqlExceptions whose message contains "already exists" are absorbed.
                    // Every other SqlException is rethrown, so a return of true means the
                    // statement ran or its error was absorbed.
                    if (!sqlEx.Message.Contains("already exists"))
                    {
                        throw;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// gets the list of names of databases on the server
        /// </summary>
        /// <returns>list of names of all of the databases on the server</returns>
        public override string[] GetListOfDatabaseNames()
        {
            string[] result = null;
            DataTable dt1 = null;
            using (var conn = (SqlConnection)GetConnection(MASTER))
            {
                // GetSchema("Databases") returns one row per database on the server, with the name
                // in the database_name column.
                dt1 = conn.GetSchema("Databases");
            }
            // The method returns null, not an empty array, when the schema call yields no rows, so
            // callers that loop over the result have to allow for null.
            if (dt1!=null && dt1.Rows.Count > 0)
            {
                int ctr = 0;
                result = new string[dt1.Rows.Count];
                foreach (DataRow row in dt1.Rows)
                {
                    // The cast to string assumes every database_name value is non-null text.
                    result[ctr++] = (string)row["database_name"];
                }
            }
            return result;
        }

        /// <summary>
        /// gets the list of names of tables in current database
        /// </summary>
        /// <returns>list of names of all of the tables in current database</returns>
        public string[] GetListOfTableNames()
        {
            string[] result = null;
            DataTable dt1 = null;
            using (var conn = (SqlConnection)GetConnection())
            {
                // The restriction array filters on catalog and schema only: _databaseName and
                // "dbo". Table name and type are left open, so views in dbo are listed alongside
                // tables.
                dt1 = conn.GetSchema("Tables", new[] { _databaseName, "dbo" });
            }
            // Like GetListOfDatabaseNames, this returns null rather than an empty array when
            // nothing is found.
            if (dt1 != null && dt1.Rows.Count > 0)
            {
                int ctr = 0;
                result = new string[dt1.Rows.Count];
                foreach (DataRow row in dt1.Rows)
                {
                    result[ctr++] = (string)row["TABLE_NAME"];
                }
            }
            return result;
        }

        /// <summary>
        /// Does the database exist?
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns></returns>
        public override bool DoesDatabaseExist(string databaseName)
        {
            bool result = false;

            // The full database list is fetched on each call, and the names are compared ignoring
            // case under the current culture, so 'Shop' matches 'SHOP'.
            string[] dbNames = this.GetListOfDatabaseNames();
            foreach (string dbName in dbNames)
            {
                if (databaseName.Equals(dbName, StringComparison.CurrentCultureIgnoreCase))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// DoesTableExist
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public override bool DoesTableExist(string tableName)
        {
            bool result = false;

            // Each call re-reads the whole dbo table list of _databaseName over a new connection.
            // A null or empty list simply means no match.
            string[] tableNames = this.GetListOfTableNames();
            if (tableNames != null && tableNames.Length > 0)
            {
                foreach (string name in tableNames)
                {
                    // The comparison ignores case, matching how SQL Server's default collations
                    // treat identifiers, so 'listing' finds 'Listing'.
                    if (tableName.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Switches to the database specified.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns></returns>
        public override bool SwitchDatabase(string databaseName)
        {
            // Nothing is checked against the server here. The name is accepted as given, and a bad
            // name only shows up when a later GetConnection tries to open that catalog.
            _databaseName = databaseName;
            _connectionString = BuildConnectionString(databaseName);

            // The return value is always true, since no step here can fail other than by throwing.
            LogManager.LogDebug("Switching database to: " + databaseName);

            return true;
        }

        /// <summary>
        /// Truncates the table.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <returns>
        /// number of rows changed
        /// </returns>
        public override int TruncateTable(string tableName)
        {
            // The table name is concatenated without brackets or escaping, so it must already be a
            // plain identifier such as a TableNamesEnum name.
            string sql = "TRUNCATE TABLE " + tableName;
            // Parameters, connection and transaction are all passed as null; the row count comes
            // straight from ExecuteSQL.
            var rowsChanged = this.ExecuteSQL(sql, null, null, null);
            return rowsChanged;
        }

        /// <summary>
        /// Updates the data source with the data table passed
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="dataTable">The data table.</param>
        /// <returns>
        /// number of rows changed
        /// </returns>
        public int UpdateUsingDataTable(string tableName, DataTable dataTable)
        {
            int result = 0;

            // SELECT * gives the command builder the table's column metadata, from which it
            // derives the INSERT, UPDATE and DELETE statements. UPDATE and DELETE can be generated
            // only when the table has a primary key or unique column.
            string sql = "SELECT * FROM " + tableName;
            using (var connection = (SqlConnection)GetConnection())
            {
                var dataAdapter = new SqlDataAdapter(sql, connection);
                // The builder is never read again, but constructing it attaches it to dataAdapter.
                // That attachment is what supplies the generated commands when Update runs.
                var commandBuilder = new SqlCommandBuilder(dataAdapter);
                // Each row is applied according to its RowState (Added, Modified or Deleted), and
                // the count of rows changed is returned. Unchanged rows are skipped and add
                // nothing to the count.
                result = dataAdapter.Update(dataTable);
            }

            return result;
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <returns></returns>
        public override DbConnection GetConnection(bool retry = true)
        {
            // A null name makes the overload below use the cached connection string of the current
            // database.
            return this.GetConnection(null, retry);
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <param name="retry">if set to <c>true</c> [retry].</param>
        /// <returns></returns>
        public override DbConnection GetConnection(string databaseName, bool retry = true)
        {
            // A blank name reuses the cached string. Any other name builds a fresh string for that
            // catalog with the same server and login, which is how MASTER connections are made.
            string connectionString = string.IsNullOrWhiteSpace(databaseName) ? _connectionString : this.BuildConnectionString(databaseName);
            // With retry true, the loop runs while ctr is 0 through 3, which means up to four
            // attempts. With retry false, retryCount becomes 0 and only one attempt is made.
            int retryCount = 3;
            var ctr = 0;
            if (!retry)
                retryCount = 0;
            SqlConnection result = null;
            // The loop stops at the first connection that opens. After four failures it stops with
            // result still null.
            while (ctr <= retryCount && result == null)
            {
                ctr++;
                try
                {
                    result = new SqlConnection(connectionString);
                    // A newly constructed SqlConnection is always closed, so this check always
                    // leads to Open.
                    if (result.State != ConnectionState.Open)
                    {
                        result.Open();
                    }
                }
                catch (Exception ex)
                {
                    // Clearing result keeps the loop condition true, so the next attempt starts
                    // with a fresh SqlConnection.
                    result = null;
                    // Connection failures are logged only when the main window view model's
                    // singleton is not in setup mode.
                    if (!Main.ViewModel.MainWindowViewModel.Instance.InSetupMode)
                    {
                        LogManager.LogException(ex);
                    }
                    //We will retry 3 times, but every time, we will pause for a few seconds
                    //This is to cover situation where, for example user has switched network
                    Thread.Sleep(2000);
                }
            }
            // The caller receives an opened connection, or null after every attempt failed; each
            // failure also cost a two-second pause, including the last one.
            return result;
        }

        /// <summary>
        /// Gets the db command.
        /// </summary>
        /// <returns></returns>
        public override DbCommand GetDbCommand(string sql, DbConnection conn)
        {
            // CommandTimeout is measured in seconds: 300 allows five minutes, against the ADO.NET
            // default of 30. The cast throws InvalidCastException for a connection that is not a
            // SqlConnection.
            return new SqlCommand(sql, (SqlConnection)conn) { CommandTimeout = 300 };
        }

        /// <summary>
        /// Gets the db data adapter.
        /// </summary>
        /// <param name="cmd">The CMD.</param>
        /// <returns></returns>
        public override DbDataAdapter GetDbDataAdapter(DbCommand cmd)
        {
            // The cast requires a SqlCommand. The adapter uses that command as its SelectCommand.
            return new SqlDataAdapter((SqlCommand)cmd);
        }

        /// <summary>
        /// Gets the command builder.
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        /// <returns></returns>
        public override DbCommandBuilder GetCommandBuilder(DbDataAdapter adapter)
        {
            // Constructing the builder attaches it to the adapter, which then receives the
            // generated insert, update and delete commands during Update.
            return new SqlCommandBuilder((SqlDataAdapter)adapter);
        }

        /// <summary>
        /// Sets the row updated event handler.
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        /// <param name="OnRowUpdated">The on row updated.</param>
        public override void SetRowUpdatedEventHandler(DbDataAdapter adapter, Action<object, System.Data.Common.RowUpdatedEventArgs> OnRowUpdated)
        {
            // The as-cast gives null for an adapter that is not a SqlDataAdapter, and the next
            // line then throws NullReferenceException.
            SqlDataAdapter adp = adapter as SqlDataAdapter;
            // Wraps the Action in SqlClient's own delegate type. Contravariance lets an Action
            // that takes the base RowUpdatedEventArgs handle SqlRowUpdatedEventArgs.
            adp.RowUpdated += new System.Data.SqlClient.SqlRowUpdatedEventHandler(OnRowUpdated);
        }

        /// <summary>
        /// Removes the row updated event handler.
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        /// <param name="OnRowUpdated">The on row updated.</param>
        public override void RemoveRowUpdatedEventHandler(DbDataAdapter adapter, Action<object, System.Data.Common.RowUpdatedEventArgs> OnRowUpdated)
        {
            SqlDataAdapter adp = adapter as SqlDataAdapter;
            // Removal works because a new wrapper around the same Action instance compares equal
            // to the one that was added. A different Action instance with the same body removes
            // nothing.
            adp.RowUpdated -= new System.Data.SqlClient.SqlRowUpdatedEventHandler(OnRowUpdated);
        }

        /// <summary>
        /// Gets an array of parameters.
        /// </summary>
        /// <param name="numParameters">The number of parameters needed.</param>
        /// <returns></returns>
        public override DbParameter[] GetDbParameters(int numParameters)
        {
            // A count of 0 yields an empty array. Each slot is filled by the loop below before the
            // array is returned.
            SqlParameter[] sqlParams = new SqlParameter[numParameters];
            for (int i = 0; i < numParameters; i++)
            {
                sqlParams[i] = new SqlParameter();
                // Names are 1-based: a count of 3 gives @p1, @p2 and @p3, so the SQL text must use
                // the same numbering.
                sqlParams[i].ParameterName = "@p" + (i + 1);
                sqlParams[i].IsNullable = true;
                // Every parameter starts as DBNull and nullable, so one that the caller never sets
                // sends NULL to the server.
                sqlParams[i].Value = System.DBNull.Value;
            }
            return sqlParams;
        }

        /// <summary>
        /// DropTable
        /// </summary>
        /// <param name="tableName"></param>
        public override void DropTable(string tableName)
        {
            // The name is not bracketed, so a name that needs brackets must already contain them.
            string sql = "DROP TABLE " + tableName;
            try
            {
                this.ExecuteSQL(sql, null, null, null);
            }
            catch (Exception ex)
            {
                // Only errors whose message includes "does not exist" are ignored; every other
                // failure propagates to the caller.
                if (!ex.Message.Contains("does not exist"))
                    throw;
            }
        }

        /// <summary>
        /// Gets the last been inserted with a single insert statement.  This requires that identity column is number.
        /// </summary>
        /// <param name="dbConnection">The database connection.</param>
        /// <param name="dbTransaction">The database transaction.</param>
        /// <returns></returns>
        public override long GetIdentityValue(DbConnection dbConnection, DbTransaction dbTransaction)
        {
            // @@IDENTITY is per session and holds the last identity value produced in any table or
            // scope of that session, including by triggers. It must run on the same connection and
            // transaction as the INSERT, which is why both are parameters.
            string sql = @"SELECT @@IDENTITY";

            DataTable dt = this.ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
            // The single cell is read as Int64. When the session has produced no identity value
            // the cell is NULL, and Convert.ToInt64 then throws InvalidCastException.
            return Convert.ToInt64(dt.Rows[0][0]);
        }

        /// <summary>
        /// BackupDatabase
        /// </summary>
        /// <param name="backupFileFullPath"></param>
        public override void BackupDatabase(string backupFileFullPath, out string errorMessage)
        {
            // Errors are reported only through errorMessage. It starts empty and stays empty on
            // success; any exception inside the try, including failures while creating the folder,
            // is turned into its message.
            errorMessage = string.Empty;
            try
            {
                if (string.IsNullOrWhiteSpace(backupFileFullPath))
                {
                    // With no path given, the backup goes to a DbBackups folder under the
                    // machine-wide application data folder, which is created if missing.
                    var localApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    var folder = Path.Combine(localApplicationData, @"WonderLister\DbBackups\");
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    // The file name follows Backup_yyyy_MM_dd_HH_mm_ss.bak from local time, so
                    // backups made in different seconds get different names.
                    string backupFileName = "Backup_" + $"{DateTime.Now:yyyy_MM_dd_HH_mm_ss}" + ".bak";

                    // The folder string ends with a backslash, so plain concatenation yields a
                    // valid full path.
                    backupFileFullPath = folder + backupFileName;
                }

                // WITH FORMAT writes a new media header, overwriting any backup sets already in
                // the file. The SQL Server service opens the path, so it is resolved on the
                // server's machine.
                string sql = "BACKUP DATABASE [" + EscapeIdentifier(_databaseName) + "] TO DISK='" + EscapeLiteral(backupFileFullPath) + "' WITH FORMAT";
                ExecuteSQL(sql, null, null, null);
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
        }

        /// <summary>
        /// RestoreDatabase
        /// </summary>
        /// <param name="backupFileName"></param>
        public override bool RestoreDatabase(string backupFileName, Main.ViewModel.BaseViewModel owner = null)
        {
            // owner is optional. Every status update below checks it for null, so a null owner
            // runs the restore without any messages.
            if (owner != null)
            {
                owner.Message = new InfoMessageType("Preparing to restoring database. Please stand by...");
            }

            // The restore always targets the current database, _databaseName, regardless of which
            // database the backup file came from.
            string databaseName = _databaseName;
            string dbInBracket = "[" + EscapeIdentifier(_databaseName) + "]";
            string sql;
            DataTable dt;


            Thread tProgress = null;
            // Every statement in the restore runs over master connections, because a database
            // cannot be restored while the issuing connection is using it.
            string connectionNameForRestore = MASTER;
            Exception ex = null;
            try
            {
                #region put database in single user mode
                try
                {
                    if (owner != null)
                    {
                        owner.Message = new InfoMessageType("Putting database in Single User mode. Please stand by...");
                    }

                    // SINGLE_USER WITH ROLLBACK IMMEDIATE rolls back the open transactions of
                    // other sessions and disconnects them, so the restore can get exclusive use.
                    // Errors here, for example when the database does not exist yet, are ignored.
                    sql = "ALTER DATABASE " + dbInBracket + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE;";
                    ExecuteSQL(sql, null, null, null, databaseName: connectionNameForRestore);
                }
                catch (Exception) { } // We will not process this error
                #endregion put database in single user mode

                #region get header info from backup file

                if (owner != null)
                {
                    owner.Message = new InfoMessageType("Restoring headers from backup file. Please stand by...");
                }

                // HEADERONLY returns one row per backup set in the file, each with its Position
                // inside the file.
                sql = @"RESTORE HEADERONLY FROM DISK = '" + EscapeLiteral(backupFileName) + "'";
                dt = ExecuteSelectSQL(sql, null, null, null, databaseName: connectionNameForRestore);
                // The loop starts at 1 and keeps the highest Position seen, so the last backup set
                // written to the file is the one restored. For example positions 1, 2 and 3 give
                // FILE = 3.
                int maxBackupId = 1;
                foreach (DataRow dr in dt.Rows)
                {
                    int backupId = Convert.ToInt32(dr["Position"]);
                    if (backupId > maxBackupId)
                        maxBackupId = backupId;
                }
                #endregion get header info from backup file

                #region get file list from backup file

                if (owner != null)
                {
                    owner.Message = new InfoMessageType("Retrieving file list from backup file. Please stand by...");
                }

                // FILELISTONLY on that backup set lists each of its data and log files with
                // LogicalName, Type and UniqueId.
                sql = @"RESTORE FILELISTONLY FROM DISK = '" + EscapeLiteral(backupFileName) + "' WITH FILE = " + maxBackupId;
                dt = ExecuteSelectSQL(sql, null, null, null, databaseName: connectionNameForRestore);

                var fileListFromBackup = new Dictionary<string, DataRow>();
                foreach (DataRow dr in dt.Rows)
                {
                    // The dictionary is keyed by UniqueId, the file GUID, which is later matched
                    // against file_guid in sys.master_files. Add throws if two rows share a
                    // UniqueId.
                    fileListFromBackup.Add(Convert.ToString(dr["UniqueId"]), dr);
                }

                string seekFilesSql = string.Empty;
                // WITH REPLACE lets the restore overwrite an existing database of this name. The
                // MOVE clauses that place each file are appended after it.
                sql = "RESTORE DATABASE " + dbInBracket + " FROM DISK='" + EscapeLiteral(backupFileName) + "' WITH REPLACE, ";

                // colCtr counts the files handled so far. It only decides whether the next clause
                // starts with "MOVE " or ", MOVE ".
                int colCtr = 0;
                string activeDataPath = string.Empty;
                if (owner != null)
                {
                    owner.Message = new InfoMessageType("Determining physical file names to restore from backup file. Please stand by...");
                }
                foreach (string logicalNameKey in fileListFromBackup.Keys)
                {
                    DataRow dr = fileListFromBackup[logicalNameKey];
                    string logicalName = Convert.ToString(dr["LogicalName"]);
                    string type = Convert.ToString(dr["Type"]);

                    // First choice: a file of the current database with the same GUID. When one is
                    // found, the backup's logical file is moved onto that existing physical path.
                    seekFilesSql = "SELECT NAME, PHYSICAL_NAME FROM sys.master_files where database_id = db_id('" + EscapeLiteral(databaseName) + "') and file_guid = '" + EscapeLiteral(logicalNameKey) + "'";

                    dt = ExecuteSelectSQL(seekFilesSql, null, null, null, databaseName: connectionNameForRestore);

                    if (dt.Rows.Count > 0)
                    {
                        if (colCtr == 0)
                        {
                            sql += "MOVE ";
                        }
                        else
                        {
                            sql += ", MOVE ";
                        }
                        // Example clause: MOVE 'Shop' TO 'C:\Data\Shop.mdf'. Both quoted parts are
                        // quote-escaped.
                        sql += "'" + EscapeLiteral(logicalName) + "'" + " TO " + "'" + EscapeLiteral(Convert.ToString(dt.Rows[0]["PHYSICAL_NAME"])) + "'";
                    }
                    else // We did not find this Logical name on this db, so create a new Physical file on a folder where ROWS files are located
                    {
                        // Backup type codes map to sys.master_files type_desc values: D to ROWS, L
                        // to LOG, F to FULLTEXT. Any other code leaves the type empty, which
                        // matches no row in the query below.
                        string fileType = string.Empty;
                        if (type == "D")
                            fileType = "ROWS";
                        else if (type == "L")
                            fileType = "LOG";
                        else if (type == "F")
                            fileType = "FULLTEXT";

                        // activeDataPath is filled once, from the first ROWS file of the current
                        // database. If that database has no ROWS file, dt.Rows[0] throws and the
                        // outer catch records the failure.
                        if (string.IsNullOrEmpty(activeDataPath)) // We have not yet found the path to data files
                        {
                            seekFilesSql = "SELECT NAME, PHYSICAL_NAME FROM sys.master_files where database_id = db_id('" + EscapeLiteral(databaseName) + "') and type_desc = 'ROWS'";
                            dt = ExecuteSelectSQL(seekFilesSql, null, null, null, databaseName: connectionNameForRestore);
                            activeDataPath = Path.GetDirectoryName(Convert.ToString(dt.Rows[0]["PHYSICAL_NAME"]));
                        }

                        // Second choice: any existing file of the current database with the same
                        // type. The logical file is moved onto that file's physical path.
                        seekFilesSql = "SELECT NAME, PHYSICAL_NAME FROM sys.master_files where database_id = db_id('" + EscapeLiteral(databaseName) + "') and type_desc = '" + fileType + "'";

                        dt = ExecuteSelectSQL(seekFilesSql, null, null, null, databaseName: connectionNameForRestore);
                        if (dt.Rows.Count > 0)
                        {
                            if (colCtr == 0)
                            {
                                sql += "MOVE ";
                            }
                            else
                            {
                                sql += ", MOVE ";
                            }

                            sql += "'" + EscapeLiteral(logicalName) + "'" + " TO " + "'" + EscapeLiteral(Convert.ToString(dt.Rows[0]["PHYSICAL_NAME"])) + "'";

                            if (string.IsNullOrEmpty(activeDataPath)) // We have not yet found the path to data files
                            {
                                activeDataPath = Path.GetDirectoryName(Convert.ToString(dt.Rows[0]["PHYSICAL_NAME"]));
                            }
                        }
                        else
                        {
                            if (colCtr == 0)
                            {
                                sql += "MOVE ";
                            }
                            else
                            {
                                sql += ", MOVE ";
                            }
                            // Last choice: a file named after the logical name, with no extension,
                            // in the folder of the current data files. For example 'C:\Data' with
                            // 'Shop_2' gives 'C:\Data\Shop_2'.
                            sql += "'" + EscapeLiteral(logicalName) + "'" + " TO " + "'" + EscapeLiteral(Path.Combine(activeDataPath, logicalName)) + "'";
                        }
                    }

                    // The counter advances on every pass, and every pass appends exactly one MOVE
                    // clause, so the separators stay consistent.
                    colCtr++;
                }
                #endregion get file list from backup file

                //Now execute the restore statement
                var sqlStatementToReportProgressOn = new SQLStatementType(sql);
                // This statement object is shared with the progress thread: this thread sets
                // SessionId, while the progress thread sets PercentCompleted and writes the
                // owner's messages.
                sqlStatementToReportProgressOn.Owner = owner;

                var ts = new ParameterizedThreadStart(this.GetProgress);
                tProgress = new Thread(ts);
                tProgress.SetApartmentState(ApartmentState.STA);
                // The monitor starts before the restore connection is opened and waits inside
                // GetProgress until SessionId is stored below.
                tProgress.Start(sqlStatementToReportProgressOn);

                if (owner != null)
                {
                    owner.Message = new InfoMessageType("Restoring database. Please stand by...");
                }
                // A fresh master connection is opened. Its @@SPID becomes the session the monitor
                // watches, so the RESTORE has to run on this same connection, which is why conn is
                // passed to ExecuteSQL.
                using (var conn = GetConnection(connectionNameForRestore))
                {
                    sqlStatementToReportProgressOn.SessionId = GetSessionId(conn);
                    // commandTimeout 0 removes the client-side time limit, so a long restore is
                    // not cut off by a command timeout.
                    ExecuteSQL(sqlStatementToReportProgressOn.Sql, null, conn, null, commandTimeout: 0, databaseName: connectionNameForRestore);
                }
                // Returning here still runs the finally block, which resets MULTI_USER and stops
                // the monitor before true reaches the caller.
                return true;
            }
            catch (Exception restoreEx)
            {
                // The exception is kept for the final message. Execution then continues through
                // finally to the closing return false.
                ex = restoreEx;
            }
            finally
            {
                if (owner != null)
                {
                    owner.Message = new InfoMessageType("Setting database in Multi User mode. Please stand by...");
                }

                // This runs after success and after failure, even when single-user mode was never
                // set. An exception thrown here leaves the method in place of its return value.
                string databaseMultiUserMode = "ALTER DATABASE " + dbInBracket + " SET MULTI_USER;";
                ExecuteSQL(databaseMultiUserMode, null, null, null, commandTimeout: 0, databaseName: connectionNameForRestore);

                if (tProgress != null)
                {
                    // Stops the monitor if it is still polling, for example when the restore
                    // failed before the server reported any progress.
                    tProgress.Abort();
                }
                if (owner != null)
                {
                    // The outcome message relies on ex: null means the try block finished, any
                    // value means a step failed.
                    if (ex == null)
                    {
                        owner.Message = new InfoMessageType("Database restore completed successfully.");
                    }
                    else
                    {
                        owner.Message = new ErrorMessageType("Database restore failed, Error message: " + ex.Message);
                    }
                }
            }
            // Reached only after the catch stored an exception, so false always means the restore
            // did not finish.
            return false;
        }

        /// <summary>
        /// Gets the session id for this connection.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <returns></returns>
        private long GetSessionId(DbConnection conn)
        {
            // -1 is returned when the query yields no row. GetProgress waits for as long as
            // SessionId equals -1.
            long sessionId = -1;

            //Get Session ID of this spid
            string sql = "SELECT @@SPID";
            var cmd = conn.CreateCommand();
            // A timeout of 0 means no client-side limit for this query.
            cmd.CommandTimeout = 0;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;
            // The reader is loaded into a DataTable and then closed, which frees the connection
            // for the RESTORE that runs on it next.
            var reader = cmd.ExecuteReader();
            var dt = new DataTable();
            dt.BeginLoadData();
            dt.Load(reader);
            dt.EndLoadData();
            reader.Close();
            if (dt != null && dt.Rows.Count > 0)
            {
                // @@SPID is the server session ID of this very connection, which is what
                // sys.dm_exec_requests is filtered on later.
                sessionId = Convert.ToInt64(dt.Rows[0].ItemArray[0]);
            }
            return sessionId;
        }

        /// <summary>
        /// Gets the progress.
        /// </summary>
        /// <param name="objSqlStatementToReportProgressOn">The SQL statement, with its database session id, on which to report progress.</param>
        private void GetProgress(object objSqlStatementToReportProgressOn)
        {
            // Runs on the thread started by RestoreDatabase and receives the shared statement
            // object as its only argument.
            SQLStatementType sqlStatementToReportProgressOn = (SQLStatementType)objSqlStatementToReportProgressOn;
            string databaseName = string.Empty;
            int start = 0;
            string sqlWords = "RESTORE DATABASE";
            start = sqlStatementToReportProgressOn.Sql.IndexOf(sqlWords);
            if (start != -1)
            {
                string temp = sqlStatementToReportProgressOn.Sql.Substring(sqlWords.Length).Trim();
                start = temp.IndexOf(" ");
                databaseName = temp.Substring(0, start).Trim();
            }

            // Waits one second at a time, calling UtilsType.DoEvents each pass, until
            // RestoreDatabase stores the session ID.
            while (sqlStatementToReportProgressOn.SessionId == -1)
            {
                UtilsType.DoEvents();
                Thread.Sleep(1000);
            }
            // sys.dm_exec_requests has a row for that session only while one of its requests is
            // running, and percent_complete is reported for operations such as RESTORE.
            string sql = "SELECT * FROM sys.dm_exec_requests WHERE session_id = " + sqlStatementToReportProgressOn.SessionId;
            var messageTemplate = "Restoring database. % completed: {0}";
            // The loop has no exit other than the breaks below, so the thread also ends when
            // RestoreDatabase aborts it.
            while (true)
            {
                UtilsType.DoEvents();
                Thread.Sleep(1000);

                // Each poll passes databaseName MASTER and no connection, so it never shares the
                // connection that is running the restore.
                DataTable dt = this.ExecuteSelectSQL(sql, null, null, null, databaseName: MASTER);

                // No row means the session has no running request, which is taken to mean the
                // restore is over.
                if (dt == null || dt.Rows.Count == 0)
                    break;

                // Looking up 'PERCENT_COMPLETE' finds the lower-case percent_complete column
                // because DataRow name lookup falls back to a case-insensitive match.
                sqlStatementToReportProgressOn.PercentCompleted = Convert.ToDouble(dt.Rows[0]["PERCENT_COMPLETE"]);

                // Polling stops at 100% or more without posting a final percentage; the completion
                // message comes from RestoreDatabase.
                if (sqlStatementToReportProgressOn.PercentCompleted >= 100)
                    break;

                if (sqlStatementToReportProgressOn.Owner != null)
                {
                    // Convert.ToInt64 rounds to the nearest whole number, with halves going to the
                    // even neighbour: 42.6 shows 43, while 42.5 shows 42.
                    sqlStatementToReportProgressOn.Owner.Message = new InfoMessageType(string.Format(messageTemplate, Convert.ToInt64(sqlStatementToReportProgressOn.PercentCompleted)));
                }
            }
        }

        /// <summary>
        /// Does at least one seller account exist?
        /// </summary>
        /// <returns></returns>
        public bool DoesAtLeastOneSellerAccountExist()
        {
            int result = 0;

            // The table name comes from the enum and is unbracketed. If the table does not exist,
            // the query throws rather than returning false.
            string sql = "SELECT COUNT(*) FROM " + TableNamesEnum.eBaySellerAccounts;
            using (var cnn = GetConnection())
            {
                var cmd = GetDbCommand(sql, cnn);
                cmd.CommandType = CommandType.Text;
                // COUNT(*) returns an int. Any count above 0 gives true.
                result = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return result > 0;
        }

        /// <summary>
        /// DropAllConstraintsOfColumn
        /// </summary>
        /// <param name="tableNamesEnum"></param>
        /// <param name="columnName"></param>
        public override void DropAllConstraintsOfColumn(TableNamesEnum tableNamesEnum, string columnName, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Only default constraints are found: the row whose object_id equals the column's
            // default_object_id. A column with no default has default_object_id 0, which yields no
            // rows and drops nothing.
            string sql = "SELECT Name FROM sys.default_constraints WHERE parent_object_id = OBJECT_ID('" + tableNamesEnum + "') " +
                                    "AND object_id = (SELECT default_object_id from sys.columns WHERE name = '" + EscapeLiteral(columnName) + "' AND object_id = OBJECT_ID('" + tableNamesEnum + "'))";
            // Runs on the caller's connection and transaction when they are given, so the drops
            // take part in that transaction.
            DataTable dt = ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
            // A null result ends the method quietly. An empty table leaves the loop below with
            // nothing to do.
            if (dt == null)
                return;
            else
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // The constraint name comes from the catalog and is concatenated without
                    // brackets. The table name is the enum member's name.
                    sql = "ALTER TABLE " + tableNamesEnum + " DROP CONSTRAINT " + dr["Name"];
                    ExecuteSelectSQL(sql, null, dbConnection, dbTransaction);
                }
            }
        }

        #endregion //utility functions
    }
}
