/*
 * Declares a data object type deriving from BaseDOType that adds no members.
 */
using Common;
using Common.DataObject;

namespace Main.DataObject
{
    public class CISNameAndValueDO : BaseDOType
    {
    }
}
