/*
 * Refreshes the stored preferences and user details of seller accounts from eBay. The public
 * method walks every stored seller account in table order and keeps those whose user ID matches an
 * entry in the selection, ignoring case. It hands each kept seller's user ID, token and parsed
 * site to the per-seller step, and stops after the first seller whose response fails. The
 * per-seller step fetches the user preferences and writes them to the seller account, then fetches
 * the user record and saves it with the token. The finally block always saves the performance
 * entry it records.
 */
using System;
using System.Data;
using System.Linq;
using Common;
using Common.DataObject;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;
using Main.DataObject;
using Main.Helper;

namespace Main.UseCaseHandlers
{
    public class RefreshUserPreferencesUseCaseHandler : BaseUseCaseHandler
    {
        /// <summary>
        /// These hold the caller's arguments. _listOfSellerAccountsSelected keeps the value exactly
        /// as it was passed, even when the code below fills in a list.
        /// </summary>
        private MyObservableCollection<string> _listOfSellerAccountsSelected;
        private bool _forceRefresh;
        private IProgressMessageHandler _progressMessageHandler;
	    private UseCaseResponseType _useCaseResponse;

        public UseCaseResponseType ExecuteRefreshUserPreferences(MyObservableCollection<string> listOfSellerAccountsSelected, bool forceRefresh = false, IProgressMessageHandler progressMessageHandler = null)
        {
            _listOfSellerAccountsSelected = listOfSellerAccountsSelected;
            _forceRefresh = forceRefresh;
            _progressMessageHandler = progressMessageHandler;

            _useCaseResponse = new UseCaseResponseType();

            DataTable dtAllSellerAccounts = DbManager.GetAllSellerAccounts();

            // A null or empty selection means every stored seller, so each stored UserID is added.
            // An empty collection from the caller is filled in place, so the caller sees those IDs
            // afterwards. A null one is replaced only by a new local collection.
            if (listOfSellerAccountsSelected == null || listOfSellerAccountsSelected.Count == 0)
            {
                if (listOfSellerAccountsSelected == null)
                    listOfSellerAccountsSelected = new MyObservableCollection<string>();

                foreach (DataRow drSeller in dtAllSellerAccounts.Rows)
                {
                    listOfSellerAccountsSelected.Add(Convert.ToString(drSeller["UserID"]));
                }
            }

            // Because the loop runs over the table rather than the selection, sellers are
            // processed in table order, a selected ID with no stored row is ignored, and an ID
            // listed twice is refreshed once. For example, the selection {"SELLER1", "seller1"}
            // and one row with UserID "Seller1" give a single refresh.
            foreach (DataRow drSeller in dtAllSellerAccounts.Rows)
            {
                string userId = Convert.ToString(drSeller["UserID"]);

                bool sellerSelected = false;
                foreach (string seller in listOfSellerAccountsSelected)
                {
                    if (seller.Equals(userId, StringComparison.CurrentCultureIgnoreCase))
                    {
                        sellerSelected = true;
                        break;
                    }
                }

                if (!sellerSelected)
                    continue;

                string site = Convert.ToString(drSeller["Site"]);
                // Enum.Parse throws if Site is not a SiteCodeType name, and that ends the whole
                // run before the per-seller step for this row.
                SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), site);

                string eBayAuthToken = Convert.ToString(drSeller["eBayAuthToken"]);

                UseCaseResponseType useCaseResponse = RefreshUserPreserences(userId, eBayAuthToken, siteCode);

                _useCaseResponse.MergeResponse(useCaseResponse);

                if (!useCaseResponse.IsSuccessful())
                    break;
            }

            return _useCaseResponse;
        }

        /// <summary>
        /// The API manager is created before the try, so an exception while creating it skips the
        /// performance save.
        /// </summary>
        private UseCaseResponseType RefreshUserPreserences(string userId, string eBayAuthToken, SiteCodeType siteCode)
        {
            eBayAPIManager.eBayAPIManagerType eBayAPIMgr = ApiManager.CreateInstanceWithAuthToken(eBayAuthToken, userId);
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();

            useCaseResponse.PerformanceDataObject.EntityName = EntityNameEnum.UserPreferences;
            useCaseResponse.PerformanceDataObject.AddInput("SiteId", siteCode.ToString());
            useCaseResponse.PerformanceDataObject.AddInput("eBayUserId", userId);
            // ForceRefresh is only recorded here; the calls below run the same way whether it is
            // true or false.
            useCaseResponse.PerformanceDataObject.AddInput("ForceRefresh", _forceRefresh.ToString());

            try
            {
                if (_progressMessageHandler != null)
                {
                    _progressMessageHandler.ShowProgressMessage(new InfoMessageType("Refreshing user preferences from eBay for account: '" + userId + "'. Please stand by..."));
                }

                MyApiResponseType apiResponse = eBayAPIMgr.GetUserPreferences(siteCode);
                useCaseResponse.MergeResponse(apiResponse);

                MySqlResponseType updateUserPreferencesResponse;
                // The preferences are cast with as, so an ApiResponse of another type reaches
                // UpdateSellerAccount as null. This call runs whatever GetUserPreferences
                // returned.
                DbManager.UpdateSellerAccount(out updateUserPreferencesResponse, userId, apiResponse.ApiResponse as GetUserPreferencesResponseType);
                useCaseResponse.MergeResponse(updateUserPreferencesResponse);

                //  get the user as well
                apiResponse = eBayAPIMgr.GetUser(siteCode);
                // The user response is checked through Ensure.IsTrue before the direct cast below.
                Ensure.IsTrue(apiResponse.IsSuccessful(), null);

                GetUserResponseType apiResponseUser = (GetUserResponseType)apiResponse.ApiResponse;

                MySqlResponseType saveSellerAccountResponse;
                // Saves the fetched user together with the token this step was given, and merges
                // the database outcome into this seller's response.
                DbManager.SaveSellerAccount(out saveSellerAccountResponse, userId, eBayAuthToken, null, apiResponseUser);
                useCaseResponse.MergeResponse(saveSellerAccountResponse);
            }
            finally
            {
                DbManager.SavePerformanceData(useCaseResponse.PerformanceDataObject);   //  save performance data independantly of the main transaction
            }

            return useCaseResponse;
        }
    }
}
