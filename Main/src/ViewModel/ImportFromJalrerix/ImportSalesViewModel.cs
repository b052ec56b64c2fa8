using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DataObject;

namespace Main.ViewModel.ImportFromJalrerix
{
    /// <summary>
    /// Imports sales from the BT database as Transactions, then rolls those Transactions up into
    /// Orders. One instance is used per run: saleStatuses is filled with Add, so running
    /// ImportSales twice on the same instance throws on the duplicate status ID.
    /// </summary>
    public class ImportSalesViewModel : BTImporterViewModel
    {
        /// <summary>
        /// Maps BT StatusID to its StatusText. SaleStatus is set from this text, and the rollup
        /// compares that text with 'Shipped' and 'Reimbursed'.
        /// </summary>
        Dictionary<int, string> saleStatuses = new Dictionary<int, string>();
        /// <summary>
        /// Maps a BT folder ID to the WL sales folder imported for it. Only folders that have a
        /// BTFolderID get an entry.
        /// </summary>
        Dictionary<long, long> mapOfBtFolderIDToWLFolderIDForSales = new Dictionary<long, long>();

        public ImportSalesViewModel(BaseViewModel owner, bool importNewOnly)
            : base(owner, importNewOnly)
        {
            StatusObj.ImportTitle = "Import Sales";
        }

        /// <summary>
        /// The folder map must be built before ImportSales, because UpdateTransactionFromBTSale
        /// looks up every sale's folder in it.
        /// </summary>
        public void Import()
        {
            StatusObj.StartTime = DateTime.Now;

            CreateMapOfBTFolderIDToWLFolderID();

            ImportSales();

            StatusObj.ImportEnded = true;
        }

        /// <summary>
        /// Folders with a null BTFolderID were not imported from BT and are left out. If two
        /// folders share the same BTFolderID, Add throws and the import stops.
        /// </summary>
        void CreateMapOfBTFolderIDToWLFolderID()
        {
            DataTable dtSalesFolders = DbManager.GetAllFolders(FolderTypeEnum.Sales);

            foreach (DataRow drSalesFolder in dtSalesFolders.Rows)
            {
                if (drSalesFolder["BTFolderID"] == DBNull.Value)
                    continue;

                long wlFolderID = Convert.ToInt64(drSalesFolder["FolderID"]);
                long btFolderID = Convert.ToInt64(drSalesFolder["BTFolderID"]);

                mapOfBtFolderIDToWLFolderIDForSales.Add(btFolderID, wlFolderID);
            }
        }

        /// <summary>
        /// The counters are first used for the per-sale pass.
        /// UpdateOrdersFromBTImportedTransactions then resets them and reuses them for the order
        /// pass.
        /// </summary>
        void ImportSales(DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            //Determine how many to import: 
            string sql = "SELECT COUNT(*) FROM Sales WHERE BuyerID > 1"; // BuyerID > 1 to avoid the first Buyer which is created empty
            StatusObj.NbrToImport = btDbManager.ExecuteCountSQL(sql, null, dbConnection, dbTransaction);

            sql = "SELECT * FROM SalesStatus";
            DataTable dtSaleStatuses = btDbManager.ExecuteSelectSQL(sql);

            int statusID;
            string statusText;
            foreach (DataRow drSaleStatus in dtSaleStatuses.Rows)
            {
                statusID = Convert.ToInt32(drSaleStatus["StatusID"]);
                statusText = Convert.ToString(drSaleStatus["StatusText"]);
                saleStatuses.Add(statusID, statusText);
            }

            // The left joins keep sales whose listing or item is missing. In that case i.FolderID
            // comes back as DBNull.
            sql = "SELECT s.*, i.FolderID FROM Sales s ";
            sql += "LEFT OUTER JOIN Listings l ON s.ListingID = l.ListingID ";
            sql += "LEFT OUTER JOIN Items i ON l.ItemID = i.ItemID ";
            sql += "WHERE s.BuyerID > 1"; // BuyerID > 1 to avoid the first Buyer which is created empty
            DataTable dtBTSales = btDbManager.ExecuteSelectSQL(sql);

            // A failure on one sale counts as one error and does not stop the loop, so a bad row
            // never ends the import.
            foreach (DataRow drBTSale in dtBTSales.Rows)
            {
                try
                {
                    ImportStatus importStatus = ImportSale(drBTSale, dbConnection, dbTransaction);

                    if (importStatus == ImportStatus.SuccessfullyImported)
                        StatusObj.NbrImportedSuccessfully++;
                    else if (importStatus == ImportStatus.Skipped)
                        StatusObj.NbrSkipped++;
                    else if (importStatus == ImportStatus.Error)
                        StatusObj.NbrInError++;
                }
                catch (Exception)
                {
                    StatusObj.NbrInError++;
                }
            }

            //Now, update the WL Orders table using the Transactions that we created/updated above:
            UpdateOrdersFromBTImportedTransactions(dtBTSales);
        }

