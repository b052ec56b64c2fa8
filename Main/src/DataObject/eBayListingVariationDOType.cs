/*
 * Holds one variation of a listing, as a data object derived from BaseDOType, tied to its listing
 * through eBayItemID.
 */
using Common.DataObject;

namespace Main.DataObject
{
    /// <summary>
    /// One variation of a listing (ListingVariations table).
    /// </summary>
    public class eBayListingVariationDOType : BaseDOType
    {
        public string eBayItemID { get; set; }
        public string SKU { get; set; }
        public double StartPrice { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// Kept beside Quantity. Nothing here checks how the two relate.
        /// </summary>
        public int QuantitySold { get; set; }
        public string VariationSpecifics { get; set; }
    }
}
