/*
 * Extends SalesReportViewModel with a consignor picker. The consignors are loaded once at
 * construction. The show command then fills SalesLedger from BLManager.GetSalesReport, using the
 * inherited date range and the chosen consignor.
 */
using System.Data;
using Common;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// The sales report of one consignor's sales between two dates: what each sale earned and
    /// what is payable to the consignor.
    /// </summary>
    class ConsignorReportViewModel : SalesReportViewModel
    {
        RelayCommand _showConsignorReportCommand;
        public RelayCommand ShowConsignorReportCommand
        {
            get
            {
                // Created on first use and then reused, so the binding always sees the same
                // command.
                if (_showConsignorReportCommand == null)
                    _showConsignorReportCommand = new RelayCommand(param => this.ShowConsignorReport());
                return _showConsignorReportCommand;
            }
        }

        public DataView AvailableConsignors { get; private set; }

        public DataRowView SelectedConsignor { get; set; }

        public ConsignorReportViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Consignor Report";
            // Loaded once; consignors added while this screen is open do not appear until it is
            // reopened.
            AvailableConsignors = DbManager.GetAllConsignors().AsDataView();
        }

        void ShowConsignorReport()
        {
            // With no consignor chosen, the error is shown and SalesLedger keeps its previous
            // contents.
            if (SelectedConsignor == null)
            {
                Message = new ErrorMessageType("Please select a consignor.");
                return;
            }
            // Clears any earlier error before the new report is fetched.
            Message = null;
            SalesLedger = BLManager.GetSalesReport(SaleStartDate, SaleEndDate, SelectedConsignor);
        }
    }
}