        /// <summary>
        /// Existing Transactions are matched on ItemID + TransactionID. With ImportNewOnly, any
        /// match is skipped. Otherwise, a match is overwritten only if it has a BTSaleID, so
        /// manually created Transactions are never touched.
        /// </summary>
        ImportStatus ImportSale(DataRow drBTSale, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            string itemID = drBTSale["eBayID"] as string;
            string transactionID = drBTSale["TransactionID"] as string;

            DataTable dtTransaction = DbManager.GetTransactionByItemIDAndTransactionID(itemID, transactionID, dbConnection, dbTransaction);
            // A null table is the failure signal from the lookup. An empty table means no
            // Transaction exists yet.
            if (dtTransaction == null)
                return ImportStatus.Error;

            if (this.ImportNewOnly)
            {//Skip any existing Transaction:
                if (dtTransaction.Rows.Count > 0)
                    return ImportStatus.Skipped;
            }
            else
            {//Update existing Transactions but DO NOT update any manually created Transactions:
                //This is determined by whether the current Transactions row has BTSaleID:
                if (dtTransaction.Rows.Count > 0)
                {
                    DataRow drExistingTransaction = dtTransaction.Rows[0];
                    if (drExistingTransaction["BTSaleID"] == System.DBNull.Value)
                        return ImportStatus.Skipped;
                }
            }

            //At this point, if dtTransaction.Rows.Count > 0, then transaction already exists, so we're updating it.
            //Otherwise, we're creating a new one:
            DataRow drTransaction = null;
            if (dtTransaction.Rows.Count > 0)
            {
                drTransaction = dtTransaction.Rows[0];
            }
            else
            {
                // The new row is added to the table before it is filled, so SaveChanges sees it as
                // an insert.
                drTransaction = dtTransaction.NewRow();
                dtTransaction.Rows.Add(drTransaction);
            }

            UpdateTransactionFromBTSale(drTransaction, drBTSale);

            bool success = DbManager.SaveChanges(dtTransaction, DatabaseManager.TableNamesEnum.Transactions.ToString(),
                null, null, "");
            if (success == true)
                return ImportStatus.SuccessfullyImported;

            return ImportStatus.Error;
        }

