/*
 * A consignor policy's id and name, carried with BaseDOType's Message and Validate.
 */
using Common.DataObject;

namespace Main.DataObject
{
    public class ConsignorPolicyDO : BaseDOType
    {
        public long ConsignorPolicyID { get; set; }
        public string PolicyName { get; set; }
    }
}
