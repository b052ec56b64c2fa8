/*
 * Builds the catalogue of Listing-table columns that a listing query can filter on, and picks a
 * default column. The constructor calls BuildQueryFields. That method first builds lookup
 * dictionaries for columns that have a fixed set of choices, drawing on enums, the selected-sites
 * setting, literal durations and the seller-accounts table. It then creates one QueryFieldDO per
 * column and sorts them by Title, using this class as the IComparer. The constructor then selects
 * the first field of the sorted list, so the fields must be built and sorted before
 * SelectedQueryField is assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel;

using Microsoft.Win32;
using System.Data;

using Main.DataObject;
using Main.DatabaseManager;


namespace Main.ViewModel
{
	/// <summary>
	/// View Model for the listing query model.
	/// </summary>
	public class ListingQueryViewModel : QueryViewModel, IComparer<QueryFieldDO>
	{
		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="owner">Parent View Model</param>
		public ListingQueryViewModel(BaseViewModel owner)
			:
			base(owner)
		{
			// AvailableQueryFields must be filled before the next line indexes it;
			// BuildQueryFields always adds every column listed below, so the list is never empty.
			this.AvailableQueryFields = this.BuildQueryFields();
			// The default is the alphabetically first title, not the first column added; with the
			// titles below, "Admin Ended?" sorts before "Adult Listing?" because 'm' precedes 'u'.
			this.SelectedQueryField = AvailableQueryFields[0];
		}

		#endregion

		#region Methods

		/// <summary>
		/// Populate the available fields for this query.
		/// </summary>
		private List<QueryFieldDO> BuildQueryFields()
		{
			// Column order here is irrelevant because the list is re-sorted by Title before it is
			// returned.
			List<QueryFieldDO> availFldsLst = new List<QueryFieldDO>();

			// List of listing statuses.
			var listingStatusesDict = new Dictionary<Object, Object>();
			// Every member of ListingStatusEnum is offered, and its name serves as both the key
			// and the value of the choice.
			foreach (ListingStatusEnum status in Enum.GetValues(typeof(ListingStatusEnum)))
				listingStatusesDict.Add(status.ToString(), status.ToString());

			// List of sites we have selected.
			string[] selSiteIdStrArr 
				= DbManager.GetSettingValue(SettingNameEnum.SelectedSites).Split(",".ToCharArray());
			// The setting is split on commas with no trimming or removal of empty entries, so "0,
			// 3" yields "0" and " 3" with its space kept.
			Dictionary<Object, Object> sitesDict = new Dictionary<object, Object>();
			// Dictionary.Add throws ArgumentException when the setting repeats a site id, such as
			// "0,0".
			foreach (string siteIdStr in selSiteIdStrArr)
				sitesDict.Add(siteIdStr, siteIdStr);

			// List of listing types.
			var listingTypesDict = new Dictionary<Object, Object>();
			// Only three ListingTypeCodeType members are offered here, unlike the status lists,
			// which take every enum member.
			listingTypesDict.Add(eBayAPIManager.ebaySvc.ListingTypeCodeType.Chinese.ToString(), eBayAPIManager.ebaySvc.ListingTypeCodeType.Chinese.ToString());
			listingTypesDict.Add(eBayAPIManager.ebaySvc.ListingTypeCodeType.FixedPriceItem.ToString(), eBayAPIManager.ebaySvc.ListingTypeCodeType.FixedPriceItem.ToString());
			listingTypesDict.Add(eBayAPIManager.ebaySvc.ListingTypeCodeType.PersonalOffer.ToString(), eBayAPIManager.ebaySvc.ListingTypeCodeType.PersonalOffer.ToString());

			// List of listing durations.
			var durationsDict = new Dictionary<Object, Object>();
			// Durations are held as strings so the non-numeric "GTC" can sit beside the day
			// counts; each key equals its value.
			durationsDict.Add("1", "1");
			durationsDict.Add("3", "3");
			durationsDict.Add("5", "5");
			durationsDict.Add("7", "7");
			durationsDict.Add("10", "10");
			durationsDict.Add("GTC", "GTC");

			// List of Best Offer Status types.
			var bestOfferStatusesDict = new Dictionary<Object, Object>();
			// Every BestOfferStatusCodeType member is offered, with the name used as both key and
			// value.
			foreach (eBayAPIManager.ebaySvc.BestOfferStatusCodeType status in Enum.GetValues(typeof(eBayAPIManager.ebaySvc.BestOfferStatusCodeType)))
				bestOfferStatusesDict.Add(status.ToString(), status.ToString());

			// Each seller row's UserID becomes a choice for the eBayUserID column; `as string`
			// yields null for a DBNull cell, and Add throws on a null key or a repeated UserID.
			DataTable sellers = DbManager.GetAllSellerAccounts(null);
			Dictionary<Object, Object> usernames = new Dictionary<object, object>();
			foreach (DataRow rw in sellers.Rows)
				usernames.Add(rw["UserID"] as string, rw["UserID"] as string);

			// Each QueryFieldDO takes the table, the column name, the display title, the data type
			// and an optional dictionary of allowed values; null is passed where no choice list is
			// built.
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ListingID", "Listing ID", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "eBayItemID", "eBay Item ID", DataTypeEnum.String, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "Title", "Title", DataTypeEnum.String, null));
			// The status column is given the enum-name dictionary built above, so its choices
			// match ListingStatusEnum names.
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ListingStatus", "Listing Status",
				DataTypeEnum.String, listingStatusesDict));
			// Sites are limited to the ids from the SelectedSites setting rather than every site.
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "Site", "Site", DataTypeEnum.String, sitesDict));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "PrimaryCategoryID", "Primary Category ID", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "SecondaryCategory_CategoryID", "Secondary Category ID", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ListingType", "Listing Type",
				DataTypeEnum.String, listingTypesDict));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ListingDuration", "Listing Duration",
				DataTypeEnum.String, durationsDict));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "Quantity", "Quantity", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "QuantitySold", "Quantity Sold", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "Currency", "Currency", DataTypeEnum.String, null));
			// Price columns use DataTypeEnum.Amount, distinct from the Number type used for counts
			// and ids.
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "StartPrice", "Start Price", DataTypeEnum.Amount, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "CurrentPrice", "Current Price", DataTypeEnum.Amount, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "BuyItNowPrice", "Buy It Now Price", DataTypeEnum.Amount, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ReservePrice", "Reserve Price", DataTypeEnum.Amount, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "BestOfferAmount", "Best Offer Amount", DataTypeEnum.Amount, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "BestOfferAutoAcceptPrice", "Best Offer Auto Accept Price", DataTypeEnum.Amount, null));
			// The column MinimumBestOfferPrice is shown under a different title, "Best Offer Auto
			// Decline Price", and it is that title which controls sorting and display.
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "MinimumBestOfferPrice", "Best Offer Auto Decline Price", DataTypeEnum.Amount, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "BestOfferCount", "Best Offer Count", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "BestOfferStatus", "Best Offer Status", DataTypeEnum.String,
				bestOfferStatusesDict));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "TotalQuestionCount", "Total Question Count", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "WatchCount", "Watch Count", DataTypeEnum.Number, null));
			// Schedule, start and end times are the only Date-typed columns in the list.
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ScheduleTime", "Schedule Time", DataTypeEnum.Date, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "StartTime", "Start Time", DataTypeEnum.Date, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "EndTime", "End Time", DataTypeEnum.Date, null));
			// The "?"-suffixed titles mark the Bool columns, except "Hidden from eBay Search",
			// which is also Bool.
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "AdminEnded", "Admin Ended?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ApplyShippingDiscount", "Apply Shipping Discount?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "AutoPay", "Auto Pay?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "BestOfferEnabled", "Best Offer Enabled?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "BuyerResponsibleForShipping", "Buyer Responsible For Shipping?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "GetItFast", "Get It Fast?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "PrivateListing", "Private Listing?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "Adult", "Adult Listing?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "HasPublicMessages", "Has Public Messages?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "HasReservePrice", "Has Reserve Price?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "HasUnansweredQuestions", "Has Unanswered Questions?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ReserveMet", "Reserve Met?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "SecondChanceEligible", "Second Chance Eligible?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "DispatchTimeMax", "Maximum Dispatch Time", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "PaymentMethods", "Payment Methods", DataTypeEnum.String, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "PayPalEmailAddress", "PayPal Email Address", DataTypeEnum.String, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ShipToLocations", "Ship-To-Locations", DataTypeEnum.String, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ExcludeShipToLocations", "Exclude Ship-To-Locations", DataTypeEnum.String, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "HitCount", "Hit Count", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "BidCount", "Bid Count", DataTypeEnum.Number, null));
			// The user-id column is restricted to the account ids read from the seller table
			// above.
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "eBayUserID", "eBay User ID", DataTypeEnum.String, usernames));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ProductID", "Product ID", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "CharityID", "Charity ID", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "PaymentProfileID", "Payment Profile ID", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ShippingProfileID", "Shipping Profile ID", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ReturnProfileID", "Return Policy Profile ID", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "StorageLocationID", "Storage Location ID", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ConsignorID", "Consignor ID", DataTypeEnum.Number, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ConsignorPolicyID", "Consignor Policy ID", DataTypeEnum.Number, null));
			// The title here starts with a capital H, so it sorts among the other H titles;
			// CompareTo is culture-aware, so case alone does not push it elsewhere.
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "HideFromSearch", "Hidden from eBay Search", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "ReasonHideFromSearch", "Reason why hidden from eBay Search", DataTypeEnum.String, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "IsArchived", "Is Archived?", DataTypeEnum.Bool, null));
			availFldsLst.Add(new QueryFieldDO(TableNamesEnum.Listing, "FolderID", "Folder ID", DataTypeEnum.Number, null));

			// List.Sort calls Compare below for each pair; the sort is not stable, which does not
			// matter while every title is distinct.
			availFldsLst.Sort(this);
			return availFldsLst;
		}

		#endregion

		#region IComparer<QueryFieldDO> Members

		/// <summary>
		/// Orders fields by Title using culture-sensitive string.CompareTo; for example "Bid Count"
		/// versus "Best Offer Count" compares 'i' with 'e' and returns a positive number, so "Best
		/// Offer Count" sorts first.
		/// </summary>
		public int Compare(QueryFieldDO x, QueryFieldDO y)
		{
			// A null x or a null x.Title throws NullReferenceException, and a null y.Title sorts
			// before any non-null title.
			return x.Title.CompareTo(y.Title);
		}

		#endregion
	}
}
