namespace Main.DatabaseManager
{
    using System.Collections.Generic;
    using eBayAPIManager.ebaySvc;
    using Common;
    using Main.DataObject;

    /// <summary>
    /// Static class, responsible for all methods that handle the creation of eBay Listing Variations Data Objects
    /// </summary>
    public class eBayListingVariationsPicturesBuilderType
    {
        /// <summary>
        /// An eBayItemID can be mapped to a collection of Variation Pictures.
        /// listingVariationPicturesDOs is a dictionary with eBayItemID as key, its value is a collection of 
        /// variation pictures, which is a MyObservableCollection, containing properties such as
        /// - eBayItemID
        /// - VariationSpecificValue
        /// - PictureURL
        /// 
        /// Resources:
        /// http://developer.ebay.com/DevZone/xml/docs/Reference/eBay/types/PicturesType.html
        /// http://developer.ebay.com/DevZone/XML/docs/Reference/eBay/types/VariationSpecificPictureSetType.html
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static IDictionary<string, MyObservableCollection<ListingVariationPicturesDOType>> CreateListingVariationPicturesDOs(ItemType[] items)
        {
            // Returns one picture row per URL for each variation value. Only listings that have
            // both Variations and Pictures get an entry.
            IDictionary<string, MyObservableCollection<ListingVariationPicturesDOType>> listingVariationPicturesDOs =
                new Dictionary<string, MyObservableCollection<ListingVariationPicturesDOType>>(items.Length);

            foreach (ItemType item in items)
            {
                // Skip if Variations is null
                if (item.Variations == null || item.Variations.Pictures == null)
                {
                    continue;
                }
                // Create a collection of ListingVariationPicturesDOType for each item
                string ebayItemID = item.ItemID;
                MyObservableCollection<ListingVariationPicturesDOType> listingVariationPicturesCollection = 
                    new MyObservableCollection<ListingVariationPicturesDOType>();
                // The entry is added before population, so a listing whose picture sets are all
                // null or have no URLs maps to an empty collection.
                listingVariationPicturesDOs.Add(ebayItemID, listingVariationPicturesCollection);
                
                // Only 1 picture type
                PicturesType picturesType = item.Variations.Pictures[0];

                // Populate the collection given the matrix relationship defined within VariationSpecificPictureSetType
                // each variationSpecificValue can have multiple variationSpecificPictureSets,
                // which in turn highlights a matrix between picture[] and variationSpecificValues[]
                if (picturesType.VariationSpecificPictureSet != null)
                {
                    foreach (VariationSpecificPictureSetType variationSpecificPictureSetType in picturesType.VariationSpecificPictureSet)
                    {
                        // Some variationSpecificPictureSetType.PictureURL could be null, skip these
                        if (variationSpecificPictureSetType.PictureURL != null)
                        {
                            // Each URL becomes its own row tagged with its VariationSpecificValue.
                            // For example, value "Red" with 3 URLs gives 3 rows.
                            foreach (string pictureURL in variationSpecificPictureSetType.PictureURL)
                            {
                                ListingVariationPicturesDOType listingVariationPicturesDO =
                                    new ListingVariationPicturesDOType();
                                listingVariationPicturesDO.eBayItemID = ebayItemID;
                                listingVariationPicturesDO.VariationSpecificValue =
                                    variationSpecificPictureSetType.VariationSpecificValue;
                                listingVariationPicturesDO.PictureURL = pictureURL;

                                listingVariationPicturesCollection.Add(listingVariationPicturesDO);
                            }
                        }
                    }
                }
            }
            return listingVariationPicturesDOs;
        }
    }
}
