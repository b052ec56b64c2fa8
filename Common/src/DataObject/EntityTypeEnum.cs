/*
 * Six entity kinds, numbered from 0 for UseCase to 5 for Other in declaration order.
 */
namespace Common.DataObject
{
    public enum EntityTypeEnum
    {
        UseCase,
        ApiCall,
        Sql,
        Method,
        MySql,
        Other
    }
}
