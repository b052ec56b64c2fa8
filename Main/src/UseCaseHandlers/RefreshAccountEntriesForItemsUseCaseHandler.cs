/*
 * Fetches eBay account entries for individual items, saves them, and then updates the stored eBay
 * fee totals for those items. With an explicit list, each item's seller is found through its
 * listing row. With no list, every listing the database reports as lacking eBay fees is processed
 * with the seller stored on that row. Both routes end in RefreshAccountEntriesForItemAndUser,
 * which reads the seller table loaded at the start of RefreshAccountEntriesForItems.
 */
using Common;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using System;
using System.Linq;

namespace Main.UseCaseHandlers
{
    public class RefreshAccountEntriesForItemsUseCaseHandler : BaseUseCaseHandler
    {
        /// <summary>
        /// Loaded at the start of every RefreshAccountEntriesForItems call; the per-item helper
        /// depends on it being set first.
        /// </summary>
        System.Data.DataTable _dtSellerAccounts;

        /// <summary>
        /// This method refreshes account entries for specified items by seller account.
        /// </summary>
        public UseCaseResponseType RefreshAccountEntriesForItems(MyObservableCollection<string> eBayItemIDs = null)
        {
            _dtSellerAccounts = DbManager.GetAllSellerAccounts();

            UseCaseResponseType response = new UseCaseResponseType();

            // An empty list is treated like null, so a caller passing an empty collection triggers
            // the full scan of listings without fees.
            if (eBayItemIDs == null || eBayItemIDs.Count == 0)
            {
                // The parameter is replaced with a new list that collects exactly the item IDs
                // processed, so the fee update below covers them.
                eBayItemIDs = new MyObservableCollection<string>();
                var dtListing = DbManager.GetAllListingsWithouteBayFees();
                foreach (System.Data.DataRow dr in dtListing.Rows)
                {
                    string eBayItemID = dr["eBayItemID"] as string;
                    // Rows with a blank item ID are neither refreshed nor included in the fee
                    // update.
                    if (string.IsNullOrWhiteSpace(eBayItemID))
                    {
                        continue;
                    }
                    eBayItemIDs.Add(dr["eBayItemID"] as string);

                    response.MergeResponse(RefreshAccountEntriesForItemAndUser(dr["eBayItemID"] as string, dr["eBayUserID"] as string));
                }
            }
            else
            {
                foreach (string eBayItemIDTmp in eBayItemIDs)
                {
                    string eBayItemID = eBayItemIDTmp;
                    response.MergeResponse(RefreshAccountEntriesForItem(eBayItemID));
                }
            }

            // Runs for every collected ID, whether or not its refresh succeeded.
            DbManager.UpdateTotaleBayFees(eBayItemIDs);

            return response;
        }

        private UseCaseResponseType RefreshAccountEntriesForItem(string eBayItemID)
        {
            var dtListing = DbManager.GetListingByeBayItemID(eBayItemID);
            // A missing listing produces an error message in the returned response rather than an
            // exception, and the caller's loop moves on to the next item.
            if (dtListing != null && dtListing.Rows.Count > 0)
            {
                var eBayUserID = dtListing.Rows[0]["eBayUserID"] as string;
                return RefreshAccountEntriesForItemAndUser(eBayItemID, eBayUserID);
            }

            else
            {
                UseCaseResponseType resp = new UseCaseResponseType();
                resp.AddErrorMessage("RefreshAccountEntriesForItem for ItemID: " + eBayItemID + " failed. Item is not in database.");
                return resp;
            }
        }
        

        /// <summary>
        /// This method will retrieve account entries from eBay and insert them into database.
        /// </summary>
        private UseCaseResponseType RefreshAccountEntriesForItemAndUser(string eBayItemID, string eBayUserID)
        {
            var useCaseResponse = new UseCaseResponseType();

            var dr = DbManager.GetSellerAccountDataRow(_dtSellerAccounts, eBayUserID);
            // An unknown user returns an error without contacting eBay.
            if (dr == null)
            {
                useCaseResponse.AddErrorMessage("Invalid eBay UserID: " + eBayUserID);
                return useCaseResponse;
            }

            string ebayAuthToken = dr["eBayAuthToken"] as string;
            SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), dr["Site"] as string);

            eBayAPIManagerType apiManager = ApiManager.CreateInstanceWithAuthToken(ebayAuthToken, eBayUserID);
            // Requests only page 1, filtered by item ID with no date range, so entries beyond the
            // first page are not fetched.
            MyApiResponseType apiResponse = apiManager.GetAccount(siteCode, null, null, eBayItemID, 1);
            useCaseResponse.MergeResponse(apiResponse);

            if (!apiResponse.IsSuccessful())
            {
                return useCaseResponse;
            }
            
            GetAccountResponseType getAccountResponseType = apiResponse.ApiResponse as GetAccountResponseType;

            // Saving happens only when the response, its AccountEntries and its AccountEntry array
            // are all present; otherwise nothing is saved and the response carries only the eBay
            // result.
            if (getAccountResponseType != null)
            {
                if (getAccountResponseType.AccountEntries != null)
                {
                    if (getAccountResponseType.AccountEntries.AccountEntry != null)
                    {
                        DbManager.SaveAccountEntries(getAccountResponseType.AccountEntries.AccountEntry);
                    }
                }
            }

            return useCaseResponse;
        }
    }
}
