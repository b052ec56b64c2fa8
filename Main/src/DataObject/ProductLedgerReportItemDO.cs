using System;

namespace Main.DataObject
{
    /// <summary>
    /// One line of a product's inventory ledger: a quantity in (opening or purchase) or out (sale)
    /// and the balance after it.
    /// </summary>
    public class ProductLedgerReportItemDO
    {
        public DateTime? Date { get; set; }
        public string Description { get; set; }
        public int? QuantityIn { get; set; }
        public int? QuantityOut { get; set; }
        public int QuantityBalance { get; set; }
    }
}
