/*
 * Turns a batch of eBay API item records into data objects that hold each listing's buyer
 * requirement settings, producing one object per item that has such settings, in input order. The
 * single static method copies the item ID and then copies each requirement value only when the API
 * marks it as present, either through its ...Specified flag or through a non-null nested object.
 * Values that are absent leave the data object's defaults in place. Enum values such as periods
 * are stored as their member names via ToString.
 */
using Common;
using eBayAPIManager.ebaySvc;
using System.Text;
using Main.DataObject;

namespace Main.DatabaseManager
{
  public class eBayListingBRDBuilderType
  {
    #region CreateListingBRDDOs
    /// <summary>
    /// Given an array of ItemType objects, create a list of eBayListingBRDDOType objects.
    /// </summary>
    public static MyObservableCollection<eBayListingBRDDOType> CreateListingBRDDOs(ItemType[] items)
    {
      // Items without buyer requirements are left out, so the result can be shorter than items,
      // and an empty input array gives an empty collection.
      MyObservableCollection<eBayListingBRDDOType> dataObjs = new MyObservableCollection<eBayListingBRDDOType>();
      StringBuilder strBuilder = new StringBuilder();
      foreach (ItemType item in items)
      {
        #region Fill in item
        // Skipping here keeps items that have no requirement details out of the result entirely,
        // rather than adding a data object that carries only an ID.
        if (item.BuyerRequirementDetails == null)
        {
          continue;
        }

        eBayListingBRDDOType dataObj = new eBayListingBRDDOType();

        #region Main item
        dataObj.eBayItemId = item.ItemID;

        // When the API omits a value, the value field still holds a default such as false or 0.
        // Copying only values whose ...Specified flag is set keeps "not set" apart from a real
        // false or zero.
        if (item.BuyerRequirementDetails.LinkedPayPalAccountSpecified)
        {
          dataObj.LinkedPayPalAccount = item.BuyerRequirementDetails.LinkedPayPalAccount;
        }
        #region MaximumBuyerPolicyViolations
        // Nested requirement groups are null when omitted, so each group is checked before its own
        // Specified flags are read.
        if (item.BuyerRequirementDetails.MaximumBuyerPolicyViolations != null)
        {
          if (item.BuyerRequirementDetails.MaximumBuyerPolicyViolations.CountSpecified)
          {
            dataObj.MaximumBuyerPolicyViolationsCount = item.BuyerRequirementDetails.MaximumBuyerPolicyViolations.Count;
          }
          if (item.BuyerRequirementDetails.MaximumBuyerPolicyViolations.PeriodSpecified)
          {
            // Stored as the enum member's name, not as its numeric value, as are the other periods
            // in this method.
            dataObj.MaximumBuyerPolicyViolationsPeriod = item.BuyerRequirementDetails.MaximumBuyerPolicyViolations.Period.ToString();
          }
        }
        #endregion
        #region MaximumItemRequirements
        if (item.BuyerRequirementDetails.MaximumItemRequirements != null)
        {
          if (item.BuyerRequirementDetails.MaximumItemRequirements.MaximumItemCountSpecified)
          {
            dataObj.MaximumItemRequirements_ItemCount = item.BuyerRequirementDetails.MaximumItemRequirements.MaximumItemCount;
          }
          if (item.BuyerRequirementDetails.MaximumItemRequirements.MinimumFeedbackScoreSpecified)
          {
            dataObj.MaximumItemRequirements_MinFeedbackScore = item.BuyerRequirementDetails.MaximumItemRequirements.MinimumFeedbackScore;
          }
        }
        #endregion
        #region MaximumUnpaidItemStrikes
        if (item.BuyerRequirementDetails.MaximumUnpaidItemStrikesInfo != null)
        {
          if (item.BuyerRequirementDetails.MaximumUnpaidItemStrikesInfo.CountSpecified)
          {
            dataObj.MaximumUnpaidItemStrikes_Count = item.BuyerRequirementDetails.MaximumUnpaidItemStrikesInfo.Count;
          }
          if (item.BuyerRequirementDetails.MaximumUnpaidItemStrikesInfo.PeriodSpecified)
          {
            dataObj.MaximumUnpaidItemStrikes_Period = item.BuyerRequirementDetails.MaximumUnpaidItemStrikesInfo.Period.ToString();
          }
        }
        #endregion
        if (item.BuyerRequirementDetails.MinimumFeedbackScoreSpecified)
        {
          dataObj.MinimumFeedbackScore = item.BuyerRequirementDetails.MinimumFeedbackScore;
        }
        if (item.BuyerRequirementDetails.ShipToRegistrationCountrySpecified)
        {
          dataObj.ShipToRegistrationCountry = item.BuyerRequirementDetails.ShipToRegistrationCountry;
        }
        #region VerifiedUserRequirements
        if (item.BuyerRequirementDetails.VerifiedUserRequirements != null)
        {
          if (item.BuyerRequirementDetails.VerifiedUserRequirements.MinimumFeedbackScoreSpecified)
          {
            dataObj.VerifiedUserRequirements_MinimumFeedbackScore = item.BuyerRequirementDetails.VerifiedUserRequirements.MinimumFeedbackScore;
          }
          if (item.BuyerRequirementDetails.VerifiedUserRequirements.VerifiedUserSpecified)
          {
            dataObj.VerifiedUserRequirements_VerifiedUser = item.BuyerRequirementDetails.VerifiedUserRequirements.VerifiedUser;
          }
        }
        #endregion
        if (item.BuyerRequirementDetails.ZeroFeedbackScoreSpecified)
        {
          dataObj.ZeroFeedbackScore = item.BuyerRequirementDetails.ZeroFeedbackScore;
        }
        #endregion

        dataObjs.Add(dataObj);
        #endregion
      }

      return dataObjs;
    }
    #endregion CreateListingBRDDOs
  }
}