        /// <summary>
        /// Copies one BT sale row into a Transaction row, deriving the totals along the way.
        /// Example: SalePrice 10, QtySold 3, shipping 5, tax 2 gives TotalTransactionPrice 30 and
        /// TotalPrice and AmountPaid 37.
        /// </summary>
        void UpdateTransactionFromBTSale(DataRow drTransaction, DataRow drBTSale)
        {
            #region Get The OrderID And The OrderLineItemID
            string orderID = drBTSale["orderID"] as string;
            string itemID = drBTSale["eBayID"] as string;
            string transactionID = drBTSale["TransactionID"] as string;
            // Example: ItemID 123 and TransactionID 456 give "123-456".
            string orderLineItemID = itemID + "-" + transactionID; //eBay requires OrderLineItemID format as: ItemID-TransactionID

            // An S or C order ID has no eBay order behind it, so the sale becomes its own one-line
            // order keyed by its line item ID. A null orderID throws here, and the sale is counted
            // as an error.
            if (orderID.StartsWith("S") || orderID.StartsWith("C"))
                //Some of the BT data has an OrderID such as S1760 or C1760, which does not exist
                //at the eBay Order level, so it is replaced by the Line Item id.
                orderID = orderLineItemID;
            #endregion

            #region Qty, Pricing, Totals, and Amounts Paid
            Int32 qtySold = Convert.ToInt32(drBTSale["QtySold"]);
            Decimal salePrice = Convert.ToDecimal(drBTSale["SalePrice"]); //AKA SalesPrice
            Decimal shippingCharged = Convert.ToDecimal(drBTSale["ShippingCharged"]);
            Decimal handlingFee = Convert.ToDecimal(drBTSale["HandlingFee"]);
            Decimal adjustmentFee = Convert.ToDecimal(drBTSale["AdjustmentFee"]);
            Decimal insuranceCost = Convert.ToDecimal(drBTSale["InsuranceCost"]);
            Decimal salesTax = Convert.ToDecimal(drBTSale["SalesTax"]);

            Decimal transactionPrice = salePrice;
            // The unit price is multiplied by quantity. TransactionPrice stays the unit price.
            Decimal totalTransactionPrice = salePrice * (decimal)qtySold;
            Decimal totalPrice = totalTransactionPrice + shippingCharged + handlingFee + adjustmentFee + insuranceCost + salesTax;
            // BT keeps no separate paid amount, so the full total is taken as paid.
            Decimal amountPaid = totalPrice;
            #endregion

            #region Costs
            Decimal costPrice = Convert.ToDecimal(drBTSale["ItemCost"]);
            Decimal actualShippingCost = Convert.ToDecimal(drBTSale["ShippingCost"]);
            Decimal paypalFees = Convert.ToDecimal(drBTSale["PaypalFees"]);
            Decimal totalEBayFees = Convert.ToDecimal(drBTSale["ListingFee"]);
            Decimal finalValueFee = Convert.ToDecimal(drBTSale["FVF"]);
            Decimal adjustmentCost = Convert.ToDecimal(drBTSale["AdjustmentCost"]); // NEW: cost of the adjustment
            Decimal insuranceValue = Convert.ToDecimal(drBTSale["InsuranceValue"]);
            Decimal shippingCostToBuyerForGSP = Convert.ToDecimal(drBTSale["ShippingCostToBuyerForGSP"]);
            Decimal commissionIn = Convert.ToDecimal(drBTSale["CommissionIn"]);
            #endregion

            #region Currency Conversion
            Decimal exchangeRate = Convert.ToDecimal(drBTSale["ExchangeRate"]);
            Decimal exchangeRate2 = Convert.ToDecimal(drBTSale["ExchangeRate2"]);
            #endregion

            #region Transaction Table Columns
            drTransaction["OrderLineItemID"] = orderLineItemID;
            drTransaction["ItemID"] = itemID;
            drTransaction["TransactionID"] = transactionID;
            drTransaction["OrderID"] = orderID;
            drTransaction["ActualHandlingCost"] = handlingFee;
            drTransaction["ActualShippingCost"] = actualShippingCost;
            drTransaction["AdjustmentAmount"] = adjustmentFee;
            drTransaction["AmountPaid"] = amountPaid;
            drTransaction["BestOfferSale"] = DBNull.Value; //This is only used for the Listing itself and not in transactions
            drTransaction["BuyerCheckoutMessage"] = drBTSale["CustomerCheckoutNotes"];
            drTransaction["BuyerGuaranteePrice"] = 0; //not used at BT yet
            drTransaction["BuyerPaidStatus"] = DBNull.Value; //This is only used for the Listing itself and not in transactions, because all Transactions in an Order have to have
            //the same payment status, so this field is only meaningful at the ORDER level to indicate all Transactions.
            drTransaction["ConvertedAdjustmentAmount"] = adjustmentFee * exchangeRate;
            drTransaction["ConvertedAmountPaid"] = amountPaid * exchangeRate;
            drTransaction["ConvertedTransactionPrice"] = transactionPrice * exchangeRate;
            drTransaction["CreatedDate"] = Convert.ToDateTime(drBTSale["DateOfSale"]).ToUniversalTime();
            drTransaction["DepositType"] = DBNull.Value; //NEW: not available in BT.
            drTransaction["FeedbackLeft"] = drBTSale["FeedbackLeft"];
            drTransaction["FeedbackLeft_CommentText"] = DBNull.Value;
            drTransaction["FeedbackLeft_CommentType"] = DBNull.Value;
            drTransaction["FeedbackReceived"] = drBTSale["FeedbackReceived"];
            drTransaction["FeedbackReceived_CommentText"] = DBNull.Value;
            drTransaction["FeedbackReceived_CommentType"] = DBNull.Value;
            drTransaction["TotaleBayFees"] = totalEBayFees;
            drTransaction["FinalValueFee"] = finalValueFee;
            drTransaction["IntangibleItem"] = DBNull.Value; //not available at BT
            drTransaction["InvoiceSentTime"] = DBNull.Value; //not available at BT
            drTransaction["IsMultiLegShipping"] = drBTSale["IsMultiLegShipping"];
            drTransaction["LCRP_ProStoresStoreName"] = DBNull.Value;
            drTransaction["LCRP_SellerThirdPartyUsername"] = DBNull.Value;
            drTransaction["PaisaPayID"] = DBNull.Value;
            drTransaction["PayPalEmailAddress"] = DBNull.Value;
            drTransaction["Platform"] = DBNull.Value; //New: not available at BT
            drTransaction["QuantityPurchased"] = drBTSale["QtySold"];
            drTransaction["RefundAmount"] = 0;
            drTransaction["SellerContactBuyerByEmail"] = DBNull.Value;
            drTransaction["SellerPaidStatus"] = DBNull.Value; //This is only used for the Listing itself and not in transactions, because all Transactions in an Order have to have
            //the same payment status, so this field is only meaningful at the ORDER level to indicate all Transactions.
            //NEW: Place the ShippingCarrierUsed and ShippingTrackingNumber together in the ShipmentTrackingDetails field at WL.
            if (String.IsNullOrWhiteSpace(drBTSale["TrackingNum"] as string) == false)
            {
                StringBuilder sb = new StringBuilder();
                // The ";|;" separator joins the two key=value pairs into one field.
                sb.Append("ShipmentTrackingNumber=" + drBTSale["TrackingNum"] + ";|;");
                sb.Append("ShippingCarrierUsed=" + drBTSale["ShippingCo"]);
                drTransaction["ShipmentTrackingDetails"] = sb.ToString();
            }
            drTransaction["Status_BuyerSelectedShipping"] = drBTSale["BuyerSelectedShipping"];
            if (Convert.ToBoolean(drBTSale["CheckOutCompleted"]) == true)
            {
                drTransaction["Status_CheckoutStatus"] = CheckoutStatusCodeType.CheckoutComplete;
            }
            else
            {
                drTransaction["Status_CheckoutStatus"] = CheckoutStatusCodeType.CheckoutIncomplete;
            }
            drTransaction["Status_CompleteStatus"] = DBNull.Value;
            drTransaction["Status_eBayPaymentStatus"] = DBNull.Value; // THIS IS THE FIELD THAT SHOULD BE SET BY THE API (NOT from BT) EG: Coinbase, Skrill, etc.
            drTransaction["Status_IntegratedMerchantCreditCardEnabled"] = DBNull.Value;
            // A null modification date leaves the existing value in place.
            if (drBTSale["DateLastModified"] != DBNull.Value)
                drTransaction["Status_LastTimeModified"] = Convert.ToDateTime(drBTSale["DateLastModified"]).ToUniversalTime();
            drTransaction["Status_PaymentHoldStatus"] = DBNull.Value;
            drTransaction["Status_PaymentMethodUsed"] = DBNull.Value; // THIS IS THE FIELD THAT SHOULD BE SET BY THE API (NOT from BT) EG: Coinbase, Skrill, etc.
            drTransaction["Taxes_TotalTaxAmount"] = salesTax;
            drTransaction["TotalPrice"] = totalPrice;
            drTransaction["TotalTransactionPrice"] = totalTransactionPrice;
            drTransaction["TransactionPrice"] = transactionPrice;
            // A null SiteID makes .Value throw, and the sale is counted as an error.
            drTransaction["TransactionSiteID"] = GetSiteFromBTSiteID((drBTSale["SiteID"] as int?).Value, false);
            drTransaction["UnpaidItem_Status"] = DBNull.Value;
            drTransaction["UnpaidItem_Type"] = DBNull.Value;
            drTransaction["Variation_Quantity"] = DBNull.Value;
            drTransaction["Variation_SKU"] = drBTSale["VariationSkuName"];
            drTransaction["Variation_StartPrice"] = 0; //not used at BT yet
            drTransaction["Variation_UnitCost"] = DBNull.Value;
            drTransaction["Variation_UnitsAvailable"] = DBNull.Value;
            // Setting BTSaleID is what lets a later non-new-only run overwrite this row. The order
            // rollup also selects on BTSaleID > 0.
            drTransaction["BTSaleID"] = drBTSale["SaleID"]; // NOTE:
            //The field, BTSaleID is what distinguishes a Transaction the was imported from BT. This allows the user to distinguish between BT imported
            //Sales and Sales that were not imported from BT. Also, the import will distinguish between overwriting a sale and not overwriting a sale on the basis
            //of this property: It cannot write over and existing sale that was manually added (For whatever reason).

            //The Buyer's Email address is looked up in the BT Buyers table:
            int ebayBuyerID = Convert.ToInt32(drBTSale["BuyerID"]);
            // This runs one lookup query per sale. If no buyer is found, BuyerEmailAddress is left
            // unchanged.
            string sqlBuyerEmailAddress = "SELECT * FROM Buyers WHERE BuyerID = @p1";
            DbParameter[] parameters = btDbManager.GetDbParameters(1);
            parameters[0].Value = ebayBuyerID;
            DataTable dtBuyers = btDbManager.ExecuteSelectSQL(sqlBuyerEmailAddress, parameters);
            if (dtBuyers != null && dtBuyers.Rows.Count > 0)
            {
                DataRow drBuyer = dtBuyers.Rows[0];
                drTransaction["BuyerEmailAddress"] = drBuyer["Email"] as string;
            }

            // Consignor fields are set only for consignment sales. If no WL consignor maps to the
            // BT one, ConsignorID is left unchanged.
            if (drBTSale["ConsignmentSale"] != System.DBNull.Value && (drBTSale["ConsignmentSale"] as bool?).Value == true)
            {
                int btConsignorID = Convert.ToInt32(drBTSale["ConsignorID"]);
                DataTable dtConsignor = DbManager.GetConsignorByBTConsignorID(btConsignorID);

                if (dtConsignor != null && dtConsignor.Rows.Count > 0)
                {
                    drTransaction["ConsignorID"] = Convert.ToInt64(dtConsignor.Rows[0]["ConsignorID"]);
                }

                drTransaction["ConsignorPolicyID"] = DBNull.Value;
                drTransaction["ConsignorCommission"] = 0; // This is not setable at BT (the field altered by the user is commissionIn)
                drTransaction["AmountPayableToConsignor"] = 0; // This'll be recalculated
                drTransaction["IsConsignorPaid"] = drBTSale["ConsignorPaid"];
            }

            //NEW fields, that did not exist in BT:
            drTransaction["DisputeID"] = drBTSale["DisputeID"];
            drTransaction["Notes"] = drBTSale["Notes"];

            //Insurance:
            drTransaction["InsuranceCost"] = insuranceCost; // NEW Field (Value the buyer paid for insurance)
            drTransaction["InsuranceValue"] = insuranceValue; // NEW Field (The coverage that paid for insurance)

            //Costs:
            drTransaction["ItemCost"] = costPrice; // THIS IS THE FIELD THAT WAS PREVIOUSLY CALLED AS CostPrice
            drTransaction["ShippingCost"] = actualShippingCost; // THIS IS THE FIELD THAT WAS PREVIOUSLY CALLED AS ActualShippingCost
            drTransaction["PaypalFees"] = paypalFees; //NEW FIELD (It was not separated previously)
            drTransaction["AdjustmentCost"] = adjustmentCost; //NEW FIELD (Not in earlier version)

            //Exchange Rate:
            drTransaction["ExchangeRate"] = exchangeRate;
            drTransaction["ExchangeRate2"] = exchangeRate2;
            #endregion

            #region Folder
            // A null FolderID (from the left joins) makes Convert.ToInt64 return 0. An unmapped or
            // zero folder leaves FolderID unchanged.
            long btFolderID = Convert.ToInt64(drBTSale["FolderID"]);
            long wlFolderID = 0;
            mapOfBtFolderIDToWLFolderIDForSales.TryGetValue(btFolderID, out wlFolderID);
            if (wlFolderID > 0)
                drTransaction["FolderID"] = wlFolderID;
            #endregion

            #region Custom Fields
            // Each Sales custom field name is also read as a column of the BT Sales row. A name
            // that is not a column throws and fails this sale. The custom field list is re-read
            // for every sale.
            DataTable dtCustomFields = DbManager.GetAllCustomFields(PropertyNameAndValueGroups_GruupTypeEnum.Sales);
            string custFieldValues = string.Empty;
            foreach (DataRow drCustomField in dtCustomFields.Rows)
            {
                string custFieldName = drCustomField["PropertyName"] as string;
                string custFieldValue = Convert.ToString(drBTSale[custFieldName]);
                if (string.IsNullOrWhiteSpace(custFieldValue))
                    continue;

                // Example: "Color=Red\r\nSize=L" is built, with blank values left out.
                custFieldValues += custFieldName + "=" + custFieldValue + Environment.NewLine;
            }

            //Trim any extra crLf from the end:
            custFieldValues = custFieldValues.Trim(Environment.NewLine.ToCharArray());
            if (string.IsNullOrWhiteSpace(custFieldValues) == false)
            {
                drTransaction["CFNamesAndValues"] = custFieldValues;
            }
            else
            {
                drTransaction["CFNamesAndValues"] = DBNull.Value;
            }
            #endregion

            #region Sale Status
            //NEW: Update the sale status
            drTransaction["SaleStatus"] = saleStatuses[Convert.ToInt32(drBTSale["StatusID"])];
            #endregion
        }

