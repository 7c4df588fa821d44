/*
 * Tests cover the error-report upload service and the report data provider. For the upload, the
 * app data folder is zipped and the zip is put to the storage URL the API hands out. The storage
 * etag then goes into the completion request. A local HTTP server acts as storage, and its status
 * code decides whether the upload completes or fails. StalledApi holds an upload open so that a
 * duplicate upload can be refused and the running one cancelled. The Nothing<T> proxy answers the
 * provider's lookups with defaults.
 */
using System.IO.Compression;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.ErrorReporting;
using QuadeTra.LiveStats.ErrorReporting.DataContracts;
using QuadeTra.LiveStats.ErrorReporting.Exceptions;
using QuadeTra.LiveStats.ErrorReporting.Models;
using QuadeTra.LiveStats.ErrorReporting.Settings;
using QuadeTra.LiveStats.ErrorReports.Client.V1;
using QuadeTra.LiveStats.ErrorReports.Contracts.V1;
using Xunit;

namespace Services.Tests;

public class ErrorReportingTests
{
    /// <summary>The error reports API: opens a session and hands out the storage URL each part is put to.</summary>
    private sealed class ErrorReportsApi(Uri storage) : IErrorReportsClient
    {
        /// <summary>
        /// The last completion request is recorded here; it stays null when the upload never
        /// reaches completion.
        /// </summary>
        public ErrorReportsUploadRequest? Completed { get; private set; }

        public Task<ErrorReportsUpload> CreateUpload(int sportId, string league, string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default)
            => Task.FromResult(new ErrorReportsUpload { UploadId = "u-1", FileName = fixtureId + ".zip" });

        public Task<string> GetUploadUrl(int sportId, string league, string fixtureId, string uploadId, ErrorReportsUploadUrlRequest request, string? correlationId = null, CancellationToken cancellationToken = default)
            => Task.FromResult(new Uri(storage, $"{request.FileName}?part={request.PartNumber}").ToString());

        public Task CompleteUpload(int sportId, string league, string fixtureId, string uploadId, ErrorReportsUploadRequest request, string? correlationId = null, CancellationToken cancellationToken = default)
        {
            Completed = request;
            return Task.CompletedTask;
        }
    }

    [Theory]
    [InlineData(200, ErrorReportUploadStatus.Completed)]
    [InlineData(500, ErrorReportUploadStatus.Failed)]
    public async Task ErrorReportIsPackagedIntoAZipAndUploaded(int storageStatus, ErrorReportUploadStatus expected)
    {
        var directory = Directory.CreateTempSubdirectory();
        File.WriteAllText(Path.Combine(directory.FullName, "app.log"), "boom");
        File.WriteAllText(Path.Combine(directory.FullName, "report.pdf"), "pdf");
        Directory.CreateDirectory(Path.Combine(directory.FullName, "games"));
        File.WriteAllText(Path.Combine(directory.FullName, "games", "events.db"), "events");
        // Every storage request gets the chosen status and a quoted etag-1 value.
        using var storage = new LocalHttpServer((_, _) => (storageStatus, [], "\"etag-1\""));
        var api = new ErrorReportsApi(storage.BaseUri);
        // With MaxRetries at 0, a 500 fails on the first attempt. The tiny files fit in one part
        // under the 1 MB limit, so exactly one storage request is made.
        var service = new ErrorReportsUploadService(
            Options.Create(new ErrorReportsSettings
            {
                ApplicationDataDirectory = directory.FullName, Environment = "Test", DeviceName = "pc", VersionInformation = null!,
                MaxUploadSizeInMegabytes = 1, MaxRetries = 0, RetryInterval = TimeSpan.Zero, SportId = 1, League = "nba", ApplicationName = "LiveStats"
            }),
            NullLogger<ErrorReportsUploadService>.Instance, api, new ZipFilePackager(), new PlainHttpClientFactory());
        var states = new List<ErrorReportUploadStatus>();
        service.UploadStateChanged += (_, e) => states.Add(e.UploadStatus);
        var data = new ErrorReportData
        {
            UserErrorText = "Scores froze", DeviceName = "pc", ApplicationName = "LiveStats", SubmittedInGame = true, License = null!,
            FixtureData = [], ScreenShot = null!, VersionInfo = null!, Environment = "Test", UserEmail = null
        };

        // The task is held rather than awaited, so each branch below can await it in its own way.
        var upload = service.UploadErrorReportAsync("fx-1", data, directory.FullName, Guid.NewGuid());

        if (expected == ErrorReportUploadStatus.Failed)
        {
            await Assert.ThrowsAsync<ErrorReportsException>(() => upload);
            // A failed part put must not be followed by a completion call.
            Assert.Null(api.Completed);
        }
        else
        {
            await upload;
            // The quotes the storage sent are trimmed from the etag before comparing; the part
            // number is 1.
            Assert.Equal(("etag-1", 1), (api.Completed!.ETags.Single().ETag.Trim('"'), api.Completed.ETags.Single().PartNumber));
            // The user's error text reaches the completion request under "message".
            Assert.Equal("Scores froze", api.Completed.AlertParameters["message"]);
        }

        // Each upload raises exactly two state changes: InProgress, then the outcome.
        Assert.Equal([ErrorReportUploadStatus.InProgress, expected], states);
        var (method, path, body) = Assert.Single(storage.Requests);
        Assert.Equal(("PUT", "/fx-1.zip"), (method, path));
        using var zip = new ZipArchive(new MemoryStream(body));
        // The zip holds app.log and games/events.db but not report.pdf. The nested entry is
        // expected with the separator Path.Combine gives on the platform, and Order() removes any
        // dependence on entry order.
        Assert.Equal(["app.log", Path.Combine("games", "events.db")], zip.Entries.Select(e => e.FullName).Order());
        directory.Delete(true);
    }

