/*
 * Pulls the feedback that others left for one or more seller accounts from eBay and writes it onto
 * the matching transactions in the database. The public method decides which seller rows to
 * process. It calls the private per-seller overload for each row, merges that result into one
 * response, and stops as soon as the merged response reports failure. The per-seller step reads
 * the account's user ID, auth token and site, calls eBay with that token, and records a
 * performance entry. That entry is saved whether the step finishes, returns early or throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common;
using Common.DataObject;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Main.Helper;

namespace Main.UseCaseHandlers
{
    public class RefreshFeedbackReceivedUseCaseHandler: BaseUseCaseHandler
    {
        /// <summary>
        /// These hold the arguments of the latest public call, because the per-seller step reads
        /// forceRefresh and progressMessageHandler from the fields rather than taking them as
        /// parameters.
        /// </summary>
        private bool forceRefresh;
        private IProgressMessageHandler progressMessageHandler;
        private UseCaseResponseType useCaseResponse;
        private DataTable dtSellerAccounts;

        public UseCaseResponseType RefreshFeedbackReceived(List<string> sellerAccounts, bool forceRefresh = true, IProgressMessageHandler progressMessageHandler = null)
        {
            this.forceRefresh = forceRefresh;
            this.progressMessageHandler = progressMessageHandler;

            useCaseResponse = new UseCaseResponseType();

            //  Refresh feedback received for the seller accounts
            //
            dtSellerAccounts = DbManager.GetAllSellerAccounts();
            if (sellerAccounts == null || sellerAccounts.Count == 0)    //  null or empty means all sellers
            {
                foreach (DataRow drSeller in dtSellerAccounts.Rows)
                {
                    useCaseResponse.MergeResponse(RefreshFeedbackReceived(drSeller));

                    // The merged response is tested here, not the one for this seller, so once any
                    // seller fails the loop ends and the remaining sellers are skipped.
                    if(!useCaseResponse.IsSuccessful())
                        break;
                }
            }
            else
            {
                foreach (string eBayUserID in sellerAccounts)
                {
                    // Each requested user ID is looked up in the table loaded above, so every
                    // requested seller is resolved against one load of the seller accounts.
                    DataRow drSeller = DbManager.GetSellerAccountDataRow(dtSellerAccounts, eBayUserID);

                    useCaseResponse.MergeResponse(RefreshFeedbackReceived(drSeller));

                    if (!useCaseResponse.IsSuccessful())
                        break;
                }
            }

            return useCaseResponse;
        }

        private UseCaseResponseType RefreshFeedbackReceived(DataRow drSellerAccount)
        {
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();

            string eBayUserID = drSellerAccount["UserID"] as string;
            string authToken = drSellerAccount["eBayAuthToken"] as string;
            // Enum.Parse needs the stored Site text to be a SiteCodeType name and throws on
            // anything else. This happens before the try, so no performance entry is saved in that
            // case.
            SiteCodeType site = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drSellerAccount["Site"] as string);   // use the site

            useCaseResponse.PerformanceDataObject.EntityName = EntityNameEnum.FeedbackReceived;
            useCaseResponse.PerformanceDataObject.AddInput("Site", site.ToString());
            useCaseResponse.PerformanceDataObject.AddInput("eBayUserID", eBayUserID);
            // ForceRefresh is only recorded as a performance input; nothing in this step branches
            // on it.
            useCaseResponse.PerformanceDataObject.AddInput("ForceRefresh", forceRefresh.ToString());

            try
            {
                if (progressMessageHandler != null)
                {
                    progressMessageHandler.ShowProgressMessage(new InfoMessageType("Reading Feedback Received from eBay for eBayUserID: " + eBayUserID));
                }

                eBayAPIManager.eBayAPIManagerType eBayAPIMgr = ApiManager.CreateInstanceWithAuthToken(authToken, eBayUserID);
                MyApiResponseType apiResponse = eBayAPIMgr.GetFeedbackLeftByOthersForMe(site);
                useCaseResponse.MergeResponse(apiResponse);

                // The eBay errors are already in the response from the merge above, and the
                // finally block still saves the performance entry on this early return.
                if (!apiResponse.IsSuccessful())
                    return useCaseResponse;

                GetFeedbackResponseType feedback = (GetFeedbackResponseType)apiResponse.ApiResponse;

                // A null array means no feedback came back, so the database is left untouched for
                // this seller.
                if (feedback.FeedbackDetailArray != null)
                {
                    DbManager.UpdateFeedbackForTransactions(feedback.FeedbackDetailArray);

                    if (progressMessageHandler != null)
                    {
                        progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving Feedback Received from eBay for eBayUserID: " + eBayUserID));
                    }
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
