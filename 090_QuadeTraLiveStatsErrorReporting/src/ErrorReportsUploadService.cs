/*
 * Sends a packaged error-report directory to the error-reports service as a multipart upload,
 * allowing one upload per fixture at a time and reporting status and progress through events.
 * UploadErrorReportAsync claims the fixture in a concurrent dictionary of cancellation sources and
 * packages the directory into memory, leaving out .pdf, .zip and .exe files. It then creates a
 * remote upload, sends the stream in parts, each to its own URL with retries, and completes the
 * upload with the collected ETags and alert parameters. Completion, cancellation and failure each
 * raise a status event and release the fixture's entry. CancelErrorReportUploading signals a
 * running upload's token, and Dispose cancels all of them.
 */
using System.Collections.Concurrent;
using QuadeTra.LiveStats.ErrorReporting.DataContracts;
using QuadeTra.LiveStats.ErrorReporting.Exceptions;
using QuadeTra.LiveStats.ErrorReporting.Models;
using QuadeTra.LiveStats.ErrorReporting.Settings;
using QuadeTra.LiveStats.ErrorReports.Client.V1;
using QuadeTra.LiveStats.ErrorReports.Contracts.V1;
using QuadeTra.LiveStats.Webapi.Client.Exceptions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Polly;
using Polly.Retry;

namespace QuadeTra.LiveStats.ErrorReporting;

/// <inheritdoc />
public sealed class ErrorReportsUploadService : IErrorReportsUploadService, IErrorReportsUploadStateService, IDisposable
{
    /// <summary>
    /// A key is present only while an upload for that fixture is running. The entry owns its
    /// CancellationTokenSource, which is disposed when the entry is removed.
    /// </summary>
    private readonly ConcurrentDictionary<string, CancellationTokenSource> _errorReportUploads = new();

    private readonly IOptions<ErrorReportsSettings> _options;
    private readonly ILogger<ErrorReportsUploadService> _logger;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IErrorReportsClient _errorReportsClient;
    private readonly IFilePackager _filePackager;
    /// <summary>
    /// The policy is built once in the constructor, so changes to the retry settings after
    /// construction are not picked up.
    /// </summary>
    private readonly AsyncRetryPolicy _policy;
    private readonly Func<FileInfo, bool> _fileFilter;

    /// <inheritdoc />
    public event EventHandler<ErrorReportUploadStateEventArgs> UploadStateChanged;

    /// <inheritdoc />
    public event EventHandler<ErrorReportUploadProgressEventArgs> UploadProgressChanged;

    public ErrorReportsUploadService(
        IOptions<ErrorReportsSettings> options,
        ILogger<ErrorReportsUploadService> logger,
        IErrorReportsClient errorReportsClient,
        IFilePackager filePackager,
        IHttpClientFactory httpClientFactory)
    {
        _options = options;
        _filePackager = filePackager;
        _httpClientFactory = httpClientFactory;
        _logger = logger;
        _errorReportsClient = errorReportsClient;

        _policy = CreatePolicy();
        _fileFilter = FileFilterFactory.ExcludingFileExtensions(new[] { ".pdf", ".zip", ".exe" });
    }

