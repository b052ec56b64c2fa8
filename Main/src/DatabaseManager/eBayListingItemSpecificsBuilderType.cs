/*
 * Builds, for each eBay item ID, a flat list of item specific name/value rows, with one row per
 * value. A first pass copies each item's ItemSpecifics. A second pass adds the names from the
 * variation specifics set that are not already in that item's list and marks them as used by
 * variations. Items that have neither source get no dictionary key.
 */
using System;
using System.Collections.Generic;
using Common;
using eBayAPIManager.ebaySvc;
using System.Text;
using Main.DataObject;
using System.Collections;

namespace Main.DatabaseManager
{
  public class eBayListingItemSpecificsBuilderType
  {
    #region CreateListingItemSpecificDOs
    /// <summary>
    /// Given an array of ItemType objects, create a list of eBayListingItemSpecificsDOType objects.
    /// </summary>
    public static IDictionary<string, MyObservableCollection<eBayListingItemSpecificsDOType>> CreateListingItemSpecificDOs(ItemType[] items)
    {
      IDictionary<string, MyObservableCollection<eBayListingItemSpecificsDOType>> dataObjs = new Dictionary<string, MyObservableCollection<eBayListingItemSpecificsDOType>>(items.Length);
      StringBuilder strBuilder = new StringBuilder();
      foreach (ItemType item in items)
      {
        #region Fill in item specifics
        // Item specifics could be null
        if (item.ItemSpecifics == null)
        {
          continue;
        }

        string eBayItemID = item.ItemID;
        MyObservableCollection<eBayListingItemSpecificsDOType> dataObjList = new MyObservableCollection<eBayListingItemSpecificsDOType>();
        // Only items with ItemSpecifics get a list in this pass, and a duplicate item ID makes
        // Dictionary.Add throw ArgumentException.
        dataObjs.Add(eBayItemID, dataObjList);

        foreach (NameValueListType itemSpecList in item.ItemSpecifics)
        {
          // A name with several values yields one row per value; for example, Color with Red and
          // Blue gives two rows that share the name.
          foreach (string val in itemSpecList.Value)
          {
            eBayListingItemSpecificsDOType dataObj = new eBayListingItemSpecificsDOType();
            dataObj.eBayItemID = eBayItemID;

            dataObj.Name = itemSpecList.Name;
            dataObj.Value = val;
            if (itemSpecList.SourceSpecified)
            {
              dataObj.Source = itemSpecList.Source.ToString();
            }
            dataObjList.Add(dataObj);
          }
        }
        #endregion
      }

      foreach (ItemType item in items)
      {
        #region Fill in item specifics by variation sets
        if (item.Variations == null || item.Variations.VariationSpecificsSet == null)
        {
          continue;
        }

        string eBayItemID = item.ItemID;
        MyObservableCollection<eBayListingItemSpecificsDOType> dataObjList = null;
        // Items that had no ItemSpecifics get their list created here, so this pass can add to
        // either kind of list.
        if (!dataObjs.TryGetValue(eBayItemID, out dataObjList))
        {
          dataObjList = new MyObservableCollection<eBayListingItemSpecificsDOType>();
          dataObjs.Add(eBayItemID, dataObjList);
        }

        foreach (NameValueListType varSpecList in item.Variations.VariationSpecificsSet)
        {
          eBayListingItemSpecificsDOType curVarSpecific = null;
          #region Find if this variation is already in the dataObjList
          foreach (eBayListingItemSpecificsDOType var in dataObjList)
          {
            // Matching is by exact, case-sensitive name. Rows added earlier in this pass count
            // too, so a name repeated in the variation set is added only once.
            if (var.Name.Equals(varSpecList.Name))
            {
              curVarSpecific = var;
              break;
            }
          }
          #endregion

          if (curVarSpecific != null)
          {
            // Var already in dataObjList
            continue;
          }

          foreach (string val in varSpecList.Value)
          {
            eBayListingItemSpecificsDOType dataObj = new eBayListingItemSpecificsDOType();
            dataObj.eBayItemID = eBayItemID;

            dataObj.Name = varSpecList.Name;
            dataObj.Value = val;
            if (varSpecList.SourceSpecified)
            {
              dataObj.Source = varSpecList.Source.ToString();
            }
            // Marks rows that came only from variations. Names already present from ItemSpecifics
            // keep their first-pass rows, and those rows stay unmarked.
            dataObj.IsUsedByVariations = true;
            dataObjList.Add(dataObj);
          }
        }
        #endregion
      }
      return dataObjs;
    }
    #endregion CreateListingItemSpecificDOs
  }
}