        /// <summary>
        /// Second phase: builds or updates one Order per Transaction OrderID. The counters now
        /// describe orders rather than sales.
        /// </summary>
        void UpdateOrdersFromBTImportedTransactions(DataTable dtBTSales)
        {
            StatusObj.NbrImportedSuccessfully = 0;
            StatusObj.NbrInError = 0;
            StatusObj.NbrSkipped = 0;
            StatusObj.StartTime = DateTime.Now;

            //NOTE: We should NOT just roll up ALL BTSale imported items becaue that would delete all non-BT-imported Transactions.
            //Therefore, we USE the BTSaleID to determine the Transactions that are BT-imported Transactions. A Transaction belongs
            //to an Order, so we determine the ORDERS to roll up by walking through the Transactions that are BT-imported.
            //The Left Outer Join gives o.OrderID IS NULL when the Order for a BT Transaction has not yet been created in WL.
            string sqlOrdersToRollUp = "SELECT t.OrderID FROM Transactions t LEFT OUTER JOIN Orders o ON o.OrderID = t.OrderID " +
                "WHERE t.BTSaleID > 0 AND o.OrderID IS NULL OR o.IsPureBTImported = 'true' GROUP BY t.OrderID";
            DataTable dtOrders = DbManager.ExecuteSelectSQL(sqlOrdersToRollUp);
            if (dtOrders == null)
                return;

            StatusObj.NbrToImport = dtOrders.Rows.Count;

            string orderID;
            foreach (DataRow drOrder in dtOrders.Rows)
            {
                orderID = drOrder["OrderID"] as string;
                ImportStatus importStatus = UpdateOrder(orderID, dtBTSales);
                if (importStatus == ImportStatus.Error)
                    StatusObj.NbrInError++;
                else if (importStatus == ImportStatus.Skipped)
                    StatusObj.NbrSkipped++;
                else
                    StatusObj.NbrImportedSuccessfully++;
            }

            // The flag rollup runs once, after all order rows are saved.
            RollupTransactionDataIntoItsOrderForBT();
        }

