/*
 * Shows the fee ledger for one entered eBay item ID as a list with a running balance and a closing
 * totals row. ShowFees validates the ID and loads the matching account entries. It splits each
 * signed amount into a debit or a credit and accumulates the totals and balance. It then refills
 * the bound collection in place.
 */
using System;
using System.ComponentModel;
using System.Data;
using Common;
using Main.Helper;
using Main.DataObject;
using Microsoft.Win32;
namespace Main.ViewModel
{
    class ItemFeesViewModel : BaseViewModel
    {
        #region commands
		private RelayCommand _showFeesCommand = null;
		public RelayCommand ShowFeesCommand
		{
			get
			{
                return _showFeesCommand ?? (_showFeesCommand = new RelayCommand((p1) => ShowFees()));
			}
		}
		#endregion //commands
        #region data members
        #region bound to UI

        #region ebayItemID
        private string _ebayItemID;
        /// <summary>
        /// Raises no change notification. ShowFees reads the current value when the command runs.
        /// </summary>
        public string ebayItemID
        {
            get { return _ebayItemID; }
            set { _ebayItemID = value; }
        }
        #endregion //ebayItemID

        #region AvailableAccountEntries
        private MyObservableCollection<FeeLedgerEntry> _availableAccountEntries;
        public MyObservableCollection<FeeLedgerEntry> AvailableAccountEntries
        {
            get { return _availableAccountEntries; }
            private set { _availableAccountEntries = value; }
        }
        #endregion //AvailableAccountEntries
        #endregion //bound to UI

        #endregion //data members
        #region constructor
		public ItemFeesViewModel(BaseViewModel owner)
			: base(owner)
		{
            Header = "Item fees";
            // This one instance is cleared and refilled by ShowFees rather than replaced, since
            // the setter raises no notification.
            AvailableAccountEntries = new MyObservableCollection<FeeLedgerEntry>();
        }
		#endregion //constructor

        #region commands methods
        
        private void ShowFees()
        {
            if (string.IsNullOrWhiteSpace(ebayItemID))
            {
                Message = new ErrorMessageType("eBay ItemID must be entered.");
                return;
            }
            var dtAccountEntries = DbManager.GetAllAccountEntriesForItem(ebayItemID, null, null, null);
            // Clearing happens only after the ID check passes, so an empty ID leaves the previous
            // list showing.
            AvailableAccountEntries.Clear();
            double total_debit = 0;
            double total_credit = 0;
            double balance = 0;
            FeeLedgerEntry dataObject = null;
            foreach (DataRow dr in dtAccountEntries.Rows)
            {
                dataObject = new FeeLedgerEntry();
                dataObject.Date = Convert.ToDateTime(dr["Date"]);
                dataObject.EntryType = dr["EntryType"] as string;
                dataObject.Description = dr["Memo"] as string;
                // The signed amount is stored as a debit first. A negative value is then moved to
                // Credit as a positive number. For example, -4.5 gives Debit 0 and Credit 4.5.
                dataObject.Debit = Convert.ToDouble(dr["NetDetailAmount"]);
                if (dataObject.Debit < 0)
                {
                    dataObject.Credit = -1 * dataObject.Debit;
                    dataObject.Debit = 0;
                }
                total_debit += dataObject.Debit;
                total_credit += dataObject.Credit;
                // Balance is debit minus credit, carried across rows. Amounts of 2.0 and then -4.5
                // give balances of 2.0 and -2.5.
                balance += (dataObject.Debit - dataObject.Credit);
                dataObject.Balance = balance;
                AvailableAccountEntries.Add(dataObject);
            }
            // Dated now rather than from any entry. Its balance equals the last running balance,
            // or 0 when no entries were found.
            dataObject = new FeeLedgerEntry();
            dataObject.Date = DateTime.Now;
            dataObject.Description = "TOTALS...";
            dataObject.Debit = total_debit;
            dataObject.Credit = total_credit;
            dataObject.Balance = balance;
            AvailableAccountEntries.Add(dataObject);
        }
        #endregion //commands methods
    }
}
