/*
 * Uploads a report stream as a multipart upload. It creates an upload for the fixture, sends the
 * stream in numbered parts to per-part URLs, then completes the upload with the ETag returned for
 * each part. Each part, URL lookup included, is retried on web API or HTTP errors with capped
 * exponential backoff. UploadProgressChanged reports the total and uploaded byte counts before the
 * first part and after each one. UploadReportAsync fails in one of three ways: cancellation
 * unchanged, a conflict as ReportAlreadyExistsException, or anything else as
 * ReportUploadException.
 */
using QuadeTra.LiveStats.Reports.Client.V1;
using QuadeTra.LiveStats.Reports.Contracts.V1;
using QuadeTra.LiveStats.ReportingStorage.Exceptions;
using QuadeTra.LiveStats.ReportingStorage.Models;
using QuadeTra.LiveStats.ReportingStorage.Settings;
using QuadeTra.LiveStats.Webapi.Client.Exceptions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Polly;
using Polly.Retry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.ReportingStorage;

public sealed class ReportsUploadService : IReportsUploadService, IReportsUploadStateService
{
    private readonly IOptions<ReportsUploadSettings> _options;
    private readonly ILogger<ReportsUploadService> _logger;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IReportsUploadClient _reportsUploadClient;

    private readonly AsyncRetryPolicy _policy;

    public ReportsUploadService(
        IOptions<ReportsUploadSettings> options,
        ILogger<ReportsUploadService> logger,
        IReportsUploadClient reportsUploadClient,
        IHttpClientFactory httpClientFactory)
    {
        _options = options;
        _httpClientFactory = httpClientFactory;
        _logger = logger;
        _reportsUploadClient = reportsUploadClient;
        _policy = CreatePolicy();
    }

