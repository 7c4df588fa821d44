/*
 * Exception whose only data is the caller-supplied message passed to the base Exception.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Exceptions;

public class UnsupportedReportTypeException : Exception
{
    public UnsupportedReportTypeException(string message)
        : base(message)
    {
    }
}
