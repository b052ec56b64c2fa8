using Common.DataObject;

namespace Main.DataObject
{
    /// <summary>
    /// One compatibility of a listing; names and values are encoded as "Name=Value||".
    /// </summary>
    public class eBayListingCompatibilityDOType : BaseDOType
    {
        public string eBayItemID { get; set; }
        public string CompatibilityNamesAndValues { get; set; }
        public string CompatibilityNotes { get; set; }
    }
}
