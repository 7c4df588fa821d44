/*
 * Lets clients start or cancel an error report upload for a fixture. UploadErrorReport copies the
 * screenshot into the reporting ImageInfo contract and then queues the rest on the thread pool, so
 * the hub call returns before any work is done. The queued steps run in a fixed order: build the
 * report data, create a directory, write the data into it, upload, and finally delete the
 * directory. Cancellation goes straight to the upload service with the same fixture id and
 * correlation id.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.ErrorReporting;
using QuadeTra.LiveStats.ErrorReporting.Exceptions;
using QuadeTra.LiveStats.Hubs.Models;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using ImageInfo = QuadeTra.LiveStats.ErrorReporting.DataContracts.ImageInfo;

namespace QuadeTra.LiveStats.Hubs.ErrorReports;

public class ErrorReportsHub : Hub<Interfaces.IErrorReportsHubClient>
{
    private readonly IErrorReportsUploadService _errorReportsUploadService;
    private readonly IErrorReportDataProvider _errorReportDataProvider;
    private readonly ILogger<ErrorReportsHub> _logger;

    public ErrorReportsHub(
        ILogger<ErrorReportsHub> logger,
        IErrorReportDataProvider errorReportDataProvider,
        IErrorReportsUploadService errorReportsUploadService)
    {
        _logger = logger;
        _errorReportDataProvider = errorReportDataProvider;
        _errorReportsUploadService = errorReportsUploadService;
    }

    public void UploadErrorReport(
        RequestMetadata requestMetadata,
        string fixtureId,
        string message,
        Hubs.Models.ImageInfo screenshot,
        string email)
    {
        // This runs on the caller's thread, so a null screenshot fails here, before any background
        // work is queued.
        var image = new ImageInfo()
        {
            Base64 = screenshot.Base64,
            Format = screenshot.Format
        };

        // The task is discarded, so the caller does not wait for it, and each step inside relies
        // on the output of the step before it.
        _ = Task.Run(async () =>
        {
            string errorReportDirPath = null;
            try
            {
                var errorReportData = _errorReportDataProvider.GetErrorReportData(
                    fixtureId,
                    message,
                    image,
                    email);

                // The provider fills in the directory path through out, and the next steps write
                // into it.
                _errorReportDataProvider.CreateErrorReportDirectory(out errorReportDirPath);
                _errorReportDataProvider
                    .PutErrorReportDataToDirectory(fixtureId, errorReportData, errorReportDirPath);
                // The correlation id from the request goes along with the fixture id, and that is
                // the same pair that CancelErrorReportUploading passes to the service.
                await _errorReportsUploadService
                    .UploadErrorReportAsync(fixtureId, errorReportData, errorReportDirPath,
                        requestMetadata.CorrelationId);
            }
            catch (ErrorReportsException ex)
            {
                // Reporting exceptions carry their own message and are logged, then passed on.
                _logger.LogError(ex,
                    "[{fixtureId}] Error while uploading error report.", fixtureId);
                throw HubHelper.Failure(ex.Message);
            }
            catch (Exception ex)
            {
                // Any non-reporting exception is logged in full, but only a generic message is put
                // into the hub failure.
                _logger.LogError(ex,
                    "[{fixtureId}] Error while uploading error report.", fixtureId);
                throw HubHelper.Failure("Error report upload failed.");
            }
            finally
            {
                // This runs after success or failure, even when the data could not be gathered and
                // no directory was created, and it takes no path argument.
                _errorReportDataProvider.DeleteErrorReportDirectory();
            }
        });
    }

    /// <summary>
    /// This runs synchronously on the caller. Any exception is logged and turned into a generic hub
    /// failure.
    /// </summary>
    public void CancelErrorReportUploading(
        RequestMetadata requestMetadata,
        string fixtureId)
    {
        try
        {
            _errorReportsUploadService.CancelErrorReportUploading(fixtureId, requestMetadata.CorrelationId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex,
                "[{fixtureId}] Error while cancelling error report.", fixtureId);
            throw HubHelper.Failure("Error report upload cancel failed.");
        }
    }
}