    /// <inheritdoc />
    public async Task UploadErrorReportAsync(string fixtureId, ErrorReportData data, string errorReportDirectory, Guid correlationId)
    {
        // Sits outside the try so that a rejected duplicate start does not reach the general
        // catch, which would report Failed and remove the entry belonging to the upload already
        // running.
        var cts = StartUpload(fixtureId);

        try
        {

            // The whole package is held in memory; its length is the total size reported in every
            // progress event.
            using var stream = new MemoryStream();

            _filePackager.PackageFiles(errorReportDirectory, _fileFilter, stream);

            // The upload must be created first, because its file name and upload id are needed by
            // every part and by completion.
            var upload = await CreateUploadAsync(fixtureId, correlationId, cts.Token);

            var eTags = await UploadAsync(stream, upload, fixtureId, correlationId, cts.Token);

            await CompleteUploadAsync(upload, eTags, data, fixtureId, correlationId, cts.Token);

            _logger.LogInformation("Error report upload finished.");

            EndUpload(fixtureId, ErrorReportUploadStatus.Completed);
        }
        catch (OperationCanceledException ex) when (cts.IsCancellationRequested)
        {
            _logger.LogWarning(ex, "[{fixtureId}] Error report upload canceled.", fixtureId);

            EndUpload(fixtureId, ErrorReportUploadStatus.Canceled);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "[{fixtureId}] Error while uploading error report.", fixtureId);

            EndUpload(fixtureId, ErrorReportUploadStatus.Failed);

            // The entry is already removed at this point, so the caller can retry at once. A
            // cancellation, by contrast, ends without an exception.
            throw new ErrorReportsException("Error report upload failed.", ex);
        }
    }

    private async Task<ErrorReportsUpload> CreateUploadAsync(string fixtureId, Guid correlationId, CancellationToken cancellationToken)
    {
        return await _errorReportsClient.CreateUpload(
                _options.Value.SportId,
                _options.Value.League,
                fixtureId,
                correlationId.ToString(),
                cancellationToken);
    }

    private Task CompleteUploadAsync(
        ErrorReportsUpload upload,
        ErrorReportsUploadETag[] eTags,
        ErrorReportData data,
        string fixtureId,
        Guid correlationId,
        CancellationToken cancellationToken)
    {
        var uploadRequest = new ErrorReportsUploadRequest
        {
            FileName = upload.FileName,
            ETags = eTags,
            AlertParameters = new Dictionary<string, string>
            {
                { "message", data.UserErrorText },
                { "email", data.UserEmail ?? string.Empty },
                { "environment", data.Environment },
                { "application", _options.Value.ApplicationName }
            }
        };

        return _errorReportsClient.CompleteUpload(
            _options.Value.SportId,
            _options.Value.League,
            fixtureId,
            upload.UploadId,
            uploadRequest,
            correlationId.ToString(),
            cancellationToken);
    }

    private async Task<ErrorReportsUploadETag[]> UploadAsync(
        Stream stream,
        ErrorReportsUpload upload,
        string fixtureId,
        Guid correlationId,
        CancellationToken cancellationToken)
    {
        // For example, a setting of 5 gives 5 * 1024 * 1024 = 5,242,880 bytes per part. The
        // product is int arithmetic, so the setting has to stay below 2048.
        var maxUploadSizeInBytes = _options.Value.MaxUploadSizeInMegabytes * 1024 * 1024;

        // One buffer is reused for every part and is allocated at full part size, even when the
        // package is smaller.
        var buffer = new byte[maxUploadSizeInBytes];

        var eTags = new List<ErrorReportsUploadETag>();
        var partNumber = 0;
        long uploadedSize = 0;
        int bytesRead;

        // Reports 0 of the total before any part is sent.
        RaiseUploadProgressChanged(fixtureId, stream.Length, uploadedSize);

        stream.Seek(0, SeekOrigin.Begin);

        // Each read becomes its own part. A 12 MB package with 5 MB parts gives parts 1 and 2 of 5
        // MB and part 3 of 2 MB, so three ETags. An empty package sends no parts and completes
        // with no ETags.
        while ((bytesRead = await stream.ReadAsync(buffer, cancellationToken)) > 0)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Part numbers start at 1.
            partNumber++;

            // A retry repeats the whole part, including fetching a fresh URL. Only
            // WebapiResponseException and HttpRequestException are retried, and
            // EnsureSuccessStatusCode throws the latter, so non-success responses are retried. The
            // buffer is not refilled until the awaited call returns, so every attempt sends the
            // same bytes.
            var eTag = await _policy.ExecuteAsync(async _ => await UploadPart(buffer, bytesRead, partNumber, upload, fixtureId, correlationId, cancellationToken), cancellationToken);

            eTags.Add(eTag);

            uploadedSize += bytesRead;

            RaiseUploadProgressChanged(fixtureId, stream.Length, uploadedSize);
        }

        return eTags.ToArray();
    }

    private async Task<ErrorReportsUploadETag> UploadPart(
        byte[] buffer,
        int bytesRead,
        int partNumber,
        ErrorReportsUpload upload,
        string fixtureId,
        Guid correlationId,
        CancellationToken cancellationToken)
    {
        var uploadUrlRequest = new ErrorReportsUploadUrlRequest
        {
            FileName = upload.FileName,
            PartNumber = partNumber
        };

        var url = await _errorReportsClient.GetUploadUrl(
                _options.Value.SportId,
                _options.Value.League,
                fixtureId,
                upload.UploadId,
                uploadUrlRequest,
                correlationId.ToString(),
                cancellationToken);

        // Only the first bytesRead bytes are wrapped and copied by ToArray, so a short final part
        // does not carry stale bytes left in the buffer by the previous part.
        using var memoryStream = new MemoryStream(buffer, 0, bytesRead);

        var client = _httpClientFactory.CreateClient("upload-client");

        var content = new ByteArrayContent(memoryStream.ToArray());

        content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/zip");

        var uploadResponse = await client.PutAsync(url, content, cancellationToken);

        uploadResponse.EnsureSuccessStatusCode();

        // The part's ETag is required for completion. A successful response without one throws
        // InvalidOperationException, which the policy does not retry, so the upload fails.
        if (uploadResponse.Headers.ETag?.Tag is null)
        {
            throw new InvalidOperationException("ETag is empty after successfull request.");
        }

        var eTag = new ErrorReportsUploadETag
        {
            PartNumber = partNumber,
            ETag = uploadResponse.Headers.ETag.Tag
        };

        return eTag;
    }

    /// <summary>
    /// TryAdd is atomic, so of two concurrent starts for the same fixture only one wins; the loser
    /// disposes its own source and throws before raising any event.
    /// </summary>
    private CancellationTokenSource StartUpload(string fixtureId)
    {
        var cts = new CancellationTokenSource();

        if (!_errorReportUploads.TryAdd(fixtureId, cts))
        {
            cts.Dispose();

            _logger.LogError("[{fixtureId}] Error report uploading is already in progress.", fixtureId);

            throw new ErrorReportsException("Error report upload is in progress");
        }

        // InProgress is raised after the entry is added, so only the upload that claimed the
        // fixture reports the state change.
        RaiseUploadStatusChanged(fixtureId, ErrorReportUploadStatus.InProgress);

        return cts;
    }

    /// <summary>
    /// The status event is raised before the entry is removed, so handlers still see the fixture as
    /// claimed.
    /// </summary>
    private void EndUpload(string fixtureId, ErrorReportUploadStatus status)
    {
        RaiseUploadStatusChanged(fixtureId, status);

        _errorReportUploads.TryRemove(fixtureId, out var cts);

        cts?.Dispose();
    }

    /// <summary>
    /// Backoff grows linearly as RetryInterval times the attempt number. With a 2-second interval
    /// and MaxRetries of 3, the waits are 2, 4 and 6 seconds, giving four attempts in all.
    /// </summary>
    private AsyncRetryPolicy CreatePolicy()
    {
        return Policy
            .Handle<WebapiResponseException>()
            .Or<HttpRequestException>()
            .WaitAndRetryAsync(_options.Value.MaxRetries, count => TimeSpan.FromSeconds(_options.Value.RetryInterval.TotalSeconds * count));
    }

    private void RaiseUploadStatusChanged(string fixtureId, ErrorReportUploadStatus status)
    {
        UploadStateChanged?.Invoke(this, new ErrorReportUploadStateEventArgs
        {
            FixtureId = fixtureId,
            UploadStatus = status
        });
    }

    private void RaiseUploadProgressChanged(string fixtureId, long totalSize, long uploadedSize)
    {
        UploadProgressChanged?.Invoke(this, new ErrorReportUploadProgressEventArgs
        {
            FixtureId = fixtureId,
            TotalSize = totalSize,
            UploadedSize = uploadedSize
        });
    }

    /// <summary>
    /// Does nothing for an unknown fixture or one already cancelled. Cancelling makes the running
    /// upload end through its Canceled path, which raises the event and removes the entry.
    /// </summary>
    public void CancelErrorReportUploading(string fixtureId, Guid correlationId)
    {
        _logger.LogInformation("Cancelling error report upload.");

        _errorReportUploads.TryGetValue(fixtureId, out var cts);

        if (cts is null)
        {
            return;
        }

        if (cts.IsCancellationRequested)
        {
            return;
        }

        cts.Cancel();
    }

    /// <summary>
    /// Cancels and disposes every running upload's source, then empties the dictionary so new
    /// uploads for those fixtures are no longer rejected.
    /// </summary>
    public void Dispose()
    {
        foreach (var upload in _errorReportUploads)
        {
            upload.Value.Cancel();

            upload.Value.Dispose();
        }

        _errorReportUploads.Clear();
    }
}
