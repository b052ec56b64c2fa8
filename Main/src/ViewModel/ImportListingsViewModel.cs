/*
 * Lets the user pick seller accounts and an optional date filter, and runs the listing import for
 * them on a background worker. The command is switched off while the worker runs, and DoWork
 * stores the handler's response in _useCaseResponse. RunWorkerCompleted switches the command back
 * on and turns that response into a success or error message.
 */
using System;
using System.ComponentModel;
using System.Data;
using Common;
using Main.Helper;
using Main.UseCaseHandlers;

namespace Main.ViewModel
{
    /// <summary>
    /// Imports the listings of the selected seller accounts from eBay (all of them, or those
    /// started or ended between two dates) in the background.
    /// </summary>
    public class ImportListingsViewModel : BaseViewModel
    {
        private RelayCommand _importListingsCommand;
        /// <summary>
        /// Read by the command's can-execute check, and false from the start of an import until
        /// RunWorkerCompleted.
        /// </summary>
        private bool _canExecute = true;
        private UseCaseResponseType _useCaseResponse;

        public RelayCommand ImportListingsCommand
        {
            get { return _importListingsCommand ?? (_importListingsCommand = new RelayCommand(p => ExecuteImportListings(), p => _canExecute)); }
        }

        public string[] ListOfSellerAccounts { get; private set; }
        public MyObservableCollection<string> ListOfSellerAccountsSelected { get; set; }

        /// <summary>
        /// Null imports all listings; true those started, false those ended between StartDate and EndDate.
        /// </summary>
        public bool? UseStartDateRange { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool ForceRefresh { get; set; }

        public ImportListingsViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Import Listings";
            // The accounts are read once, when the view model is built. The first one, if there is
            // one, is preselected; with none, the selection is empty.
            DataTable dtSellerAccounts = DbManager.GetAllSellerAccounts();
            ListOfSellerAccounts = new string[dtSellerAccounts.Rows.Count];
            for (int i = 0; i < ListOfSellerAccounts.Length; i++)
            {
                ListOfSellerAccounts[i] = Convert.ToString(dtSellerAccounts.Rows[i]["UserID"]);
            }
            ListOfSellerAccountsSelected = new MyObservableCollection<string>();
            if (ListOfSellerAccounts.Length > 0)
            {
                ListOfSellerAccountsSelected.Add(ListOfSellerAccounts[0]);
            }
            // The defaults span the last 30 days, and the end is midnight after today, so the
            // range covers all of today.
            StartDate = DateTime.Today.AddDays(-30);
            EndDate = DateTime.Today.AddDays(1);
        }

        private void ExecuteImportListings()
        {
            _canExecute = false;
            Message = new InfoMessageType("Importing listings. Please stand by...");
            CreateBackgroundWorker().RunWorkerAsync();
        }

        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            _useCaseResponse = ImportListings();
        }

        internal UseCaseResponseType ImportListings()
        {
            // Called from DoWork. It passes the current selection, date choice and refresh flag,
            // plus this view model, to the handler.
            return new ImportListingsUseCaseHandler().ImportListings(null, null, ListOfSellerAccountsSelected, UseStartDateRange, StartDate, EndDate, ForceRefresh, false, this);
        }

        protected override void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);
            _canExecute = true;
            // Without a response, the current message stays.
            if (_useCaseResponse != null)
            {
                Message = _useCaseResponse.IsSuccessful() ? (AbstractMessageType)new InfoMessageType("Import of listings successfully completed.") : new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
            }
        }
    }
}
