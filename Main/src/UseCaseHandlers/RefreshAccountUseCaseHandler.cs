/*
 * Downloads eBay account entries for a date range for each selected seller account and saves them
 * to the database. RefreshAccount first validates the range, then loads all seller accounts once
 * and calls RefreshAccountForSeller for each account. That method pages through GetAccount results
 * until eBay reports no more entries or a call fails. Unlike the order import, a failing account
 * does not stop the others, and each account writes its own performance record.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using System;

namespace Main.UseCaseHandlers
{
    public class RefreshAccountUseCaseHandler : BaseUseCaseHandler
    {
        private MyObservableCollection<string> _listOfSellerAccountsSelected;
        private DateTime _startDate;
        private DateTime _endDate;
        private IProgressMessageHandler _progressMessageHandler;
        System.Data.DataTable _dtSellerAccounts;
        /// <summary>
        /// Collects validation errors and every account's result; it is recreated on each
        /// RefreshAccount call.
        /// </summary>
        private UseCaseResponseType _useCaseResponse;

        public UseCaseResponseType RefreshAccount(MyObservableCollection<string> listOfSellerAccountsSelected, DateTime startDate, DateTime endDate, IProgressMessageHandler progressMessageHandler)
        {
            _useCaseResponse = new UseCaseResponseType();

            _listOfSellerAccountsSelected = listOfSellerAccountsSelected;
            _startDate = startDate;
            _endDate = endDate;
            _progressMessageHandler = progressMessageHandler;

            // Invalid dates return before any database or eBay access, with the reason already
            // added by ValidateInputs.
            if (!ValidateInputs()) return _useCaseResponse;

            //Call GetAccount once for each SellerAccount for specified time period. Save response to SQL database.
            _dtSellerAccounts = DbManager.GetAllSellerAccounts();

            // Every account is processed even when an earlier one failed, and their responses are
            // merged in list order.
            foreach (string eBayUserID in listOfSellerAccountsSelected)
            {
                var response = RefreshAccountForSeller(eBayUserID, startDate, endDate, progressMessageHandler);
                _useCaseResponse.MergeResponse(response);
            }

            return _useCaseResponse;
        }

        private UseCaseResponseType RefreshAccountForSeller(string eBayUserID, DateTime StartDate, DateTime EndDate, IProgressMessageHandler progressMessageHandler)
        {
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();

            useCaseResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.Account;
            useCaseResponse.PerformanceDataObject.AddInput("eBayUserID", eBayUserID);
            useCaseResponse.PerformanceDataObject.AddInput("Start date", StartDate.ToString());
            useCaseResponse.PerformanceDataObject.AddInput("End date", EndDate.ToString());

            try
            {
                System.Data.DataRow drSellerAcount = DbManager.GetSellerAccountDataRow(_dtSellerAccounts, eBayUserID);

                // The Site column must hold a SiteCodeType member name; Enum.Parse throws
                // otherwise, and the finally below still records the performance data.
                SiteCodeType siteCode = (SiteCodeType)System.Enum.Parse(typeof(SiteCodeType), drSellerAcount["Site"] as string);

                string token = drSellerAcount["eBayAuthToken"] as string;

                int pageNumber = 1;

                // Each pass requests the next page. The loop is left through the breaks below,
                // either on a failed call or when no more entries are reported.
                while (true)
                {
                    if (progressMessageHandler != null)
                    {
                        progressMessageHandler.ShowProgressMessage(new InfoMessageType("Reading account data for eBay account '" + eBayUserID + "'"));
                    }

                    eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(token, eBayUserID);
                    // pageNumber++ passes 1, 2, 3 on successive pages.
                    MyApiResponseType apiResponse = apiManager.GetAccount(siteCode, StartDate, EndDate, string.Empty, pageNumber++);
                    useCaseResponse.MergeResponse(apiResponse);
                    // A failed page ends paging for this account only; pages saved before it stay
                    // saved.
                    if (!apiResponse.IsSuccessful())
                    {
                        break;
                    }

                    GetAccountResponseType getAccountResponseType = apiResponse.ApiResponse as GetAccountResponseType;
                    if (progressMessageHandler != null)
                    {
                        progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving account data for eBay account '" + eBayUserID + "'"));
                    }
                    if (getAccountResponseType != null)
                    {
                        if (getAccountResponseType.AccountEntries != null)
                        {
                            DbManager.SaveAccountEntries(getAccountResponseType.AccountEntries.AccountEntry);
                        }
                    }
                    if (getAccountResponseType != null)
                    {
                        // Paging continues only when eBay both sets and marks the HasMoreEntries
                        // flag; a response of another type ends the loop.
                        if (getAccountResponseType.HasMoreEntriesSpecified && getAccountResponseType.HasMoreEntries)
                        {
                            continue;
                        }
                    }

                    break;
                }
            }
            finally
            {
                DbManager.SavePerformanceData(useCaseResponse.PerformanceDataObject);
            }

            return useCaseResponse;
        }

        /// <summary>
        /// Validates specified inputs.
        /// </summary>
        private bool ValidateInputs()
        {
            // Equal dates pass this check, so a range of a single instant is accepted.
            if (_endDate < _startDate)
            {
                _useCaseResponse.AddErrorMessage("Start date must be earlier than End date.");
                return false;
            }

            // Compared with the local current time, clock included, so at 10:00 an end date of
            // today 23:59 is rejected while today 00:00 passes.
            if (_endDate > DateTime.Now)
            {
                _useCaseResponse.AddErrorMessage("End date can not be a date in the future.");
                return false;
            }

            return true;
        }
    }
}
