/*
 * Converts order transactions from an API response into TransactionDOType objects, upserts them
 * into the Transactions table, and offers lookups, feedback updates and deletes on that table.
 * SaveTransactions drives the write path: each TransactionType gets a derived ItemID if it has
 * none, is turned into a data object by CreateTransactionDOFromResponse (which also pulls
 * consignor IDs from the listing row), and is collected. One SELECT then fetches the already
 * stored rows by OrderLineItemID, UpdateTransactionData merges each object into its matching or a
 * new row, and SaveChanges writes the table back. SaveTransactions records failures on its
 * MySqlResponseType and passes them to HandleException instead of throwing. The other methods run
 * single parameterized statements, optionally on a caller's connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Timers;
using Common;
using Common.DataObject;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DataObject;

namespace Main.DatabaseManager
{
    public abstract partial class BaseDatabaseManagerType
    {
        #region Transactions

        /// <summary>
        /// Populates a TransactionDOType using a TransactionType received in a GetOrdersResponse.
        /// </summary>
        private TransactionDOType CreateTransactionDOFromResponse(TransactionType transaction)
        {
            // The data object starts with its defaults, and each field below is copied only when
            // the response carries it: a non-null reference, or a true Specified flag for
            // value-type fields. A field the response omits therefore stays at its default here,
            // and UpdateTransactionData then leaves or writes the column as its own rules say.
            var transactionDO = new TransactionDOType();

            if (transaction.OrderLineItemID != null)
            {
                transactionDO.OrderLineItemID = transaction.OrderLineItemID;
            }
            if (transaction.Item != null)
            {
                // ItemID is the key that the listing lookup at the end of this method uses;
                // SaveTransactions fills Item.ItemID beforehand when the response lacks it.
                transactionDO.ItemID = transaction.Item.ItemID;
            }
            if (transaction.TransactionID != null)
            {
                transactionDO.TransactionID = transaction.TransactionID;
            }
            if (transaction.ContainingOrder != null)
            {
                transactionDO.OrderID = transaction.ContainingOrder.OrderID;
            }
            if (transaction.ActualHandlingCost != null)
            {
                transactionDO.ActualHandlingCost = transaction.ActualHandlingCost.Value;
            }
            if (transaction.ActualShippingCost != null)
            {
                transactionDO.ActualShippingCost = transaction.ActualShippingCost.Value;
            }
            if (transaction.AdjustmentAmount != null)
            {
                transactionDO.AdjustmentAmount = transaction.AdjustmentAmount.Value;
            }
            if (transaction.AmountPaid != null)
            {
                transactionDO.AmountPaid = transaction.AmountPaid.Value;
            }
            // XmlSerializer-generated value-type members come with a companion Specified flag that
            // is false when the element was absent, so checking the flag stops a bare default such
            // as false from being taken as real data.
            if (transaction.BestOfferSaleSpecified)
            {
                transactionDO.BestOfferSale = transaction.BestOfferSale;
            }
            if (transaction.BuyerCheckoutMessage != null)
            {
                transactionDO.BuyerCheckoutMessage = transaction.BuyerCheckoutMessage;
            }
            if (transaction.BuyerGuaranteePrice != null)
            {
                transactionDO.BuyerGuaranteePrice = transaction.BuyerGuaranteePrice.Value;
            }

            // No presence check is made here, so when the response omits this element the name of
            // the enum's default member is stored. The same holds for Platform and
            // TransactionSiteID below.
            transactionDO.BuyerPaidStatus = transaction.BuyerPaidStatus.ToString();

            if (transaction.ConvertedAdjustmentAmount != null)
            {
                transactionDO.ConvertedAdjustmentAmount = transaction.ConvertedAdjustmentAmount.Value;
            }
            if (transaction.ConvertedAmountPaid != null)
            {
                transactionDO.ConvertedAmountPaid = transaction.ConvertedAmountPaid.Value;
            }
            if (transaction.ConvertedTransactionPrice != null)
            {
                transactionDO.ConvertedTransactionPrice = transaction.ConvertedTransactionPrice.Value;
            }
            if (transaction.CreatedDateSpecified)
            {
                transactionDO.CreatedDate = transaction.CreatedDate;
            }
            if (transaction.DepositTypeSpecified)
            {
                transactionDO.DepositType = transaction.DepositType.ToString();
            }
            if (transaction.FeedbackLeft != null)
            {
                // The flag becomes true whenever the feedback element exists, even if it has no
                // comment text; UpdateTransactionData writes only the text and type columns, and
                // only when they are not blank.
                transactionDO.FeedbackLeft = true;
                transactionDO.FeedbackLeft_CommentText = transaction.FeedbackLeft.CommentText;
                if (transaction.FeedbackLeft.CommentTypeSpecified)
                {
                    transactionDO.FeedbackLeft_CommentType = transaction.FeedbackLeft.CommentType.ToString();
                }
            }
            if (transaction.FeedbackReceived != null)
            {
                transactionDO.FeedbackReceived = true;
                transactionDO.FeedbackReceived_CommentText = transaction.FeedbackReceived.CommentText;
                if (transaction.FeedbackReceived.CommentTypeSpecified)
                {
                    transactionDO.FeedbackReceived_CommentType = transaction.FeedbackReceived.CommentType.ToString();
                }
            }
            // A fee of zero or below is not copied, so it leaves the data object's default value
            // in place rather than recording an explicit zero.
            if (transaction.FinalValueFee != null && transaction.FinalValueFee.Value > 0)
            {
                transactionDO.FinalValueFee = transaction.FinalValueFee.Value;
            }
            if (transaction.IntangibleItemSpecified)
            {
                transactionDO.IntangibleItem = transaction.IntangibleItem;
            }
            if (transaction.InvoiceSentTimeSpecified)
            {
                transactionDO.InvoiceSentTime = transaction.InvoiceSentTime;
            }
            if (transaction.IsMultiLegShippingSpecified)
            {
                transactionDO.IsMultiLegShipping = transaction.IsMultiLegShipping;
            }
            // Both redirect-preference fields come from the same element and are copied together,
            // even when one of them is null.
            if (transaction.ListingCheckoutRedirectPreference != null)
            {
                transactionDO.LCRP_ProStoresStoreName = transaction.ListingCheckoutRedirectPreference.ProStoresStoreName;
                transactionDO.LCRP_SellerThirdPartyUsername =
                    transaction.ListingCheckoutRedirectPreference.SellerThirdPartyUsername;
            }
            if (transaction.PaisaPayID != null)
            {
                transactionDO.PaisaPayID = transaction.PaisaPayID;
            }
            if (transaction.PayPalEmailAddress != null)
            {
                transactionDO.PayPalEmailAddress = transaction.PayPalEmailAddress;
            }

            transactionDO.Platform = transaction.Platform.ToString();

            if (transaction.QuantityPurchasedSpecified)
            {
                transactionDO.QuantityPurchased = transaction.QuantityPurchased;
            }
            if (transaction.RefundAmount != null)
            {
                transactionDO.RefundAmount = transaction.RefundAmount.Value;
            }
            if (transaction.SellerContactBuyerByEmailSpecified)
            {
                transactionDO.SellerContactBuyerByEmail = transaction.SellerContactBuyerByEmail;
            }
            if (transaction.SellerPaidStatusSpecified)
            {
                transactionDO.SellerPaidStatus = transaction.SellerPaidStatus.ToString();
            }
            // Flattens every tracking entry into one string. Within an entry, ";|;" separates the
            // number from the carrier, and "?|?" separates entries. Two shipments A/X and B/Y give
            // "ShipmentTrackingNumber=A;|;ShippingCarrierUsed=X?|?ShipmentTrackingNumber=B;|;ShippingCarrierUsed=Y".
            // A null carrier or number just appends nothing after the "=".
            if (transaction.ShippingDetails != null && transaction.ShippingDetails.ShipmentTrackingDetails != null)
            {
                var sbShipments = new StringBuilder();
                foreach (ShipmentTrackingDetailsType shipmentTrackingDetail in
                    transaction.ShippingDetails.ShipmentTrackingDetails)
                {
                    // The separator goes in only before the second and later entries, so the
                    // string never starts with "?|?". An empty tracking array leaves an empty
                    // string, which UpdateTransactionData then skips.
                    if (sbShipments.Length > 0)
                    {
                        sbShipments.Append("?|?");
                    }
                    sbShipments.Append("ShipmentTrackingNumber=" + shipmentTrackingDetail.ShipmentTrackingNumber);
                    sbShipments.Append(";|;");
                    sbShipments.Append("ShippingCarrierUsed=" + shipmentTrackingDetail.ShippingCarrierUsed);
                }
                transactionDO.ShipmentTrackingDetails = sbShipments.ToString();
            }
            // Each status sub-field is copied on its own, so a status element that carries only
            // some values fills only those fields.
            if (transaction.Status != null)
            {
                if (transaction.Status.BuyerSelectedShippingSpecified)
                {
                    transactionDO.Status_BuyerSelectedShipping = transaction.Status.BuyerSelectedShipping;
                }
                if (transaction.Status.CheckoutStatusSpecified)
                {
                    transactionDO.Status_CheckoutStatus = transaction.Status.CheckoutStatus.ToString();
                }
                if (transaction.Status.CompleteStatusSpecified)
                {
                    transactionDO.Status_CompleteStatus = transaction.Status.CompleteStatus.ToString();
                }
                if (transaction.Status.eBayPaymentStatusSpecified)
                {
                    transactionDO.Status_eBayPaymentStatus = transaction.Status.eBayPaymentStatus.ToString();
                }
                if (transaction.Status.IntegratedMerchantCreditCardEnabled)
                {
                    transactionDO.Status_IntegratedMerchantCreditCardEnabled =
                        transaction.Status.IntegratedMerchantCreditCardEnabled;
                }
                if (transaction.Status.LastTimeModifiedSpecified)
                {
                    transactionDO.Status_LastTimeModified = transaction.Status.LastTimeModified;
                }
                if (transaction.Status.PaymentHoldStatusSpecified)
                {
                    transactionDO.Status_PaymentHoldStatus = transaction.Status.PaymentHoldStatus.ToString();
                }
                if (transaction.Status.PaymentMethodUsedSpecified)
                {
                    transactionDO.Status_PaymentMethodUsed = transaction.Status.PaymentMethodUsed.ToString();
                }
            }
            if (transaction.Taxes != null)
            {
                // TotalTaxAmount is copied only when the taxes element carries it.
                if (transaction.Taxes.TotalTaxAmount != null)
                {
                    transactionDO.Taxes_TotalTaxAmount = transaction.Taxes.TotalTaxAmount.Value;
                }
            }
            if (transaction.TotalPrice != null)
            {
                transactionDO.TotalPrice = transaction.TotalPrice.Value;
            }
            if (transaction.TotalTransactionPrice != null)
            {
                transactionDO.TotalTransactionPrice = transaction.TotalTransactionPrice.Value;
            }
            if (transaction.TransactionPrice != null)
            {
                transactionDO.TransactionPrice = transaction.TransactionPrice.Value;
            }
            transactionDO.TransactionSiteID = transaction.TransactionSiteID;

            // Unpaid-item status and type are stored as enum names and only when flagged as
            // present.
            if (transaction.UnpaidItem != null)
            {
                if (transaction.UnpaidItem.StatusSpecified)
                {
                    transactionDO.UnpaidItem_Status = transaction.UnpaidItem.Status.ToString();
                }
                if (transaction.UnpaidItem.TypeSpecified)
                {
                    transactionDO.UnpaidItem_Type = transaction.UnpaidItem.Type.ToString();
                }
            }
            if (transaction.Variation != null)
            {
                if (transaction.Variation.QuantitySpecified)
                {
                    transactionDO.Variation_Quantity = transaction.Variation.Quantity;
                }
                if (transaction.Variation.SKU != null)
                {
                    transactionDO.Variation_SKU = transaction.Variation.SKU;
                }
                if (transaction.Variation.StartPrice != null)
                {
                    transactionDO.Variation_StartPrice = transaction.Variation.StartPrice.Value;
                }
                if (transaction.Variation.UnitCost != null)
                {
                    transactionDO.Variation_UnitCost = transaction.Variation.UnitCost.Value;
                }
                if (transaction.Variation.UnitsAvailableSpecified)
                {
                    transactionDO.Variation_UnitsAvailable = transaction.Variation.UnitsAvailable;
                }
            }

            // The buyer email is kept only when it is not blank and is not the literal "Invalid
            // Request" (compared ignoring case), so that text never reaches the BuyerEmailAddress
            // column.
            if (transaction.Buyer != null && !string.IsNullOrWhiteSpace(transaction.Buyer.Email) &&
                !transaction.Buyer.Email.Equals("Invalid Request", StringComparison.InvariantCultureIgnoreCase))
            {
                transactionDO.BuyerEmailAddress = transaction.Buyer.Email;
            }

            // Consignor data is not in the response, so it is read from the first listing row
            // whose eBay item ID matches. If nothing matches, both consignor fields keep their
            // defaults.
            DataTable dtListing = this.GetListingByeBayItemID(transactionDO.ItemID);
            if (dtListing != null && dtListing.Rows.Count > 0)
            {
                // The "as long?" cast yields null both for DBNull and for a cell boxed as any type
                // other than long, so a value stored as a different integer type also ends up
                // null.
                transactionDO.ConsignorID = dtListing.Rows[0]["ConsignorID"] as long?;
                transactionDO.ConsignorPolicyID = dtListing.Rows[0]["ConsignorPolicyID"] as long?;
            }

            return transactionDO;
        }

        /// <summary>
        /// Calls SaveTransactions with the order's OrderID and TransactionArray.
        /// </summary>        
        public void SaveTransactions(out MySqlResponseType mySqlResponse, OrderType order, SiteCodeType siteCode)
        {
            // Passes the order's own OrderID, which then overrides each transaction's
            // ContainingOrder in the main overload. The caller's connection and transaction are
            // not forwarded, so the defaults apply.
            this.SaveTransactions(out mySqlResponse, order.OrderID, order.TransactionArray, siteCode);
        }

        /// <summary>
        /// Saves an array of TransactionType objects, adding or updating any applicable as necessary.
        /// If passes in "OrderID", adds or updates any Transactions with the specified OrderID, according to if OrderLineItemID is found in the Transactions table.
        /// Else, OrderID will be set to TransactionType.ContainingOrder.OrderID.
        /// </summary>        
        public void SaveTransactions(out MySqlResponseType mySqlResponse, string orderID, TransactionType[] transactions, SiteCodeType siteCode, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // A fresh response is always created, so callers receive performance data and any
            // error messages even when nothing is saved.
            mySqlResponse = new MySqlResponseType();
            mySqlResponse.PerformanceDataObject.EntityName = EntityNameEnum.Order;

            // A null array is recorded as zero transactions and then skips straight to the save
            // step, which does nothing for an empty list.
            if (transactions != null)
            {
                mySqlResponse.PerformanceDataObject.AddInput("Number of transactions", transactions.Length.ToString());
            }
            else
            {
                mySqlResponse.PerformanceDataObject.AddInput("Number of transactions", "0");
            }
            var dtStart = DateTime.UtcNow;

            var transactionDOs = new MyObservableCollection<TransactionDOType>();
            // Declared outside the loops because both the conversion loop and the save loop below
            // reuse it.
            TransactionDOType transactionDO;

            if (transactions != null)
            {
                // This try wraps the whole loop, so an exception in one transaction's conversion
                // stops the remaining ones. Objects already added to the list are still saved by
                // the block below.
                try
                {
                    foreach (TransactionType transaction in transactions)
                    {
                        // When ItemID is missing, it is derived from OrderLineItemID: the text
                        // before the first hyphen becomes the ItemID, so "110123-2004" gives
                        // "110123". A missing Item is created first so it can hold the value.
                        if (transaction.Item == null || string.IsNullOrWhiteSpace(transaction.Item.ItemID))
                        {
                            if (transaction.Item == null)
                            {
                                transaction.Item = new ItemType();
                            }

                            // A transaction with neither an ItemID nor an OrderLineItemID is
                            // skipped entirely, because OrderLineItemID is needed both to derive
                            // the ItemID and as the row key.
                            if (string.IsNullOrWhiteSpace(transaction.OrderLineItemID))
                            {
                                continue;
                            }

                            transaction.Item.ItemID =
                                transaction.OrderLineItemID.Remove(transaction.OrderLineItemID.IndexOf("-"));
                        }

                        transactionDO = this.CreateTransactionDOFromResponse(transaction);
                        // A non-blank orderID argument wins over the transaction's own
                        // ContainingOrder value, so every row saved by this call is tied to that
                        // order.
                        if (!string.IsNullOrWhiteSpace(orderID))
                        {
                            transactionDO.OrderID = orderID;
                        }
                        else
                        {
                            transactionDO.OrderID = transaction.ContainingOrder.OrderID;
                        }
                        // The object is added to the list before the address save, so a failing
                        // address still lets the transaction itself be saved.
                        transactionDOs.Add(transactionDO);

                        // The address save has its own try, so its failure is recorded and handled
                        // while the loop carries on with the next transaction.
                        try
                        {
                            if (transaction.Buyer != null && transaction.Buyer.BuyerInfo != null &&
                                transaction.Buyer.BuyerInfo.ShippingAddress != null &&
                                !string.IsNullOrWhiteSpace(transaction.Buyer.BuyerInfo.ShippingAddress.AddressID))
                            {
                                this.SaveAddress(transaction.Buyer.BuyerInfo.ShippingAddress);
                            }
                        }
                        catch (Exception ex)
                        {
                            mySqlResponse.AddExceptionMessage(ex);
                            this.HandleException(ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    mySqlResponse.AddExceptionMessage(ex);
                    this.HandleException(ex);
                }
            }

            try
            {
                // With no collected objects, no query runs and nothing is written; the finally
                // block still records the elapsed time.
                if (transactionDOs.Count > 0)
                {
                    // One parameter per object; GetCSVListOfOrderLineItemIDs fills them in and
                    // builds the matching "@p1,@p2,..." placeholder list for the IN clause.
                    DbParameter[] parameters = GetDbParameters(transactionDOs.Count);
                    string orderLineItemIDsCSV = this.GetCSVListOfOrderLineItemIDs(transactionDOs, parameters);
                    string sql =
                        "SELECT * FROM " +
                        TableNamesEnum.Transactions + " WHERE OrderLineItemID IN (" + orderLineItemIDsCSV + ")";
                    // Fetches only the stored rows whose OrderLineItemID matches one in this
                    // batch, so the table serves as the working set for the inserts and updates
                    // that follow.
                    var dt = this.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);
                    // The primary key makes the table reject a second row with the same
                    // OrderLineItemID. UpdateTransactionData avoids this by finding rows added
                    // earlier in the same batch, so for duplicate IDs in the input the later
                    // object's values overwrite the earlier ones in one row.
                    dt.PrimaryKey = new DataColumn[] { dt.Columns["OrderLineItemID"] };

                    foreach (var item in transactionDOs)
                    {
                        transactionDO = item;

                        this.UpdateTransactionData(dt, transactionDO);
                    }
                    // The whole working table, with its newly added and modified rows, goes to
                    // SaveChanges under the Transactions table name, on the caller's connection
                    // and transaction when given.
                    this.SaveChanges(dt, TableNamesEnum.Transactions.ToString(), dbConnection, dbTransaction);
                }
            }
            catch (Exception ex)
            {
                // The source is marked before the exception is recorded, so messages from the save
                // step can be told apart from conversion errors, which keep their original source.
                ex.Source = MessageSource.DatabaseManager.ToString();
                mySqlResponse.AddExceptionMessage(ex);
                this.HandleException(ex);
            }
            finally
            {
                // Runs in finally so the elapsed time, measured from before conversion, is set
                // even when an exception was caught.
                mySqlResponse.PerformanceDataObject.TotalExecutionTimeInMS = (DateTime.UtcNow - dtStart).TotalMilliseconds;
            }
        }

        /// <summary>
        /// Merges one data object into the working table: it updates the row with the same
        /// OrderLineItemID if one exists, which includes rows added earlier in this batch, or else
        /// builds a new row. Columns written without a check always overwrite the stored value.
        /// Columns guarded by a null or blank check keep the stored value on an update and keep the
        /// new row's starting value on an insert.
        /// </summary>
        private void UpdateTransactionData(DataTable dtTransactions, TransactionDOType transactionDO)
        {
            // Looks up by OrderLineItemID with a DataTable filter expression, which sees both the
            // rows loaded from the database and rows already added in this call.
            DataRow[] rows = dtTransactions.Select(string.Format("OrderLineItemID = '{0}'", transactionDO.OrderLineItemID));
            DataRow row;
            bool addRow = false;
            if (rows.Length > 0)
            {
                row = rows[0];
            }
            else
            {
                // The new row is not attached until the end, so every column is set before the
                // table sees it.
                row = dtTransactions.NewRow();
                addRow = true;

                // These cost and rate columns are set only when a row is created, and nothing
                // later in this method writes them, so values already stored in an existing row
                // are never overwritten by a response.
                row["ConsignorCommission"] = 0;
                row["AmountPayableToConsignor"] = 0;
                row["InsuranceCost"] = 0;
                row["InsuranceValue"] = 0;
                row["ItemCost"] = 0;
                row["ShippingCost"] = 0;
                row["PaypalFees"] = 0;
                row["AdjustmentCost"] = 0;
                row["ExchangeRate"] = 0;
                row["ExchangeRate2"] = 0;
            }

            row["OrderLineItemID"] = transactionDO.OrderLineItemID;
            // Null strings become DBNull, because a DataRow column expects DBNull rather than null
            // for a missing value.
            row["ItemID"] = transactionDO.ItemID ?? (object)DBNull.Value;
            row["TransactionID"] = transactionDO.TransactionID ?? (object)DBNull.Value;
            row["OrderID"] = transactionDO.OrderID ?? (object)DBNull.Value;
            row["ActualHandlingCost"] = transactionDO.ActualHandlingCost;
            row["ActualShippingCost"] = transactionDO.ActualShippingCost;
            row["AdjustmentAmount"] = transactionDO.AdjustmentAmount;
            row["AmountPaid"] = transactionDO.AmountPaid;
            // Optional values are written only when present, so a response that omits a field
            // leaves the value stored earlier in place instead of clearing it.
            if (transactionDO.BestOfferSale != null)
            {
                row["BestOfferSale"] = transactionDO.BestOfferSale;
            }
            row["BuyerGuaranteePrice"] = transactionDO.BuyerGuaranteePrice;
            if (!string.IsNullOrWhiteSpace(transactionDO.BuyerPaidStatus))
            {
                row["BuyerPaidStatus"] = transactionDO.BuyerPaidStatus;
            }
            row["ConvertedAdjustmentAmount"] = transactionDO.ConvertedAdjustmentAmount;
            row["ConvertedAmountPaid"] = transactionDO.ConvertedAmountPaid;
            row["ConvertedTransactionPrice"] = transactionDO.ConvertedTransactionPrice;
            if (transactionDO.CreatedDate != null)
            {
                // Dates are converted to UTC before storage; ToUniversalTime treats a value of
                // Unspecified kind as local time.
                row["CreatedDate"] = transactionDO.CreatedDate.Value.ToUniversalTime();
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.DepositType))
            {
                row["DepositType"] = transactionDO.DepositType;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.FeedbackLeft_CommentText))
            {
                row["FeedbackLeft_CommentText"] = transactionDO.FeedbackLeft_CommentText;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.FeedbackLeft_CommentType))
            {
                row["FeedbackLeft_CommentType"] = transactionDO.FeedbackLeft_CommentType;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.FeedbackReceived_CommentText))
            {
                row["FeedbackReceived_CommentText"] = transactionDO.FeedbackReceived_CommentText;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.FeedbackReceived_CommentType))
            {
                row["FeedbackReceived_CommentType"] = transactionDO.FeedbackReceived_CommentType;
            }
            // Written without a check, so a fee skipped by CreateTransactionDOFromResponse (zero
            // or below) overwrites the stored fee with the data object's default.
            row["FinalValueFee"] = transactionDO.FinalValueFee;
            if (transactionDO.IntangibleItem != null)
            {
                row["IntangibleItem"] = transactionDO.IntangibleItem;
            }
            if (transactionDO.InvoiceSentTime != null)
            {
                row["InvoiceSentTime"] = transactionDO.InvoiceSentTime.Value.ToUniversalTime();
            }
            if (transactionDO.IsMultiLegShipping != null)
            {
                row["IsMultiLegShipping"] = transactionDO.IsMultiLegShipping;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.LCRP_ProStoresStoreName))
            {
                row["LCRP_ProStoresStoreName"] = transactionDO.LCRP_ProStoresStoreName;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.LCRP_SellerThirdPartyUsername))
            {
                row["LCRP_SellerThirdPartyUsername"] = transactionDO.LCRP_SellerThirdPartyUsername;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.PaisaPayID))
            {
                row["PaisaPayID"] = transactionDO.PaisaPayID;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.PayPalEmailAddress))
            {
                row["PayPalEmailAddress"] = transactionDO.PayPalEmailAddress;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.Platform))
            {
                row["Platform"] = transactionDO.Platform;
            }
            if (transactionDO.QuantityPurchased != null)
            {
                row["QuantityPurchased"] = transactionDO.QuantityPurchased;
            }
            row["RefundAmount"] = transactionDO.RefundAmount;
            if (transactionDO.SellerContactBuyerByEmail != null)
            {
                row["SellerContactBuyerByEmail"] = transactionDO.SellerContactBuyerByEmail;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.SellerPaidStatus))
            {
                row["SellerPaidStatus"] = transactionDO.SellerPaidStatus;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.ShipmentTrackingDetails))
            {
                row["ShipmentTrackingDetails"] = transactionDO.ShipmentTrackingDetails;
            }
            if (transactionDO.Status_BuyerSelectedShipping != null)
            {
                row["Status_BuyerSelectedShipping"] = transactionDO.Status_BuyerSelectedShipping;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.Status_CheckoutStatus))
            {
                row["Status_CheckoutStatus"] = transactionDO.Status_CheckoutStatus;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.Status_CompleteStatus))
            {
                row["Status_CompleteStatus"] = transactionDO.Status_CompleteStatus;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.Status_eBayPaymentStatus))
            {
                row["Status_eBayPaymentStatus"] = transactionDO.Status_eBayPaymentStatus;
            }
            if (transactionDO.Status_IntegratedMerchantCreditCardEnabled != null)
            {
                row["Status_IntegratedMerchantCreditCardEnabled"] =
                    transactionDO.Status_IntegratedMerchantCreditCardEnabled;
            }
            if (transactionDO.Status_LastTimeModified != null)
            {
                row["Status_LastTimeModified"] = transactionDO.Status_LastTimeModified.Value.ToUniversalTime();
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.Status_PaymentHoldStatus))
            {
                row["Status_PaymentHoldStatus"] = transactionDO.Status_PaymentHoldStatus;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.Status_PaymentMethodUsed))
            {
                row["Status_PaymentMethodUsed"] = transactionDO.Status_PaymentMethodUsed;
            }
            // The money fields from here to TransactionPrice are always written, so an omitted
            // amount overwrites the stored one with the object's default.
            row["Taxes_TotalTaxAmount"] = transactionDO.Taxes_TotalTaxAmount;
            row["TotalPrice"] = transactionDO.TotalPrice;
            row["TotalTransactionPrice"] = transactionDO.TotalTransactionPrice;
            row["TransactionPrice"] = transactionDO.TransactionPrice;
            if (transactionDO.TransactionSiteID != null)
            {
                row["TransactionSiteID"] = transactionDO.TransactionSiteID;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.UnpaidItem_Status))
            {
                row["UnpaidItem_Status"] = transactionDO.UnpaidItem_Status;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.UnpaidItem_Type))
            {
                row["UnpaidItem_Type"] = transactionDO.UnpaidItem_Type;
            }
            if (transactionDO.Variation_Quantity != null)
            {
                row["Variation_Quantity"] = transactionDO.Variation_Quantity;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.Variation_SKU))
            {
                row["Variation_SKU"] = transactionDO.Variation_SKU;
            }
            row["Variation_StartPrice"] = transactionDO.Variation_StartPrice;
            row["Variation_UnitCost"] = transactionDO.Variation_UnitCost;
            if (transactionDO.Variation_UnitsAvailable != null)
            {
                row["Variation_UnitsAvailable"] = transactionDO.Variation_UnitsAvailable;
            }
            if (!string.IsNullOrWhiteSpace(transactionDO.BuyerEmailAddress))
            {
                row["BuyerEmailAddress"] = transactionDO.BuyerEmailAddress;
            }
            // Consignor IDs are written only when the listing lookup produced them, so a missing
            // or non-matching listing leaves existing consignor values untouched.
            if (transactionDO.ConsignorID != null)
            {
                row["ConsignorID"] = transactionDO.ConsignorID.Value;
            }
            if (transactionDO.ConsignorPolicyID != null)
            {
                row["ConsignorPolicyID"] = transactionDO.ConsignorPolicyID.Value;
            }

            // CreateTransactionDOFromResponse never sets this field, so on the SaveTransactions
            // path it is written only if the data object itself supplies a value.
            if (!string.IsNullOrWhiteSpace(transactionDO.CFNamesAndValues))
            {
                row["CFNamesAndValues"] = transactionDO.CFNamesAndValues;
            }

            // Existing rows were changed in place and need no add. A new row is attached only
            // here, after all its columns are set, so the primary-key check sees its final
            // OrderLineItemID.
            if (addRow)
            {
                dtTransactions.Rows.Add(row);
            }
        }

        /// <summary>
        /// Updates FeedbackLeft fields of the record in the Transactions table with the specified ItemID and TransactionID.
        /// </summary>        
        public void UpdateFeedbackLeftForTransaction(string itemID, string transactionID, string commentText, CommentTypeCodeType commentType, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // FeedbackLeft is set to the literal 'true', while text and type come from parameters.
            // Every row matching both the ItemID and the TransactionID is updated.
            string sql =
                "UPDATE " + TableNamesEnum.Transactions + " SET FeedbackLeft = 'true', FeedbackLeft_CommentText = @p1, FeedbackLeft_CommentType = @p2 WHERE ItemID = @p3 AND TransactionID = @p4";

            // parameters[0] through [3] are bound to @p1 through @p4 in order, the same numbering
            // GetCSVListOfOrderLineItemIDs relies on.
            DbParameter[] parameters = GetDbParameters(4);
            parameters[0].Value = commentText;
            // The comment type is stored as its enum name, the same form
            // CreateTransactionDOFromResponse produces for feedback types.
            parameters[1].Value = commentType.ToString();
            parameters[2].Value = itemID;
            parameters[3].Value = transactionID;

            this.ExecuteSQL(sql, parameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Returns a DataTable version of the record in the Transactions table matching the passed in OrderLineItemID.
        /// </summary>        
        public DataTable GetTransactionByOrderLineItemID(string orderLineItemID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Returns a table that is empty when no row matches, rather than null, unless
            // ExecuteSelectSQL returns otherwise.
            string sql = "SELECT * FROM " + TableNamesEnum.Transactions + " WHERE OrderLineItemID = @p1";

            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = orderLineItemID;

            DataTable dt = this.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);
            // The table is named after the Transactions table so callers that save or match by
            // table name can use it directly.
            dt.TableName = TableNamesEnum.Transactions.ToString();

            this.ProcessDateColumnsForTransactionsTable(dt);

            return dt;
        }

        /// <summary>
        /// Returns a DataTable version of the record in the Transactions table matching the passed in ItemID and TransactionID.
        /// </summary>        
        public DataTable GetTransactionByItemIDAndTransactionID(string itemID, string transactionID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Matches on the pair, which UpdateFeedbackLeftForTransaction also uses as its key.
            string sql = "SELECT * FROM " + TableNamesEnum.Transactions +
                         " WHERE ItemID = @p1 AND TransactionID = @p2";

            DbParameter[] parameters = GetDbParameters(2);
            parameters[0].Value = itemID;
            parameters[1].Value = transactionID;

            DataTable dt = this.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);
            dt.TableName = TableNamesEnum.Transactions.ToString();

            this.ProcessDateColumnsForTransactionsTable(dt);

            return dt;
        }

        /// <summary>
        /// Returns a DataTable version of all records in the Transactions table matching the passed in ItemID.
        /// </summary>        
        public DataTable GetAllTransactionsForItem(string itemID, DbConnection dbConnection, DbTransaction dbTransaction)
        {
            // Unlike the single-row lookups, this one does not set the table name, and its
            // connection and transaction arguments have no defaults.
            string sql = "SELECT * FROM " + TableNamesEnum.Transactions + " WHERE ItemID = @p1";

            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = itemID;

            DataTable dt = this.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);

            this.ProcessDateColumnsForTransactionsTable(dt);

            return dt;
        }

        /// <summary>
        /// Returns a DataTable version of all records in the Transactions table matching the passed in OrderID.
        /// </summary>        
        public DataTable GetAllTransactionsForOrder(string orderID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // The two LEFT JOINs add the product Title through the listing whose eBayItemID equals
            // the transaction's ItemID. Transactions with no listing or product still come back,
            // with a null Title, and a listing with several matches would repeat the transaction
            // row.
            string sql = "SELECT t.*, p.Title FROM " + TableNamesEnum.Transactions + " t LEFT JOIN " + TableNamesEnum.Listing +
                " l ON l.eBayItemID = t.ItemID LEFT JOIN Products p ON p.ProductID = l.ProductID WHERE t.OrderID = @p1";

            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = orderID;

            DataTable dt = this.ExecuteSelectSQL(sql, parameters, dbConnection, dbTransaction);

            this.ProcessDateColumnsForTransactionsTable(dt);

            return dt;
        }

        private string GetCSVListOfOrderLineItemIDs(MyObservableCollection<TransactionDOType> transactionDOs, DbParameter[] parameters)
        {
            bool firstEntry = true;
            int parameterIndex = 0;
            StringBuilder result = new StringBuilder();
            foreach (TransactionDOType transactionDO in transactionDOs)
            {
                if (firstEntry)
                {
                    firstEntry = false;
                }
                else
                {
                    result.Append(",");
                }
                // The index is raised after the value is set and before the name is appended, so
                // parameters[0] pairs with "@p1".
                parameters[parameterIndex].Value = (object)transactionDO.OrderLineItemID ?? DBNull.Value;
                parameterIndex++;
                result.Append("@p" + parameterIndex);
            }
            return result.ToString();
        }

        /// <summary>
        /// Deletes all Transactions with the specified OrderID.
        /// </summary>        
        public int DeleteAllTransactionsForOrder(string orderID, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Passes back whatever ExecuteSQL returns for the delete.
            string sql = "DELETE " + TableNamesEnum.Transactions + " WHERE OrderID = @p1";

            DbParameter[] parameters = GetDbParameters(1);
            parameters[0].Value = orderID;

            return this.ExecuteSQL(sql, parameters, dbConnection, dbTransaction);
        }

        /// <summary>
        /// Updates applicable Feedback... fields for matching transactions in the Transactions table.
        /// </summary>        
        public void UpdateFeedbackForTransactions(FeedbackDetailType[] feedbackDetails, DbConnection dbConnection = null, DbTransaction dbTransaction = null)
        {
            // Each feedback detail is applied by its own UpdateFeedbackForTransaction call, with
            // the same connection and transaction passed to each, so a caller can run all of them
            // inside one transaction.
            foreach (FeedbackDetailType feedbackDetail in feedbackDetails)
            {
                this.UpdateFeedbackForTransaction(feedbackDetail, dbConnection, dbTransaction);
            }
        }

        #endregion
    }
}
