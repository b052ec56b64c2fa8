/*
 * Holds a product ID together with arrays of local paths, uploaded paths and picture IDs for that
 * product's pictures.
 */
using Common.DataObject;

namespace Main.DataObject
{
    public class ProductPictureDOType:BaseDOType
    {
        public long ProductID { get; set; }
        public string[] LocalPaths { get; set; }
        public string[] UploadedPaths { get; set; }
        public long[] PictureIDs { get; set; }

        public ProductPictureDOType()
        {
        }
    }
}
