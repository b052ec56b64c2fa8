using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// The main window's menu entries for orders, sales reports and messages.
    /// </summary>
    public partial class MainWindowViewModel
    {
        RelayCommand _importOrdersCommand;
        RelayCommand _salesTaxReportCommand;
        RelayCommand _myMessagesCommand;

        public RelayCommand ImportOrdersCommand
        {
            get { return _importOrdersCommand ?? (_importOrdersCommand = new RelayCommand(p => AddViewModel(new ImportOrdersViewModel(this)))); }
        }

        public RelayCommand SalesTaxReportCommand
        {
            get { return _salesTaxReportCommand ?? (_salesTaxReportCommand = new RelayCommand(p => AddViewModel(new SalesTaxReportViewModel(this)))); }
        }

        public RelayCommand MyMessagesCommand
        {
            get { return _myMessagesCommand ?? (_myMessagesCommand = new RelayCommand(p => AddViewModel(new ManageMyMessagesViewModel(this)))); }
        }
    }
}
