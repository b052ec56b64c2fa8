/*
 * Three operations, Add, Edit and Delete, each with upper-case or synonym aliases that share its
 * value.
 */
namespace Common
{
    public enum OperationTypeEnum
    {
        Add,
        Edit,
        Delete,
        ADD = Add,
        Create = Add,
        UPDATE = Edit,
        Update = Edit,
        DELETE = Delete
    }
}
