/*
 * Lets the user pick seller accounts and, optionally, a creation date range, and runs the order
 * import for them on a background worker. ImportOrders checks the dates and switches the command
 * off before the worker starts. DoWork stores the handler's response in _useCaseResponse.
 * RunWorkerCompleted switches the command back on and reports a thrown error first, otherwise the
 * response.
 */
using System;
using System.Data;
using Common;
using Main.Helper;
using Main.UseCaseHandlers;

namespace Main.ViewModel
{
    /// <summary>
    /// View model that initiates "Import Orders" use case: the orders of the selected eBay
    /// accounts, optionally only those created in a date range.
    /// </summary>
    public class ImportOrdersViewModel : BaseViewModel
    {
        RelayCommand _importOrdersCommand;
        public RelayCommand ImportOrdersCommand
        {
            get
            {
                if (_importOrdersCommand == null)
                    _importOrdersCommand = new RelayCommand(p => this.ImportOrders(), p => _canExecute);
                return _importOrdersCommand;
            }
        }

        public string[] ListOfSellerAccounts { get; private set; }
        public MyObservableCollection<string> ListOfSellerAccountsSelected { get; set; }
        public bool IsUsingDateRange { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool ForceRefresh { get; set; }

        bool _canExecute = true;
        UseCaseResponseType _useCaseResponse;

        public ImportOrdersViewModel(BaseViewModel owner) : base(owner)
        {
            Header = "Import Orders";
            // The account list is read once, when the view model is built, and the first account,
            // if there is one, is preselected.
            DataTable dtSellerAccounts = DbManager.GetAllSellerAccounts();
            ListOfSellerAccounts = new string[dtSellerAccounts.Rows.Count];
            int i = 0;
            foreach (DataRow dr in dtSellerAccounts.Rows)
                ListOfSellerAccounts[i++] = Convert.ToString(dr["UserID"]);
            ListOfSellerAccountsSelected = new MyObservableCollection<string>();
            if (ListOfSellerAccounts.Length > 0)
                ListOfSellerAccountsSelected.Add(ListOfSellerAccounts[0]);
            // The defaults cover the 30 days up to now, with the time of day included.
            StartDate = DateTime.Now.AddDays(-30);
            EndDate = DateTime.Now;
        }

        void ImportOrders()
        {
            // The nullable dates can be cleared from the view. With the range on, both are
            // required; with it off, their values do not block the import.
            if (IsUsingDateRange && (StartDate == null || EndDate == null))
            {
                Message = new ErrorMessageType("Please specify the start and end dates.");
                return;
            }
            // Cleared so that only this run's result is reported, and the command stays off until
            // RunWorkerCompleted.
            _useCaseResponse = null;
            _canExecute = false;
            CreateBackgroundWorker().RunWorkerAsync(this);
        }

        protected override void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            _useCaseResponse = new ImportOrdersUseCaseHandler().ImportOrders(ListOfSellerAccountsSelected, IsUsingDateRange,
                StartDate, EndDate, ForceRefresh, this);
        }

        protected override void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);
            _canExecute = true;
            // An exception from the handler arrives here as e.Error; it is logged and shown, and
            // any response is then ignored.
            if (e.Error != null)
            {
                LogManager.LogException(e.Error);
                Message = new ErrorMessageType(e.Error.Message);
            }
            else if (_useCaseResponse != null)
            {
                if (_useCaseResponse.IsSuccessful())
                    Message = new InfoMessageType("Import orders successfully completed.");
                else
                    Message = new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
            }
        }
    }
}