        /// <summary>
        /// Rebuilds an Order header by summing every BT sale in the Transactions that share this
        /// OrderID. The sums start at zero on the first sale, so re-running does not double them.
        /// </summary>
        ImportStatus UpdateOrder(string orderID, DataTable dtBTSales)
        {
            string sql = "SELECT BTSaleID FROM " + DatabaseManager.TableNamesEnum.Transactions +
                " WHERE OrderID = @p1 ORDER BY BTSaleID";
            System.Data.Common.DbParameter[] parameters = DbManager.GetDbParameters(1);
            parameters[0].Value = orderID;
            DataTable dtTransactions = DbManager.ExecuteSelectSQL(sql, parameters);
            if (dtTransactions == null)
                return ImportStatus.Skipped;

            string BTSaleIDSet = string.Empty;
            foreach (DataRow drTransaction in dtTransactions.Rows)
            {
                // Builds a comma list of IDs, for example "12,15,40". A Transaction without a
                // BTSaleID adds an empty entry to the list.
                if (String.IsNullOrWhiteSpace(BTSaleIDSet) == false)
                    BTSaleIDSet += ",";
                BTSaleIDSet += Convert.ToString(drTransaction["BTSaleID"]);
            }

            sql = "SELECT * FROM Sales WHERE SaleID IN (" + BTSaleIDSet + ") ORDER BY DateOfSale DESC";

            // Sales are read from the rows already loaded, not from the database. Sorting by
            // DateOfSale DESC makes the newest sale supply the header fields.
            DataRow[] drOrderGroup = dtBTSales.Select(String.Format("SaleID IN ({0})", BTSaleIDSet), "DateOfSale DESC");
            if (drOrderGroup == null)
                return ImportStatus.Skipped;

            DataTable dtOrders = DbManager.GetOrderByID(orderID);
            DataRow drOrder;
            if (dtOrders == null || dtOrders.Rows.Count == 0)
            {
                // A new Order starts as pure BT-imported with all flags false. The rollup step
                // sets the flags afterwards.
                drOrder = dtOrders.NewRow();
                dtOrders.Rows.Add(drOrder);
                drOrder["IsPureBTImported"] = true;
                drOrder["IsPaid"] = false;
                drOrder["IsShipped"] = false;
                drOrder["IsArchived"] = false;
                drOrder["IsReimbursed"] = false;
            }
            else
            {
                drOrder = dtOrders.Rows[0];
            }

            bool isFirstTime = true;
            foreach (DataRow drSaleItem in drOrderGroup)
            {
                // Header fields come from the first (newest) sale only. The amount fields are
                // zeroed here so the per-sale sums below start clean.
                if (isFirstTime)
                {
                    isFirstTime = false;

                    drOrder["OrderID"] = orderID;
                    drOrder["SellerUserID"] = DecodeBTOrgTemplateID((drSaleItem["OrgTemplateID"] as int?).Value);
                    drOrder["SiteID"] = GetSiteFromBTSiteID((drSaleItem["SiteID"] as int?).Value, false);

                    drOrder["ActualHandlingCost"] = 0;
                    drOrder["ActualShippingCost"] = 0;
                    drOrder["AdjustmentAmount"] = 0;
                    drOrder["AmountPaid"] = 0;
                    drOrder["AmountSaved"] = 0; // Not available at BT
                    drOrder["BuyerCheckoutMessage"] = drSaleItem["CustomerCheckoutNotes"];
                    drOrder["BuyerUserID"] = DecodeBTBuyerID((drSaleItem["BuyerID"] as int?).Value);

                    drOrder["CheckoutStatus_eBayPaymentStatus"] = DBNull.Value;
                    drOrder["CheckoutStatus_IntegratedMerchantCreditCardEnabled"] = DBNull.Value;
                    drOrder["CheckoutStatus_LastModifiedTime"] = DBNull.Value;

                    // Values that are not enum names fall back to storing the raw text.
                    try
                    {
                        drOrder["CheckoutStatus_PaymentMethod"] =
                            (BuyerPaymentMethodCodeType)Enum.Parse(typeof(BuyerPaymentMethodCodeType), drSaleItem["TypeOfPayment"] as string);
                    }
                    catch (Exception)
                    {//BT TypeOfPayment can be a free-form field - in this case, we save the string:
                        drOrder["CheckoutStatus_PaymentMethod"] = drSaleItem["TypeOfPayment"] as string;
                    }

                    if ((drSaleItem["CheckoutCompleted"] as bool?).Value == true)
                    {
                        drOrder["CheckoutStatus_Status"] = CheckoutStatusCodeType.CheckoutComplete.ToString();
                    }
                    else
                    {
                        drOrder["CheckoutStatus_Status"] = CheckoutStatusCodeType.CheckoutIncomplete.ToString();
                    }

                    drOrder["CreatedTime"] = Convert.ToDateTime(drSaleItem["DateOfSale"]).ToUniversalTime();
                    drOrder["CreatingUserRole"] = DBNull.Value;
                    drOrder["IntegratedMerchantCreditCardEnabled"] = DBNull.Value;
                    drOrder["IsMultiLegShipping"] = drSaleItem["IsMultiLegShipping"];
                    drOrder["ML_ShippingService"] = DBNull.Value;
                    drOrder["ML_TotalShippingCost"] = 0;
                    drOrder["ML_ShippingTimeMax"] = DBNull.Value;
                    drOrder["ML_ShippingTimeMin"] = DBNull.Value;
                    drOrder["ML_ShipToAddressID"] = drSaleItem["ProviderAddressID"];
                    drOrder["OrderStatus"] = OrderStatusCodeType.Active.ToString();
                    drOrder["PaidTime"] = drSaleItem["DatePaymentReceived"];
                    drOrder["PaymentHoldDetails_ExpectedReleaseDate"] = DBNull.Value;
                    drOrder["PaymentHoldDetails_NumOfReqSellerActions"] = DBNull.Value;
                    drOrder["PaymentHoldDetails_RequiredSellerActions"] = DBNull.Value;
                    drOrder["PaymentHoldStatus"] = DBNull.Value;
                    drOrder["PaymentMethods"] = DBNull.Value;
                    drOrder["RefundAmount"] = 0;
                    drOrder["RefundStatus"] = DBNull.Value;
                    drOrder["ShippedTime"] = drSaleItem["DateItemShipped"];

                    //The BT Address has to be translated into the WL Address that was imported for it:
                    if (drSaleItem["ShippingAddressID"] != DBNull.Value)
                        drOrder["ShippingAddressID"] = GetShippingAddressFromBTAddressID(Convert.ToInt64(drSaleItem["ShippingAddressID"]));
                    else
                        drOrder["ShippingAddressID"] = DBNull.Value;

                    drOrder["ShippingServiceSelected"] = drSaleItem["ShippingCo"];
                    drOrder["ShippingServiceCost"] = 0;

                    drOrder["Subtotal"] = 0;
                    drOrder["Total"] = 0;

                    drOrder["SalesTaxPercent"] = 0;
                    drOrder["SalesTaxState"] = DBNull.Value; //not used now; relates to SalesTaxPercent
                    drOrder["ShippingIncludedInTax"] = false; //Sadly, it wasn't stored in the database  
                    drOrder["SalesTaxAmount"] = 0;

                    //PaymentTotals, RefundTotals, and Currency are new and aren't imported from BT:
                    drOrder["PaymentTotals_Amount"] = 0;
                    drOrder["PaymentTotals_FeeOrCreditAmount"] = 0; //Not available in BT
                    drOrder["RefundTotals_Amount"] = 0;
                    drOrder["RefundTotals_FeeOrCreditAmount"] = 0; //Not available in BT
                    // The currency is taken from the newest sale only.
                    drOrder["Currency"] = ((CurrencyCodeType)drSaleItem["SellerCurrency"]).ToString(); //We're assuming that all transactions in an order have the same currency! (IMPORTANT)
                }

                //For every sale item - all we're doing is rolling in the transaction amounts into the order header:
                Int32 qtySold = Convert.ToInt32(drSaleItem["QtySold"]);
                Decimal adjustmentFee = Convert.ToDecimal(drSaleItem["AdjustmentFee"]);
                Decimal handlingFee = Convert.ToDecimal(drSaleItem["HandlingFee"]);
                Decimal shippingCharged = Convert.ToDecimal(drSaleItem["ShippingCharged"]);
                Decimal shippingCost = Convert.ToDecimal(drSaleItem["ShippingCost"]);
                Decimal salesTax = Convert.ToDecimal(drSaleItem["SalesTax"]);
                Decimal salePrice = Convert.ToDecimal(drSaleItem["SalePrice"]); //AKA SalesPrice
                Decimal insuranceCost = Convert.ToDecimal(drSaleItem["InsuranceCost"]);

                // This is the same total formula as TotalPrice on the Transaction. AmountPaid and
                // Total both accumulate it.
                Decimal total = ((salePrice * (decimal)qtySold) + shippingCharged + handlingFee + adjustmentFee + insuranceCost + salesTax);

                drOrder["ActualHandlingCost"] = Convert.ToDecimal(drOrder["ActualHandlingCost"]) + handlingFee;
                drOrder["ActualShippingCost"] = Convert.ToDecimal(drOrder["ActualShippingCost"]) + shippingCost;
                drOrder["AdjustmentAmount"] = Convert.ToDecimal(drOrder["AdjustmentAmount"]) + adjustmentFee;
                drOrder["AmountPaid"] = Convert.ToDecimal(drOrder["AmountPaid"]) + total;
                drOrder["AmountSaved"] = 0; // Not available at BT
                drOrder["ShippingServiceCost"] = Convert.ToDecimal(drOrder["ShippingServiceCost"]) + shippingCharged;
                drOrder["Subtotal"] = Convert.ToDecimal(drOrder["Subtotal"]) + (salePrice * (decimal)qtySold);
                drOrder["Total"] = Convert.ToDecimal(drOrder["Total"]) + total;
                drOrder["SalesTaxAmount"] = Convert.ToDecimal(drOrder["SalesTaxAmount"]) + salesTax;

                // Takes the first non-null provider address found across the sales.
                if (drOrder["ML_ShipToAddressID"] == DBNull.Value && drSaleItem["ProviderAddressID"] != DBNull.Value)
                    drOrder["ML_ShipToAddressID"] = drSaleItem["ProviderAddressID"];

                //If ANY of the transactions is archived, then the order is archived.
                if (Convert.ToBoolean(drSaleItem["IsArchive"]) == true)
                    drOrder["IsArchived"] = Convert.ToBoolean(drSaleItem["IsArchive"]);
            }

            bool success = DbManager.SaveChanges(dtOrders, DatabaseManager.TableNamesEnum.Orders.ToString(),
                null, null, "");
            if (success == true)
                return ImportStatus.SuccessfullyImported;
            return ImportStatus.Error;
        }

