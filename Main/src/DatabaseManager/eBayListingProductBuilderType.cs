/*
 * Turns an array of eBay listing items into product data objects keyed by eBay item ID. For each
 * item it looks up a linked product ID in the supplied map. When a database row is found, the
 * object starts from the stored product. Otherwise it is set up as a new product that tracks
 * inventory, with an opening quantity of one. Listing fields then fill the object: blank strings
 * become null, identifiers and package measurements are copied only when present, and ad template
 * and consignor IDs are parsed from the description only if still unset. The database manager and
 * logger are read from static BaseViewModel members, so those must be set before the call.
 */
namespace Main.DatabaseManager
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq;
    using eBayAPIManager.ebaySvc;
    using Common;
    using Main.DataObject;
    using Main.ViewModel;

    /// <summary>
    /// Static class, responsible for all methods that handle the creation of eBay Listing Product Data Objects
    /// </summary>
    public class eBayListingProductBuilderType
    {
        /// <summary>
        /// Produces one entry per item, and a repeated ItemID makes Dictionary.Add throw
        /// ArgumentException partway through the build. When itemIdsToProductIds is null, no item
        /// is looked up in the database.
        /// </summary>
        public static IDictionary<String, ProductDOType> CreateListingProductDOs(ItemType[] items, IDictionary<String, long> itemIdsToProductIds)
        {
            LogManagerType.LogDebug(BaseViewModel.LogManager, "CreateListingProductDOs() -> started");

            BaseDatabaseManagerType dbManager = BaseViewModel.DbManager;
            // Capacity matches the item count because each item adds exactly one entry.
            IDictionary<String, ProductDOType> productDOs = new Dictionary<String,ProductDOType>(items.Length);

            foreach (ItemType item in items)
            {
                // Find the ProductDO for each item
                // We don't have any associated Product IDs for a given eBayItemID, create new Product DO
                ProductDOType productDO = new ProductDOType(false);

                // We found an associated Product ID for the current ebay ItemID
                if (itemIdsToProductIds != null)
                {
                    if (itemIdsToProductIds.ContainsKey(item.ItemID))
                    {
                        long productID = itemIdsToProductIds[item.ItemID];
                        LogManagerType.LogDebug(BaseViewModel.LogManager, "CreateListingProductDOs() -> Found Product ID: " + productID + " for Item ID: " + item.ItemID);
                        // If the lookup yields null or no rows, productDO is not initialised from
                        // the database, and the ProductID check below decides its mode from its
                        // constructed state.
                        DataTable products = dbManager.GetProductByID(productID);
                        if (products != null && products.Rows.Count > 0)
                        {
                            // Only the first row is used; any further rows returned for the ID are
                            // ignored.
                            productDO.Init(products.Rows[0]);
                        }
                    }
                    else
                    {
                        LogManagerType.LogDebug(BaseViewModel.LogManager, "CreateListingProductDOs() -> No Product associated with Item ID: " + item.ItemID);
                    }
                }
                else
                {
                    LogManagerType.LogDebug(BaseViewModel.LogManager, "CreateListingProductDOs() -> itemIdsToProductIds map is null");
                }

                // Link Data object to newly created Product, or link it to existing product
                if (productDO.ProductID > 0)
                {
                    // A positive ProductID, as set by Init from the database row, links the import
                    // to that existing product instead of creating one.
                    productDO.ImportUsingExistingProduct = true;
                }
                else
                {
                    // New products default to tracked inventory with one unit, which suits a
                    // single-item listing that carries no quantity.
                    productDO.TrackInventory = true;
                    productDO.OpeningQty = 1;
                }

                // QuantitySpecified separates an absent Quantity from zero; when set, it replaces
                // the default of 1 and also sets OpeningQty for existing products.
                if(item.QuantitySpecified)
                {
                    productDO.OpeningQty = item.Quantity;
                }

                // Blank or whitespace-only strings are normalised to null, overwriting any value
                // loaded by Init.
                productDO.Description = string.IsNullOrWhiteSpace(item.Description) 
                                                ? null : item.Description;
                productDO.ConditionDescription = string.IsNullOrWhiteSpace(item.ConditionDescription) 
                                                ? null : item.ConditionDescription;
                productDO.SKU = string.IsNullOrWhiteSpace(item.SKU) 
                                                ? null : item.SKU;
                // SubTitle is assigned only when non-blank, so a blank value leaves the loaded or
                // default subtitle in place, unlike Description above.
                if(string.IsNullOrWhiteSpace(item.SubTitle) == false)
                {
                    productDO.SubTitle = item.SubTitle;
                }
                // Title is copied as-is, even when null or blank.
                productDO.Title = item.Title;

                // When ProductListingDetails is absent, UPC, ISBN, EAN, brand, MPN and the eBay
                // product fields keep their loaded or default values.
                if (item.ProductListingDetails != null)
                {
                    productDO.UPC = string.IsNullOrWhiteSpace(item.ProductListingDetails.UPC)
                                                ? null : item.ProductListingDetails.UPC;
                    if(string.IsNullOrWhiteSpace(item.ProductListingDetails.ISBN) == false)
                    {
                        // Length picks the field: a 10-character value goes to ISBN, and any other
                        // non-blank length, e.g. 13, goes to ISBN_13.
                        if(item.ProductListingDetails.ISBN.Length == 10)
                        {
                            productDO.ISBN = item.ProductListingDetails.ISBN;
                        }
                        // 13 Digit ISBN
                        else
                        {
                            productDO.ISBN_13 = item.ProductListingDetails.ISBN;
                        }
                    }
                    productDO.EAN = string.IsNullOrWhiteSpace(item.ProductListingDetails.EAN)
                                                ? null : item.ProductListingDetails.EAN;
                    if (item.ProductListingDetails.BrandMPN != null)
                    {
                        productDO.Brand = string.IsNullOrWhiteSpace(item.ProductListingDetails.BrandMPN.Brand)
                                                ? null : item.ProductListingDetails.BrandMPN.Brand;
                        productDO.MPN = string.IsNullOrWhiteSpace(item.ProductListingDetails.BrandMPN.MPN)
                                                ? null : item.ProductListingDetails.BrandMPN.MPN;
                    }

                    // eBay Specific Fields
                    productDO.eBayProductReferenceID = string.IsNullOrWhiteSpace(item.ProductListingDetails.ProductReferenceID)
                                                ? null : item.ProductListingDetails.ProductReferenceID;
                    productDO.eBayProductID = string.IsNullOrWhiteSpace(item.ProductListingDetails.ProductID)
                                                ? null : item.ProductListingDetails.ProductID;
                    productDO.eBayProductDetailsURL = string.IsNullOrWhiteSpace(item.ProductListingDetails.DetailsURL)
                                                ? null : item.ProductListingDetails.DetailsURL;
                }

                if (item.ShippingPackageDetails != null)
                {
                    // The MeasurementUnit enum is stored by its name as text.
                    productDO.MeasurementSystem = item.ShippingPackageDetails.MeasurementUnit.ToString();

                    // Each dimension and weight is copied only when present and greater than zero,
                    // so a missing or zero value keeps the existing one.
                    if (item.ShippingPackageDetails.PackageLength != null && item.ShippingPackageDetails.PackageLength.Value > 0)
                    {
                        productDO.MappedPackageLength = item.ShippingPackageDetails.PackageLength.Value;
                    }
                    if (item.ShippingPackageDetails.PackageWidth != null && item.ShippingPackageDetails.PackageWidth.Value > 0)
                    {
                        productDO.MappedPackageWidth = item.ShippingPackageDetails.PackageWidth.Value;
                    }
                    if (item.ShippingPackageDetails.PackageDepth != null && item.ShippingPackageDetails.PackageDepth.Value > 0)
                    {
                        // PackageDepth fills the height field.
                        productDO.MappedPackageHeight = item.ShippingPackageDetails.PackageDepth.Value;
                    }
                    // Importantly, with WeightMajor/Minor, populate only if value is greater than 0
                    if (item.ShippingPackageDetails.WeightMajor != null && item.ShippingPackageDetails.WeightMajor.Value > 0)
                    {
                        productDO.MappedWeightMajor = item.ShippingPackageDetails.WeightMajor.Value;
                    }
                    if (item.ShippingPackageDetails.WeightMinor != null && item.ShippingPackageDetails.WeightMinor.Value > 0)
                    {
                        productDO.MappedWeightMinor = item.ShippingPackageDetails.WeightMinor.Value;
                    }
                }
                                
                // IDs already loaded from the database take precedence; the description is parsed
                // only while the field is still null, as for new products.
                if (productDO.AdTemplateID == null)
                    productDO.AdTemplateID = BLManager.ExtractADTemplateID(item.Description);

                // Extract Consignor ID from the item description
                if (productDO.ConsignorID == null)
                    productDO.ConsignorID = BLManager.ExtractConsignorID(item.Description);


                // Add new item to dictionary
                productDOs.Add(item.ItemID, productDO);
            }

            return productDOs;
        }
    }
}
