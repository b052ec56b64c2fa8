using System;
using Common.DataObject;

namespace Main.DataObject
{
    /// <summary>
    /// One line of the sales report: what a sale brought in and what it cost the seller. The
    /// Original* values keep the computed costs so that only edited ones are saved.
    /// </summary>
    public class SaleReportItemDO : BaseDOType
    {
        public string OrderLineItemID { get; set; }
        public string ItemID { get; set; }
        public string ItemTitle { get; set; }
        public string TransactionID { get; set; }
        public string OrderID { get; set; }
        public DateTime SaleDate { get; set; }
        public string TransactionSiteID { get; set; }
        public string TransactionCurrency { get; set; }
        public string CheckoutStatus_Status { get; set; }
        public int Quantity { get; set; }
        public double TotalTransactionPrice { get; set; }
        public double OrderSubTotal { get; set; }
        public double ItemCost { get; set; }
        public double OriginalItemCost { get; set; }
        public double ShippingServiceCost { get; set; }
        public double Taxes_TotalTaxAmount { get; set; }
        public double AdjustmentAmount { get; set; }
        public double RefundAmount { get; set; }
        public double TotaleBayFeesAllocatedToThisSale { get; set; }
        public double PaypalFeesForThisTransaction { get; set; }
        public double FinalValueFee { get; set; }
        public double HandlingCostToSeller { get; set; }
        public double OriginalHandlingCostToSeller { get; set; }
        public double ShippingCostToSeller { get; set; }
        public double OriginalShippingCostToSeller { get; set; }
        public bool IsConsignorSale { get; set; }
        public long ConsignorID { get; set; }
        public string ConsignorName { get; set; }
        public long ConsignorPolicyID { get; set; }
        public string PolicyName { get; set; }
        public string PolicyType { get; set; }
        public double PercentOrAmount { get; set; }
        public double ConsignorCommission { get; set; }
        public double AmountPayableToConsignor { get; set; }

        /// <summary>
        /// What the buyer paid for this sale: its price times its quantity, its shares of shipping
        /// and adjustment, and its tax, less refunds.
        /// </summary>
        public double TotalIn
        {
            get { return TotalTransactionPrice + ShippingServiceCost + Taxes_TotalTaxAmount + AdjustmentAmount - RefundAmount; }
        }
    }
}
