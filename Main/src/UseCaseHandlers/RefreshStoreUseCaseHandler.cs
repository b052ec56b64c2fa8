/*
 * Refreshes the store custom categories of each selected seller account from eBay and saves them
 * to the database. The public method loads all seller accounts once, then refreshes the sellers in
 * the order given. It merges each seller's response and stops after the first one that fails. For
 * each seller, the per-seller step skips accounts not flagged as store owners, asks eBay for the
 * store on the seller's site, and saves the store's custom categories. The finally block saves a
 * performance entry in every case.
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
    public class RefreshStoreUseCaseHandler : BaseUseCaseHandler
    {
        /// <summary>
        /// These are only stored here. The loop below reads its parameter directly, and the
        /// per-seller step uses the handler passed to it.
        /// </summary>
        private MyObservableCollection<string> _listOfSellerAccountsSelected;
        private IProgressMessageHandler _progressMessageHandler;
        private DataTable _dtSellerAccounts;
        private UseCaseResponseType _useCaseResponse;

        public UseCaseResponseType RefreshStore(MyObservableCollection<string> listOfSellerAccountsSelected, IProgressMessageHandler progressMessageHandler = null)
        {
            _useCaseResponse = new UseCaseResponseType();

            _listOfSellerAccountsSelected = listOfSellerAccountsSelected;
            _progressMessageHandler = progressMessageHandler;

            // The table is loaded once, so every per-seller lookup reads the same table.
            _dtSellerAccounts = DbManager.GetAllSellerAccounts();
            // An empty selection processes no sellers and returns an empty response. Unlike the
            // feedback and preferences handlers, there is no all-sellers fallback.
            foreach(string eBayUserID in listOfSellerAccountsSelected)
            {
                UseCaseResponseType response = RefreshStoreForSeller(eBayUserID, progressMessageHandler);
                _useCaseResponse.MergeResponse(response);

                // The per-seller response is tested here, so one failing seller stops the loop
                // after its errors have been merged.
                if (!response.IsSuccessful())
                    break;
            }

            return _useCaseResponse;
        }

        private UseCaseResponseType RefreshStoreForSeller(string eBayUserID, IProgressMessageHandler progressMessageHandler)
        {
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();

            useCaseResponse.PerformanceDataObject.EntityName = EntityNameEnum.Stores;
            useCaseResponse.PerformanceDataObject.AddInput("eBayUserID", eBayUserID);

            try
            {
                //  get the seller account details
                DataRow drSeller = DbManager.GetSellerAccountDataRow(_dtSellerAccounts, eBayUserID);

                // The cast as bool? yields null for DBNull or a non-bool value, and comparing with
                // true treats that like false. Such a seller returns a response that holds only
                // its performance input.
                if((drSeller["StoreOwner"] as bool?) != true)   //  no such seller or not a store owner
                {
                    return useCaseResponse;
                }

                //  get the store for the seller from eBay
                //
                SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drSeller["Site"] as string);   // use the seller site

                if (progressMessageHandler != null)
                {
                    progressMessageHandler.ShowProgressMessage(new InfoMessageType("Reading store data for eBay account '" + eBayUserID + "'"));
                }

                // eBay is asked with this seller's own token, as the other handlers do.
                eBayAPIManagerType eBayApi = ApiManager.CreateInstanceWithAuthToken(drSeller["eBayAuthToken"] as string, eBayUserID);
                MyApiResponseType apiGetStoreResponse = eBayApi.GetStore(siteCode);
                useCaseResponse.MergeResponse(apiGetStoreResponse);

                // When GetStore fails nothing is saved; its errors were already merged above.
                if (apiGetStoreResponse.IsSuccessful())
                {
                    GetStoreResponseType getStoreResponse = apiGetStoreResponse.ApiResponse as GetStoreResponseType;

                    if (progressMessageHandler != null)
                    {
                        progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving store data for eBay account '" + eBayUserID + "'"));
                    }

                    MySqlResponseType response;
                    // The database outcome comes back through the out parameter and is merged into
                    // this seller's response, which the outer loop then tests.
                    DbManager.SaveStoreCategories(out response, eBayUserID, getStoreResponse.Store.CustomCategories);
                    useCaseResponse.MergeResponse(response);
                }
            }
            finally
            {
                DbManager.SavePerformanceData(useCaseResponse.PerformanceDataObject);   //  save performance data independantly of the main transaction
            }

            return useCaseResponse;
        }
    }
}
