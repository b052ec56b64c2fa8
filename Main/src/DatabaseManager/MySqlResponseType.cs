/*
 * Wraps a response base class, fixing its entity type to MySql.
 */
using Common;
using Common.DataObject;

namespace Main.DatabaseManager
{
    public class MySqlResponseType : MyAbstractResponseType
    {
        public MySqlResponseType() : base(EntityTypeEnum.MySql) { }
    }
}
