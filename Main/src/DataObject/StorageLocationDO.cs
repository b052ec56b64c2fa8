using Common.DataObject;

namespace Main.DataObject
{
    /// <summary>
    /// One row of the StorageLocations table.
    /// </summary>
    public class StorageLocationDO : BaseDOType
    {
        public long LocationID { get; set; }
        public string LocationName { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }
        public string Location { get; set; }
    }
}
