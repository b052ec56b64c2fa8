/*
 * Builds the list of query fields offered by the sales query screen, covering order, transaction
 * and listing columns, and keeps that list sorted. The constructor calls BuildQueryFields once and
 * then selects the first entry of the sorted result as the starting field. BuildQueryFields first
 * reads three things from DbManager: the selected-site setting, the seller accounts and the sale
 * statuses found in the data. It turns each into a dictionary of choices and attaches it to the
 * matching field, while a fixed four-entry dictionary serves the payment status field. The class
 * is its own IComparer, so Compare alone decides the order of AvailableQueryFields.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using Microsoft.Win32;
using System.Windows.Documents;
using Main.Helper;
using Common;
using System.Data;
using Main.DatabaseManager;
using Main.DataObject;

namespace Main.ViewModel
{
    //=========================================================================================
    // Class SalesQueryViewModel
    //=========================================================================================
    public class SalesQueryViewModel : QueryViewModel, IComparer<QueryFieldDO>
    {
        /// <summary>
        /// Every DbManager call below runs during construction, so an exception from any of them,
        /// or from a duplicate dictionary key, propagates out of the constructor and no view model
        /// is created.
        /// </summary>
        public SalesQueryViewModel(BaseViewModel owner) : base(owner)
        {
            AvailableQueryFields = BuildQueryFields();
            // The list is already sorted here, so index 0 is the entry whose Title compares lowest
            // under Compare; the list is never empty because dozens of entries are always added.
            SelectedQueryField = AvailableQueryFields[0];
        }

        /// <summary>
        /// Returns a new list on each call; all database reads finish before the first field is
        /// added, so each choice dictionary is complete when it is passed to its field.
        /// </summary>
        private List<QueryFieldDO> BuildQueryFields()
        {   
            var availableQueryFields = new List<QueryFieldDO>();

            var siteCodeSetting = DbManager.GetSettingValue(SettingNameEnum.SelectedSites);

            // Split cuts the setting at every comma and keeps the pieces as they are, so "0,3"
            // gives the codes "0" and "3", while spaces around a code are not trimmed and become
            // part of the key.
            var siteCodes = siteCodeSetting.Split(",".ToCharArray());
            // Each site code is used as both key and value; a code listed twice in the setting
            // makes Add throw ArgumentException.
            var SiteDictionary = new Dictionary<Object, Object>();
            foreach (var siteCode in siteCodes)
            {
                SiteDictionary.Add(siteCode, siteCode);
            }
            var sellerAccounts = DbManager.GetAllSellerAccounts();
            var sellerDictionary = new Dictionary<Object, Object>();
            foreach (DataRow dr in sellerAccounts.Rows)
            {
                // UserID is read with as string, so a DBNull value turns into a null key that Add
                // rejects, and a UserID found in two rows throws as a duplicate.
                sellerDictionary.Add(dr["UserID"] as string, dr["UserID"] as string);
            }

            // Payment status choices are fixed in code rather than read from data, and include an
            // "All" entry alongside the three specific states.
            var paymentStatuses = new Dictionary<Object, Object>();
            paymentStatuses.Add("All", "All");
            paymentStatuses.Add("Not Paid", "Not Paid");
            paymentStatuses.Add("Paid, Not Shipped", "Paid, Not Shipped");
            paymentStatuses.Add("Paid & Shipped", "Paid & Shipped");

            // Sale status choices come from the stored data, so the values offered follow whatever
            // statuses the database currently holds.
            var saleStatuses = DbManager.GetListOfUniqueSaleStatuses();
            var saleStatus2TransactionsStatuses = new Dictionary<Object, Object>();
            foreach (DataRow dr in saleStatuses.Rows)
            {
                // DBNull rows are skipped because as string would turn them into a null key that
                // Add rejects; a status repeated across rows would still throw.
                if (dr["SaleStatus"] == DBNull.Value)
                    continue;

                saleStatus2TransactionsStatuses.Add(dr["SaleStatus"] as string, dr["SaleStatus"] as string);
            }
            
            // Each entry gives a table, a column name, a label, a data type and either a choice
            // dictionary or null; the order of these Add calls does not matter because the list is
            // sorted at the end.
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "OrderID",                          "Order ID",                               DataTypeEnum.String, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "SellerUserID",                     "Seller User ID",                         DataTypeEnum.String, sellerDictionary));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "SiteID",                           "Site ID",                                DataTypeEnum.String, SiteDictionary));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "ActualHandlingCost",               "Actual Handling Cost",                   DataTypeEnum.Amount, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "ActualShippingCost",               "Actual Shipping Cost",                   DataTypeEnum.Amount, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "AdjustmentAmount",                 "Adjustment Amount",                      DataTypeEnum.Amount, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "AmountPaid",                       "Amount Paid",                            DataTypeEnum.Amount, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "BuyerCheckoutMessage",             "Buyer Checkout Message",                 DataTypeEnum.String, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "BuyerUserID",                      "Buyer User ID",                          DataTypeEnum.String, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "CheckoutStatus_eBayPaymentStatus", "Payment status",                         DataTypeEnum.String, paymentStatuses));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "CheckoutStatus_PaymentMethod",     "Payment method",                        DataTypeEnum.String, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "CheckoutStatus_Status",            "Checkout status",                        DataTypeEnum.String, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "CreatedTime",                      "Date of sale",                           DataTypeEnum.Date,   null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "IsMultiLegShipping",               "GSP sale?",                              DataTypeEnum.Bool,   null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "OrderStatus",                      "Order Status",                           DataTypeEnum.String, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "PaidTime",                         "Date of payment",                        DataTypeEnum.Date,   null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "RefundAmount",                     "Refund Amount",                          DataTypeEnum.Amount, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "RefundStatus",                     "Refund status",                          DataTypeEnum.String, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "ShippedTime",                      "Date of shipment",                       DataTypeEnum.Date,   null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "ShippingServiceCost",              "Shipping Service Cost",                  DataTypeEnum.Amount, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "Total",                            "Total sale aamount",                     DataTypeEnum.Amount, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "SalesTaxPercent",                  "Sales tax percentage",                   DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Orders,    "SalesTaxAmount",                   "Sales tax amount",                       DataTypeEnum.Amount, null));

            // ConsignorID, ConsignorPolicyID and FolderID are also added under Listing below, so
            // only the table enum tells those pairs apart.
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "ItemID",                        "eBay Item ID",                           DataTypeEnum.String, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "FeedbackLeft",                  "Feedback left?",                         DataTypeEnum.Bool,   null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "FeedbackReceived",              "Feedback received?",                     DataTypeEnum.Bool,   null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "TotaleBayFees",                 "Total eBay Fees",                        DataTypeEnum.Amount, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "FinalValueFee",                 "Final value Fees",                       DataTypeEnum.Amount, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "QuantityPurchased",             "Quantity Purchased",                     DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "BuyerEmailAddress",             "Buyer Email Address",                    DataTypeEnum.String, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "ConsignorID",                   "Consignor ID",                           DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "ConsignorPolicyID",             "Consignor policy ID",                    DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "Notes",                         "Notes",                                  DataTypeEnum.String, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "PaypalFees",                    "Paypal Fees",                            DataTypeEnum.Amount, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "SaleStatus",                    "Sale Status",                            DataTypeEnum.String, saleStatus2TransactionsStatuses));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Transactions, "FolderID",                      "Folder ID",                              DataTypeEnum.Number, null));

            // Listing fields follow the same pattern, all without choice dictionaries.
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "ListingID",                          "Listing ID",                            DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "Title",                              "Title",                                 DataTypeEnum.String, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "PrimaryCategoryID",                  "Primary Category ID",                   DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "SecondaryCategory_CategoryID",        "Secondary Category ID",                 DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "BestOfferEnabled",                    "Best Offer Enabled?",                   DataTypeEnum.Bool,   null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "GetItFast",                          "Get It Fast?",                          DataTypeEnum.Bool,   null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "PrivateListing",                     "Private Listing?",                      DataTypeEnum.Bool,   null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "Adult",                              "Adult Listing?",                        DataTypeEnum.Bool,   null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "ProductID",                          "Product ID",                            DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "CharityID",                          "Charity ID",                            DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "PaymentProfileID",                   "Payment Profile ID",                    DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "ShippingProfileID",                  "Shipping Profile ID",                   DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "ReturnProfileID",                    "Return Policy Profile ID",              DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "StorageLocationID",                  "Storage Location ID",                   DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "ConsignorID",                        "Consignor ID",                          DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "ConsignorPolicyID",                  "Consignor Policy ID",                   DataTypeEnum.Number, null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "IsArchived",                         "Is Archived?",                          DataTypeEnum.Bool,   null));
            availableQueryFields.Add(new QueryFieldDO(TableNamesEnum.Listing, "FolderID",                           "Folder ID",                             DataTypeEnum.Number, null));

            // Sort calls Compare on this instance. List.Sort is not stable, so entries whose
            // Titles compare equal keep no fixed order; the labels "Consignor ID" and "Folder ID"
            // are each passed twice above.
            availableQueryFields.Sort(this);
            return availableQueryFields;
        }

        /// <summary>
        /// Orders by Title using String.CompareTo, which compares by the current culture rather
        /// than by raw character codes. A null Title on x throws, while a null Title on y makes x
        /// sort after it.
        /// </summary>
        public int Compare(QueryFieldDO x, QueryFieldDO y)
        {                   
            return x.Title.CompareTo(y.Title);
        }

    }
}
