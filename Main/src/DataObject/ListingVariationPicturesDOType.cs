using Common.DataObject;

namespace Main.DataObject
{
    /// <summary>
    /// A picture of one variation value of a listing (ListingVariationPictures table).
    /// </summary>
    public class ListingVariationPicturesDOType : BaseDOType
    {
        public string eBayItemID { get; set; }
        public string VariationSpecificValue { get; set; }
        public string PictureURL { get; set; }
        public string LocalPicturePath { get; set; }
    }
}
