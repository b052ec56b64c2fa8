/*
 * Data-access helpers for the partial database manager class. Nearly every method builds one SQL
 * statement, fills positional parameters from GetDbParameters, and passes it to ExecuteSQL or
 * ExecuteSelectSQL, often forwarding an optional connection and transaction so a caller can group
 * work. Read methods return the raw DataTable, and update methods return nothing or a bool. The
 * schema methods read SQL Server catalog views and issue ALTER, CREATE and DROP statements, mostly
 * ignoring failures so they can be run again. ExecuteSelectSQL, at the end, is the shared read
 * path: it opens a connection only when none is given, closes only that one, logs a message, and
 * rethrows any query error after logging it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using Main.DataObject;
using Common;
using Common.DataObject;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region Views
        /// <summary>
        /// Saves the built-in views in a fixed order: one product view, four listing views, and one
        /// transaction view. The variable numbers do not follow the save order, and v4 is saved
        /// last.
        /// </summary>
        public void InsertDefaultViews()
        {
            ViewDO v1 = ViewDO.CreateProductView_Overview();
            SaveView(v1);

            ViewDO v2 = ViewDO.CreateListingView_Overview();
            SaveView(v2);

            ViewDO v3 = ViewDO.CreateListingView_OverviewWithProductIdentifiers();
            SaveView(v3);

            ViewDO v5 = ViewDO.CreateListingView_OverviewWithOptions();
            SaveView(v5);

            ViewDO v6 = ViewDO.CreateListingView_OverviewWithRuleDetails();
            SaveView(v6);

            ViewDO v4 = ViewDO.CreateTransactionView_Overview();
            SaveView(v4);
        }

        /// <summary>
        /// Copies the view type, name, system flag, public flag and column collection onto a new
        /// ViewDO, then forwards it with the same connection and transaction to the ViewDO overload
        /// of SaveView.
        /// </summary>
        public void SaveView(ViewTypeEnum viewType,
                            string viewName,
                            bool isSystem,
                            bool isDefault,
                            bool isPublic,
                            string createdBy,
                            Common.MyObservableCollection<ViewColumnDO> selectedColumns,
                            DbConnection dbConnection = null,
                            DbTransaction dbTransaction = null)
        {
            ViewDO viewDO = new ViewDO();
            viewDO.ViewType = viewType;
            viewDO.ViewName = viewName;
            viewDO.IsSystem = isSystem;
            viewDO.IsPublic = isPublic;
            viewDO.ViewColumns = selectedColumns;
            SaveView(viewDO, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Deletes every row whose type and name both match. The type is stored as the enum
        /// member's name, so it is written with ToString rather than as a number.
        /// </summary>
        void DeleteView(ViewTypeEnum viewType, string viewName, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "DELETE " + TableNamesEnum.Views.ToString() + " WHERE ViewType = @p1 AND ViewName = @p2";
            DbParameter[] parameters = GetDbParameters(2);

            parameters[0].Value = viewType.ToString();
            parameters[1].Value = viewName;

            ExecuteSQL(sql, parameters, dbConnection, dbTransaction, true);
        }

        public Common.MyObservableCollection<string> GetListOfViewNamesForType(ViewTypeEnum viewType, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // DISTINCT collapses duplicate ViewName rows of one type into one entry, and the
            // result is in alphabetical order. A type with no views returns an empty collection,
            // not null.
            string sqlListViews = "SELECT DISTINCT ViewName FROM " + TableNamesEnum.Views + " WHERE ViewType = @p1 ORDER BY ViewName";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = viewType.ToString();
            DataTable dt = ExecuteSelectSQL(sqlListViews, parms, dbConnection, dbTransaction);

            MyObservableCollection<string> views = new MyObservableCollection<string>();
            foreach (DataRow r in dt.Rows)
            {
                views.Add(r["ViewName"] as string);
            }
            return views;
        }
        #endregion Views

        #region Ad Templates
        internal void UpdateLocalPathOfPicture(PictureDOType pictureDO, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Besides storing the new local path, this flags the picture for re-upload by setting
            // ReUploadNeeded to the text 'true'. It matches on PictureID only.
            string sql = "UPDATE " + TableNamesEnum.Pictures + " SET LocalPath = @p1, ReUploadNeeded = 'true' WHERE PictureID = @p2";
            DbParameter[] parms = GetDbParameters(2);
            parms[0].Value = pictureDO.LocalPath;
            parms[1].Value = pictureDO.PictureID;
            ExecuteSQL(sql, parms, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Matches on the BTTemplateID column, unlike GetAdTemplateByID, which matches TemplateID.
        /// It returns the whole result table, which is empty when nothing matches.
        /// </summary>
        internal DataTable GetADTemplateByBTDescTemplateID(long btDescTemplateID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.AdTemplates + " WHERE BTTemplateID = @p1";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = btDescTemplateID;
            DataTable dt = ExecuteSelectSQL(sql, parms, dbConnection, dbTransaction);
            return dt;
        }
        #endregion Ad Templates

        #region Auto Text

        /// <summary>
        /// Matches on BTAutoTextID and returns all matching rows, or an empty table when none
        /// match.
        /// </summary>
        internal DataTable GetAutoTextByBTAutoTextID(long btAutoTextID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.AutoText + " WHERE BTAutoTextID = @p1";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = btAutoTextID;
            DataTable dt = ExecuteSelectSQL(sql, parms, dbConnection, dbTransaction);
            return dt;
        }

        #endregion
        #region Item Specifics
        /// <summary>
        /// Returns every group row whose BTCISPresetID equals the given id, with the caller's
        /// connection and transaction passed through.
        /// </summary>
        internal DataTable GetPropertyNameAndValueGroupsByBTCISPresetID(int btCISPresetID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.PropertyNameAndValueGroups + " WHERE BTCISPresetID = @p1";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = btCISPresetID;
            return ExecuteSelectSQL(sql, parms, dbConnection, dbTransaction);
        }
        #endregion

        #region Custom Fields
        internal DataTable GetAllCustomFields(PropertyNameAndValueGroups_GruupTypeEnum groupType)
        {
            // Returns only name/value rows whose parent group has the requested GroupType. The
            // inner join drops values whose NameValueGroupID has no group row, and the group type
            // is compared as its enum name.
            string sql = "SELECT pnv.* FROM " + TableNamesEnum.PropertyNamesAndValues + " pnv " +
                "INNER JOIN " + TableNamesEnum.PropertyNameAndValueGroups + " pnvg " +
                "ON pnv.NameValueGroupID = pnvg.NameValueGroupID WHERE pnvg.GroupType = @p1";
            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = groupType.ToString();

            return ExecuteSelectSQL(sql, parameters);
        }
        #endregion

        #region Folder
        internal DataTable GetFoldersView(FolderTypeEnum folderType)
        {
            string tableName = string.Empty;
            // Picks the table whose rows carry a FolderID for this folder type: products,
            // listings, or transactions for sales.
            if (folderType == FolderTypeEnum.Products)
                tableName = TableNamesEnum.Products.ToString();
            else if (folderType == FolderTypeEnum.Listings)
                tableName = TableNamesEnum.Listing.ToString();
            else if (folderType == FolderTypeEnum.Sales)
                tableName = TableNamesEnum.Transactions.ToString();

            // The CTE counts rows per FolderID in the chosen table, and the left join keeps
            // folders that have no items. For example, a folder holding three products gets
            // ItemCount 3, while an empty folder gets DBNull, not 0. Folders are filtered by type
            // name and sorted by title.
            string sql = "WITH cte AS (SELECT FolderID, Count(*) AS ItemCount FROM " + tableName +
                        " tn Group BY FolderID) SELECT f.*, ItemCount FROM Folders f LEFT OUTER JOIN cte c ON c.FolderID = f.FolderID WHERE " +
                        "f.FolderType = '" + folderType + "' ORDER BY f.Title";
            return ExecuteSelectSQL(sql);
        }
        #endregion Folder

        #region AdTemplates
        /// <summary>
        /// Looks up a template by its TemplateID and returns the matching rows.
        /// </summary>
        internal DataTable GetAdTemplateByID(long adTemplateID)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.AdTemplates + " WHERE TemplateID = @p1";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = adTemplateID;
            return ExecuteSelectSQL(sql, parms);
        }

        /// <summary>
        /// Exact match on Title. The caller receives every row with that title.
        /// </summary>
        internal DataTable GetAdTemplateByTitle(string adTemplateTitle)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.AdTemplates + " WHERE Title = @p1";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = adTemplateTitle;
            return ExecuteSelectSQL(sql, parms);
        }
        #endregion

        #region AutoText
        /// <summary>
        /// Returns every auto-text row, unfiltered and unordered.
        /// </summary>
        internal DataTable GetAllAutoText()
        {
            string sql = "SELECT * FROM " + TableNamesEnum.AutoText;
            return ExecuteSelectSQL(sql);
        }
        #endregion AutoText
        #region Transactions
        internal DataTable GetListOfUniqueSaleStatuses()
        {
            // Returns each distinct non-null SaleStatus value present in the transactions table.
            string sql = "SELECT DISTINCT SaleStatus FROM " + TableNamesEnum.Transactions + " WHERE SaleStatus IS NOT NULL";
            return ExecuteSelectSQL(sql);
        }
        #endregion Transactions

        #region PickListReport
        /// <summary>
        /// Recomputes IsPaid and IsShipped on every order from its timestamps. Both flags are first
        /// cleared on all orders, then set back where PaidTime or ShippedTime is present. The reset
        /// must come first, or an order whose time was removed would keep a stale true flag. Any
        /// error is passed to HandleException, which rethrows it. No transaction is passed, so
        /// updates that already ran are not undone by a later failure.
        /// </summary>
        public void RollupTransactionDataIntoItsOrder()
        {
            string sql = string.Empty;
            try
            {
                sql = "UPDATE " + TableNamesEnum.Orders + " SET IsPaid = 'false', IsShipped = 'false'";
                ExecuteSQL(sql, null, null, null, true, "must be unique");
                sql = "UPDATE " + TableNamesEnum.Orders + " SET IsPaid = 'true' WHERE PaidTime IS NOT NULL";
                ExecuteSQL(sql, null, null, null, true, "must be unique");
                sql = "UPDATE " + TableNamesEnum.Orders + " SET IsShipped = 'true' WHERE ShippedTime IS NOT NULL";
                ExecuteSQL(sql, null, null, null, true, "must be unique");
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Builds the pick list. For each requested order line item it returns the picture paths,
        /// product title, storage bin and quantity purchased. Every join is a left outer join, so a
        /// line with no listing, product or picture still appears, with nulls in those columns.
        /// </summary>
        internal DataTable GetPickListReport(List<string> orderLineItemIDs)
        {
            // GetTablePrefix supplies the alias used for each table in the joins and the WHERE
            // clause below.
            string transTablePrefix = GetTablePrefix(TableNamesEnum.Transactions);
            string listingTablePrefix = GetTablePrefix(TableNamesEnum.Listing);
            string productTablePrefix = GetTablePrefix(TableNamesEnum.Products);
            string productPictureTablePrefix = GetTablePrefix(TableNamesEnum.ProductPictures);
            string pictureTablePrefix = GetTablePrefix(TableNamesEnum.Pictures);

            // Order line item ids are strings, so the list is built with the quoting flag set to
            // true, while the numeric id lists further down pass false.
            string csvOrderLineItemIDs = Common.UtilsType.CollectionToCSV<string>(orderLineItemIDs, true);

            // The last condition keeps only the product's lowest PictureID, or rows with no
            // picture at all, so each line yields one row instead of one per picture. For example,
            // a product with pictures 12 and 15 returns only the row for picture 12.
            string sql = "SELECT " + pictureTablePrefix + ".LocalPath, " + pictureTablePrefix + ".UploadedPath, " +
                productTablePrefix + ".Title, " + productTablePrefix + ".StorageLocationBin, " +
                transTablePrefix + ".QuantityPurchased " +
                "FROM " + TableNamesEnum.Transactions + " " + transTablePrefix +
                " LEFT OUTER JOIN " + TableNamesEnum.Listing + " " + listingTablePrefix +
                " ON " + listingTablePrefix + ".eBayItemID = " + transTablePrefix + ".ItemID" +
                " LEFT OUTER JOIN " + TableNamesEnum.Products + " " + productTablePrefix +
                " ON " + productTablePrefix + ".ProductID = " + listingTablePrefix + ".ProductID" +
                " LEFT OUTER JOIN " + TableNamesEnum.ProductPictures + " " + productPictureTablePrefix +
                " ON " + productPictureTablePrefix + ".ProductID = " + productTablePrefix + ".ProductID" +
                " LEFT OUTER JOIN " + TableNamesEnum.Pictures + " " + pictureTablePrefix +
                " ON " + pictureTablePrefix + ".PictureID = " + productPictureTablePrefix + ".PictureID " +
                SharedNonUIConstantsType.WHERE + transTablePrefix + ".OrderLineItemID IN (" + csvOrderLineItemIDs + ")" +
                " AND (" + productPictureTablePrefix + ".PictureID = " +
                "(SELECT MIN(pp2.PictureID) FROM " + TableNamesEnum.ProductPictures.ToString() + " pp2 " +
                    "WHERE pp2.ProductID = " + productTablePrefix + ".ProductID) OR " +
                productPictureTablePrefix + ".PictureID IS NULL)";

            return ExecuteSelectSQL(sql);
        }
        #endregion PickListReport

        #region Folders
        /// <summary>
        /// Moves every item from one folder to another, or out of any folder when toFolderID is
        /// null. It returns false without touching the database for folder types other than
        /// products, listings and sales. Otherwise it returns true even if no row had that
        /// FolderID.
        /// </summary>
        internal bool MoveFolderItems(FolderTypeEnum folderType, long fromFolderID, long? toFolderID)
        {
            string sql = string.Empty;
            if (folderType == FolderTypeEnum.Products)
                sql = "UPDATE " + TableNamesEnum.Products;
            else if (folderType == FolderTypeEnum.Listings)
                sql = "UPDATE " + TableNamesEnum.Listing;
            else if (folderType == FolderTypeEnum.Sales)
                sql = "UPDATE " + TableNamesEnum.Transactions;
            else
                return false;

            DbParameter[] parms = null;
            // The parameter count has to match the placeholders in the chosen statement: two when
            // a target folder is given, one when FolderID is set to null.
            if (toFolderID.HasValue)
            {
                sql += " SET FolderID = @p1 WHERE FolderID = @p2";
                parms = GetDbParameters(2);
                parms[0].Value = toFolderID;
                parms[1].Value = fromFolderID;
            }
            else
            {
                sql += " SET FolderID = null WHERE FolderID = @p1";
                parms = GetDbParameters(1);
                parms[0].Value = fromFolderID;
            }
            ExecuteSQL(sql, parms);
            return true;
        }

        #endregion Folders
        #region Products
        /// <summary>
        /// Sets IsObsolete for the whole id list in one UPDATE. The ids are written unquoted into
        /// the IN list, and the flag is bound as a parameter.
        /// </summary>
        internal void MarkObsoleteStatus(List<long> productIDsToUpdate, bool markObsolete)
        {
            string csvProductIDs = Common.UtilsType.CollectionToCSV<long>(productIDsToUpdate, false);
            string sql = "UPDATE " + TableNamesEnum.Products + " SET IsObsolete = @p1 WHERE ProductID IN (" + csvProductIDs + ")";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = markObsolete;
            ExecuteSQL(sql, parms);
        }
        #endregion

        #region Listing
        /// <summary>
        /// Sets IsArchived for all listed ListingIDs in one statement, with the ids written as an
        /// unquoted CSV.
        /// </summary>
        internal void UpdateArchivedStatusForListings(List<long> listOfListingIDs, bool toArchive)
        {
            string csvListingIDs = Common.UtilsType.CollectionToCSV<long>(listOfListingIDs, false);
            string sql = "UPDATE " + TableNamesEnum.Listing + " SET IsArchived = @p1 WHERE ListingID IN (" + csvListingIDs + ")";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = toArchive;
            ExecuteSQL(sql, parms);
        }

        /// <summary>
        /// Order ids are strings, so the CSV is built with quoting before it goes into the IN list.
        /// </summary>
        internal void UpdateArchivedStatusForOrders(List<string> listOfOrderIDs, bool toArchive)
        {
            string csvOrderIDs = Common.UtilsType.CollectionToCSV<string>(listOfOrderIDs, true);
            string sql = "UPDATE " + TableNamesEnum.Orders + " SET IsArchived = @p1 WHERE OrderID IN (" + csvOrderIDs + ")";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = toArchive;
            ExecuteSQL(sql, parms);
        }

        /// <summary>
        /// The WHERE text comes from GetCountOfActiveListingsWhereClause, which uses two
        /// parameters, and both are set to the current UTC time. The dates in the result then go
        /// through ProcessDateColumnsForListingTable before it is returned.
        /// </summary>
        internal DataTable GetAllActiveListings()
        {
            string tablePrefix = GetTablePrefix(TableNamesEnum.Listing);
            string sql = "SELECT * FROM " + TableNamesEnum.Listing + " " + tablePrefix + " " + SharedNonUIConstantsType.WHERE +
                GetCountOfActiveListingsWhereClause();
            DbParameter[] parms = GetDbParameters(2);
            parms[0].Value = DateTime.UtcNow;
            parms[1].Value = DateTime.UtcNow;
            DataTable dt = ExecuteSelectSQL(sql, parms);
            ProcessDateColumnsForListingTable(dt);
            return dt;
        }

        /// <summary>
        /// Returns GTC listings whose EndTime lies within the range, with both ends inclusive. The
        /// dates go through the same post-processing as active listings.
        /// </summary>
        internal DataTable GetAllGTCListingsEndingBetweenSpecifiedPeriod(DateTime startTime, DateTime endTime)
        {
            string tablePrefix = GetTablePrefix(TableNamesEnum.Listing);
            string sql = "SELECT * FROM " + TableNamesEnum.Listing + " " + tablePrefix + " " + SharedNonUIConstantsType.WHERE + 
                "ListingDuration = 'GTC' AND EndTime >= @p1 AND EndTime <= @p2";
            DbParameter[] parms = GetDbParameters(2);
            parms[0].Value = startTime;
            parms[1].Value = endTime;
            DataTable dt = ExecuteSelectSQL(sql, parms);
            ProcessDateColumnsForListingTable(dt);
            return dt;
        }
        #endregion Listing

        #region BuyerEmailAddress
        internal DataTable GetAllUniqueBuyerEmails()
        {
            // Returns each distinct non-null buyer email found in the transactions table.
            string sql = "SELECT DISTINCT BuyerEmailAddress FROM " + TableNamesEnum.Transactions + " WHERE BuyerEmailAddress IS NOT NULL";
            return ExecuteSelectSQL(sql);
        }
        #endregion BuyerEmailAddress

        #region ItemCost
        /// <summary>
        /// Returns true only when exactly one row was updated. An unknown OrderLineItemID gives 0
        /// rows, and duplicate matches give more than 1; both return false.
        /// </summary>
        internal bool UpdateItemCostForTransaction(string orderLineItemID, decimal itemCost)
        {
            string sql = "UPDATE " + TableNamesEnum.Transactions + " SET ItemCost = @p1 WHERE OrderLineItemID = @p2";
            DbParameter[] parms = GetDbParameters(2);
            parms[0].Value = itemCost;
            parms[1].Value = orderLineItemID;
            return (ExecuteSQL(sql, parms) == 1);
        }
        #endregion


        #region CIS
        /// <summary>
        /// Returns all CIS pairs, sorted by name and then by value.
        /// </summary>
        internal DataTable GetAllCISNamesAndValues()
        {
            string sql = "SELECT * FROM " + TableNamesEnum.CISNamesAndValues + " ORDER BY CISName, CISValue";
            return ExecuteSelectSQL(sql);
        }

        /// <summary>
        /// Adds a name/value pair only if it is absent. If the pair already exists, it returns true
        /// without writing anything.
        /// </summary>
        internal bool SaveCIS(string cisName, string cisValue)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.CISNamesAndValues + " WHERE CISName = @p1 AND CISValue = @p2";
            DbParameter[] parms = GetDbParameters(2);
            parms[0].Value = cisName;
            parms[1].Value = cisValue;
            DataTable dt = ExecuteSelectSQL(sql, parms);
            if (dt != null && dt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                // The empty result of the lookup supplies the column schema, so the new row can be
                // added to it and written back through SaveChanges.
                DataRow newRow = dt.NewRow();
                newRow["CISName"] = cisName;
                newRow["CISValue"] = cisValue;
                dt.Rows.Add(newRow);

                return SaveChanges(dt, TableNamesEnum.CISNamesAndValues.ToString());
            }
        }

        /// <summary>
        /// Deletes only the row where both name and value match, so other values under the same
        /// name stay.
        /// </summary>
        internal void DeleteCIS(string cisName, string cisValue)
        {
            string sql = "DELETE FROM " + TableNamesEnum.CISNamesAndValues + " WHERE CISName = @p1 AND CISValue = @p2";
            DbParameter[] parms = GetDbParameters(2);
            parms[0].Value = cisName;
            parms[1].Value = cisValue;
            ExecuteSQL(sql, parms);
        }
        #endregion

        #region Custom Fields
        internal DataTable GetAllCustomFields()
        {
            // Returns all custom fields, ordered by type and then by name.
            string sql = "SELECT * FROM " + TableNamesEnum.CustomFields + " ORDER BY CFType, CFName";
            return ExecuteSelectSQL(sql);
        }

        internal void DeleteCustomField(string cfName)
        {
            // Deletes by name alone, so a field with this name is removed under every CFType.
            string sql = "DELETE FROM " + TableNamesEnum.CustomFields + " WHERE CFName = @p1";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = cfName;
            ExecuteSQL(sql, parms);
        }

        /// <summary>
        /// Inserts or updates a custom field keyed on type plus name. The cisName argument is the
        /// field name written to CFName. A new row also gets DateCreated, and an existing match
        /// reuses the first row found.
        /// </summary>
        internal bool SaveCustomField(string cisName, string cfType)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.CustomFields + " WHERE CFType = @p1 AND CFName = @p2";
            DbParameter[] parms = GetDbParameters(2);
            parms[0].Value = cfType;
            parms[1].Value = cisName;
            DataTable dt = ExecuteSelectSQL(sql, parms);
            DataRow dr = null;
            if (dt == null || dt.Rows.Count == 0)
            {
                dr = dt.NewRow();
                dt.Rows.Add(dr);
                dr["CFType"] = cfType;
                dr["CFName"] = cisName;
                dr["DateCreated"] = DateTime.UtcNow;
            }
            else
            {
                dr = dt.Rows[0];
            }
            // Both branches reach this line, so saving a field that already exists only refreshes
            // DateLastUpdated.
            dr["DateLastUpdated"] = DateTime.UtcNow;
            return SaveChanges(dt, TableNamesEnum.CustomFields.ToString());
        }

        /// <summary>
        /// Compares CFType with the ViewType's name and returns matches sorted by CFName.
        /// </summary>
        internal DataTable GetAllCustomFieldsForViewType(ViewType viewType)
        {
            string sql = "SELECT * FROM " + TableNamesEnum.CustomFields + " WHERE CFType = @p1 ORDER BY CFName";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = viewType.ToString();
            return ExecuteSelectSQL(sql, parms);
        }

        /// <summary>
        /// Writes the custom field text onto every listing with this eBayItemID. A null value is
        /// stored as an empty string, not as DBNull.
        /// </summary>
        internal void UpdateCustomFieldValuesForeBayItemID(string itemID, string cfNamesAndValues)
        {
            string sql = "UPDATE " + TableNamesEnum.Listing + " SET CFNamesAndValues = @p1 WHERE eBayItemID = @p2";
            DbParameter[] parms = GetDbParameters(2);
            parms[0].Value = (cfNamesAndValues == null ? string.Empty : cfNamesAndValues);
            parms[1].Value = itemID;
            ExecuteSQL(sql, parms);
        }
        #endregion

        #region DataObjects

        /// <summary>
        /// Runs one UPDATE per product. A fresh parameter array is built for each iteration, so
        /// each command gets its own parameter objects. A product with no FolderID gets DBNull,
        /// which removes it from any folder.
        /// </summary>
        internal void UpdateFolderIDForProducts(MyObservableCollection<ProductDOType> selectedProducts)
        {
            string sql = "UPDATE " + TableNamesEnum.Products + " SET FolderID = @p1 WHERE ProductID = @p2";
            foreach (ProductDOType p in selectedProducts)
            {
                DbParameter[] parms = GetDbParameters(2);
                parms[0].Value = p.FolderID.HasValue ? (object)p.FolderID.Value : DBNull.Value;
                parms[1].Value = p.ProductID;
                ExecuteSQL(sql, parms);
            }
        }

        /// <summary>
        /// The caller's CSV text is inserted verbatim into the IN list, so it must already be in
        /// SQL list form. A null folderID clears the FolderID.
        /// </summary>
        internal void UpdateFolderIDForListings(long? folderID, string csvListOfListingIDs)
        {
            string sql = "UPDATE " + TableNamesEnum.Listing + " SET FolderID = @p1 WHERE ListingID IN (" + csvListOfListingIDs + ")";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = folderID.HasValue ? (object)folderID.Value : DBNull.Value;
            ExecuteSQL(sql, parms);
        }

        /// <summary>
        /// Same pattern for sales. Because OrderLineItemID is text, the supplied CSV must already
        /// carry quoted values.
        /// </summary>
        internal void UpdateFolderIDForSales(long? folderID, string csvListOfOrderLineItemIDs)
        {
            string sql = "UPDATE " + TableNamesEnum.Transactions + " SET FolderID = @p1 WHERE OrderLineItemID IN (" + csvListOfOrderLineItemIDs + ")";
            DbParameter[] parms = GetDbParameters(1);
            parms[0].Value = folderID.HasValue ? (object)folderID.Value : DBNull.Value;
            ExecuteSQL(sql, parms);
        }
		#endregion

        #region Schema Methods
        /// <summary>
        /// Lists each index column of the table from the SQL Server catalog views, with the index
        /// name and its unique and primary-key flags. When columnName is given, only indexes
        /// containing that column appear. Rows are ordered by index and then by column position, so
        /// a multi-column index spans several rows.
        /// </summary>
        public DataTable GetIndexesOnTable(TableNamesEnum tne, string columnName = null)
        {
            string sqlIndexes = "SELECT ind.name as INDEX_NAME, ind.IS_UNIQUE, ind.IS_PRIMARY_KEY, col.name as COLUMN_NAME " +
                               "FROM sys.indexes ind " +
                               "INNER JOIN sys.index_columns ic ON ind.object_id = ic.object_id and ind.index_id = ic.index_id " +
                               "INNER JOIN sys.columns col ON ic.object_id = col.object_id and ic.column_id = col.column_id " +
                               "INNER JOIN sys.tables t ON ind.object_id = t.object_id " +
                               "WHERE t.Name = @p1 " + (string.IsNullOrWhiteSpace(columnName) ? "" : "AND col.name = @p2 ") +
                               "ORDER BY ind.index_id, ic.index_column_id";
            // The @p2 placeholder exists only when columnName is given, so the parameter array is
            // sized to match.
            DbParameter[] dbParameters;
            if (string.IsNullOrWhiteSpace(columnName))
                dbParameters = GetDbParameters(1);
            else
                dbParameters = GetDbParameters(2);

            dbParameters[0].Value = tne.ToString();
            if (!string.IsNullOrWhiteSpace(columnName))
                dbParameters[1].Value = columnName;
            return ExecuteSelectSQL(sqlIndexes, dbParameters);
        }

        /// <summary>
        /// Drops a column in the order SQL Server requires: first the indexes on it, then its
        /// default constraint, then the column itself. A column still referenced by an index or a
        /// default constraint cannot be dropped.
        /// </summary>
        public void DropColumn(TableNamesEnum tne, string columnName)
        {
            // Drop indexes
            DataTable dt = GetIndexesOnTable(tne, columnName);
            string indexName;
            // The index list includes primary keys. Dropping one of those as an index fails, and
            // DropIndexOrConstraint then retries it as a constraint.
            foreach (DataRow dr in dt.Rows)
            {
                indexName = dr["INDEX_NAME"] as string;
                DropIndexOrConstraint(indexName, tne);
            }

            // Drop default constraints
            DataTable dtDefaults = GetDefaultConstraintsOnTable(tne);
            foreach (DataRow dr in dtDefaults.Rows)
            {
                // Default constraints are read for the whole table and matched to the column by
                // name, ignoring case.
                if (string.Equals(dr["COLUMN_NAME"] as string, columnName, StringComparison.OrdinalIgnoreCase))
                    DropConstraint(dr["CONSTRAINT_NAME"] as string, tne);
            }

            // Drop column
            string sql = "ALTER TABLE " + tne.ToString() + " DROP COLUMN " + columnName;
            ExecuteSQL(sql, null, null, null, true, "does not exist");
        }

        public DataTable GetDefaultConstraintsOnTable(TableNamesEnum tne)
        {
            // Returns the table name, column name, constraint name and definition of each default
            // constraint on the table.
            string sqlDefaultConstraints = "SELECT TABLE_NAME = t.Name, COLUMN_NAME = c.Name, " +
                "CONSTRAINT_NAME = dc.Name, dc.definition " +
                "FROM sys.tables t " +
                "INNER JOIN sys.default_constraints dc ON t.object_id = dc.parent_object_id " +
                "INNER JOIN sys.columns c ON dc.parent_object_id = c.object_id AND c.column_id = dc.parent_column_id " +
                "WHERE t.Name = @p1";
            DbParameter[] dbParameters;
            dbParameters = GetDbParameters(1);
            dbParameters[0].Value = tne.ToString();
            DataTable dt = ExecuteSelectSQL(sqlDefaultConstraints, dbParameters);
            return dt;
        }

        /// <summary>
        /// DROP INDEX is rejected for indexes that back a PRIMARY KEY or UNIQUE constraint, because
        /// those must be removed with ALTER TABLE. The catch retries that way, and DropConstraint
        /// ignores any failure of the retry.
        /// </summary>
        public void DropIndexOrConstraint(string indexName, TableNamesEnum tne)
        {
            string sql = "DROP INDEX " + indexName + " ON " + tne.ToString();
            try
            {
                ExecuteSQL(sql);
            }
            catch (Exception)
            {
                DropConstraint(indexName, tne);
            }
        }

        /// <summary>
        /// Errors are ignored, so dropping a constraint that is already gone does nothing.
        /// </summary>
        public void DropConstraint(string constraintName, TableNamesEnum tne)
        {
            string sql = "ALTER TABLE " + tne.ToString() + " DROP CONSTRAINT " + constraintName;
            try
            {
                ExecuteSQL(sql);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Names the key PK_ followed by the table name. For example, Orders with OrderID gives
        /// "ALTER TABLE Orders ADD CONSTRAINT PK_Orders PRIMARY KEY (OrderID)". Errors are ignored,
        /// so running it on a table that already has the key leaves the table as it was.
        /// </summary>
        public void AddPrimaryKey(TableNamesEnum tne, List<string> pkColumnNames)
        {
            string csv = string.Join(",", pkColumnNames);
            string sql = "ALTER TABLE " + tne.ToString() + " ADD CONSTRAINT PK_" + tne.ToString() +
                " PRIMARY KEY (" + csv + ")";
            try
            {
                ExecuteSQL(sql);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Column names are joined with commas in the given order, which becomes the index key
        /// order. When isUnique is false the statement reads "CREATE  INDEX", and the extra space
        /// is harmless. Errors such as an existing index name are ignored.
        /// </summary>
        public void AddIndex(TableNamesEnum tne, string indexName, List<string> listOfColumnNamesInIndex, bool isUnique)
        {
            string indexCSV = string.Join(",", listOfColumnNamesInIndex);
            string sql = "CREATE " + (isUnique ? "UNIQUE" : "") + " INDEX " + indexName + 
                " ON " + tne.ToString() + " (" + indexCSV + ")";
            try
            {
                ExecuteSQL(sql);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// defaultValue is placed into the SQL as literal text, so strings must bring their own
        /// quotes. For example, (Listing, "IsArchived", "DF_Listing_IsArchived", "0") gives "ALTER
        /// TABLE Listing ADD CONSTRAINT DF_Listing_IsArchived DEFAULT 0 FOR IsArchived".
        /// </summary>
        public void AddDefaultConstraint(TableNamesEnum tne, string columnName, string constraintName, string defaultValue)
        {
            string sql = "ALTER TABLE " + tne.ToString() + " ADD CONSTRAINT " + constraintName + " DEFAULT " +
                defaultValue + " FOR " + columnName;
            try
            {
                ExecuteSQL(sql);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Marks the exception's Source as the database manager, then rethrows it to the caller.
        /// </summary>
        private void HandleException(Exception ex)
        {
            ex.Source = MessageSource.DatabaseManager.ToString();
            throw ex;
        }
        #endregion

        #region ExecuteSelectSQLWithParameterValues
        public DataTable ExecuteSelectSQLWithParameterValues(string sql, List<object> parameterValues,
            DbConnection dbConnection = null, DbTransaction dbTransaction = null, bool logSQL = true)
        {
            DbParameter[] parameters = null;
            if (parameterValues != null && parameterValues.Count > 0)
            {
                parameters = GetDbParameters(parameterValues.Count);
                int i = 0;
                foreach (object o in parameterValues)
                {
                    parameters[i++].Value = o;
                }
            }
            return ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction, logSQL);
        }
        #endregion ExecuteSelectSQLWithParameterValues

        public DataTable ExecuteSelectSQL(string sql, DbParameter[] parameters = null,
            DbConnection dbConnection = null, DbTransaction dbTransaction = null, bool logSQL = true,
            string databaseName = null)
        {
            DateTime startTime = DateTime.UtcNow;
            DataSet dsRowsReturned = new DataSet();
            // The connection is owned here only when the caller passed none. Only such a
            // connection is closed below, and a caller's connection stays open for its
            // transaction.
            bool disposeOfConnection = (dbConnection == null);
            DbConnection localConn = null;
            MessageDOType m = new MessageDOType();
            m.MessageType = MessageType.Information;
            m.MessageText = "SQL: " + sql;
            m.MessageSource = MessageSource.DatabaseManager;
            // The parameters are serialized into the log message before the query runs, so the log
            // shows the values even if execution fails.
            m.InputData = SerializeDbParameters(parameters);
            Exception exThrown = null;
            try
            {
                #region Execute SQL and fill DataSet
                // databaseName is used only when this method opens its own connection.
                localConn = (disposeOfConnection ? GetConnection(databaseName) : dbConnection);
                DbCommand cmd = GetDbCommand(sql, localConn);
                cmd.Transaction = dbTransaction;
                if (parameters != null && parameters.Length > 0)
                    cmd.Parameters.AddRange(parameters);
                DbDataAdapter da = GetDbDataAdapter(cmd);
                da.Fill(dsRowsReturned);
                #endregion
            }
            catch (Exception ex)
            {
                // The exception is held rather than thrown here, so the connection can be closed
                // and the failure logged first.
                exThrown = ex;
            }
            finally
            {
                #region Logging
                if (disposeOfConnection && localConn != null)
                    localConn.Close();

                // Errors are always logged, even when logSQL is false. Successful queries are
                // logged only when logSQL is true.
                if (logSQL || exThrown != null)
                {
                    try
                    {
                        if (exThrown != null)
                        {
                            m.MessageType = MessageType.Error;
                            m.TechMessage = exThrown.Message;
                            m.TechMessage += Environment.NewLine + exThrown.StackTrace;
                        }
                        else
                        {
                            if (dsRowsReturned.Tables.Count > 0 && dsRowsReturned.Tables[0] != null)
                            {
                                // Records the row count and elapsed time, for example "Number of
                                // recs retrieved = 42 in 15.6 ms".
                                m.TechMessage = "Number of recs retrieved = " + dsRowsReturned.Tables[0].Rows.Count + " in " + 
                                    DateTime.UtcNow.Subtract(startTime).TotalMilliseconds + " ms";
                            }
                        }
                        // The log write uses the caller's connection and transaction, or none when
                        // this method opened its own connection. Any failure while logging is
                        // swallowed by the catch below.
                        SaveMessage(m, dbConnection, dbTransaction);
                    }
                    catch (Exception) { }
                    finally
                    {
                        // Rethrowing from this finally block means the original query error
                        // reaches the caller whether or not the log write succeeded.
                        if (exThrown != null)
                            throw exThrown;
                    }
                }
                #endregion
            }

            // A SELECT that matches no rows still yields an empty table. Null is returned only
            // when the statement produced no result set at all.
            if (dsRowsReturned.Tables.Count > 0)
                return dsRowsReturned.Tables[0];

            return null;
        }
    }
}
