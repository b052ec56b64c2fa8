using Common;
using eBayAPIManager;
using Main.DatabaseManager;
using Main.ViewModel;

namespace Main.UseCaseHandlers
{
    /// <summary>
    /// Base of the use-case handlers: the database, the eBay API manager and the log the view
    /// models share.
    /// </summary>
    public class BaseUseCaseHandler
    {
        protected BaseDatabaseManagerType DbManager
        {
            get { return BaseViewModel.DbManager; }
        }

        protected eBayAPIManagerType ApiManager
        {
            get { return BaseViewModel.ApiManager; }
        }

        protected LogManagerType LogManager
        {
            get { return BaseViewModel.LogManager; }
        }
    }
}
