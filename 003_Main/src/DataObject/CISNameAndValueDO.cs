using Common;
using Common.DataObject;
using Common.Resources.LookupValues;

namespace Main.DataObject
{
    public class CISNameAndValueDO : BaseDOType
    {
    }
}
