/*
 * Sealed exception type for report upload failures; its two constructors pass the message and an
 * optional inner exception to Exception.
 */
namespace QuadeTra.LiveStats.ReportingStorage.Exceptions;

public sealed class ReportUploadException : Exception
{
    public ReportUploadException(string message, Exception innerException) 
        : base(message, innerException)
    {
    }

    public ReportUploadException(string message) 
        : base(message)
    {
    }
}
