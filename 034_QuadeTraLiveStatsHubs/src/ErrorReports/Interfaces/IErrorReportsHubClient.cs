/*
 * Client callbacks for error report uploads: one for state changes, one for progress updates.
 */
using QuadeTra.LiveStats.Hubs.ErrorReports.Models;

namespace QuadeTra.LiveStats.Hubs.ErrorReports.Interfaces;

public interface IErrorReportsHubClient
{
    Task OnErrorReportStateChanged(ErrorReportUploadState model);

    Task OnErrorReportProgressChanged(ErrorReportUploadProgress model);
}
