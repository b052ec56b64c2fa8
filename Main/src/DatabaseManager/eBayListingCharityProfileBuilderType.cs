/*
 * Collects the charity details of listings that are marked as charity listings, keyed by eBay item
 * ID. Items with no charity data, or whose charity flag is absent or false, get no entry, so the
 * dictionary can hold fewer entries than the input has items.
 */
using System.Collections.Generic;
using Common;
using eBayAPIManager.ebaySvc;
using Main.DataObject;
using System.Collections;

namespace Main.DatabaseManager
{
  public class eBayListingCharityProfileBuilderType
  {
    #region CreateListingCharityProfileDOs
    /// <summary>
    /// Given an array of ItemType objects, create a list of eBayCharityProfileDOType objects.
    /// </summary>
    public static IDictionary<string, eBayCharityProfileDOType> CreateListingCharityProfileDOs(ItemType[] items)
    {
      // Capacity is sized for the case where every item is a charity listing.
      IDictionary<string, eBayCharityProfileDOType> dataObjs = new Dictionary<string, eBayCharityProfileDOType>(items.Length);
      foreach (ItemType item in items)
      {
        #region Fill in the charity profile
        if (item.Charity == null)
        {
          continue;
        }

        if (!item.Charity.CharityListingSpecified || !item.Charity.CharityListing)
        {
          continue;
        }

        eBayCharityProfileDOType dataObj = new eBayCharityProfileDOType();
        // Dictionary.Add throws ArgumentException if two items share an ID. The object is added
        // before its fields are set, which works because the dictionary holds the reference.
        dataObjs.Add(item.ItemID, dataObj);

        dataObj.CharityID = item.Charity.CharityID;
        dataObj.CharityName = item.Charity.CharityName;
        if (item.Charity.CharityNumberSpecified)
        {
          dataObj.CharityNumber = item.Charity.CharityNumber;
        }
        if (item.Charity.DonationPercentSpecified)
        {
          dataObj.DonationPercent = item.Charity.DonationPercent;
        }
        dataObj.LogoURL = item.Charity.LogoURL;
        if (item.Charity.StatusSpecified)
        {
          dataObj.Status = item.Charity.Status.ToString();
        }
        #endregion
      }

      return dataObjs;
    }
    #endregion CreateListingCharityProfileDOs
  }
}
