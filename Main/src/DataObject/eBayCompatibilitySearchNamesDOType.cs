using Common.DataObject;
using eBayAPIManager.ebaySvc;

namespace Main.DataObject
{
    /// <summary>
    /// One compatibility search property of a site and vehicle type.
    /// </summary>
    public class eBayCompatibilitySearchNamesDOType : BaseDOType
    {
        public SiteCodeType SiteID { get; set; }
        public string CompatibleVehicleType { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public int DisplaySequence { get; set; }
    }
}