        /// <summary>
        /// Returns 0 when no WL address maps to the BT address.
        /// </summary>
        long GetShippingAddressFromBTAddressID(long btAddressID)
        {
            DataTable dtAddresses = DbManager.GetAddressByBTAddressID(btAddressID);
            if (dtAddresses == null || dtAddresses.Rows.Count == 0)
                return 0;
            return Convert.ToInt64(dtAddresses.Rows[0]["AddressID"]); //NOTE: AddressID is the WL Address ID for a BT address.
        }

        /// <summary>
        /// Resets the flags on every pure BT-imported Order in the table, then sets them
        /// again. The order matters: the reset must run first, and Shipped also marks the order
        /// Paid. Any failure is swallowed, which can leave the flags only partly set.
        /// </summary>
        void RollupTransactionDataIntoItsOrderForBT()
        {
            //At this point, all we need to do is "roll up" the transaction status values into the order level:
            //There are 3 distinct things we need to roll up now - Paid, Shipped, and Reimbursed.

            //But FIRST, we set all pure BT-imported orders to NOT paid, shipped, or reimbursed, so that we don't have any "left over" values.
            string sqlRollupTransactionIsShippedIntoOrder = string.Empty;
            try
            {
                sqlRollupTransactionIsShippedIntoOrder = "UPDATE " + DatabaseManager.TableNamesEnum.Orders +
                " SET IsPaid = 'false', IsShipped = 'false', IsReimbursed = 'false' WHERE IsPureBTImported = 'true'";
                DbManager.ExecuteSQL(sqlRollupTransactionIsShippedIntoOrder, null, null, null, true, "must be unique", -1, null);

                sqlRollupTransactionIsShippedIntoOrder = "UPDATE " + DatabaseManager.TableNamesEnum.Orders +
                " SET IsPaid = 'true' WHERE PaidTime IS NOT NULL";
                DbManager.ExecuteSQL(sqlRollupTransactionIsShippedIntoOrder, null, null, null, true, "must be unique", -1, null);

                sqlRollupTransactionIsShippedIntoOrder = "UPDATE " + DatabaseManager.TableNamesEnum.Orders +
                " SET IsPaid = 'true', IsShipped = 'true' WHERE OrderID IN (SELECT OrderID FROM Transactions WHERE SaleStatus = 'Shipped' GROUP BY OrderID)";
                DbManager.ExecuteSQL(sqlRollupTransactionIsShippedIntoOrder, null, null, null, true, "must be unique", -1, null);

                sqlRollupTransactionIsShippedIntoOrder = "UPDATE " + DatabaseManager.TableNamesEnum.Orders +
                " SET IsReimbursed = 'true' WHERE OrderID IN (SELECT OrderID FROM Transactions WHERE SaleStatus = 'Reimbursed' GROUP BY OrderID)";
                DbManager.ExecuteSQL(sqlRollupTransactionIsShippedIntoOrder, null, null, null, true, "must be unique", -1, null);
            }
            catch (Exception)
            {
            }
        }
    }
}
