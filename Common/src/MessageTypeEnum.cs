/*
 * Message severities numbered 0 to 3; ERROR is an alias that holds the same value as Error.
 */
using System;

namespace Common
{
    public enum MessageTypeEnum
    {
        Information,
        Warning,
        Error,
        Exception,
        ERROR = Error
    }
}
