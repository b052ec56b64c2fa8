using Common.DataObject;
using eBayAPIManager.ebaySvc;

namespace Main.DataObject
{
    /// <summary>
    /// One category mapping of a site: an old category ID and the ID that replaced it.
    /// </summary>
    public class eBayCategoryMappingsDOType : BaseDOType
    {
        public SiteCodeType SiteID { get; set; }
        public string OldCategoryID { get; set; }
        public string NewCategoryID { get; set; }
    }
}
