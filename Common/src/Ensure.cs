/*
 * Holds a single assertion check: IsTrue returns quietly on true, and otherwise it can log the
 * message and then throws EnsureFailed. EnsureFailed carries that message and an optional inner
 * exception.
 */
using System;

namespace Common
{
    [Serializable]
    public class EnsureFailed : Exception
    {
        public EnsureFailed()
        {
        }

        public EnsureFailed(string errorMessage) : base(errorMessage)
        {
        }

        public EnsureFailed(string errorMessage, Exception ex) : base(errorMessage, ex)
        {
        }

    }

    public static class Ensure
    {

        /// <summary>
        /// A null argument fails the same way false does. Logging happens only when both a logger
        /// and a non-blank message are given. With throwException false, a failed check only logs,
        /// or does nothing.
        /// </summary>
        public static void IsTrue(bool? boolValue, string errorMessage = null, bool throwException=true, LogManagerType logManager = null)
        {
            if (boolValue.HasValue && boolValue.Value)
            {
                return;
            }

            if (logManager != null && !string.IsNullOrWhiteSpace(errorMessage))
            {
                LogManagerType.LogError(logManager, errorMessage);
            }

            if (throwException)
            {
                throw new EnsureFailed(errorMessage);
            }
        }                                                                    
    }
}
