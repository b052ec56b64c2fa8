/*
 * Leaves positive feedback on eBay for the buyer of one order line item. LeaveFeedback walks from
 * the transaction row to its order row and then to the seller account row. When any of them is
 * missing, it returns a warning without calling eBay. Otherwise it picks a comment from settings,
 * sends it with the seller's token, and marks the transaction in the database only after eBay
 * reports success.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using System;
using System.Data;

namespace Main.UseCaseHandlers
{
    public class LeaveAutomaticFeedbackUseCaseHandler : BaseUseCaseHandler
    {
        public LeaveAutomaticFeedbackUseCaseHandler()
        { }

        /// <summary>
        /// This method will leave feedback using random feedback comment.
        /// </summary>
        public UseCaseResponseType LeaveFeedback(string orderLineItemID, bool forceRefresh = true, IProgressMessageHandler progressMessageHandler = null)
        {
            UseCaseResponseType useCaseResponse = new UseCaseResponseType();
            
            DataTable dtTransaction = DbManager.GetTransactionByOrderLineItemID(orderLineItemID);
            if (dtTransaction == null || dtTransaction.Rows.Count == 0)
            {
                useCaseResponse.AddWarningMessage("Automatic feedback not left. OrderLineItemID: " + orderLineItemID + " is not present in database.");
                return useCaseResponse;
            }
            // Only the first matching row is used. Its OrderID leads to the order, and its ItemID
            // and TransactionID identify what the feedback is for.
            DataRow drTransaction = dtTransaction.Rows[0];
            string eBayItemID = drTransaction["ItemID"] as string;
            string eBayTransactionID = drTransaction["TransactionID"] as string;
            string orderID = drTransaction["OrderID"] as string;

            DataTable dtOrder = DbManager.GetOrderByID(orderID);
            if (dtOrder == null || dtOrder.Rows.Count == 0)
            {
                useCaseResponse.AddWarningMessage("Automatic feedback not left. OrderID: " + orderID + " is not present in database.");
                return useCaseResponse;
            }
            DataRow drOrder = dtOrder.Rows[0];
            // SiteID must hold a SiteCodeType member name, as Enum.Parse matches by name.
            SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drOrder["SiteID"] as string);
            string currentUserID = drOrder["SellerUserID"] as string;
            string feedbackForUserID = drOrder["BuyerUserID"] as string;

            // The order's seller user ID selects which account's token signs the request, while
            // the order's buyer becomes the feedback recipient.
            DataTable dtSeller = DbManager.GetSellerAccountByUserID(currentUserID);
            if (dtSeller == null || dtSeller.Rows.Count == 0)
            {
                useCaseResponse.AddWarningMessage("Automatic feedback not left. Seller account for UserID: " + currentUserID + " is not present in database.");
                return useCaseResponse;
            }
            // The seller account row exists at this point.
            string eBayAuthToken = dtSeller.Rows[0]["eBayAuthToken"] as string;

            string feedbackComment = GetRandomFeedbackComment();

            eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(eBayAuthToken, currentUserID);
            MyApiResponseType apiResponse = apiManager.LeaveFeedbackForTransaction(siteCode, feedbackForUserID, eBayItemID, eBayTransactionID, feedbackComment, CommentTypeCodeType.Positive);

            useCaseResponse.MergeResponse(apiResponse);

            // On failure the database is left untouched, so the transaction stays unmarked and the
            // eBay errors reach the caller through the merged response.
            if (apiResponse.IsSuccessful())
            {
                DbManager.UpdateFeedbackLeftForTransaction(eBayItemID, eBayTransactionID, feedbackComment, CommentTypeCodeType.Positive);
            }

            return useCaseResponse;
        }

        /// <summary>
        /// Feedback comment are stored in /Settings table, AutomaticFeedbackComments item.
        /// These comments are stored like ";|;"-delimited string.
        /// </summary>
        private string GetRandomFeedbackComment()
        {
            string settingValue = DbManager.GetSettingValue(SettingNameEnum.AutomaticFeedbackComments);

            // A missing or blank setting falls back to the built-in comment below.
            if (string.IsNullOrWhiteSpace(settingValue))
            {
                return "It was a pleasure working with you. Hope you will come back again.";
            }

            // RemoveEmptyEntries drops empty pieces, so "A;|;;|;B" yields two comments, A and B.
            var comments = settingValue.Split(new[] { ";|;" }, StringSplitOptions.RemoveEmptyEntries);

            // The current tick count modulo the number of comments picks one; with three comments,
            // a tick count of 10 gives 10 % 3 = 1 and selects the second.
            long uniqueNumber = DateTime.Now.Ticks % comments.Length;
            return comments[uniqueNumber];
        }
    }
}
