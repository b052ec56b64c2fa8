/*
 * Imports eBay listings for given item IDs and, for each one saved, pulls follow-up data:
 * transactions and orders when the sold quantity grew, best offers and bidders when their counts
 * rose, and account entries when a refresh is forced. ImportSpecifiedListings decides for each
 * item whether to fetch it, calls GetItem with the owning account's token and site, and hands the
 * result to SaveItemInDb, which does the saving and the follow-up calls. The tallies of imported
 * and failed items are kept in NumImported and NumInError for the caller to read afterward. The
 * seller-account table loaded at the start of each call is shared with SaveItemInDb.
 */
using System;
using System.Collections.Generic;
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
	public class ImportListingsHelper : BaseUseCaseHandler
	{
		private DataTable _dtSellerAccounts;
		private bool _forceRefresh;
		/// <summary>
		/// Upper bound on transaction-fetch passes per item; after the first pass, each pass moves
		/// the start date back another 30 days.
		/// </summary>
		private int MAX_ITERATION_COUNT_FOR_GET_ITEM_TRANSACTIONS = 12;
		private int _numImported;
		private int _numInError;

		/// <summary>
		/// itemIdsToProcessInThisIteration maps each item ID to its owning eBay user ID, and
		/// itemIdsToProductIds is passed through to the listing save. The counters are reset here,
		/// so they describe only the latest call.
		/// </summary>
		public UseCaseResponseType ImportSpecifiedListings(IDictionary<string, string> itemIdsToProcessInThisIteration,
															IDictionary<string, long> itemIdsToProductIds,
															bool forceRefresh,
															bool saveToDbInBackground)
		{
			_forceRefresh = forceRefresh;
			UseCaseResponseType importUseCaseResponse = new UseCaseResponseType();

			_dtSellerAccounts = DbManager.GetAllSellerAccounts();				
			NumImported = 0;
			NumInError = 0;

			HashSet<string> itemIdsProcessedList = new HashSet<string>();

			// see if the current item ID is already loaded in our database, if so, don't overlay.
			foreach (string itemIdToProcess in itemIdsToProcessInThisIteration.Keys)
			{
				itemIdsProcessedList.Add(itemIdToProcess);

				bool importThisListingOntoEBayManager = false;
				if (forceRefresh)
				{
					importThisListingOntoEBayManager = true;
				}
				else
				{
					// Without forceRefresh, an item already in the database is not fetched and
					// still counts as imported.
					importThisListingOntoEBayManager = !DbManager.IsItemInDb(itemIdToProcess);
				}

				if (!importThisListingOntoEBayManager)
				{
					// already in database, and we don't want to blow it away - must have been imported already
					NumImported++; // tally
					continue;
				}

				// figure out which seller account to use to import this listing
				string eBayUserId = itemIdsToProcessInThisIteration[itemIdToProcess];
				System.Data.DataRow drSeller = DbManager.GetSellerAccountDataRow(_dtSellerAccounts, eBayUserId);
                // An item whose user ID has no stored account is skipped without being counted
                // either way, so with five keys and one unknown account the two tallies sum to
                // four.
                if (drSeller == null)
                {
                    continue;
                }
				eBayAPIManagerType apiCaller = ApiManager.CreateInstanceWithAuthToken(drSeller["eBayAuthToken"] as string, eBayUserId);
				string site = drSeller["Site"] as string;
				SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), site);

				MyApiResponseType itemResponse = apiCaller.GetItem(siteCode, itemIdToProcess, false, true, true, true);
				importUseCaseResponse.MergeResponse(itemResponse);
				// GetItem failures are merged into the response and counted as errors.
				if (itemResponse.IsSuccessful() == false)
				{
					NumInError++;
					continue;
				}
				GetItemResponseType itemResponseAsGetItemResponseType = itemResponse.ApiResponse as GetItemResponseType;
				// check to see if the ID of what eBay sent me back is the same as the item ID I'm using as my index - sanity check
				if (itemResponseAsGetItemResponseType.Item.ItemID != itemIdToProcess)
				{
					// ignore, probably eBay trying to send me something garbage - not my problem
					NumImported++;
					continue;
				}

				// A save response is merged only when it reports failure.
				UseCaseResponseType saveResponse = SaveItemInDb(eBayUserId, itemResponseAsGetItemResponseType.Item, itemIdsToProductIds);
				if (saveResponse.IsSuccessful() == false)
				{
					// pass the db error back
					importUseCaseResponse.MergeResponse(saveResponse);
					NumInError++;
					continue;
				}

				// Example: with three keys, one already stored, one failing GetItem and one saved,
				// the call ends with NumImported 2 and NumInError 1.
				NumImported++;
			}

			return importUseCaseResponse;
		}

		/// <summary>
		/// Records exceptions in the returned response instead of throwing them. NumberImpacted
		/// becomes 1 only when every step through the inventory recalculation completes; an error
		/// from the listing save, transaction fetch or order fetch returns early.
		/// </summary>
		private UseCaseResponseType SaveItemInDb(string eBayUserId, ItemType item, IDictionary<string, long> itemIdsToProductIds)
		{
			UseCaseResponseType useCaseResponse = new UseCaseResponseType();
			try
			{
				string eBayItemID = item.ItemID;
				// Read before saving, so the stored best-offer, bid and sold counts can be
				// compared with the fresh item.
				DataTable dtListingFromDb = DbManager.GetListingByeBayItemID(eBayItemID);
				bool newBestOfferAdded = false;

				int originalBestOfferCount;
				// Example: eBay reports 3 offers and the stored row has 1, so new offers are
				// flagged. For an item not yet stored the baseline is 0, so any positive count
				// flags it.
				if (item.BestOfferDetails != null && item.BestOfferDetails.BestOfferCountSpecified && item.BestOfferDetails.BestOfferCount > 0)
				{
					originalBestOfferCount = 0;
					if (dtListingFromDb.Rows.Count > 0)
					{
						originalBestOfferCount = Convert.ToInt32(dtListingFromDb.Rows[0]["BestOfferCount"]);
					}

					if (item.BestOfferDetails.BestOfferCount > originalBestOfferCount)
					{
						newBestOfferAdded = true;
					}
				}

				bool newBidAdded = false;
				int originalBidCount;
				if (item.SellingStatus != null && item.SellingStatus.BidCountSpecified && item.SellingStatus.BidCount > 0)
				{
					originalBidCount = 0;
					if (dtListingFromDb.Rows.Count > 0)
					{
						originalBidCount = Convert.ToInt32(dtListingFromDb.Rows[0]["BidCount"]);
					}

					if (item.SellingStatus.BidCount > originalBidCount)
					{
						newBidAdded = true;
					}
				}

				// The listing is saved before transactions are fetched; a save error ends the
				// method with nothing else done.
				MySqlResponseType dbResponse = DbManager.SaveListings(new ItemType[] { item }, itemIdsToProductIds);
				useCaseResponse.MergeResponse(dbResponse);
				if (dbResponse.HasErrors())
				{
					return useCaseResponse;
				}
				DataRow drSeller = DbManager.GetSellerAccountDataRow(_dtSellerAccounts, eBayUserId);
				eBayAPIManagerType apiCaller = ApiManager.CreateInstanceWithAuthToken(drSeller["eBayAuthToken"] as string, eBayUserId);
				string site = drSeller["Site"] as string;
				SiteCodeType eBaySite = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), site);

				// get item transations
				bool firstTimeThroughLoop = true;
				int countSoldFromDb = 0;
				int quantitySold = 0;

				// Re-read after saving, so quantitySold is the value just saved while
				// countSoldFromDb is the value stored before. This row must exist, since Rows[0]
				// is read without a check.
				DataTable dtListing = DbManager.GetListingByeBayItemID(eBayItemID);
				if (dtListingFromDb != null && dtListingFromDb.Rows.Count > 0)
				{
					countSoldFromDb = dtListingFromDb.Rows[0]["QuantitySold"] != DBNull.Value 
										? Convert.ToInt32(dtListingFromDb.Rows[0]["QuantitySold"]) : 0;
				}

				quantitySold = dtListing.Rows[0]["QuantitySold"] != DBNull.Value 
									? Convert.ToInt32(dtListing.Rows[0]["QuantitySold"]) : 0;

				DateTime modDateFrom = DateTime.Now;
				int iterationCount = 0;
				// Example: 2 stored as sold and 5 now. Transactions are fetched with a start date
				// of now, then 30, 60 and more days back, until the sold count derived from saved
				// transactions reaches 5 or 12 passes have run.
				while( countSoldFromDb < quantitySold && iterationCount < MAX_ITERATION_COUNT_FOR_GET_ITEM_TRANSACTIONS)
				{
					iterationCount++;
					if (firstTimeThroughLoop == false)
					{
						modDateFrom = modDateFrom.AddDays(-30);
					}
					else
					{
						firstTimeThroughLoop = false;
					}

					MyApiResponseType itemTransactionsResponse = apiCaller.GetItemTransactions(eBaySite, eBayItemID, modDateFrom);
					useCaseResponse.MergeResponse(itemTransactionsResponse);
					if (itemTransactionsResponse.HasErrors())
					{
						return useCaseResponse;
					}

					GetItemTransactionsResponseType response = itemTransactionsResponse.ApiResponse as GetItemTransactionsResponseType;
					if (response.TransactionArray == null || response.TransactionArray.Length == 0)
					{
						// A pass that returns no transactions still uses up one iteration, since
						// the counter was already increased.
						continue; // goes back to the 'while'
					}

					MySqlResponseType dbTransactionsResponse;
					DbManager.SaveTransactions(out dbTransactionsResponse, null,
						(itemTransactionsResponse.ApiResponse as GetItemTransactionsResponseType).TransactionArray, eBaySite);

					// This value, re-read from the saved transactions, is what ends the loop.
					countSoldFromDb = DbManager.GetQuantitySoldForItem(eBayItemID);

					// now make another call to getorders so we get the address for this transaction
					MyObservableCollection<string> orderIds = new MyObservableCollection<string>();
					// for all entries except for the Vero entry, get the Order ID
					Dictionary<string, AddressType> orderIdToShippingAddress = new Dictionary<string, AddressType>();
					foreach (TransactionType transaction in (itemTransactionsResponse.ApiResponse as GetItemTransactionsResponseType).TransactionArray)
					{
						// Each order ID is requested once even when several transactions belong to
						// it, and the first transaction's buyer address is kept as a fallback.
						if (orderIds.Contains(transaction.ContainingOrder.OrderID) == false)
						{
							orderIds.Add(transaction.ContainingOrder.OrderID);
							try
							{
								// If reading the buyer address throws, the order is still
								// requested but has no fallback address.
								orderIdToShippingAddress.Add(transaction.ContainingOrder.OrderID, transaction.Buyer.BuyerInfo.ShippingAddress);
							}
							catch (Exception)
							{
								// this shouldn't happen
							}
						}
					}

					// get the address for item
					MyApiResponseType orderResponse = apiCaller.GetOrders(eBaySite, orderIds.ToArray());
					useCaseResponse.MergeResponse(orderResponse);
					if (orderResponse.HasErrors())
					{
						return useCaseResponse;
					}

					// Add all addresses to the order response
					OrderType[] orders = (orderResponse.ApiResponse as GetOrdersResponseType).OrderArray;
					foreach (OrderType order in orders)
					{
						try
						{
							// An order with no address or a blank AddressID takes the address from
							// its transaction. A missing dictionary key throws and is ignored,
							// which leaves the order as returned.
							if (order.ShippingAddress == null || string.IsNullOrWhiteSpace(order.ShippingAddress.AddressID))
							{
								order.ShippingAddress = orderIdToShippingAddress[order.OrderID];
							}
						}
						catch (Exception)
						{
						}
					}

					DbManager.SaveOrders(out dbTransactionsResponse, (orderResponse.ApiResponse as GetOrdersResponseType).OrderArray, eBaySite, eBayUserId);
				}

				// Offers and bidders are refreshed through other handlers with refresh forced on,
				// and their responses are not merged here.
				if (newBestOfferAdded)
				{
					ImportBestOffersUseCaseHandler bestOffersUseCaseHandler = new ImportBestOffersUseCaseHandler();
					bestOffersUseCaseHandler.ImportBestOffers(new MyObservableCollection<string> { eBayUserId }, eBayItemID, true);
				}

				if (newBidAdded)
				{
					RefreshBiddersForItemUseCaseHandler refreshBiddersForItemUseCaseHandler = new RefreshBiddersForItemUseCaseHandler();
					refreshBiddersForItemUseCaseHandler.RefreshBiddersForItem(eBayUserId, eBayItemID, item.Site, true);
				}

                               // Account entries are refreshed only for a forced import, and that
                               // result is merged.
                               if (_forceRefresh)
                                 {
					RefreshAccountEntriesForItemsUseCaseHandler useCase = new RefreshAccountEntriesForItemsUseCaseHandler();
					useCaseResponse.MergeResponse(useCase.RefreshAccountEntriesForItems(new MyObservableCollection<string> { eBayItemID }));
				}

				// Uses ProductID from the re-read row and runs for every item that got this far,
				// whether or not it had new sales.
				BLManager.CalculateInventoryForLatestVersionOfProduct(
					Convert.ToInt32(dtListing.Rows[0]["ProductID"]));

				useCaseResponse.NumberImpacted++;
			}

			catch (Exception ex)
			{
				// An exception from any step, including the nested handlers, becomes a message in
				// the response, so ImportSpecifiedListings counts the item as an error.
				useCaseResponse.AddExceptionMessage(ex);
			}

			return useCaseResponse;
		}

		public int NumImported
		{
			get { return _numImported; }
			set { _numImported = value; }
		}

		public int NumInError
		{
			get { return _numInError; }
			set { _numInError = value; }
		}
	}	// end class matter
}	// end namespace
