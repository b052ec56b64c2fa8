using eBayAPIManager.ShoppingService;

namespace Main.DataObject
{
    /// <summary>
    /// One product found in the eBay catalog through the shopping service, as listed in the
    /// search results.
    /// </summary>
    public class CatalogProductUsingShoppingDO
    {
        public CatalogProductUsingShoppingDO(CatalogProductType catalogProduct)
        {
            CatalogProduct = catalogProduct;
        }

        public CatalogProductType CatalogProduct { get; private set; }
    }
}
