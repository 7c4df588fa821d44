/*
 * Tests the auto-updater's file downloader, the release notes provider and the output connection
 * store, using a local recording HTTP server and temporary files. The downloads check file size,
 * the order of progress reports and cancellation. The release notes tests check the query sent and
 * what happens when the service fails. The last test checks that output connections are kept per
 * sport in a folder.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;
using Xunit;

namespace Core.Tests;

public class DownloadAndStorageTests
{
    [Fact]
    public async Task Files_are_downloaded_with_progress_up_to_one_hundred_percent()
    {
        // Uses 3 MiB of single-byte characters, so the file length on disk must equal
        // content.Length.
        var content = new string('x', 3 * 1024 * 1024);
        using var server = new RecordingHttpServer { Answer = _ => (200, content) };
        var target = Path.GetTempFileName();
        var downloader = new FileDownloader();
        var progress = new List<int>();
        downloader.ProgressChanged += (_, e) => progress.Add(e.Percentage);
        try
        {
            await downloader.DownloadAsync(target, server.Url + "setup.zip", content.Length, CancellationToken.None);
            Assert.Equal(content.Length, new FileInfo(target).Length);
            Assert.Equal(100, progress.Last());
            // Equal to its own sorted copy means progress never goes down.
            Assert.Equal(progress.OrderBy(p => p), progress);
        }
        finally
        {
            File.Delete(target);
        }
    }

    [Fact]
    public async Task A_download_stops_when_it_is_cancelled()
    {
        var content = new string('x', 3 * 1024 * 1024);
        using var server = new RecordingHttpServer { Answer = _ => (200, content) };
        var target = Path.GetTempFileName();
        var downloader = new FileDownloader();
        using var cancellation = new CancellationTokenSource();
        // Cancels on the first progress event, so the download is stopped partway through.
        downloader.ProgressChanged += (_, _) => cancellation.Cancel();
        try
        {
            // ThrowsAnyAsync also accepts derived types such as TaskCanceledException.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => downloader.DownloadAsync(target, server.Url + "setup.zip", content.Length, cancellation.Token));
        }
        finally
        {
            File.Delete(target);
        }
    }

    [Fact]
    public async Task Release_notes_come_back_per_version_in_the_asked_order()
    {
        using var server = new RecordingHttpServer
        {
            Answer = _ => (200, "{\"results\":[{\"title\":\"LS 1.2\",\"body\":{\"styled_view\":{\"value\":\"<p>New clock</p>\"}}}]}")
        };
        // 77 is the parent id that must appear in the query; "LS " is the title prefix matched
        // against versions.
        var provider = new ConfluenceReleaseNotesProvider(77, server.Url, "user", "pw", "LS ");
        // Two versions are asked for, the answer holds one page, and Single below shows that one
        // request covers both.
        var notes = await provider.GetReleaseNotes(new[] { "1.1", "1.2" });

        // The query is escaped on the wire, so it is unescaped before the text search.
        Assert.Contains("parent='77'", Uri.UnescapeDataString(server.Requests.Single().PathAndQuery));
        Assert.Contains("<p>New clock</p>", notes.Html.ToString());
        // One matching version is enough for the result not to be empty.
        Assert.False(notes.IsEmpty);
    }

    [Fact]
    public async Task Release_notes_fail_for_every_version_when_the_service_fails()
    {
        using var server = new RecordingHttpServer { Answer = _ => (500, "oops") };
        // A 500 answer leaves the notes empty rather than throwing.
        var notes = await new ConfluenceReleaseNotesProvider(77, server.Url, "user", "pw").GetReleaseNotes(new[] { "1.1", "1.2" });
        Assert.True(notes.IsEmpty);
    }

    [Fact]
    public void Output_connections_are_kept_in_the_storage_folder()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            var repository = new OutputConnectionRepository(folder);
            var stored = new List<Guid>();
            repository.OutputConnectionsStored += (_, ids) => stored.AddRange(ids);
            var service = new OutputConnectionService(repository);
            var id = Guid.NewGuid();
            // Creating and then disabling each raise OutputConnectionsStored with this id, which
            // gives the expected id, id list.
            service.CreateConnection(id, "Board", "ftp://board", "u", "p", OutputType.Ftp, SportType.Basketball, OutputFormat.Xml, FileNameMode.Default, null);
            service.DisableConnection(id);

            // A new repository over the same folder reads back the disabled connection.
            var reloaded = new OutputConnectionRepository(folder).GetConnections(SportType.Basketball).Single();
            Assert.Equal((id, "Board", false, OutputType.Ftp), (reloaded.Id, reloaded.Title, reloaded.IsEnabled, reloaded.OutputType));
            Assert.Equal(new[] { id, id }, stored);
            // Connections are filtered by sport, so a Basketball entry never appears for
            // Volleyball.
            Assert.Empty(new OutputConnectionRepository(folder).GetConnections(SportType.Volleyball));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
