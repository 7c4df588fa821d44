/*
 * Sealed exception type for a report that already exists; both constructors pass the message, and
 * optionally an inner exception, to Exception.
 */
namespace QuadeTra.LiveStats.ReportingStorage.Exceptions;

public sealed class ReportAlreadyExistsException : Exception
{
    public ReportAlreadyExistsException(string message, Exception innerException) 
        : base(message, innerException)
    {
    }

    public ReportAlreadyExistsException(string message) 
        : base(message)
    {
    }
}
