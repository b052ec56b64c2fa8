/*
 * Refreshes the stored list of eBay charities for one or more sites. The public method checks the
 * site list and builds a comma-separated label for performance data and progress messages. Then,
 * site by site, it fetches charities from the API, maps them to data objects and saves them,
 * stopping at the first site that fails. Performance data is saved both per site and for the whole
 * run in finally blocks, so it is recorded even when an exception escapes.
 */
using System;
using System.Windows;
using eBayAPIManager;
using ebaySvc = eBayAPIManager.ebaySvc;
using Common;
using Main.DatabaseManager;
using Common.DataObject;
using Main.DataObject;
using System.Reflection;

namespace Main.UseCaseHandlers
{
    public class RefreshCharitiesUseCaseHandler : BaseUseCaseHandler
    {
        /// <summary>
        /// Returns the merged responses of all sites processed. A null or empty list is rejected
        /// before any performance data is recorded or saved.
        /// </summary>
        public UseCaseResponseType RefreshCharities(MyObservableCollection<ebaySvc.SiteCodeType> sites, bool forceRefresh = true, IProgressMessageHandler progressMessageHandler = null)
        {
            var response = new UseCaseResponseType();

            if (sites == null || sites.Count == 0)
            {
                response.AddErrorMessage("At least one site must be specified.");
                return response;
            }

            // The label is built by appending "SITE, " for each site, trimming the trailing space
            // and removing the trailing comma: US and UK give "US, UK, ", then "US, UK,", then
            // "US, UK". The empty-list check above ensures the string is non-empty before Remove.
            String siteSelectedStr = String.Empty;
            foreach (var s in sites)
            {
                var site = s;
                siteSelectedStr += site.ToString() + ", ";
            }
            siteSelectedStr = siteSelectedStr.Trim();
            siteSelectedStr = siteSelectedStr.Remove(siteSelectedStr.Length - 1);

            response.PerformanceDataObject.EntityName = EntityNameEnum.Charities;
            response.PerformanceDataObject.AddInput("SiteSelected", siteSelectedStr);
            response.PerformanceDataObject.AddInput("ForceRefresh", forceRefresh.ToString());

            try
            {
                foreach (var s in sites)
                {
                    var site = s;

                    if (progressMessageHandler != null)
                        progressMessageHandler.ShowProgressMessage(new InfoMessageType("Refreshing charities for site: " + site.ToString()));
                    // The remaining sites are not processed after a failure; its errors stay in
                    // the response.
                    var refreshResponse = this.RefreshCharities(site, forceRefresh, progressMessageHandler);
                    response.MergeResponse(refreshResponse);
                    if (!refreshResponse.IsSuccessful())
                        break;
                }

                if (progressMessageHandler != null)
                {
                    // Progress ends with either a success line or the first error message from the
                    // merged response.
                    if (response.IsSuccessful())
                        progressMessageHandler.ShowProgressMessage(new InfoMessageType("Charity refresh for site(s): " + siteSelectedStr + " successfully completed."));
                    else
                        progressMessageHandler.ShowProgressMessage(new ErrorMessageType(response.GetFirstErrorMessage));
                }
            }
            finally
            {
                DbManager.SavePerformanceData(response.PerformanceDataObject);
            }
            return response;
        }

        /// <summary>
        /// Per-site worker. An API failure is logged and returned before any save is attempted;
        /// otherwise the save's response is merged into the same response.
        /// </summary>
        private UseCaseResponseType RefreshCharities(ebaySvc.SiteCodeType siteCode, bool forceRefresh, IProgressMessageHandler progressMessageHandler)
        {
            var response = new UseCaseResponseType();

            response.PerformanceDataObject.EntityName = EntityNameEnum.Charities;
            response.PerformanceDataObject.AddInput("SiteSelected", siteCode.ToString());
            response.PerformanceDataObject.AddInput("ForceRefresh", forceRefresh.ToString());

            try
            {
                if (progressMessageHandler != null)
                    progressMessageHandler.ShowProgressMessage(new InfoMessageType("Reading List of Charities from eBay for Site: " + siteCode.ToString()));
                var myApiResponse = ApiManager.GetCharities(siteCode);
                response.MergeResponse(myApiResponse);
                if (!myApiResponse.IsSuccessful())
                {
                    LogManager.LogError("API execution failed to determine charities for site: " + siteCode.ToString());
                    LogManager.LogError(myApiResponse.GetFirstErrorMessage);
                    return response;
                }

                if (progressMessageHandler != null)
                    progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving List of Charities received from eBay for Site: " + siteCode.ToString()));
                var saveToDBResponse = this.SaveCharities(siteCode, myApiResponse);
                response.MergeResponse(saveToDBResponse);
            }
            finally
            {
                DbManager.SavePerformanceData(response.PerformanceDataObject);
            }
            return response;
        }

