/*
 * Imports best offers from the eBay API into the database, either for every selected seller
 * account or for a single item. ImportBestOffers stores per-call fields (selection, progress
 * handler, response) that the private methods read, then chooses a path: with no item ID it walks
 * the stored seller accounts, and with an item ID it looks up the listing's owner. Both paths end
 * in ImportBestOffersForSpecifiedSellerAccount, which pages through GetBestOffers and saves the
 * offers under their item IDs. Every page's result merges into one response, and performance data
 * is saved even when an exception escapes.
 */
using System;
using System.Data;
using System.Linq;
using Common;
using Common.DataObject;
using Main.DatabaseManager;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using Main.ViewModel;

namespace Main.UseCaseHandlers
{
	public class ImportBestOffersUseCaseHandler : BaseUseCaseHandler
	{
		private bool _forceRefresh;
		private IProgressMessageHandler _progressMessageHandler;
		private UseCaseResponseType _useCaseResponse;
		/// <summary>
		/// Cached seller-account table, filled by the all-accounts path or lazily by the
		/// per-account method, and kept for later calls on the same instance.
		/// </summary>
		private DataTable _dtSellerAccounts;

		private MyObservableCollection<string> _listOfSellerAccountsSelected;


		public UseCaseResponseType ImportBestOffers(MyObservableCollection<string> listOfSellerAccountsSelected, string eBayItemID, bool forceRefresh, IProgressMessageHandler progressMessageHandler = null)
		{
			_listOfSellerAccountsSelected = listOfSellerAccountsSelected;
			_forceRefresh = forceRefresh;
			_progressMessageHandler = progressMessageHandler;

			_useCaseResponse = new UseCaseResponseType();
			_useCaseResponse.PerformanceDataObject.EntityName = EntityNameEnum.BestOffer;
			_useCaseResponse.PerformanceDataObject.AddInput("ForceRefresh", forceRefresh.ToString());

			try
			{
				// A null, empty or whitespace item ID selects the all-accounts path.
				if (string.IsNullOrWhiteSpace(eBayItemID))
				{
					ImportBestOffersForAllSpecifiedSellerAccounts();
				}
				else
				{
					ImportBestOffersForSpecifiedItem(eBayItemID);
				}
			}
			catch (Exception ex)
			{
				if (progressMessageHandler != null)
				{
					progressMessageHandler.ShowProgressMessage(new ErrorMessageType(ex.Message));
				}

				throw new Exception(ex.Message, ex);
			}
			finally
			{
				// performance instrumentation: save method run to db
				DbManager.SavePerformanceData(_useCaseResponse.PerformanceDataObject);
			}

			return _useCaseResponse;
		}

		private void ImportBestOffersForAllSpecifiedSellerAccounts()
		{
			_dtSellerAccounts = DbManager.GetAllSellerAccounts();

			foreach (DataRow drSeller in _dtSellerAccounts.Rows)
			{
				string eBayUserID = Convert.ToString(drSeller["UserID"]);
				bool sellerNameSelected = false;

				// If a list of Seller Accounts was passed in, only work on the listed Seller Account UserIDs
				if (_listOfSellerAccountsSelected != null && _listOfSellerAccountsSelected.Count > 0)
				{
					foreach (string selectedAccount in _listOfSellerAccountsSelected)
					{
						// Matching ignores case under the current culture, so a selection of
						// "Seller1" picks the account "seller1".
						if (selectedAccount.Equals(eBayUserID, StringComparison.CurrentCultureIgnoreCase))
						{
							sellerNameSelected = true;
							break;
						}
					}
				}
				else
				{
					// empty list or null - run for everyone
					sellerNameSelected = true;
				}

				if (!sellerNameSelected)
				{
					continue;
				}

				this.ImportBestOffersForSpecifiedSellerAccount(eBayUserID);
			}
		}

		private void ImportBestOffersForSpecifiedSellerAccount(string eBayUserID, string eBayItemID = null)
		{
			// The single-item path reaches this method without loading the seller table, so it is
			// loaded on first need.
			if (_dtSellerAccounts == null)
			{
				_dtSellerAccounts = DbManager.GetAllSellerAccounts();
			}

			DataRow drSeller = DbManager.GetSellerAccountDataRow(_dtSellerAccounts, eBayUserID);
			eBayAPIManagerType eBayApi = ApiManager.CreateInstanceWithAuthToken(drSeller["eBayAuthToken"] as string, eBayUserID);

			string siteCodeStr = Convert.ToString(drSeller["Site"]);
			SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), siteCodeStr);

