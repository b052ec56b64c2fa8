/*
 * Builds a sales tax report for a date range. ShowReport validates the start date, fetches
 * transactions with taxes from the database, and keeps only rows with a positive tax amount. For
 * each kept row it adds an item, with the listing title when a listing is found, and adds the tax
 * to the running total. The report collection and the total are exposed through private setters
 * that raise change notifications.
 */
using System;
using System.Data;
using Common;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// ViewModel that displays the Sales Tax Report
    /// </summary>
    class SalesTaxReportViewModel : BaseViewModel
    {
        #region Commands
        RelayCommand _showReportCommand;
        /// <summary>
        /// The command has no CanExecute condition, so ShowReport can always run. Validation
        /// happens inside it.
        /// </summary>
        public RelayCommand ShowReportCommand
        {
            get
            {
                if (_showReportCommand == null)
                    _showReportCommand = new RelayCommand(
                        param => this.ShowReport());
                return _showReportCommand;
            }
        }
        #endregion

        #region Public Properties

        DateTime? _startDate;
        public DateTime? StartDate
        {
            get { return _startDate; }
            set
            {
                if (_startDate != value)
                {
                    _startDate = value;
                    OnPropertyChanged("StartDate");
                }
            }
        }

        DateTime? _endDate;
        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                if (_endDate != value)
                {
                    _endDate = value;
                    OnPropertyChanged("EndDate");
                }
            }
        }

        MyObservableCollection<SalesTaxReportItem> _salesTaxReport;
        public MyObservableCollection<SalesTaxReportItem> SalesTaxReport
        {
            get { return _salesTaxReport; }
            private set { if (_salesTaxReport != value) { _salesTaxReport = value; OnPropertyChanged("SalesTaxReport"); } }
        }

        decimal _totalSalesTaxAmount;
        /// <summary>
        /// The total is only changed by ShowReport: it is reset to 0 and then increased once per
        /// reported row.
        /// </summary>
        public decimal TotalSalesTaxAmount
        {
            get { return _totalSalesTaxAmount; }
            private set
            {
                if (_totalSalesTaxAmount != value)
                {
                    _totalSalesTaxAmount = value;
                    OnPropertyChanged("TotalSalesTaxAmount");
                }
            }
        }

        #endregion

        #region Constructor

        public SalesTaxReportViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Sales Tax Report";
        }

        #endregion

        #region Private methods
        void ShowReport()
        {
            // Clears any previous message. A missing start date sets an error and returns before
            // the old report and total are touched.
            Message = null;

            if (StartDate == null)
            {
                Message = new ErrorMessageType("Please select start date for the report.");
                return;
            }

            // The collection is replaced before the query, so a run that finds nothing still shows
            // an empty report.
            SalesTaxReport = new MyObservableCollection<SalesTaxReportItem>();
            DateTime? dt = null;
            // With an EndDate of midnight on a given day, the query runs up to midnight of the
            // following day, so sales made at any time on the end day are included. Without an
            // EndDate, the range ends now.
            if (EndDate != null)
                dt = EndDate.Value.AddDays(1); //Move one more day to include all transactions on same day
            else
                dt = DateTime.Now;

            var dtTransactionsWithTaxes = DbManager.GetAllTransactionsBetweenDates(StartDate, dt, true);

            // The total is reset before the empty-result return, so an empty report shows 0.
            TotalSalesTaxAmount = 0;
            if (dtTransactionsWithTaxes == null || dtTransactionsWithTaxes.Rows.Count == 0)
                return;

            foreach (DataRow dr in dtTransactionsWithTaxes.Rows)
            {
                // Rows with no tax value or a tax of zero or less are skipped. For example, taxes
                // of 1.50, 0, none and 2.25 give two items and a total of 3.75.
                if (dr["Taxes_TotalTaxAmount"] == DBNull.Value)
                    continue;
                var taxAmount = Convert.ToDecimal(dr["Taxes_TotalTaxAmount"]);

                if (taxAmount <= 0)
                    continue;

                SalesTaxReportItem stri = new SalesTaxReportItem();

                stri.Date = Convert.ToDateTime(dr["CreatedDate"]);
                // Using as leaves ItemID or TransactionID null when the column does not hold a
                // string.
                stri.ItemID = dr["ItemID"] as string;
                stri.TransactionID = dr["TransactionID"] as string;
                stri.SalesTaxAmount = taxAmount;

                // The title comes from the first listing matching the item ID. If there is no
                // match, Title stays unset and the row is still reported.
                var orders = DbManager.GetListingByeBayItemID(stri.ItemID);
                if (orders != null && orders.Rows.Count > 0)
                {
                    stri.Title = orders.Rows[0]["Title"] as string;
                }

                TotalSalesTaxAmount += taxAmount;
                SalesTaxReport.Add(stri);
            }            
        }
        #endregion

    }
}
