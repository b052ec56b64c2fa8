/*
 * Lets the user pick seller accounts and runs the best-offer import for them on a background
 * worker. ExecuteImportBestOffers turns the command off and starts the worker. DoWork calls the
 * import handler and leaves its response in _useCaseResponse. RunWorkerCompleted turns the command
 * back on and turns that response into a success or error message.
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
    /// Imports the best offers on the listings of the selected seller accounts from eBay in the
    /// background.
    /// </summary>
    public class ImportBestOffersViewModel : BaseViewModel
    {
        private RelayCommand _importBestOffersCommand;
        /// <summary>
        /// Read by the command's can-execute check; it is false while an import runs, so the
        /// command reports that it cannot run until RunWorkerCompleted.
        /// </summary>
        private bool _canExecute = true;
        private UseCaseResponseType _useCaseResponse;

        public RelayCommand ImportBestOffersCommand
        {
            get { return _importBestOffersCommand ?? (_importBestOffersCommand = new RelayCommand(p => ExecuteImportBestOffers(), p => _canExecute)); }
        }

        public string[] ListOfSellerAccounts { get; private set; }
        public MyObservableCollection<string> ListOfSellerAccountsSelected { get; set; }

        public bool ForceRefresh { get; set; }

        public ImportBestOffersViewModel(BaseViewModel owner)
            : base(owner)
        {
            Header = "Import Best Offers";
            // The account list is read once, when the view model is built, so accounts added later
            // need a new view model. The first account, if there is one, is preselected; with
            // none, the selection stays empty.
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
        }

        private void ExecuteImportBestOffers()
        {
            _canExecute = false;
            Message = new InfoMessageType("Importing best offers. Please stand by...");
            CreateBackgroundWorker().RunWorkerAsync();
        }

        protected override void DoWork(object sender, DoWorkEventArgs e)
        {
            _useCaseResponse = ImportBestOffers();
        }

        internal UseCaseResponseType ImportBestOffers()
        {
            return new ImportBestOffersUseCaseHandler().ImportBestOffers(ListOfSellerAccountsSelected, null, ForceRefresh, this);
        }

        protected override void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            base.RunWorkerCompleted(sender, e);
            _canExecute = true;
            // A null response, as when DoWork ended without one, leaves the current message in
            // place.
            if (_useCaseResponse != null)
            {
                Message = _useCaseResponse.IsSuccessful() ? (AbstractMessageType)new InfoMessageType("Import of best offers successfully completed.") : new ErrorMessageType(_useCaseResponse.GetFirstErrorMessage);
            }
        }
    }
}
