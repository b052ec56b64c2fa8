/*
 * Maps eBay API item records onto listing data objects for the database layer, producing one data
 * object per input item in input order. CreateListingDOs first copies the top-level fields and
 * nested groups. It then asks the database manager to find or create a storage location from the
 * country, postal code and location it has already copied. Finally it passes the partly filled
 * object to FillInListingDetails and FillInListingStatus, which fill the ListingDetails and
 * SellingStatus groups. Optional values are copied only when their ...Specified flag is set or
 * their object is non-null, enums are stored as names, and API times are converted to local time.
 */
using System;
using System.Linq;
using Common;
using eBayAPIManager.ebaySvc;
using System.Text;
using Main.DataObject;

namespace Main.DatabaseManager
{
  public class eBayListingBuilderType
  {
    #region CreateListingDOs
    /// <summary>
    /// Given an array of ItemType objects, create a list of eBayListingDOType objects.
    /// </summary>
    public static MyObservableCollection<eBayListingDOType> CreateListingDOs(ItemType[] items, BaseDatabaseManagerType dbManager)
    {
      // Items are not filtered, so the result always has items.Length entries, and an empty array
      // gives an empty collection.
      MyObservableCollection<eBayListingDOType> dataObjs = new MyObservableCollection<eBayListingDOType>();
      // This builder is replaced with a fresh one for each item that has listing enhancements.
      StringBuilder strBuilder = new StringBuilder();
      foreach (ItemType item in items)
      {
        #region Fill in item
        eBayListingDOType dataObj = new eBayListingDOType();

        #region Main item
        dataObj.eBayItemID = item.ItemID;
        dataObj.Title = item.Title;
        // item.Seller is dereferenced without a null check, so each item must carry seller data.
        dataObj.eBayUserID = item.Seller.UserID;

        // The value field holds a default when the API omitted it, so only flagged values are
        // copied and a stored false means a real false.
        if (item.AutoPaySpecified)
        {
          dataObj.AutoPay = item.AutoPay;
        }
        #region BestOfferDetails
        if (item.BestOfferDetails != null)
        {
          if (item.BestOfferDetails.BestOffer != null)
          {
            // Amount objects are copied as their Value only when present; an absent amount keeps
            // the data object's default.
            dataObj.BestOfferAmount = item.BestOfferDetails.BestOffer.Value;
          }
          if (item.BestOfferDetails.BestOfferCountSpecified)
          {
            dataObj.BestOfferCount = item.BestOfferDetails.BestOfferCount;
          }
          // BestOfferEnabled has no Specified check here and is copied as it stands.
          dataObj.BestOfferEnabled = item.BestOfferDetails.BestOfferEnabled;
          if (item.BestOfferDetails.BestOfferStatusSpecified)
          {
            dataObj.BestOfferStatus = item.BestOfferDetails.BestOfferStatus.ToString();
          }
        }
        #endregion
        #region BiddingDetails
        if (item.BiddingDetails != null)
        {
          if (item.BiddingDetails.MaxBid != null)
          {
            dataObj.MaxBid = item.BiddingDetails.MaxBid.Value;
          }
        }
        #endregion
        if (item.BuyerResponsibleForShippingSpecified)
        {
          dataObj.BuyerResponsibleForShipping = item.BuyerResponsibleForShipping;
        }
        if (item.BuyItNowPrice != null)
        {
          dataObj.BuyItNowPrice = item.BuyItNowPrice.Value;
        }
        dataObj.CategoryBasedAttributesPrefill = item.CategoryBasedAttributesPrefill;
        dataObj.CategoryMappingAllowed = item.CategoryMappingAllowed;
        if (item.ConditionDisplayName != null)
        {
          dataObj.ConditionDisplayName = item.ConditionDisplayName;
        }
        if (item.ConditionIDSpecified)
        {
          dataObj.ConditionID = item.ConditionID;
        }
        // Country and Currency are stored as enum names, and the stored Country string is also one
        // of the storage location lookup inputs further down.
        if (item.CountrySpecified)
        {
          dataObj.Country = item.Country.ToString();
        }
        if (item.CurrencySpecified)
        {
          dataObj.Currency = item.Currency.ToString();
        }
        if (item.DisableBuyerRequirementsSpecified)
        {
          dataObj.DisableBuyerRequirements = item.DisableBuyerRequirements;
        }
        #region FreeAddedCategory
        if (item.FreeAddedCategory != null)
        {
          dataObj.FreeAddedCategory_CategoryID = item.FreeAddedCategory.CategoryID;
        }
        #endregion
        if (item.GetItFastSpecified)
        {
          dataObj.GetItFast = item.GetItFast;
        }
        if (item.GiftIconSpecified)
        {
          dataObj.GiftIcon = item.GiftIcon;
        }
        if (item.HitCountSpecified)
        {
          dataObj.HitCount = item.HitCount;
        }
        if (item.HitCounterSpecified)
        {
          dataObj.HitCounter = item.HitCounter.ToString();
        }
        if (item.IntegratedMerchantCreditCardEnabledSpecified)
        {
          dataObj.IntegratedMerchantCreditCardEnabled = item.IntegratedMerchantCreditCardEnabled;
        }
        #region ItemPolicyViolation
        if (item.ItemPolicyViolation != null)
        {
          if (item.ItemPolicyViolation.PolicyIDSpecified) 
          {
            // PolicyText is copied only together with a specified PolicyID, so a policy text
            // without an ID is dropped.
            dataObj.ItemPolicyViolation_PolicyID = item.ItemPolicyViolation.PolicyID;
            dataObj.ItemPolicyViolation_PolicyText = item.ItemPolicyViolation.PolicyText;
          }
        }
        #endregion
        #region ListingCheckoutRedirectPreference
        if (item.ListingCheckoutRedirectPreference != null)
        {
          dataObj.ListingCheckoutRedirectPreference_ProStoresStoreName = item.ListingCheckoutRedirectPreference.ProStoresStoreName;
          dataObj.ListingCheckoutRedirectPreference_SellerThirdPartyUsername = item.ListingCheckoutRedirectPreference.SellerThirdPartyUsername;
        }
        #endregion
        #region ListingDesigner
        if (item.ListingDesigner != null)
        {
          if (item.ListingDesigner.LayoutIDSpecified)
          {
            dataObj.ListingDesigner_LayoutID = item.ListingDesigner.LayoutID;
          }
          if (item.ListingDesigner.OptimalPictureSizeSpecified)
          {
            dataObj.ListingDesigner_OptimalPictureSize = item.ListingDesigner.OptimalPictureSize;
          }
          if (item.ListingDesigner.ThemeIDSpecified)
          {
            dataObj.ListingDesigner_ThemeID = item.ListingDesigner.ThemeID;
          }
        }
        #endregion

        if (item.DispatchTimeMaxSpecified)
        {
          dataObj.DispatchTimeMax = item.DispatchTimeMax;
        }

        if (item.ListingTypeSpecified)
        {
          dataObj.ListingType = item.ListingType.ToString();
        }
        if (item.ListingDuration != null)
        {
          dataObj.ListingDuration = item.ListingDuration;
        }
        #region ListingEnhancements
        if (item.ListingEnhancement != null)
        {
          // A fresh builder for each item keeps one item's enhancements out of the next. Each code
          // is followed by a comma, so codes A and B give "A,B," with a trailing comma, and an
          // empty array gives an empty string.
          strBuilder = new StringBuilder();
          foreach (ListingEnhancementsCodeType enhancement in item.ListingEnhancement)
          {
            strBuilder.Append(enhancement.ToString());
            strBuilder.Append(",");
          }
          dataObj.ListingEnhancement = strBuilder.ToString();
        }
        #endregion
        if (item.ListingSubtype2Specified)
        {
          // This also writes ListingType, so a specified subtype replaces the listing type name
          // set above. Keeping this step after that one decides which value is stored.
          dataObj.ListingType = item.ListingSubtype2.ToString();
        }
        dataObj.Location = item.Location;
        #region PaymentMethods
        if (item.PaymentMethods != null)
        {
          // Starting from the empty string lets the length check put a comma only between entries:
          // methods A then B give "A,B" with no trailing comma, unlike ListingEnhancement.
          dataObj.PaymentMethods = string.Empty;
          foreach (BuyerPaymentMethodCodeType paymentMethod in item.PaymentMethods)
          {
            if (dataObj.PaymentMethods != null && dataObj.PaymentMethods.ToString().Length > 0)
            {
              dataObj.PaymentMethods += ",";
            }

            dataObj.PaymentMethods += paymentMethod.ToString();
          }
        }
        #endregion
        dataObj.PayPalEmailAddress = item.PayPalEmailAddress;
        #region PictureDetails
        if (item.PictureDetails != null)
        {
          // GalleryDuration, GalleryErrorInfo and GalleryURL are copied without checks and may be
          // null.
          dataObj.GalleryDuration = item.PictureDetails.GalleryDuration;
          dataObj.PictureDetails_GalleryErrorInfo = item.PictureDetails.GalleryErrorInfo;
          if (item.PictureDetails.GalleryStatusSpecified)
          {
            dataObj.PictureDetails_GalleryStatus = item.PictureDetails.GalleryStatus.ToString();
          }
          if (item.PictureDetails.GalleryTypeSpecified)
          {
            dataObj.GalleryType = item.PictureDetails.GalleryType.ToString();
          }
          dataObj.GalleryURL = item.PictureDetails.GalleryURL;
          if (item.PictureDetails.PhotoDisplaySpecified)
          {
            dataObj.PhotoDisplay = item.PictureDetails.PhotoDisplay.ToString();
          }
          if (item.PictureDetails.PictureSourceSpecified)
          {
            dataObj.PictureSource = item.PictureDetails.PictureSource.ToString();
          }
        }
        #endregion
        dataObj.PostalCode = item.PostalCode;
        #region PrimaryCategory
        if (item.PrimaryCategory != null)
        {
          dataObj.PrimaryCategoryId = item.PrimaryCategory.CategoryID;
        }
        #endregion
        if (item.PrivateListingSpecified)
        {
          dataObj.PrivateListing = item.PrivateListing;
        }
        if (item.QuantitySpecified)
        {
          dataObj.Quantity = item.Quantity;
        }
        if (item.ReservePrice != null)
        {
          dataObj.ReservePrice = item.ReservePrice.Value;
        }
        #region SecondaryCategory
        if (item.SecondaryCategory != null)
        {
          dataObj.SecondaryCategory_CategoryID = item.SecondaryCategory.CategoryID;
        }
        #endregion
        // ScheduleTime has no Specified check here, so DateTime.MinValue serves as its unset
        // marker. A set time is converted to local time, like the other times in this class.
        if (item.ScheduleTime != DateTime.MinValue)
        {
          dataObj.ScheduleTime = item.ScheduleTime.ToLocalTime();
        }
        if (item.ShipToLocations != null)
        {
          // This uses the same comma join as PaymentMethods: locations X and Y give "X,Y".
          dataObj.ShipToLocations = string.Empty;
          foreach (string loc in item.ShipToLocations)
          {
            if (dataObj.ShipToLocations != null && dataObj.ShipToLocations.ToString().Length > 0)
            {
              dataObj.ShipToLocations += ",";
            }

            dataObj.ShipToLocations += loc;
          }
        }
        if (item.SiteSpecified)
        {
          // Converts by member name: the value's name is parsed into SiteCodeType, so Enum.Parse
          // throws ArgumentException if that enum has no member with the same name.
          dataObj.Site = (SiteCodeType)Enum.Parse(typeof(SiteCodeType), item.Site.ToString());
        }
        if (item.StartPrice != null)
        {
          dataObj.StartPrice = item.StartPrice.Value;
        }
        #region Storefront
        if (item.Storefront != null)
        {
          dataObj.Storefront_StoreCategory2ID = item.Storefront.StoreCategory2ID;
          dataObj.Storefront_StoreCategoryID = item.Storefront.StoreCategoryID;
          dataObj.Storefront_StoreURL = item.Storefront.StoreURL;
        }
        #endregion
        if (item.ThirdPartyCheckoutIntegrationSpecified)
        {
          dataObj.ThirdPartyCheckoutIntegration = item.ThirdPartyCheckoutIntegration;
        }
        if (item.TotalQuestionCountSpecified)
        {
          dataObj.TotalQuestionCount = item.TotalQuestionCount;
        }
        #region Variations
        if (item.Variations != null)
        {
          if (item.Variations.Pictures != null)
          {
            // Only the first picture set's VariationSpecificName is kept, and an empty Pictures
            // array would throw IndexOutOfRangeException here.
            dataObj.PictureVariationSpecificName = item.Variations.Pictures[0].VariationSpecificName;
          }
        }
        #endregion
        if (item.WatchCountSpecified)
        {
          dataObj.WatchCount = item.WatchCount;
        }

        #region SellerProfiles
        // Each profile ID needs both its profile object and its Specified flag; a missing profile
        // leaves that ID at its default.
        if (item.SellerProfiles != null)
        {
          if ((item.SellerProfiles.SellerPaymentProfile != null) &&
              (item.SellerProfiles.SellerPaymentProfile.PaymentProfileIDSpecified))
          {
            dataObj.PaymentProfileID = item.SellerProfiles.SellerPaymentProfile.PaymentProfileID;
          }
          if ((item.SellerProfiles.SellerReturnProfile != null) &&
              (item.SellerProfiles.SellerReturnProfile.ReturnProfileIDSpecified))
          {
            dataObj.ReturnProfileID = item.SellerProfiles.SellerReturnProfile.ReturnProfileID;
          }
          if ((item.SellerProfiles.SellerShippingProfile != null) &&
              (item.SellerProfiles.SellerShippingProfile.ShippingProfileIDSpecified))
          {
            dataObj.ShippingProfileID = item.SellerProfiles.SellerShippingProfile.ShippingProfileID;
          }
        }
        #endregion
        #region Charity
        // Charity fields are taken only when the charity flag is both specified and true.
        // DonationPercent is converted to decimal for the data object.
        if ((item.Charity != null) && (item.Charity.CharityListingSpecified) && (item.Charity.CharityListing))
        {
          dataObj.CharityID = item.Charity.CharityID;
          if (item.Charity.DonationPercentSpecified)
          {
            dataObj.DonationPercent = Convert.ToDecimal(item.Charity.DonationPercent);
          }
        }
        #endregion
        // This call must follow the steps that set Country, PostalCode and Location, because those
        // three copied values are the lookup key, and running it earlier would pass unset values.
        // It is the only use of dbManager in this class.
        long storageLocationID = dbManager.FindOrCreateStorageLocationID(dataObj.Country, dataObj.PostalCode, dataObj.Location);
        dataObj.StorageLocationID = storageLocationID;

        if (item.HideFromSearchSpecified)
        {
          dataObj.HideFromSearch = item.HideFromSearch;
        }

        if (item.ReasonHideFromSearchSpecified)
        {
          dataObj.ReasonHideFromSearch = item.ReasonHideFromSearch.ToString();
        }

        // Both helpers return early when their source group is null, leaving those fields at their
        // defaults. They run after all top-level copying and before the object is added.
        FillInListingDetails(dataObj, item);
        FillInListingStatus(dataObj, item);
        #endregion

        dataObjs.Add(dataObj);
        #endregion
      }

      return dataObjs;
    }
    #endregion CreateListingDOs

