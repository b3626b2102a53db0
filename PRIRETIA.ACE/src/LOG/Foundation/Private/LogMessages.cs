/*
 * Reporting helpers that write the error text to the trace listeners through Trace.TraceError and
 * then throw, so each failure shows up both in the trace and at the caller. None of them returns
 * normally.
 */
using System;
using System.Diagnostics;

namespace PRIRETIA.ACE.LOG.Foundation.Private
{
    /// <summary>
    /// Writes each message to the trace as an error, then throws.
    /// </summary>
    internal static class LogMessages
    {
        internal static void ReportExceptionAndThrowException(Exception ex)
        {
            Trace.TraceError(ex.ToString());
            throw ex;
        }

        internal static void ReportNullArgumentAndThrowException(string argumentName)
        {
            Trace.TraceError("Null argument: " + argumentName);
            throw new ArgumentNullException(argumentName);
        }

        internal static void ReportErrorAndThrowException(string message)
        {
            Trace.TraceError(message);
            // The thrown type is exactly Exception, not a subclass.
            throw new Exception(message);
        }
    }
}
