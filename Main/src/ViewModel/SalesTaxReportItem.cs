/*
 * Mutable record holding a date and a decimal sales tax amount with item, transaction and title
 * strings.
 */
using System;

namespace Main.ViewModel
{
    class SalesTaxReportItem
    {
        public DateTime Date { get; set; }
        public string ItemID { get; set; }
        public string TransactionID { get; set; }
        public decimal SalesTaxAmount { get; set; }
        public string Title { get; set; }
    }
}
