/*
 * Declares logging for errors, optionally with a message, and for informational text.
 */
using System;

internal interface ILogger
{
    void WriteError(Exception ex);
    void WriteError(string message, Exception ex);
    void WriteInfo(string message);
}
