/*
 * Gathers column-name strings as constants, each one's value spelled exactly like its own name, so
 * code that reads row fields refers to a compile-time name instead of repeating a literal.
 */
namespace Main.DatabaseManager
{
    /// <summary>
    /// Column names of the program's tables, as read from their rows.
    /// </summary>
    public static class TableColumnNames
    {
        public const string CreatedDate = "CreatedDate";
        /// <summary>
        /// The value must match the stored column name character for character, including the
        /// lower-case first letter.
        /// </summary>
        public const string eBayUserID = "eBayUserID";
        public const string OpeningQty = "OpeningQty";
        public const string OrderID = "OrderID";
        public const string ProductID = "ProductID";
        public const string ProfileID = "ProfileID";
        public const string PurchaseDate = "PurchaseDate";
        public const string PurchaseID = "PurchaseID";
        public const string Quantity = "Quantity";
        /// <summary>
        /// This is a separate column from Quantity; the two names are not interchangeable.
        /// </summary>
        public const string QuantityPurchased = "QuantityPurchased";
        public const string SiteID = "SiteID";
        public const string SupplierName = "SupplierName";
        public const string UserID = "UserID";
    }
}