    #region FillInListingDetails
    /// <summary>
    /// Fill in the listing details from item.
    /// </summary>
    private static void FillInListingDetails(eBayListingDOType dataObj, ItemType item)
    {
      #region ListingDetails
      // Without ListingDetails nothing below is copied, including RelistedItemID, even though that
      // value is read from the item itself.
      if (item.ListingDetails == null)
      {
        return;
      }

      if (item.ListingDetails.AdultSpecified)
      {
        dataObj.Adult = item.ListingDetails.Adult;
      }
      if (item.ListingDetails.BestOfferAutoAcceptPrice != null)
      {
        dataObj.BestOfferAutoAcceptPrice = item.ListingDetails.BestOfferAutoAcceptPrice.Value;
      }
      if (item.ListingDetails.BindingAuctionSpecified)
      {
        dataObj.BindingAuction = item.ListingDetails.BindingAuction;
      }
      if (item.ListingDetails.CheckoutEnabledSpecified)
      {
        dataObj.CheckoutEnabled = item.ListingDetails.CheckoutEnabled;
      }
      if (item.ListingDetails.EndTimeSpecified)
      {
        // EndTime, like StartTime below, is converted to local time before it is stored.
        dataObj.EndTime = item.ListingDetails.EndTime.ToLocalTime();
      }
      if (item.ListingDetails.HasPublicMessagesSpecified)
      {
        dataObj.HasPublicMessages = item.ListingDetails.HasPublicMessages;
      }
      if (item.ListingDetails.HasReservePriceSpecified)
      {
        dataObj.HasReservePrice = item.ListingDetails.HasReservePrice;
      }
      if (item.ListingDetails.HasUnansweredQuestionsSpecified)
      {
        dataObj.HasUnansweredQuestions = item.ListingDetails.HasUnansweredQuestions;
      }
      if (item.ListingDetails.MinimumBestOfferPrice != null)
      {
        dataObj.MinimumBestOfferPrice = item.ListingDetails.MinimumBestOfferPrice.Value;
      }
      if (item.ListingDetails.PayPerLeadEnabledSpecified)
      {
        dataObj.PayPerLeadEnabled = item.ListingDetails.PayPerLeadEnabled;
      }
      if (item.RelistParentIDSpecified)
      {
        dataObj.RelistedItemID = item.RelistParentID.ToString();
      }
      if (item.ListingDetails.StartTimeSpecified)
      {
        dataObj.StartTime = item.ListingDetails.StartTime.ToLocalTime();
      }
      if (item.ListingDetails.ViewItemURL != null)
      {
        dataObj.ViewItemURL = item.ListingDetails.ViewItemURL;
      }

      // Copied without a null check, so it may be null.
      dataObj.SecondChanceOriginalItemID = item.ListingDetails.SecondChanceOriginalItemID;
      #endregion
    }
    #endregion FillInListingDetails

