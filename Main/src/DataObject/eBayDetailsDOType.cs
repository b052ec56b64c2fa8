using System;
using Common.DataObject;

namespace Main.DataObject
{
    /// <summary>
    /// One entry of eBay's site details (eBayDetails table).
    /// </summary>
    public class eBayDetailsDOType : BaseDOType
    {
        public string SiteID { get; set; }
        public string DetailType { get; set; }
        public string DetailID { get; set; }
        public string Description { get; set; }
        public string ExtraInfo { get; set; }
        public string Version { get; set; }
        public DateTime UpdateTime { get; set; }
    }
}
