/*
 * Fetches all bids on one eBay item with the selling account's token and saves each one as an
 * OfferDO record. RefreshBiddersForItem stores its arguments in fields, records the performance
 * inputs and calls RefreshBiddersForSpecifiedItem, which reads those fields. A bid field is copied
 * only when eBay marked it present, and saving stops at the first error in the accumulated
 * response. Exceptions are shown to the progress handler, added to the response and rethrown, and
 * the performance data is saved in every case.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using Main.DatabaseManager;
using System;

namespace Main.UseCaseHandlers
{
    internal class RefreshBiddersForItemUseCaseHandler : BaseUseCaseHandler
    {
        private string _eBayItemID;
        private SiteCodeType _siteCode;
        private bool _forceRefresh;
        private IProgressMessageHandler _progressMessageHandler;
        private UseCaseResponseType _useCaseResponse;
        private string _eBayUserID { get; set; }

        public UseCaseResponseType RefreshBiddersForItem(string eBayUserID, string eBayItemID, SiteCodeType siteCode, bool forceRefresh, IProgressMessageHandler progressMessageHandler = null)
        {
            _eBayUserID = eBayUserID;
            _eBayItemID = eBayItemID;
            _siteCode = siteCode;
            _forceRefresh = forceRefresh;
            _progressMessageHandler = progressMessageHandler;
            _useCaseResponse = new UseCaseResponseType();

            _useCaseResponse.PerformanceDataObject.EntityName = Common.DataObject.EntityNameEnum.Offer;
            // These calls come before the try, so a null eBayUserID or eBayItemID throws here,
            // outside the catch and without saving the performance data.
            _useCaseResponse.PerformanceDataObject.AddInput("eBayUserID", eBayUserID.ToString());
            _useCaseResponse.PerformanceDataObject.AddInput("eBayItemID", eBayItemID.ToString());
            _useCaseResponse.PerformanceDataObject.AddInput("siteCode", siteCode.ToString());
            _useCaseResponse.PerformanceDataObject.AddInput("ForceRefresh", forceRefresh.ToString());

            try
            {
                RefreshBiddersForSpecifiedItem();
            }
            catch (Exception ex)
            {
                if (progressMessageHandler != null)
                {
                    progressMessageHandler.ShowProgressMessage(new ErrorMessageType(ex.Message));
                }
                _useCaseResponse.AddExceptionMessage(ex);
                // The rethrown exception keeps the original message and wraps the original as its
                // inner exception, so a caller never receives the response built here.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                DbManager.SavePerformanceData(_useCaseResponse.PerformanceDataObject);
            }
            return _useCaseResponse;
        }

        private void RefreshBiddersForSpecifiedItem()
        {
            System.Data.DataTable dtSellerAccount = DbManager.GetSellerAccountByUserID(_eBayUserID);
            // A missing seller account, a failed eBay call, an empty response or a missing bid
            // array each return without adding a message. The eBay response is never merged, so in
            // those cases the caller sees only the performance data.
            if (dtSellerAccount == null || dtSellerAccount.Rows.Count == 0) { return; }

            //Get all bidders for the item
            eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(dtSellerAccount.Rows[0]["eBayAuthToken"] as string, _eBayUserID);
            MyApiResponseType apiResponse = apiManager.GetAllBidders(_siteCode, _eBayItemID);
            if (!apiResponse.IsSuccessful())
            {
                return;
            }

            if (apiResponse.ApiResponse == null)
            {
                return;
            }

            GetAllBiddersResponseType biddersResponse = apiResponse.ApiResponse as GetAllBiddersResponseType;

            // An item with no bid array has nothing to save.
            if (biddersResponse.BidArray == null)
            {
                return;
            }

            foreach (OfferType b in biddersResponse.BidArray)
            {
                OfferDO masterObject = new OfferDO();
                masterObject.ItemID = _eBayItemID;
                masterObject.UserID = b.User.UserID;

                // eBay value-type fields come with a Specified flag; when it is false the value is
                // not meaningful, so OfferDO keeps its own default.
                if (b.ActionSpecified == true)
                {
                    masterObject.Action = b.Action.ToString();
                }

                if (b.CurrencySpecified)
                {
                    masterObject.Currency = b.Currency.ToString();
                }

                // Amount fields are objects, and a null amount leaves the OfferDO value unset.
                if (b.MaxBid != null)
                {
                    masterObject.MaxBid = b.MaxBid.Value;
                }

                if (b.QuantitySpecified)
                {
                    masterObject.Quantity = b.Quantity;
                }

                if (b.SecondChanceEnabledSpecified)
                {
                    masterObject.SecondChanceEnabled = b.SecondChanceEnabled;
                }

                if (b.TimeBidSpecified)
                {
                    // Bid times are converted to the machine's local time before saving.
                    masterObject.TimeBid = b.TimeBid.ToLocalTime();
                }

                if (b.HighestBid != null)
                {
                    masterObject.HighestBid = b.HighestBid.Value;
                }

                if (b.ConvertedPrice != null)
                {
                    masterObject.ConvertedPrice = b.ConvertedPrice.Value;
                }

                MySqlResponseType response = null;
                DbManager.SaveOffer(out response, masterObject);
                _useCaseResponse.MergeResponse(response);
                // HasErrors looks at everything merged so far, so the first failed save stops the
                // loop, leaving earlier offers saved and later ones unsaved.
                if (_useCaseResponse.HasErrors())
                {
                    return;
                }
            }
        }
    }
}
