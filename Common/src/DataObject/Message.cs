/*
 * Holds two enums. In MessageType, Information and MessageType_Exception are aliases with the same
 * values as Info and Exception. In MessageSource, look-alike names such as Api and API, or EBAY
 * and eBay, are separate values.
 */
using System;
using System.ComponentModel;
using Common.DataObject;

namespace Common.DataObject
{
    public enum MessageType
    {
        Info,
        Warning,
        Error,
        Exception,
        Debug,
        Information = Info,
        MessageType_Exception = Exception
    }

    public enum MessageSource
    {
        Api,
        Database,
        General,
        API,
        APIManager,
        DatabaseManager,
        EBAY,
        eBay,
        eBayAPIManager,
        Ralvavex,
        MessageSource_Database_ExecuteSQL_Method,
        MessageSource_UI_Event_Handler
    }
}
