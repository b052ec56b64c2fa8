using Common;
using eBayAPIManager;
using Main.DatabaseManager;
using Main.ViewModel;

namespace Main.UseCaseHandlers
{
    /// <summary>
    /// Base of the use-case handlers: they work on the database, eBay API manager and log the view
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
