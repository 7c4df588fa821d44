/*
 * Uploads a prepared report directory asynchronously; cancellation is requested by passing the
 * same fixture id and correlation id used for the upload.
 */
using System;
using System.Threading.Tasks;

using QuadeTra.LiveStats.ErrorReporting.DataContracts;

namespace QuadeTra.LiveStats.ErrorReporting;

public interface IErrorReportsUploadService
{
    Task UploadErrorReportAsync(
        string? fixtureId,
        ErrorReportData reportData,
        string errorReportDirectory,
        Guid correlationId);

    void CancelErrorReportUploading(string? fixtureId, Guid correlationId);
}