        /// <summary>
        /// Times the save with StopWatchType and logs its start, duration in seconds and end in the
        /// finally block, so the timing is logged even if the cast or the save throws. A response
        /// with no Charity array counts as saved and leaves the stored data as it was.
        /// </summary>
        private MySqlResponseType SaveCharities(ebaySvc.SiteCodeType siteCode, MyApiResponseType myApiResponse)
        {
            var saveToDBResponse = new MySqlResponseType();
            saveToDBResponse.PerformanceDataObject.EntityName = EntityNameEnum.Database;

            var methodName = MethodBase.GetCurrentMethod().Name;
            LogManager.LogAPICalls(String.Format("Method Start executing: {0}.", methodName));
            var t1 = StopWatchType.Start();
            var saved = false;
            try
            {
                var apiResponse = (ebaySvc.GetCharitiesResponseType)myApiResponse.ApiResponse;
                if (apiResponse.Charity != null)
                {
                    var charityDOList = this.ProcessApiResponse(siteCode, apiResponse);
                    MySqlResponseType saveCharitiesResponse;
                    saved = DbManager.SaveCharities(out saveCharitiesResponse, siteCode, charityDOList);
                    saveToDBResponse.AddChildPerformanceData(saveCharitiesResponse.PerformanceDataObject);
                }
                else
                {
                    saved = true;
                }
            }
            finally
            {
                var t2 = StopWatchType.Stop(t1);
                saveToDBResponse.PerformanceDataObject.TotalExecutionTimeInMS = t2.TotalMilliseconds;
                LogManager.LogAPICalls(String.Format("Call {0} took {1}.", methodName, t2.TotalSeconds.ToString() + " secs"));
                LogManager.LogAPICalls(String.Format("Method End executing: {0}.", methodName));
            }

            // A failed save adds an error to the API response object passed in; the returned
            // database response carries the performance data.
            if (!saved)
            {
                myApiResponse.AddErrorMessage(String.Format("Failed to save {0}", TableNamesEnum.eBayCharities.ToString()));
            }
            return saveToDBResponse;
        }

        /// <summary>
        /// Maps each charity to a data object for the site. Only the first three CharityDomain
        /// entries are kept, in CharityDomain1 to CharityDomain3, and LastUpdatedOn takes the local
        /// clock time at mapping.
        /// </summary>
        private MyObservableCollection<eBayCharityDOType> ProcessApiResponse(ebaySvc.SiteCodeType siteCode, ebaySvc.GetCharitiesResponseType apiResponse)
        {
            var allCharities = new MyObservableCollection<eBayCharityDOType>();
            foreach (var charity in apiResponse.Charity)
            {
                var charityDO = new eBayCharityDOType();
                charityDO.SiteID = siteCode;
                charityDO.CharityID = charity.id;
                if (charity.CharityDomain != null)
                {
                    if (charity.CharityDomain.Length > 0)
                        charityDO.CharityDomain1 = charity.CharityDomain[0];
                    if (charity.CharityDomain.Length > 1)
                        charityDO.CharityDomain2 = charity.CharityDomain[1];
                    if (charity.CharityDomain.Length > 2)
                        charityDO.CharityDomain3 = charity.CharityDomain[2];
                }
                charityDO.CharityRegion = charity.CharityRegion;
                charityDO.Description = charity.Description;
                charityDO.ExternalID = charity.ExternalID;
                charityDO.LogoURL = charity.LogoURL;
                charityDO.LogoURLSelling = charity.LogoURLSelling;
                charityDO.Mission = charity.Mission;
                charityDO.Name = charity.Name;
                charityDO.PopularityIndex = charity.PopularityIndex;
                charityDO.EIN = charity.EIN;
                charityDO.ShowMultipleDonationAmountInCheckout = charity.ShowMultipleDonationAmountInCheckout;
                charityDO.LastUpdatedOn = DateTime.Now;

                allCharities.Add(charityDO);
            }
            return allCharities;
        }
    }
}
