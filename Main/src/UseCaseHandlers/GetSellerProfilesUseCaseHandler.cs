/*
 * Pulls business (seller) profiles from the eBay API for one or more seller accounts and stores
 * the payment, return-policy and shipping profiles in the database. GetSellerProfiles picks the
 * accounts, GetSellerProfilesForSeller picks the sites, and GetSellerProfilesForSellerAndSite
 * makes one API call per account and site, then saves whichever lists come back. Each level builds
 * its own response and merges it upward, so API and database errors from any call reach the
 * caller. The seller-account table is loaded once per public call into a field that the private
 * methods read, so they only work after GetSellerProfiles has filled it.
 */
using System;
using Main.DatabaseManager;
using Common;
using Common.DataObject;
using System.Data;
using eBayAPIManager;
using eBayAPIManager.ebaySvc;
using SellerProfilesManagementService = eBayAPIManager.SellerProfilesManagementService;

namespace Main.UseCaseHandlers
{
	public class GetSellerProfilesUseCaseHandler : BaseUseCaseHandler
	{
		private IProgressMessageHandler _progressMessageHandler;
		/// <summary>
		/// Seller-account rows loaded at the start of each GetSellerProfiles call; the private
		/// methods read each account's auth token from here.
		/// </summary>
		private DataTable _dtSellerAccounts;
		private UseCaseResponseType _useCaseResponse;
		/// <summary>
		/// Lock object that serializes GetSellerProfiles calls on one instance, because each call
		/// overwrites the shared response and seller-table fields.
		/// </summary>
		private object alreadyInGetSellerProfiles = new object();

		public UseCaseResponseType GetSellerProfiles(MyObservableCollection<string> listOfSellerAccountsSelected,
														SiteCodeType? siteCode,
														IProgressMessageHandler progressMessageHandler)
		{
			lock (alreadyInGetSellerProfiles)
			{
				_useCaseResponse = new UseCaseResponseType();

				_dtSellerAccounts = DbManager.GetAllSellerAccounts();

				MyObservableCollection<string> listOfUserIdsToUse = null;
				// A null or empty selection means every stored seller account, taken in table
				// order.
				if (listOfSellerAccountsSelected == null || listOfSellerAccountsSelected.Count == 0)
				{
					listOfUserIdsToUse = new MyObservableCollection<string>();
					foreach (DataRow drAccount in _dtSellerAccounts.Rows)
					{
						listOfUserIdsToUse.Add(drAccount["UserID"] as string);
					}
				}
				else
				{
					listOfUserIdsToUse = new MyObservableCollection<string>(listOfSellerAccountsSelected);
				}

				_progressMessageHandler = progressMessageHandler;

				// apply selected seller id filter
				foreach (string eBayUserID in listOfUserIdsToUse)
				{
					// Each seller's response is merged into the shared one, so one account's
					// errors don't stop the loop over the others.
					UseCaseResponseType thisUseCaseResonse = GetSellerProfilesForSeller(eBayUserID, siteCode, progressMessageHandler);
					_useCaseResponse.MergeResponse(thisUseCaseResonse);
				}

				return _useCaseResponse;
			}
		}

