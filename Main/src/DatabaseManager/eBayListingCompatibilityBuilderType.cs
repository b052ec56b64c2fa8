/*
 * Builds, for each listing, the list of compatibility entries it declares, keyed by eBay item ID.
 * Every item gets a key, with an empty list when it has no compatibility list, so callers can look
 * up any input ID. Each entry flattens its name/value pairs into one delimited string.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using eBayAPIManager.ebaySvc;
using System.Text;
using Main.DataObject;
using System.Collections;

namespace Main.DatabaseManager
{
  public class eBayListingCompatibilityBuilderType
  {
    #region CreateListingCompatibilityDOs
    /// <summary>
    /// Given an array of ItemType objects, create a list of eBayListingCompatibilityDOType objects.
    /// </summary>
    public static IDictionary<string, MyObservableCollection<eBayListingCompatibilityDOType>> CreateListingCompatibilityDOs(ItemType[] items)
    {
      IDictionary<string, MyObservableCollection<eBayListingCompatibilityDOType>> dataObjs = new Dictionary<string, MyObservableCollection<eBayListingCompatibilityDOType>>(items.Length);
      StringBuilder strBuilder = new StringBuilder();
      foreach (ItemType item in items)
      {
        #region Fill in item
        string eBayItemID = item.ItemID;
        MyObservableCollection<eBayListingCompatibilityDOType> dataObjList = new MyObservableCollection<eBayListingCompatibilityDOType>();
        // The list is added before the null check so that items without compatibility still get an
        // empty list. A repeated item ID makes Dictionary.Add throw ArgumentException.
        dataObjs.Add(eBayItemID, dataObjList);

        if (item.ItemCompatibilityList == null)
        {
          continue;
        }

        #region Compatibility
        foreach (ItemCompatibilityType itemComp in item.ItemCompatibilityList.Compatibility)
        {
          eBayListingCompatibilityDOType dataObj = new eBayListingCompatibilityDOType();
          dataObj.eBayItemID = eBayItemID;

          dataObj.CompatibilityNotes = itemComp.CompatibilityNotes;
          strBuilder = new StringBuilder();
          foreach (NameValueListType compNameValueList in itemComp.NameValueList)
          {
            if (compNameValueList.Name == null)
            {
              continue;
            }

            // Only the first value of each pair is kept, and each pair ends with "||", so Make=A
            // and Model=B give "Make=A||Model=B||". Pairs with a null Name are skipped.
            strBuilder.Append(compNameValueList.Name + "=" + compNameValueList.Value[0]);
            strBuilder.Append("||");
          }
          dataObj.CompatibilityNamesAndValues = strBuilder.ToString();

          #region Add to the dataObjList
          dataObjList.Add(dataObj);
          #endregion
        }
        #endregion
        #endregion
      }

      return dataObjs;
    }
    #endregion CreateListingCompatibilityDOs
  }
}
