namespace Main.DatabaseManager
{
    using System.Collections.Generic;
    using eBayAPIManager.ebaySvc;
    using Main.DataObject;
    using Main.ViewModel;
    
    /// <summary>
    /// Static class, responsible for all methods that handle the creation of Product Picture Data Objects
    /// </summary>
    public static class ProductPicturesBuilderType
    {
        /// <summary>
        /// PictureDetails
        /// We do not have a one to one mapping by positional index
        /// So there is no way of knowing which Locl+Uploaded -> ProductPictureDO should belong to
        /// Ex: Locl1+Upld1
        ///     Locl2+Upld2
        ///     Locl3+Upld3
        /// Is not the same as
        ///     Locl1+Upld2
        ///     stealth locl+upld3
        ///     Locl2+Upld3
        ///     Locl3+Upld1
        /// The first case permits a 1 to 1 mapping between Local+Uploads -> DataObjects
        /// Second case just makes things harder to map
        /// 
        /// MAKE SURE THAT IF ONLY UPLOADED PICTURES EXIST (no local paths @)
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static IDictionary<string, ProductPictureDOType> CreateProductPictureDOs(ItemType[] items)
        {
            // Returns one picture record per listing with picture URLs. Listings without
            // PictureDetails or URLs get no entry.
            IDictionary<string, ProductPictureDOType> productPictureDOs =
                new Dictionary<string, ProductPictureDOType>(items.Length);

            foreach (ItemType item in items)
            {
                if (item.PictureDetails == null || 
                    item.PictureDetails.PictureURL == null)
                {
                    continue;
                }
                
                ProductPictureDOType productPictureDO = new ProductPictureDOType();
                // Local paths are parsed from the description. A null result is replaced below
                // with blanks, one per uploaded URL.
                productPictureDO.LocalPaths = BLManager.ExtractPictureLocations(item.Description);
                // The uploaded URL array is assigned directly, not copied.
                productPictureDO.UploadedPaths = item.PictureDetails.PictureURL;

                // If local paths is null, we are sure this is not an eBay Importer generated listing
                if (productPictureDO.LocalPaths == null)
                {
                    // Copy over empty strings so PicLocalPathCollection doesn't fail count assertion
                    // in CanUpdate()/CanSave()
                    productPictureDO.LocalPaths = new string[productPictureDO.UploadedPaths.Length];
                    for (int i = 0; i < productPictureDO.LocalPaths.Length; i++)
                    {
                        productPictureDO.LocalPaths[i] = string.Empty;
                    }
                }
                
                // A repeated item number throws, because Dictionary rejects duplicate keys.
                productPictureDOs.Add(item.ItemID, productPictureDO);
            }
            return productPictureDOs;
        }
    }
}
