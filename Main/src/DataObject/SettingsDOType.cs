using Common.DataObject;
using eBayAPIManager.ebaySvc;

namespace Main.DataObject
{
    /// <summary>
    /// One setting (Settings table); SiteID is null for a setting that holds for every site.
    /// </summary>
    public class SettingsDOType : BaseDOType
    {
        public SettingNameEnum SettingName { get; set; }
        public string SettingValue { get; set; }
        public SiteCodeType? SiteID { get; set; }
    }
}
