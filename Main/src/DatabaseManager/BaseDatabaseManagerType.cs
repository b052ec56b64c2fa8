/*
 * Base class for the program's database layer, split across partial files. Abstract members leave
 * connections, commands, adapters, parameters and schema work to each concrete database type. The
 * methods shown here read and write account entries, addresses, ad templates, charity profiles and
 * client computer sessions through ExecuteSelectSQL, ExecuteSQL, GetEmptyDataTable and
 * SaveChanges. Most data methods take an optional connection and transaction and pass them on, so
 * a caller can group several calls in one transaction. Upserts share one pattern: select by key,
 * reuse the first row or build a NewRow, fill it, add it if new, then SaveChanges, naming the
 * identity column so the new ID can be read back from the row.
 */
using Main.DataObject;
using Main.ViewModel;
using Microsoft.Win32;
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using eBayAPIManager.ebaySvc;
using Common;
using Common.DataObject;
using System.Net;
using System.Windows.Controls;
namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region Constants
        #endregion

        #region Constructor
        #endregion
        #region Events
        #endregion

        #region Properties
        #endregion

        #region Methods

        #region Methods - Database
        private const int MAX_WAIT_FOR_PING_IN_MINS = 15;
        public static LogManagerType LogManager;

        private string identityColumnName;

        /// <summary>
        /// Passing true drops each table before it is recreated, so existing rows are lost; the
        /// default keeps that step off.
        /// </summary>
        public abstract void CreateAllTables(bool dropTableBeforeCreating = false);
        public abstract DbConnection GetConnection(bool retry = true);
        public abstract DbConnection GetConnection(string databaseName, bool retry = true);
        public abstract DbCommand GetDbCommand(string sql, DbConnection conn);
        public abstract DbDataAdapter GetDbDataAdapter(DbCommand cmd);
        public abstract DbCommandBuilder GetCommandBuilder(DbDataAdapter adapter);
        public abstract DbParameter[] GetDbParameters(int numParameters);
        /// <summary>
        /// Meant to be paired with RemoveRowUpdatedEventHandler on the same adapter and delegate,
        /// so a handler does not stay attached after the update it was added for.
        /// </summary>
        public abstract void SetRowUpdatedEventHandler(DbDataAdapter adapter, Action<object, RowUpdatedEventArgs> OnRowUpdated);
        public abstract void RemoveRowUpdatedEventHandler(DbDataAdapter adapter, Action<object, RowUpdatedEventArgs> OnRowUpdated);

        /// <summary>
        /// Reads the identity produced by the last insert. It takes the same connection and
        /// transaction as that insert, since the identity is read in the context the insert ran in.
        /// </summary>
        public abstract long GetIdentityValue(DbConnection dbConnection, DbTransaction dbTransaction);
        public abstract int TruncateTable(string tableName);
        public abstract bool CreateDatabase(string DatabaseName);
        public abstract bool DoesDatabaseExist(string databaseName);
        public abstract bool SwitchDatabase(string DatabaseName);

        public abstract string[] GetListOfDatabaseNames();
        public abstract bool DoesTableExist(string tableName);
        public abstract void DropTable(string tablename);
        public abstract void BackupDatabase(string backupFileFullPath, out string errorMessage);
        public abstract bool RestoreDatabase(string backupFileName, BaseViewModel owner = null);
        public abstract void DropAllConstraintsOfColumn(TableNamesEnum tableNamesEnum, string columnName, DbConnection dbConnection = null, DbTransaction dbTransaction = null);
        #endregion

        #region Methods - get sets
        /// <summary>
        /// Returns a short alias per table, for example Orders gives "o" and ProductPictures gives
        /// "pp". Enum values without a case, such as AccountEntries or Addresses, fall through the
        /// switch and return an empty string.
        /// </summary>
        public static string GetTablePrefix(TableNamesEnum tableNamesEnum)
        {
            string prefix = string.Empty;
            switch (tableNamesEnum)
            {
                case TableNamesEnum.Listing:
                    prefix = "l";
                    break;
                case TableNamesEnum.ListingBestOffers:
                    prefix = "lbo";
                    break;
                case TableNamesEnum.ListingRules:
                    prefix = "lr";
                    break;
                case TableNamesEnum.Pictures:
                    prefix = "pi";
                    break;
                case TableNamesEnum.ProductPictures:
                    prefix = "pp";
                    break;
                case TableNamesEnum.Products:
                    prefix = "p";
                    break;
                case TableNamesEnum.Transactions:
                    prefix = "t";
                    break;
                case TableNamesEnum.Orders:
                    prefix = "o";
                    break;
                case TableNamesEnum.Disputes:
                    prefix = "d";
                    break;
                case TableNamesEnum.eBayMessages:
                    prefix = "em";
                    break;
                case TableNamesEnum.Inventory:
                    prefix = "i";
                    break;
                case TableNamesEnum.ProductsDescription:
                    prefix = "pd";
                    break;
            }
            return prefix;
        }
        #endregion

        #region Methods - Account Entries
        /// <summary>
        /// Null input is ignored. Otherwise the table's "Date" column is passed to
        /// UtilsType.ConvertUtcToLocalDate, because InsertAccountEntries stores Date as UTC.
        /// </summary>
        private static void ProcessDateColumnsForAccountEntriesTable(DataTable dtAccountEntries)
        {
            if (dtAccountEntries == null)
            {
                return;
            }
            UtilsType.ConvertUtcToLocalDate(dtAccountEntries, "Date");
            return;
        }

        /// <summary>
        /// The SQL and the parameter array grow together: with fromDate the query gets a second
        /// placeholder and two parameters are requested, without it only one. Rows come back sorted
        /// by Date ascending.
        /// </summary>
        public DataTable GetAllAccountEntriesForItem(string ebayItemID, DateTime? fromDate = null, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            DbParameter[] dbParameters = null;
            string sqlSelect = "SELECT * FROM " + TableNamesEnum.AccountEntries + " WHERE ItemID = @p1";
            if (fromDate.HasValue)
            {
                sqlSelect += " AND Date >= @p2";
                dbParameters = GetDbParameters(2);
            }
            else
            {
                dbParameters = GetDbParameters(1);
            }
            sqlSelect += " ORDER BY DATE";
            dbParameters[0].Value = ebayItemID;
            if (fromDate.HasValue)
            {
                // fromDate is converted to UTC to match the stored Date values. For example, a
                // local midnight in a UTC+2 zone becomes 22:00 UTC on the previous day.
                dbParameters[1].Value = fromDate.Value.ToUniversalTime();
            }
            DataTable dtAccountEntries = ExecuteSelectSQL(sqlSelect, dbParameters, dbConnection, dbTransaction);
            dtAccountEntries.TableName = TableNamesEnum.AccountEntries.ToString();
            ProcessDateColumnsForAccountEntriesTable(dtAccountEntries);
            return dtAccountEntries;
        }

        /// <summary>
        /// Returns the earliest CreatedDate among the item's Transactions rows, or null when the
        /// item has none.
        /// </summary>
        public DateTime? GetDateOfFirstSaleFromItem(string eBayItemID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlSelect = "SELECT Min(CreatedDate) FROM Transactions WHERE ItemID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = eBayItemID;
            DataTable dtAccountEntries = ExecuteSelectSQL(sqlSelect, dbParameters, dbConnection, dbTransaction);
            dtAccountEntries.TableName = TableNamesEnum.Transactions.ToString();
            ProcessDateColumnsForAccountEntriesTable(dtAccountEntries);
            // MIN over zero matching rows still returns one row, whose single cell is DBNull. That
            // cell is the usual "no sale" case, and it maps to null here.
            if (dtAccountEntries == null || dtAccountEntries.Rows.Count == 0 || dtAccountEntries.Rows[0][0] == DBNull.Value)
            {
                return null;
            }
            return Convert.ToDateTime(dtAccountEntries.Rows[0][0]);
        }

        /// <summary>
        /// Looks up an entry by the five fields SaveAccountEntries treats as its identity: Date,
        /// EntryType, ItemID, RefNumber and Memo. The date is converted to UTC so it compares
        /// against the stored UTC value.
        /// </summary>
        private DataTable GetAccountEntry(DateTime date, string entryType, string itemID, string refNumber, string memo, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlSelect = "SELECT * FROM " + TableNamesEnum.AccountEntries + " WHERE [Date] = @p1 AND EntryType = @p2 AND ItemID = @p3 AND RefNumber = @p4 AND [Memo] = @p5";
            DbParameter[] dbParameters = GetDbParameters(5);
            dbParameters[0].Value = date.ToUniversalTime();
            dbParameters[1].Value = entryType;
            dbParameters[2].Value = itemID;
            dbParameters[3].Value = refNumber;
            // A null memo is sent as an empty string, because InsertAccountEntries stores blank
            // memos as empty strings and SQL equality would never match a NULL parameter.
            dbParameters[4].Value = memo != null ? memo : string.Empty;
            DataTable dtAccountEntries = ExecuteSelectSQL(sqlSelect, dbParameters, dbConnection, dbTransaction);
            dtAccountEntries.TableName = TableNamesEnum.AccountEntries.ToString();
            ProcessDateColumnsForAccountEntriesTable(dtAccountEntries);
            return dtAccountEntries;
        }

        /// <summary>
        /// Lists each OrderLineItemID that still has at least one entry with Processed false, one
        /// row per distinct ID. Entries without an OrderLineItemID are left out.
        /// </summary>
        public DataTable GetAllUnProcessedOrderLineItemIDs(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlSelect = "SELECT DISTINCT OrderLineItemID FROM " + TableNamesEnum.AccountEntries + " WHERE Processed = @p1 AND OrderLineItemID IS NOT NULL";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = false;
            DataTable dtAccountEntries = ExecuteSelectSQL(sqlSelect, dbParameters, dbConnection, dbTransaction);
            dtAccountEntries.TableName = TableNamesEnum.AccountEntries.ToString();
            ProcessDateColumnsForAccountEntriesTable(dtAccountEntries);
            return dtAccountEntries;
        }

        /// <summary>
        /// Inserts only the entries not already stored. An entry whose ItemID is blank or "0" is
        /// skipped outright. Every remaining entry is checked with GetAccountEntry before any
        /// insert, so two identical entries in the same array both pass the check and both get
        /// inserted.
        /// </summary>
        public void SaveAccountEntries(AccountEntryType[] accountEntries)
        {
            MyObservableCollection<AccountEntryType> newEntries = new MyObservableCollection<AccountEntryType>();
            foreach (AccountEntryType accountEntry in accountEntries)
            {
                if (string.IsNullOrWhiteSpace(accountEntry.ItemID) || accountEntry.ItemID.Equals("0"))
                {
                    continue;
                }
                // This lookup runs without the optional connection or transaction, so it uses
                // whatever default connection ExecuteSelectSQL picks.
                DataTable dt = this.GetAccountEntry(accountEntry.Date, accountEntry.AccountDetailsEntryType.ToString(), accountEntry.ItemID, accountEntry.RefNumber, accountEntry.Memo);
                if (dt != null && dt.Rows.Count > 0)
                {
                    continue;
                }
                newEntries.Add(accountEntry);
            }
            // Any exception from the insert is caught and not passed on. The caller gets no result
            // either way, because the method returns void.
            try
            {
                this.InsertAccountEntries(newEntries.ToArray(), null, null);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds and saves one row at a time. Each new row is saved, then cleared from the table
        /// before the next entry. It stops at the first failed save and returns false, and rows
        /// saved before that point are not undone here. An empty array returns true without saving
        /// anything.
        /// </summary>
        private bool InsertAccountEntries(AccountEntryType[] accountEntries, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            string filter = "ItemID = '-1'";
            // The filter asks for rows with ItemID '-1'. The returned table supplies the column
            // layout the new rows are built on.
            DataTable dt = this.GetEmptyDataTable(TableNamesEnum.AccountEntries, filter, dbConnection, dbTransaction);
            bool retVal = true;
            HashSet<string> orderLineItemIDs = new HashSet<string>();
            DataRow dr;
            foreach (AccountEntryType accountEntry in accountEntries)
            {
                dr = dt.NewRow();
                // Date is stored in UTC. Readers convert it back through
                // ProcessDateColumnsForAccountEntriesTable.
                dr["Date"] = accountEntry.Date.ToUniversalTime();
                dr["EntryType"] = accountEntry.AccountDetailsEntryType.ToString();
                dr["ItemID"] = accountEntry.ItemID;
                dr["RefNumber"] = accountEntry.RefNumber;
                // Memo is never stored as NULL. A blank memo becomes an empty string, which is
                // what GetAccountEntry compares against.
                dr["Memo"] = !string.IsNullOrWhiteSpace(accountEntry.Memo) ? accountEntry.Memo : string.Empty;
                dr["TransactionID"] = !string.IsNullOrWhiteSpace(accountEntry.TransactionID) ? accountEntry.TransactionID : (object)DBNull.Value;
                dr["OrderLineItemID"] = !string.IsNullOrWhiteSpace(accountEntry.OrderLineItemID) ? accountEntry.OrderLineItemID : (object)DBNull.Value;
                dr["GrossDetailAmount"] = accountEntry.GrossDetailAmount != null ? (object)accountEntry.GrossDetailAmount.Value : DBNull.Value;
                dr["NetDetailAmount"] = accountEntry.NetDetailAmount != null ? (object)accountEntry.NetDetailAmount.Value : DBNull.Value;
                // An unspecified VATPercent is stored as 0 rather than NULL, so a missing rate and
                // a 0% rate look the same once saved.
                dr["VATPercent"] = accountEntry.VATPercentSpecified ? accountEntry.VATPercent : 0;
                dr["Balance"] = accountEntry.Balance != null ? (object)accountEntry.Balance.Value : DBNull.Value;
                dr["ConversionRate"] = accountEntry.ConversionRate != null ? (object)accountEntry.ConversionRate.Value : DBNull.Value;
                dr["Description"] = !string.IsNullOrWhiteSpace(accountEntry.Description) ? accountEntry.Description : (object)DBNull.Value;
                dr["Title"] = !string.IsNullOrWhiteSpace(accountEntry.Title) ? accountEntry.Title : (object)DBNull.Value;
                dr["ReceivedTopRatedDiscount"] = accountEntry.ReceivedTopRatedDiscountSpecified ? accountEntry.ReceivedTopRatedDiscount : false;
                // New entries always start unprocessed, which makes their OrderLineItemID show up
                // in GetAllUnProcessedOrderLineItemIDs.
                dr["Processed"] = false;
                dt.Rows.Add(dr);
                // The empty identity-column argument means no generated key is read back for
                // account entries.
                retVal = this.SaveChanges(dt, TableNamesEnum.AccountEntries.ToString(), dbConnection, dbTransaction, "");
                if (!retVal)
                {
                    break;
                }
                if (!string.IsNullOrWhiteSpace(accountEntry.OrderLineItemID))
                {
                    orderLineItemIDs.Add(accountEntry.OrderLineItemID);
                }
                // Clearing the rows after a save means the next SaveChanges call sees only the
                // next entry's row.
                dt.Rows.Clear();
            }
            return retVal;
        }

        /// <summary>
        /// Sums NetDetailAmount for entries tied to the item but not to any transaction, and rounds
        /// the sum to 2 places. Math.Round uses banker's rounding by default, so 1.005 becomes 1.00
        /// and 1.015 becomes 1.02. A NULL sum, from no matching rows, gives 0.
        /// </summary>
        private decimal ComputeTotalFeesForItem(string itemID, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            string sqlSelect = "SELECT SUM(NetDetailAmount) FROM AccountEntries WHERE ItemID = @p1 AND TransactionID IS NULL";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = itemID;
            DataTable dt = ExecuteSelectSQL(sqlSelect, dbParameters, dbConnection, dbTransaction);
            return (dt.Rows[0][0] as decimal?).HasValue ? Math.Round((dt.Rows[0][0] as decimal?).Value, 2) : 0m;
        }

        /// <summary>
        /// Sums NetDetailAmount for every entry with this OrderLineItemID and returns the sum
        /// unrounded. When no rows match, SUM is NULL, the decimal? cast has no value, and the
        /// result is 0.
        /// </summary>
        private decimal ComputeTotalFeesForTransaction(string orderLineItemID, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            string sqlSelect = "SELECT SUM(NetDetailAmount) FROM AccountEntries WHERE OrderLineItemID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = orderLineItemID;
            DataTable dt = ExecuteSelectSQL(sqlSelect, dbParameters, dbConnection, dbTransaction);
            return (dt.Rows[0][0] as decimal?).HasValue ? (dt.Rows[0][0] as decimal?).Value : 0m;
        }
        #endregion

        #region Methods - Addresses
        /// <summary>
        /// Upserts an address keyed by its eBay AddressID and returns the database AddressID. The
        /// result is 0 when the save fails or an exception is passed to HandleException.
        /// </summary>
        public long SaveAddress(AddressType address, long btAddressID = 0, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            try
            {
                string sqlSelect = "SELECT * FROM " + TableNamesEnum.Addresses + " WHERE eBayAddressID = @p1";
                DbParameter[] dbParameters = GetDbParameters(1);
                dbParameters[0].Value = address.AddressID;
                DataTable dtAddresses = ExecuteSelectSQL(sqlSelect, dbParameters, dbConnection, dbTransaction);
                dtAddresses.TableName = TableNamesEnum.Addresses.ToString();
                DataRow drAddress = null;
                bool isNewDataRow = false;
                if (dtAddresses != null && dtAddresses.Rows.Count > 0)
                {
                    drAddress = dtAddresses.Rows[0];
                }
                else
                {
                    drAddress = dtAddresses.NewRow();
                    isNewDataRow = true;
                }
                // The same fill routine serves new and existing rows. On an existing row, only the
                // fields present in the incoming address are overwritten.
                this.UpdateAddressData(drAddress, address, btAddressID);
                if (isNewDataRow)
                {
                    dtAddresses.Rows.Add(drAddress);
                }
                // Naming AddressID as the identity column lets the generated key land in
                // drAddress, which is read on the next line.
                if (this.SaveChanges(dtAddresses, TableNamesEnum.Addresses.ToString(), dbConnection, dbTransaction, "AddressID"))
                {
                    return (drAddress["AddressID"] as long?).Value;
                }
            }
            catch (Exception reason)
            {
                this.HandleException(reason);
            }
            return 0;
        }

        /// <summary>
        /// Each field is written only when the source has a value: Specified flags for enum and
        /// code fields, non-blank text for strings. Blank or unspecified input therefore leaves an
        /// existing column unchanged, and on a new row it stays at the column default.
        /// </summary>
        private void UpdateAddressData(DataRow drAddress, AddressType address, long btAddressID)
        {
            drAddress["eBayAddressID"] = address.AddressID;
            if (address.AddressOwnerSpecified)
            {
                drAddress["AddressOwner"] = address.AddressOwner.ToString();
            }
            if (address.AddressUsageSpecified)
            {
                drAddress["AddressUsage"] = address.AddressUsage.ToString();
            }
            if (!string.IsNullOrWhiteSpace(address.CityName))
            {
                drAddress["CityName"] = address.CityName;
            }
            if (!string.IsNullOrWhiteSpace(address.CompanyName))
            {
                drAddress["CompanyName"] = address.CompanyName;
            }
            if (address.CountrySpecified)
            {
                drAddress["Country"] = address.Country;
            }
            if (!string.IsNullOrWhiteSpace(address.CountryName))
            {
                drAddress["CountryName"] = address.CountryName;
            }
            if (!string.IsNullOrWhiteSpace(address.County))
            {
                drAddress["County"] = address.County;
            }
            if (!string.IsNullOrWhiteSpace(address.ExternalAddressID))
            {
                drAddress["ExternalAddressID"] = address.ExternalAddressID;
            }
            if (!string.IsNullOrWhiteSpace(address.FirstName))
            {
                drAddress["FirstName"] = address.FirstName;
            }
            if (!string.IsNullOrWhiteSpace(address.LastName))
            {
                drAddress["LastName"] = address.LastName;
            }
            if (!string.IsNullOrWhiteSpace(address.Name))
            {
                drAddress["Name"] = address.Name;
            }
            if (!string.IsNullOrWhiteSpace(address.InternationalName))
            {
                drAddress["InternationalName"] = address.InternationalName;
            }
            if (!string.IsNullOrWhiteSpace(address.InternationalStateAndCity))
            {
                drAddress["InternationalStateAndCity"] = address.InternationalStateAndCity;
            }
            if (!string.IsNullOrWhiteSpace(address.InternationalStreet))
            {
                drAddress["InternationalStreet"] = address.InternationalStreet;
            }
            if (!string.IsNullOrWhiteSpace(address.Phone))
            {
                drAddress["Phone"] = address.Phone;
            }
            if (!string.IsNullOrWhiteSpace(address.PhoneAreaOrCityCode))
            {
                drAddress["PhoneAreaOrCityCode"] = address.PhoneAreaOrCityCode;
            }
            if (address.PhoneCountryCodeSpecified)
            {
                drAddress["PhoneCountryCode"] = address.PhoneCountryCode;
            }
            if (!string.IsNullOrWhiteSpace(address.PhoneCountryPrefix))
            {
                drAddress["PhoneCountryPrefix"] = address.PhoneCountryPrefix;
            }
            if (!string.IsNullOrWhiteSpace(address.PhoneLocalNumber))
            {
                drAddress["PhoneLocalNumber"] = address.PhoneLocalNumber;
            }
            if (!string.IsNullOrWhiteSpace(address.Phone2))
            {
                drAddress["Phone2"] = address.Phone2;
            }
            if (!string.IsNullOrWhiteSpace(address.Phone2AreaOrCityCode))
            {
                drAddress["Phone2AreaOrCityCode"] = address.Phone2AreaOrCityCode;
            }
            if (address.Phone2CountryCodeSpecified)
            {
                drAddress["Phone2CountryCode"] = address.Phone2CountryCode;
            }
            if (!string.IsNullOrWhiteSpace(address.Phone2CountryPrefix))
            {
                drAddress["Phone2CountryPrefix"] = address.Phone2CountryPrefix;
            }
            if (!string.IsNullOrWhiteSpace(address.Phone2LocalNumber))
            {
                drAddress["Phone2LocalNumber"] = address.Phone2LocalNumber;
            }
            if (!string.IsNullOrWhiteSpace(address.PostalCode))
            {
                drAddress["PostalCode"] = address.PostalCode;
            }
            if (!string.IsNullOrWhiteSpace(address.ReferenceID))
            {
                drAddress["ReferenceID"] = address.ReferenceID;
            }
            if (!string.IsNullOrWhiteSpace(address.StateOrProvince))
            {
                drAddress["StateOrProvince"] = address.StateOrProvince;
            }
            if (!string.IsNullOrWhiteSpace(address.Street))
            {
                drAddress["Street"] = address.Street;
            }
            if (!string.IsNullOrWhiteSpace(address.Street1))
            {
                drAddress["Street1"] = address.Street1;
            }
            if (!string.IsNullOrWhiteSpace(address.Street2))
            {
                drAddress["Street2"] = address.Street2;
            }
            // The BTAddressID link is set only for positive IDs, so the default 0 never overwrites
            // an existing link.
            if (btAddressID > 0)
            {
                drAddress["BTAddressID"] = btAddressID;
            }
        }

        /// <summary>
        /// Returns every row with this eBay address ID. SaveAddress reuses only the first of them
        /// when updating.
        /// </summary>
        public DataTable GetAddressByeBayAddressID(string eBayAddressID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlSelect = "SELECT * FROM " + TableNamesEnum.Addresses + " WHERE eBayAddressID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = eBayAddressID;
            return ExecuteSelectSQL(sqlSelect, dbParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Looks up by the database-generated key that SaveAddress returns.
        /// </summary>
        public DataTable GetAddressByAddressID(long addressID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlSelect = "SELECT * FROM " + TableNamesEnum.Addresses + " WHERE AddressID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = addressID;
            return ExecuteSelectSQL(sqlSelect, dbParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Finds addresses linked to a BTAddressID, the value UpdateAddressData writes when it is
        /// positive.
        /// </summary>
        public DataTable GetAddressByBTAddressID(long btAddressID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlSelect = "SELECT * FROM " + TableNamesEnum.Addresses + " WHERE BTAddressID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = btAddressID;
            return ExecuteSelectSQL(sqlSelect, dbParameters, dbConnection, dbTransaction);
        }
        #endregion

        #region Methods - AdTemplates
        /// <summary>
        /// Returns all ad templates sorted by Title, with the table renamed to AdTemplates.
        /// </summary>
        public DataTable GetAllAdTemplates(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlSelect = "SELECT * FROM " + TableNamesEnum.AdTemplates + " ORDER BY Title";
            DataTable dt = ExecuteSelectSQL(sqlSelect, null, dbConnection, dbTransaction);
            dt.TableName = TableNamesEnum.AdTemplates.ToString();
            return dt;
        }
        #endregion

        #region Methods - Charity Profile
        /// <summary>
        /// Looks for a stored profile equal to the given one. On a match it copies that row's
        /// CharityProfileID into charityProfileDO and returns true, so the argument is changed as a
        /// side effect.
        /// </summary>
        private bool GetSameCharityProfile(eBayCharityProfileDOType charityProfileDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // SQL "= NULL" never matches, so a null field adds "OR column IS NULL" to its clause.
            // With CharityID null, for example, the clause becomes "(CharityID = @p1 OR CharityID
            // IS NULL)" and matches stored NULLs. CharityNumber and DonationPercent get only plain
            // equality, so a null in either matches no row.
            string sqlSelect = "SELECT * FROM " + TableNamesEnum.CharityProfiles + " WHERE (CharityID = @p1" + (charityProfileDO.CharityID == null ? " OR CharityID IS NULL" : "") + ")" +
                                                                                        " AND (CharityName = @p2" + (charityProfileDO.CharityName == null ? " OR CharityName IS NULL" : "") + ")" +
                                                                                        " AND (CharityNumber = @p3)" +
                                                                                        " AND (DonationPercent = @p4)" +
                                                                                        " AND (LogoURL = @p5" + (charityProfileDO.LogoURL == null ? " OR LogoURL IS NULL" : "") + ")" +
                                                                                        " AND (Status = @p6" + (charityProfileDO.Status == null ? " OR Status IS NULL" : "") + ")";

            int numParameters = 6;
            DbParameter[] dbParameters = GetDbParameters(numParameters);
            int count = 0;
            // The count variable advances with each assignment, so the parameter order here has to
            // follow @p1 through @p6 in the SQL above.
            dbParameters[count++].Value = charityProfileDO.CharityID == null ? (object)DBNull.Value : (object)charityProfileDO.CharityID;
            dbParameters[count++].Value = charityProfileDO.CharityName == null ? (object)DBNull.Value : (object)charityProfileDO.CharityName;
            dbParameters[count++].Value = charityProfileDO.CharityNumber != null ? (object)charityProfileDO.CharityNumber : (object)DBNull.Value;
            dbParameters[count++].Value = charityProfileDO.DonationPercent != null ? (object)charityProfileDO.DonationPercent : (object)DBNull.Value;
            dbParameters[count++].Value = charityProfileDO.LogoURL == null ? (object)DBNull.Value : (object)charityProfileDO.LogoURL;
            dbParameters[count++].Value = charityProfileDO.Status == null ? (object)DBNull.Value : (object)charityProfileDO.Status;
            DataTable dt = ExecuteSelectSQL(sqlSelect, dbParameters, dbConnection, dbTransaction);
            if (dt == null || dt.Rows.Count == 0)
            {
                return false;
            }
            // Only the first matching row is used when several rows are equal.
            eBayCharityProfileDOType charityProfileDObFromDB = this.CreateDO<eBayCharityProfileDOType>(dt.Rows[0]);
            charityProfileDO.CharityProfileID = charityProfileDObFromDB.CharityProfileID;
            return true;
        }

        /// <summary>
        /// Saves each profile in the dictionary and stops at the first failure. The elapsed time is
        /// recorded in mySqlResponse in the finally block, so it is set whether the loop succeeds,
        /// fails or throws. An exception goes to HandleException and the method returns false.
        /// </summary>
        private bool SaveCharityProfiles(out MySqlResponseType mySqlResponse, IDictionary<string, eBayCharityProfileDOType> listingCharityProfiles, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.CharityProfile;
            mySqlResponse.PerformanceDataObject.AddInput("Number of Charity Profiles", listingCharityProfiles.Count.ToString());
            DateTime startTime = DateTime.UtcNow;
            try
            {
                bool retVal = true;
                foreach (eBayCharityProfileDOType charityProfileDO in listingCharityProfiles.Values)
                {
                    retVal = InsertCharityProfile(charityProfileDO, dbConnection, dbTransaction);
                    if (!retVal)
                    {
                        break;
                    }
                }
                return retVal;
            }
            catch (Exception reason)
            {
                this.HandleException(reason);
            }
            finally
            {
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - startTime).TotalMilliseconds;
            }
            return false;
        }

        /// <summary>
        /// Existing equal profiles are reused rather than duplicated. In that case
        /// GetSameCharityProfile has already set the ID on charityProfileDO.
        /// </summary>
        private bool InsertCharityProfile(eBayCharityProfileDOType charityProfileDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            if (GetSameCharityProfile(charityProfileDO, dbConnection, dbTransaction))
            {
                return true;
            }
            string filter = "CharityProfileID = -1";
            // The filter asks for CharityProfileID -1. The returned table supplies the columns the
            // new row is built on.
            DataTable dt = GetEmptyDataTable(TableNamesEnum.CharityProfiles, filter, dbConnection, dbTransaction);
            DataRow dr = dt.NewRow();
            dr["CharityID"] = charityProfileDO.CharityID == null ? (object)DBNull.Value : (object)charityProfileDO.CharityID;
            dr["CharityName"] = charityProfileDO.CharityName == null ? (object)DBNull.Value : (object)charityProfileDO.CharityName;
            dr["CharityNumber"] = charityProfileDO.CharityNumber != null ? (object)charityProfileDO.CharityNumber : (object)DBNull.Value;
            dr["DonationPercent"] = charityProfileDO.DonationPercent != null ? (object)charityProfileDO.DonationPercent : (object)DBNull.Value;
            dr["LogoURL"] = charityProfileDO.LogoURL == null ? (object)DBNull.Value : (object)charityProfileDO.LogoURL;
            dr["Status"] = charityProfileDO.Status == null ? (object)DBNull.Value : (object)charityProfileDO.Status;
            dt.Rows.Add(dr);
            // Naming CharityProfileID as the identity column lets the generated key appear in dr,
            // and on success it is copied back to the data object.
            bool retVal = this.SaveChanges(dt, TableNamesEnum.CharityProfiles.ToString(), dbConnection, dbTransaction, "CharityProfileID");
            if (retVal)
            {
                charityProfileDO.CharityProfileID = (dr["CharityProfileID"] as long?).Value;
            }
            return retVal;
        }
        #endregion

        #region Methods - Client Computer Session
        /// <summary>
        /// Upserts this session's row. A new row records the session ID, the machine's host name
        /// from Dns.GetHostName and the UTC time it was added. On startup the login time is set and
        /// any logout time cleared; otherwise only the logout time is set.
        /// </summary>
        public void SaveComputerSession(string sessionID, bool isStartingUp, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlSelect = "SELECT * FROM " + TableNamesEnum.ClientComputerSessions + " WHERE SessionID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = sessionID;
            DataTable dt = ExecuteSelectSQL(sqlSelect, dbParameters, dbConnection, dbTransaction);
            DataRow dr = null;
            bool isNewDataRow = false;
            if (dt != null && dt.Rows.Count > 0)
            {
                dr = dt.Rows[0];
            }
            else
            {
                dr = dt.NewRow();
                isNewDataRow = true;
            }
            if (isNewDataRow)
            {
                dr["SessionID"] = sessionID;
                dr["ComputerName"] = System.Net.Dns.GetHostName();
                dr["DateAdded"] = DateTime.UtcNow;
            }
            if (isStartingUp)
            {
                dr["LastLoginAt"] = DateTime.UtcNow;
                dr["LastLogoutAt"] = DBNull.Value;
            }
            else
            {
                dr["LastLogoutAt"] = DateTime.UtcNow;
            }
            // Every save refreshes LastPingAt and clears IsQueueProcessor. Saving a session
            // therefore removes its queue-processor role, and PromoteMeAsQueueProcessor has to be
            // called again to regain it.
            dr["LastPingAt"] = DateTime.UtcNow;
            dr["IsQueueProcessor"] = false;
            if (isNewDataRow)
            {
                dt.Rows.Add(dr);
            }
            this.SaveChanges(dt, TableNamesEnum.ClientComputerSessions.ToString(), dbConnection, dbTransaction, "");
        }

        /// <summary>
        /// Gives the role to this session alone. The first update clears the flag on all sessions,
        /// then the second sets it only on this one. It returns true only when exactly one row was
        /// updated. If the session has no row, every flag ends up cleared and false is returned.
        /// Between the two statements no session holds the flag.
        /// </summary>
        public bool PromoteMeAsQueueProcessor(string sessionID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlUpdate = "UPDATE " + TableNamesEnum.ClientComputerSessions + " SET IsQueueProcessor = 'False'";
            ExecuteSQL(sqlUpdate, null, dbConnection, dbTransaction);
            sqlUpdate = "UPDATE " + TableNamesEnum.ClientComputerSessions + " SET IsQueueProcessor = 'True' WHERE SessionID = @p1";
            DbParameter[] dbParameters = GetDbParameters(1);
            dbParameters[0].Value = sessionID;
            return ExecuteSQL(sqlUpdate, dbParameters, dbConnection, dbTransaction) == 1;
        }

        /// <summary>
        /// Writes only LastPingAt, in UTC, for this session. An unknown session ID updates no rows
        /// and gives no error.
        /// </summary>
        public void UpdateMyPingTime(string sessionID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sqlUpdate = "UPDATE " + TableNamesEnum.ClientComputerSessions + " SET LastPingAt = @p1 WHERE SessionID = @p2";
            DbParameter[] dbParameters = GetDbParameters(2);
            dbParameters[0].Value = DateTime.UtcNow;
            dbParameters[1].Value = sessionID;
            ExecuteSQL(sqlUpdate, dbParameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// When no session currently holds the role, this one tries to take it through
        /// PromoteMeAsQueueProcessor and reports whether that worked. Otherwise it returns true
        /// only when the current holder's ID equals sessionID exactly, since string.Equals compares
        /// case-sensitively.
        /// </summary>
        public bool IsInQueueProcessorRole(string sessionID)
        {
            string currentQueueProcessorSessionID = GetCurrentQueueProcessorSessionID();
            if (string.IsNullOrWhiteSpace(currentQueueProcessorSessionID))
            {
                if (PromoteMeAsQueueProcessor(sessionID))
                {
                    return true;
                }
                return false;
            }
            if (currentQueueProcessorSessionID.Equals(sessionID))
            {
                return true;
            }
            return false;
        }
        #endregion

        #endregion
    }
}
