/*
 * Downloads eBay description templates for a list of sites and stores their groups and templates
 * in the database. The list overload saves its arguments into fields and calls the per-site
 * overload for each site, merging results and stopping after the first unsuccessful site. The
 * per-site overload fetches templates for the stored category, saves groups and then templates,
 * and records a performance entry in finally.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DatabaseManager;

namespace Main.UseCaseHandlers
{
    public class RefreshDescriptionTemplatesUseCaseHandler : BaseUseCaseHandler
    {
        /// <summary>
        /// Arguments of the latest list call. The public per-site overload reads them, so calling
        /// it directly uses whatever the last list call left, or the field defaults.
        /// </summary>
        MyObservableCollection<SiteCodeType> siteCodes;
        string categoryID;
        bool forceRefresh;
        IProgressMessageHandler progressMessageHandler;
        UseCaseResponseType useCaseResponse;

        public UseCaseResponseType RefreshDescriptionTemplates(
            MyObservableCollection<SiteCodeType> siteCodes,
            string categoryID = null,
            bool forceRefresh = true,
            IProgressMessageHandler progressMessageHandler = null)
        {
            this.siteCodes = siteCodes;
            this.categoryID = categoryID;
            this.forceRefresh = forceRefresh;
            this.progressMessageHandler = progressMessageHandler;

            useCaseResponse = new UseCaseResponseType();
            foreach (var siteCode in siteCodes)
            {
                var response = RefreshDescriptionTemplates(siteCode);
                useCaseResponse.MergeResponse(response);
                // Sites after an unsuccessful one are not attempted; the merged response already
                // holds that site's messages.
                if(!response.IsSuccessful())
                {
                    break;
                }
            }

            return useCaseResponse;
        }

        /// <summary>
        /// Groups are saved before templates, and a false result from either save returns early.
        /// The performance entry is written in finally even when the API call fails or an exception
        /// escapes.
        /// </summary>
        public UseCaseResponseType RefreshDescriptionTemplates(
            SiteCodeType siteCode)
        {
            UseCaseResponseType response = new UseCaseResponseType();
            response.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.DescriptionTemplates;
            response.PerformanceDataObject.AddInput("Site", siteCode.ToString());
            response.PerformanceDataObject.AddInput("CategoryId", categoryID);
            response.PerformanceDataObject.AddInput("ForceRefresh", forceRefresh.ToString());

            try
            {
                progressMessageHandler?.ShowProgressMessage(new InfoMessageType("Reading description templates from eBay for site: " + siteCode.ToString()));

                //get from server
                var apiResponse = ApiManager.GetDescriptionTemplates(siteCode, categoryID);
                response.MergeResponse(apiResponse);
                if (!apiResponse.IsSuccessful()) 
                {
                    return response ;
                }

                var getDescTemplatesResponse = (GetDescriptionTemplatesResponseType)apiResponse.ApiResponse;

                //save to database
                if (!DbManager.SaveeBayDescTemplateGroups(out MySqlResponseType saveDescTemplateGroupResponse, siteCode, getDescTemplatesResponse))
                {
                    return response;
                }
                response.MergeResponse(saveDescTemplateGroupResponse);

                progressMessageHandler?.ShowProgressMessage(new InfoMessageType("Saving description templates received from eBay for site: " + siteCode.ToString()));

                //save to database
                if (!DbManager.SaveeBayDescTemplates(out MySqlResponseType saveDescTemplatesResponse, siteCode, getDescTemplatesResponse))
                {
                    return response;
                }
                response.MergeResponse(saveDescTemplatesResponse);
            }
            finally
            {
                DbManager.SavePerformanceData(response.PerformanceDataObject);
            }

            return response;
        }
    }
}