			// Pages are 1-based, because the counter is incremented from 0 before the first call.
			int pageNumberToUse = 0;
			bool hasMorePages = false;
			// The loop runs while hasMorePages is false. Each pass sets it to true, and it is
			// reset to false only when the reported page total exceeds the page just fetched.
			while (!hasMorePages)
			{
				if (_progressMessageHandler != null)
				{
					if (string.IsNullOrWhiteSpace(eBayItemID))
					{
						_progressMessageHandler.ShowProgressMessage(new InfoMessageType("Importing Best Offers for Seller: " + eBayUserID));
					}
					else
					{
						_progressMessageHandler.ShowProgressMessage(new InfoMessageType("Importing Best Offers for Item: " + eBayItemID));
					}
				}

				hasMorePages = true;
				pageNumberToUse++;

				MyApiResponseType bestOffersResponse = eBayApi.GetBestOffers(siteCode, eBayItemID, null, null, pageNumberToUse);
				if (_progressMessageHandler != null)
				{
					if (string.IsNullOrWhiteSpace(eBayItemID))
					{
						_progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving Best Offers for Seller: " + eBayUserID));
					}
					else
					{
						_progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving Best Offers for Item: " + eBayItemID));
					}
				}

				if (bestOffersResponse.IsSuccessful())
				{
					// An import for one item gets that item's offers; a per-seller import gets them
					// grouped by item, and each group is stored under its item.
					if (!string.IsNullOrWhiteSpace(eBayItemID))
					{
						MySqlResponseType dbResponse = null;
						DbManager.SaveBestOffers(out dbResponse, eBayItemID, (bestOffersResponse.ApiResponse as GetBestOffersResponseType));
						bestOffersResponse.MergeResponse(dbResponse);
					}
					else if ((bestOffersResponse.ApiResponse as GetBestOffersResponseType).ItemBestOffersArray != null)
					{
						foreach (ItemBestOffersType itemBestOffers in (bestOffersResponse.ApiResponse as GetBestOffersResponseType).ItemBestOffersArray)
						{
							MySqlResponseType dbResponse = null;
							// Each item's offers are wrapped in a fresh response object that
							// carries only that item's BestOfferArray, so the save call stores
							// them under that item's ID.
							DbManager.SaveBestOffers(out dbResponse, itemBestOffers.Item.ItemID, new GetBestOffersResponseType { BestOfferArray = itemBestOffers.BestOfferArray });
							bestOffersResponse.MergeResponse(dbResponse);
						}
					}
				}

				// Merged whether or not the call succeeded, so the API and save errors of every
				// page reach the caller.
				_useCaseResponse.MergeResponse(bestOffersResponse);

				GetBestOffersResponseType response = bestOffersResponse.ApiResponse as GetBestOffersResponseType;
				if (response.PaginationResult != null && response.PaginationResult.TotalNumberOfPagesSpecified)
				{
					// Example: with TotalNumberOfPages 3, pages 1 and 2 reset the flag and page 3
					// leaves it true, so the loop ends after three calls. With no pagination data,
					// only page 1 is read.
					if (response.PaginationResult.TotalNumberOfPages > pageNumberToUse)
					{
						hasMorePages = false;
					}
				}
			}
		}

		private void ImportBestOffersForSpecifiedItem(string eBayItemID)
		{
			// Get the listing from the database - we need to figure out which seller owns this item
			DataTable dtListing = DbManager.GetListingByeBayItemID(eBayItemID);
			// An unknown item ID yields only an error message, with no exception and no API call,
			// so the response comes back empty.
			if (dtListing == null || dtListing.Rows.Count == 0)
			{
				if (_progressMessageHandler != null)
				{
					_progressMessageHandler.ShowProgressMessage(new ErrorMessageType("The ebay ItemID specified is not in the database"));
				}
			}
			else
			{
				// Only the first matching listing row is used to find the owning account.
				DataRow drListing = dtListing.Rows[0];
				this.ImportBestOffersForSpecifiedSellerAccount(drListing["eBayUserID"] as string, eBayItemID);
			}
		}
	}	// end class matter
}	// end namespace
