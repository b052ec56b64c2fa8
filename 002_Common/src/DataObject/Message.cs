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
        Exception
    }

    /// <summary>
    /// Origin of a message: the API, the database, or anywhere else.
    /// </summary>
    public enum MessageSource
    {
        Api,
        Database,
        General
    }
}