    public async Task UploadReportAsync(
        string fixtureId,
        string reportType,
        Stream stream,
        Guid correlationId,
        CancellationToken cancellationToken)
    {
        try
        {
            // The returned upload carries the UploadId and FileName that every later part request
            // and the completion call refer to.
            ReportsUpload upload = await CreateUploadAsync(fixtureId, reportType, correlationId, cancellationToken);

            ReportsUploadETag[] eTags = await UploadAsync(stream, upload, fixtureId, correlationId, cancellationToken);

            await CompleteUploadAsync(upload, eTags, fixtureId, correlationId, cancellationToken);

            _logger.LogInformation("[{fixtureId}] Report upload finished.", fixtureId);
        }
        catch (OperationCanceledException exception)
        {
            _logger.LogWarning(exception, "[{fixtureId}] Report upload canceled.", fixtureId);
            // Cancellation is rethrown as is, so a timeout or cancel is not wrapped as
            // ReportUploadException and retried by the storage service.
            throw;
        }
        catch (WebapiResponseException exception) when (exception is not null && exception.StatusCode == HttpStatusCode.Conflict)
        {
            // HTTP 409 means a report already exists for the fixture. It is mapped separately so
            // the storage base class reports Duplicate instead of retrying.
            _logger.LogError(exception, "[{fixtureId}] Error while uploading report. Another report already exists.", fixtureId);
            throw new ReportAlreadyExistsException("Report upload failed. Another report already exists.", exception);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "[{fixtureId}] Error while uploading report.", fixtureId);
            // Every other error, including part retries that ran out and a missing ETag, becomes
            // ReportUploadException, which the storage base class retries as a whole new upload.
            throw new ReportUploadException("Report upload failed.", exception);
        }
    }

    private async Task<ReportsUpload> CreateUploadAsync(string fixtureId, string reportType, Guid correlationId, CancellationToken cancellationToken)
    {
        var request = new ReportsUploadCreateRequest
        {
            ReportType = reportType,
        };

        // The application, sport and league from settings, together with the fixture id, address
        // the upload; the correlation id is passed as a string.
        return await _reportsUploadClient.CreateUpload(
            _options.Value.ApplicationId,
            _options.Value.SportId,
            _options.Value.League,
            fixtureId,
            request,
            correlationId.ToString(),
            cancellationToken);
    }

    private Task CompleteUploadAsync(ReportsUpload upload, ReportsUploadETag[] eTags, string fixtureId, Guid correlationId, CancellationToken cancellationToken)
    {
        // The ETags are in part order, because parts are uploaded one after another and each is
        // added to the list as it finishes.
        var request = new ReportsUploadRequest
        {
            FileName = upload.FileName,
            ETags = eTags,
        };

        return _reportsUploadClient.CompleteUpload(
            _options.Value.ApplicationId,
            _options.Value.SportId,
            _options.Value.League,
            fixtureId,
            upload.UploadId,
            request,
            correlationId.ToString(),
            cancellationToken);
    }

    private async Task<ReportsUploadETag[]> UploadAsync(Stream stream, ReportsUpload upload, string fixtureId, Guid correlationId, CancellationToken cancellationToken)
    {
        // Parts are at most MaxUploadSizeInMegabytes in size. With 5 the buffer is 5,242,880
        // bytes, so a 12 MB report read from a MemoryStream goes as parts 1, 2 and 3 of 5, 5 and 2
        // MB.
        var bufferSize = _options.Value.MaxUploadSizeInMegabytes * 1024 * 1024;
        var buffer = new byte[bufferSize];
        var eTags = new List<ReportsUploadETag>();
        var partNumber = 0;

        var uploadedSize = 0L;
        int bytesRead;

        // Length is read before any part is sent, so the stream must support it; the first event
        // reports zero uploaded bytes.
        RaiseUploadProgressChanged(fixtureId, stream.Length, uploadedSize);

        // Rewinds so the whole stream is sent even if its position was moved before the call.
        stream.Seek(0, SeekOrigin.Begin);
        while ((bytesRead = await stream.ReadAsync(buffer, cancellationToken)) > 0)
        {
            cancellationToken.ThrowIfCancellationRequested();

            partNumber++;
            // One buffer is reused for every part. This works because the loop waits for each
            // part, retries included, before the next read overwrites it, so the lambda still sees
            // this part's bytesRead and partNumber.
            ReportsUploadETag eTag = await _policy.ExecuteAsync(_ => UploadPart(buffer, bytesRead, partNumber, upload, fixtureId, correlationId, cancellationToken), cancellationToken);
            eTags.Add(eTag);

            uploadedSize += bytesRead;

            RaiseUploadProgressChanged(fixtureId, stream.Length, uploadedSize);
        }

        return eTags.ToArray();
    }

    private async Task<ReportsUploadETag> UploadPart(byte[] buffer, int bytesRead, int partNumber, ReportsUpload upload, string fixtureId, Guid correlationId, CancellationToken cancellationToken)
    {
        var request = new ReportsUploadUrlRequest
        {
            FileName = upload.FileName,
            PartNumber = partNumber,
        };

        // A new upload URL is requested on each attempt, because this lookup sits inside the
        // retried method.
        string uploadUrl = await _reportsUploadClient.GetUploadUrl(
            _options.Value.ApplicationId,
            _options.Value.SportId,
            _options.Value.League,
            fixtureId,
            upload.UploadId,
            request,
            correlationId.ToString(),
            cancellationToken);

        // ToArray copies only the first bytesRead bytes, so a shorter last part does not carry
        // leftover bytes from the previous part.
        using var memoryStream = new MemoryStream(buffer, index: 0, count: bytesRead);

        var httpClient = _httpClientFactory.CreateClient("reports-upload-client");
        var content = new ByteArrayContent(memoryStream.ToArray());
        content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/pdf");

        HttpResponseMessage response = await httpClient.PutAsync(uploadUrl, content, cancellationToken);

        // A non-success status throws HttpRequestException, which the per-part policy retries.
        response.EnsureSuccessStatusCode();

        // The completion call needs each part's ETag, so a success without one fails the upload.
        // This exception is not retried per part.
        if (response.Headers.ETag?.Tag is null)
        {
            throw new InvalidOperationException("ETag is empty after successfull request.");
        }

        return new ReportsUploadETag
        {
            PartNumber = partNumber,
            ETag = response.Headers.ETag.Tag,
        };
    }

    private AsyncRetryPolicy CreatePolicy()
    {
        return Policy
            .Handle<WebapiResponseException>()
            .Or<HttpRequestException>()
            .WaitAndRetryAsync(
                retryCount: _options.Value.MaxRetries,
                sleepDurationProvider: retryAttempt =>
                {
                    // Uses the same capped doubling as the storage service, 1, 2, 4, 8 seconds up
                    // to MaxRetryInterval, but with the count and cap from ReportsUploadSettings.
                    var time = Math.Pow(2, retryAttempt - 1);
                    var maxRetryInterval = _options.Value.MaxRetryInterval.TotalSeconds;
                    return TimeSpan.FromSeconds(time > maxRetryInterval ? maxRetryInterval : time);
                });
    }

    public event EventHandler<ReportUploadProgressEventArgs>? UploadProgressChanged;

    private void RaiseUploadProgressChanged(string fixtureId, long totalSize, long uploadedSize)
    {
        UploadProgressChanged?.Invoke(this, new ReportUploadProgressEventArgs
        {
            FixtureId = fixtureId,
            TotalSize = totalSize,
            UploadedSize = uploadedSize,
        });
    }
}