    #region FillInListingStatus
    /// <summary>
    /// Fill in the listing status from item.
    /// </summary>
    private static void FillInListingStatus(eBayListingDOType dataObj, ItemType item)
    {
      #region SellingStatus
      // A null SellingStatus leaves every selling status field at its default.
      if (item.SellingStatus == null)
      {
        return;
      }

      if (item.SellingStatus.AdminEndedSpecified)
      {
        dataObj.AdminEnded = item.SellingStatus.AdminEnded;
      }
      if (item.SellingStatus.BidCountSpecified)
      {
        dataObj.BidCount = item.SellingStatus.BidCount;
      }
      if (item.SellingStatus.CurrentPrice != null)
      {
        // CurrentPrice and ConvertedCurrentPrice are stored separately, and each is copied as its
        // amount Value only when present.
        dataObj.CurrentPrice = item.SellingStatus.CurrentPrice.Value;
      }
      if (item.SellingStatus.ConvertedCurrentPrice != null)
      {
        dataObj.ConvertedCurrentPrice = item.SellingStatus.ConvertedCurrentPrice.Value;
      }
      if (item.SellingStatus.LeadCountSpecified)
      {
        dataObj.LeadCount = item.SellingStatus.LeadCount;
      }
      if (item.SellingStatus.ListingStatusSpecified)
      {
        // The listing status enum is stored as its member name.
        dataObj.ListingStatus = item.SellingStatus.ListingStatus.ToString();
      }
      if (item.SellingStatus.MinimumToBid != null)
      {
        dataObj.MinimumToBid = item.SellingStatus.MinimumToBid.Value;
      }
      if (item.SellingStatus.ReserveMetSpecified)
      {
        dataObj.ReserveMet = item.SellingStatus.ReserveMet;
      }
      if (item.SellingStatus.SecondChanceEligibleSpecified)
      {
        dataObj.SecondChanceEligible = item.SellingStatus.SecondChanceEligible;
      }
      if (item.SellingStatus.QuantitySoldSpecified)
      {
        dataObj.QuantitySold = item.SellingStatus.QuantitySold;
      }
      #endregion
    }
    #endregion FillInListingStatus
  }
}
