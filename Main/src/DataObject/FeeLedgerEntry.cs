using System;

namespace Main.DataObject
{
    /// <summary>
    /// One row of an item's fee ledger (from AccountEntries), with the running balance.
    /// </summary>
    public class FeeLedgerEntry
    {
        public DateTime Date { get; set; }
        public string EntryType { get; set; }
        public string Description { get; set; }
        public double Debit { get; set; }
        public double Credit { get; set; }
        public double Balance { get; set; }
    }
}
