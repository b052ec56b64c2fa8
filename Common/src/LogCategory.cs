/*
 * Log categories; XML shares its value with ApiCall, and ERROR shares its value with Error.
 */
using Common.DataObject;

namespace Common
{
    public enum LogCategory
    {
        Debug,
        Info,
        Warning,
        Error,
        Exception,
        Performance,
        SqlCall,
        ApiCall,
        APPLICATION,
        XML = ApiCall,
        ERROR = Error
    }
}
