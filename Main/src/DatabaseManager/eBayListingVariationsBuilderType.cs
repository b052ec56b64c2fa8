/*
 * Builds, for each eBay item with variations, an observable collection of variation objects keyed
 * by the item ID. Each variation object gets its item ID, SKU and start price, plus quantity and
 * quantity sold when those are flagged as specified. Its specifics are flattened into one string
 * of Name=Value pairs, each followed by "||", keeping only the first value per name.
 */
namespace Main.DatabaseManager
{
    using System.Collections.Generic;
    using System.Text;
    using eBayAPIManager.ebaySvc;
    using Common;
    using eBayAPIManager;
    using Main.DataObject;
    using Main.ViewModel;
    
    /// <summary>
    /// Static class, responsible for all methods that handle the creation of eBay Listing Variations Data Objects
    /// </summary>
    public class eBayListingVariationsBuilderType
    {
        public static IDictionary<string, MyObservableCollection<eBayListingVariationDOType>> CreateListingVariationDOs(ItemType[] items)
        {
            IDictionary<string, MyObservableCollection<eBayListingVariationDOType>> listingVariationDOs =
                new Dictionary<string, MyObservableCollection<eBayListingVariationDOType>>(items.Length);

            StringBuilder sb = new StringBuilder();

            foreach (ItemType item in items)
            {
                // Skip if Variations is null
                if (item.Variations == null)
                {
                    continue;
                }

                // Create a collection of eBayListingVariationDOTypes for each item
                string ebayItemID = item.ItemID;
                MyObservableCollection<eBayListingVariationDOType> listingVariationCollection = new MyObservableCollection<eBayListingVariationDOType>();
                // The collection is added to the map before it is filled, so an item with an empty
                // Variation array still gets an empty collection.
                listingVariationDOs.Add(ebayItemID, listingVariationCollection);

                // Populate the collection
                foreach (VariationType variation in item.Variations.Variation)
                {
                    eBayListingVariationDOType variationDO = new eBayListingVariationDOType();
                    variationDO.eBayItemID = ebayItemID;
                    variationDO.SKU = variation.SKU;
                    // Only the numeric Value of StartPrice is kept.
                    variationDO.StartPrice = variation.StartPrice.Value;
                    if (variation.QuantitySpecified)
                    {
                        variationDO.Quantity = variation.Quantity;
                    }
                    // Build NameValueList
                    sb = new StringBuilder();
                    // A fresh builder per variation stops one variation's specifics from carrying
                    // into the next. For example, Color=[Red, Blue] and Size=[M] produce
                    // "Color=Red||Size=M||", and a variation with no pairs yields an empty string.
                    foreach (NameValueListType nameValuePair in variation.VariationSpecifics)
                    {
                        sb.Append(nameValuePair.Name);
                        sb.Append("=");
                        // NameValueListType struct allows for multivalued pairs
                        // But taking the first one for this implementation
                        foreach (string value in nameValuePair.Value)
                        {
                            // The break keeps only the first value, and a name with no values
                            // yields "Name=||".
                            sb.Append(value);
                            break;
                        }
                        sb.Append("||");
                    }
                    variationDO.VariationSpecifics = sb.ToString();
                    
                    // QuantitySold is set only when SellingStatus exists and flags it as
                    // specified; otherwise the object's default remains.
                    if ( variation.SellingStatus != null && variation.SellingStatus.QuantitySoldSpecified)
                    {
                        variationDO.QuantitySold = variation.SellingStatus.QuantitySold;
                    }

                    // Add variation DO to collection
                    listingVariationCollection.Add(variationDO);
                }
            }
            return listingVariationDOs;
        }
    }
}
