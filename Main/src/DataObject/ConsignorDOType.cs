/*
 * A consignor's id and name, carried with BaseDOType's Message and Validate.
 */
using Common.DataObject;

namespace Main.DataObject
{
    public class ConsignorDOType : BaseDOType
    {
        public long ConsignorID { get; set; }
        public string ConsignorName { get; set; }
    }
}
