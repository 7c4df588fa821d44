/*
 * States an error-report upload can be in, reported through ErrorReportUploadStateEventArgs.
 */
namespace QuadeTra.LiveStats.ErrorReporting.Models;

public enum ErrorReportUploadStatus
{
    InProgress,
    Completed,
    Canceled,
    Failed
}