    /// <summary>An error reports API whose upload session never opens until the upload is cancelled.</summary>
    private sealed class StalledApi : IErrorReportsClient
    {
        public async Task<ErrorReportsUpload> CreateUpload(int sportId, string league, string fixtureId, string? correlationId = null, CancellationToken cancellationToken = default)
        {
            // The task waits until the token is cancelled and then throws TaskCanceledException,
            // so the return is never reached.
            await Task.Delay(Timeout.Infinite, cancellationToken);
            return null!;
        }

        public Task<string> GetUploadUrl(int sportId, string league, string fixtureId, string uploadId, ErrorReportsUploadUrlRequest request, string? correlationId = null, CancellationToken cancellationToken = default)
            => throw new NotSupportedException();

        public Task CompleteUpload(int sportId, string league, string fixtureId, string uploadId, ErrorReportsUploadRequest request, string? correlationId = null, CancellationToken cancellationToken = default)
            => throw new NotSupportedException();
    }

    [Fact]
    public async Task ASecondUploadOfTheSameFixtureIsRefusedAndTheRunningOneCanStillBeCancelled()
    {
        var directory = Directory.CreateTempSubdirectory();
        var service = new ErrorReportsUploadService(
            Options.Create(new ErrorReportsSettings
            {
                ApplicationDataDirectory = directory.FullName, Environment = "Test", DeviceName = "pc", VersionInformation = null!,
                MaxUploadSizeInMegabytes = 1, MaxRetries = 0, RetryInterval = TimeSpan.Zero, SportId = 1, League = "nba", ApplicationName = "LiveStats"
            }),
            NullLogger<ErrorReportsUploadService>.Instance, new StalledApi(), new ZipFilePackager(), new PlainHttpClientFactory());
        var states = new List<ErrorReportUploadStatus>();
        service.UploadStateChanged += (_, e) => states.Add(e.UploadStatus);

        // The first upload is left running, stalled inside CreateUpload.
        var first = service.UploadErrorReportAsync("fx-1", null!, directory.FullName, Guid.NewGuid());
        // A second upload for the same fixture id is refused while the first one runs.
        await Assert.ThrowsAsync<ErrorReportsException>(() => service.UploadErrorReportAsync("fx-1", null!, directory.FullName, Guid.NewGuid()));
        // Cancellation is keyed by fixture id and uses a new correlation id.
        service.CancelErrorReportUploading("fx-1", Guid.NewGuid());
        // A plain await inside a 10 s bound: the cancelled upload must end without throwing.
        await first.WaitAsync(TimeSpan.FromSeconds(10));

        // The refused second upload raises no state change, so only the first upload's InProgress
        // and Canceled appear.
        Assert.Equal([ErrorReportUploadStatus.InProgress, ErrorReportUploadStatus.Canceled], states);
        directory.Delete(true);
    }

    /// <summary>Answers every call with the default value: no local game, no active licence.</summary>
    public class Nothing<T> : System.Reflection.DispatchProxy
    {
        /// <summary>
        /// DispatchProxy.Create builds a T whose every call is routed to Invoke.
        /// </summary>
        public static T Create() => (T)(object)Create<T, Nothing<T>>();

        protected override object? Invoke(System.Reflection.MethodInfo? method, object?[]? args)
            => method!.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
    }

    [Theory]
    [InlineData("fx-1", true)]
    [InlineData(null, false)]
    public void AnErrorReportIsMarkedAsSubmittedInGameOnlyWhenAGameIsOpen(string? openFixtureId, bool submittedInGame)
    {
        var provider = new ErrorReportDataProvider(
            Options.Create(new ErrorReportsSettings
            {
                ApplicationDataDirectory = Path.GetTempPath(), Environment = "Test", DeviceName = "pc", VersionInformation = null!,
                MaxUploadSizeInMegabytes = 1, MaxRetries = 0, RetryInterval = TimeSpan.Zero, SportId = 1, League = "nba", ApplicationName = "LiveStats"
            }),
            Nothing<QuadeTra.LiveStats.LocalStorage.LocalGames.ILocalGameRepository>.Create(),
            Nothing<QuadeTra.LiveStats.Licensing.Services.IActiveLicenseProvider>.Create());

        // SubmittedInGame follows only whether a fixture id is given: "fx-1" gives true and null
        // gives false.
        Assert.Equal(submittedInGame, provider.GetErrorReportData(openFixtureId!, "Scores froze", null!, null!).SubmittedInGame);
    }
}