		/// <summary>
		/// With no site given, this runs once per configured site string, so an account with two
		/// configured sites gets two API calls. Each site string must parse as a SiteCodeType or
		/// Enum.Parse throws. The finally block still stores performance data when a site call
		/// throws.
		/// </summary>
		private UseCaseResponseType GetSellerProfilesForSeller(string eBayUserID, SiteCodeType? selectedSiteCode, IProgressMessageHandler progressMessageHandler)
		{
			UseCaseResponseType useCaseResponse = new UseCaseResponseType();
			useCaseResponse.PerformanceDataObject.EntityName = EntityNameEnum.SellerProfile;
			useCaseResponse.PerformanceDataObject.AddInput("eBayUserID", eBayUserID);
			try
			{
				DataRow drSeller = DbManager.GetSellerAccountDataRow(_dtSellerAccounts, eBayUserID);
				SiteCodeType siteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drSeller["Site"] as string);
				string token = drSeller["eBayAuthToken"] as string;

				eBayAPIManagerType eBayApi = ApiManager.CreateInstanceWithAuthToken(token, eBayUserID);

				if (selectedSiteCode != null)
				{
					// apply selected site filter
					useCaseResponse.MergeResponse(GetSellerProfilesForSellerAndSite(eBayUserID, selectedSiteCode.Value, progressMessageHandler));
				}
				else
				{
					string[] sites = DbManager.GetSitesConfigured();
					foreach (string siteID in sites)
					{
						SiteCodeType siteToSearch = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), siteID);
						useCaseResponse.MergeResponse(GetSellerProfilesForSellerAndSite(eBayUserID, siteToSearch, progressMessageHandler));
					}
				}
			}
			finally
			{
				// performance instrumentation: save method run to db
				DbManager.SavePerformanceData(useCaseResponse.PerformanceDataObject);
			}

			return useCaseResponse;
		}

		/// <summary>
		/// Performance inputs record both user and site, so each per-site run is logged apart from
		/// the per-seller run that wraps it.
		/// </summary>
		private UseCaseResponseType GetSellerProfilesForSellerAndSite(string eBayUserID, SiteCodeType siteCode, IProgressMessageHandler progressMessageHandler)
		{
			UseCaseResponseType useCaseResponse = new UseCaseResponseType();
			useCaseResponse.PerformanceDataObject.EntityName = EntityNameEnum.SellerProfile;
			useCaseResponse.PerformanceDataObject.AddInput("eBayUserID", eBayUserID);
			useCaseResponse.PerformanceDataObject.AddInput("SiteID", siteCode.ToString());
			try
			{
				DataRow drSeller = DbManager.GetSellerAccountDataRow(_dtSellerAccounts, eBayUserID);
				SiteCodeType drSiteCode = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), drSeller["Site"] as string);
				string token = drSeller["eBayAuthToken"] as string;

				if (progressMessageHandler != null)
				{
					progressMessageHandler.ShowProgressMessage(new InfoMessageType("Reading business profiles for eBay account '" + eBayUserID + "' for site: " + siteCode.ToString()));
				}

				eBayAPIManagerType eBayApi = ApiManager.CreateInstanceWithAuthToken(token, eBayUserID);
				MySellerProfilesManagementServiceResponseType apiResponse = eBayApi.GetSellerProfiles(siteCode);

				// The API response is merged before the success check so its errors reach the
				// caller; on failure nothing is saved, but the finally block still writes
				// performance data.
				useCaseResponse.MergeResponse(apiResponse);
				if (apiResponse.IsSuccessful() == false)
				{
					return useCaseResponse;
				}

				SellerProfilesManagementService.GetSellerProfilesResponse serviceResponse = apiResponse.ApiResponse as SellerProfilesManagementService.GetSellerProfilesResponse;

				if (progressMessageHandler != null)
				{
					progressMessageHandler.ShowProgressMessage(new InfoMessageType("Saving business profiles for eBay account '" + eBayUserID + "' for site: " + siteCode.ToString()));
				}

				MySqlResponseType dbResponse = null;

				// Each profile list gets a save call only if the service returned it; dbResponse
				// is reused, and each save's result is merged right after its own call.
				if (serviceResponse.paymentProfileList != null)
				{
					DbManager.SavePaymentProfiles(out dbResponse, siteCode, eBayUserID, serviceResponse.paymentProfileList);
					useCaseResponse.MergeResponse(dbResponse);
				}

				if (serviceResponse.returnPolicyProfileList != null)
				{
					DbManager.SaveReturnPolicyProfiles(out dbResponse, siteCode, eBayUserID, serviceResponse.returnPolicyProfileList);
					useCaseResponse.MergeResponse(dbResponse);
				}

				if (serviceResponse.shippingPolicyProfile != null)
				{
					DbManager.SaveShippingProfiles(out dbResponse, siteCode, eBayUserID, serviceResponse.shippingPolicyProfile);
					useCaseResponse.MergeResponse(dbResponse);
				} 
			}
			finally
			{
				// performance instrumentation: save method run to db
				DbManager.SavePerformanceData(useCaseResponse.PerformanceDataObject);
			}

			return useCaseResponse;
		}
	}	// end class matter
}	// end namespace
