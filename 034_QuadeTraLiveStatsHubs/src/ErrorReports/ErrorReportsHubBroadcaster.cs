/*
 * Relays upload events from the upload state service to the clients of ErrorReportsHub through the
 * base class's CallOnClients. The constructor subscribes to the state and progress events, and
 * Dispose removes the same two handlers. Each event is copied into a hub model before sending, and
 * the status enum is translated member by member.
 */
using QuadeTra.LiveStats.ErrorReporting;
using QuadeTra.LiveStats.ErrorReporting.Models;
using QuadeTra.LiveStats.Hubs.ErrorReports.Interfaces;
using QuadeTra.LiveStats.Hubs.ErrorReports.Models;
using Microsoft.AspNetCore.SignalR;
using System;

namespace QuadeTra.LiveStats.Hubs.ErrorReports;

public sealed class ErrorReportsHubBroadcaster : HubBroadcaster<ErrorReportsHub, IErrorReportsHubClient>, IDisposable
{
    private readonly IErrorReportsUploadStateService _errorReportsUploadStateService;

    public ErrorReportsHubBroadcaster(IHubContext<ErrorReportsHub, IErrorReportsHubClient> context,
        IErrorReportsUploadStateService errorReportsUploadStateService) : base(context)
    {
        _errorReportsUploadStateService = errorReportsUploadStateService;

        // While these handlers are attached, the service holds a reference to this instance, until
        // Dispose detaches them.
        _errorReportsUploadStateService.UploadStateChanged += ErrorReportUploadStateChanged;
        _errorReportsUploadStateService.UploadProgressChanged += ErrorReportUploadProgressChanged;
    }

    private void ErrorReportUploadProgressChanged(object sender, ErrorReportUploadProgressEventArgs e)
    {
        // All four values are copied as given, and the percentage is not recomputed from the two
        // sizes.
        CallOnClients(c => c.OnErrorReportProgressChanged(new ErrorReportUploadProgress()
        {
            FixtureId = e.FixtureId,
            TotalSize = e.TotalSize,
            UploadedSize = e.UploadedSize,
            UploadedPercentage = e.UploadedPercentage
        }));
    }

    private void ErrorReportUploadStateChanged(object sender, ErrorReportUploadStateEventArgs e)
    {
        CallOnClients(c => c.OnErrorReportStateChanged(new ErrorReportUploadState()
        {
            FixtureId = e.FixtureId,
            UploadStatus = Translate(e.UploadStatus)
        }));
    }

    /// <summary>
    /// Maps the four statuses by name. Any other value throws ArgumentOutOfRangeException inside
    /// the state-changed handler, and no message is sent.
    /// </summary>
    private static Models.ErrorReportUploadStatus Translate(ErrorReporting.Models.ErrorReportUploadStatus errorReportUploadStatus)
    {
        return errorReportUploadStatus switch
        {
            ErrorReporting.Models.ErrorReportUploadStatus.InProgress => Models.ErrorReportUploadStatus.InProgress,
            ErrorReporting.Models.ErrorReportUploadStatus.Completed => Models.ErrorReportUploadStatus.Completed,
            ErrorReporting.Models.ErrorReportUploadStatus.Canceled => Models.ErrorReportUploadStatus.Canceled,
            ErrorReporting.Models.ErrorReportUploadStatus.Failed => Models.ErrorReportUploadStatus.Failed,
            _ => throw new ArgumentOutOfRangeException(nameof(errorReportUploadStatus), errorReportUploadStatus, null)
        };
    }

    /// <summary>
    /// This must detach exactly the handlers attached in the constructor, or the service keeps
    /// calling a disposed broadcaster.
    /// </summary>
    public void Dispose()
    {
        _errorReportsUploadStateService.UploadStateChanged -= ErrorReportUploadStateChanged;
        _errorReportsUploadStateService.UploadProgressChanged -= ErrorReportUploadProgressChanged;
    }
}
