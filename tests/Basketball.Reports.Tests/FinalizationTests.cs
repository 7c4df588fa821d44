/*
 * Checks what completing a game sets off. A finalization coordinator is built over the game's
 * state aggregator and given a reports storage service. The test class itself implements the
 * upload, publish-status, local-game and signature interfaces, so each call the coordinator makes
 * lands in this class's lists and counters. A remote game, once completed, has its scoresheet
 * uploaded as a PDF, its publish status stored and its signatures cleared. A game of manual kind
 * is run straight through ExecuteAsync and uploads nothing. In the first test the coordinator runs
 * on a task of its own, so the assertions read state written from another thread.
 */
using QuadeTra.LiveStats.Basketball.ProcessManagers.Coordinators;
using QuadeTra.LiveStats.Basketball.ReportingStorage;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures.Models;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.ReportingStorage;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace Basketball.Reports.Tests;

/// <summary>
/// Completing a game: the finalization coordinator and the reports storage service as the program
/// joins them; the reports web service, the local stores and the signature store are stand-ins.
/// </summary>
public class FinalizationTests : IReportsUploadService, IReportStorePublishStatusRepository, ILocalGameRepository, IGameSignatureService
{
    /// <summary>
    /// Supplies the recorded game and the report creator that Coordinator() wires into the storage
    /// service.
    /// </summary>
    private readonly Reports _reports = new();
    /// <summary>
    /// Every report handed to UploadReportAsync, with its type and the full bytes copied from its
    /// stream.
    /// </summary>
    private readonly List<(string ReportType, byte[] Bytes)> _uploads = [];
    /// <summary>
    /// Publish statuses keyed by fixture id: Store replaces an earlier status for the same fixture,
    /// and Get returns default when none is stored.
    /// </summary>
    private readonly Dictionary<string, ReportStorePublishStatus> _published = [];
    /// <summary>
    /// The kind given to every local game this class returns. It stays Remote unless a test changes
    /// it.
    /// </summary>
    private GameKind _gameKind = GameKind.Remote;
    /// <summary>
    /// Counts ClearAllSignatures calls. The first test polls it to tell that the coordinator has
    /// finished.
    /// </summary>
    private int _signatureClears;

    /// <summary>
    /// Both the storage service and the coordinator take this class for several of their
    /// dependencies, so uploads, publish statuses, local games and signature clears all come back
    /// here. Report upload and signature cleardown are both switched on, so each test can observe
    /// them.
    /// </summary>
    private GameFinalizationCoordinator Coordinator()
    {
        var storage = new ReportsStorageService(NullLogger<ReportsStorageService>.Instance,
            Options.Create(new ReportsStorageSettings
            {
                IsReportsStorageEnabled = true, ReportsStorageTimeout = TimeSpan.FromMinutes(1), MaxRetries = 0,
                MaxRetryInterval = TimeSpan.FromSeconds(1), ReportsTimeZone = TimeZoneInfo.Utc
            }),
            this, this, this, _reports.Creator, _reports.Game.ActionLog, this);
        return new GameFinalizationCoordinator(_reports.Game.State, this, storage, this, storage,
            NullLogger<GameFinalizationCoordinator>.Instance,
            Options.Create(new GameFinalizationCoordinatorSettings { IsReportUploadEnabled = true, IsSignaturesCleardownEnabled = true }));
    }

    [Fact]
    public void A_completed_remote_game_uploads_its_scoresheet_and_then_clears_the_signatures()
    {
        // Created before Complete is published, so the completion happens with the coordinator in
        // place. It is disposed when the test ends.
        using var coordinator = Coordinator();

        _reports.Game.Complete();

        // The coordinator works off the completed state on a task of its own.
        Assert.True(SpinWait.SpinUntil(() => _signatureClears > 0, TimeSpan.FromSeconds(60)));
        // Read only after the clear count has moved. A single upload whose first four bytes are
        // the PDF header shows the scoresheet was rendered and sent once.
        var upload = Assert.Single(_uploads);
        Assert.Equal("Scoresheet", upload.ReportType);
        Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(upload.Bytes, 0, 4));
        // Indexed directly, so a missing status fails the test with a key-lookup exception rather
        // than a failed assertion.
        Assert.True(_published[Game.FixtureId].IsPublished);
        // Exactly one clear is required here, whereas the wait above only needed at least one.
        Assert.Equal(1, _signatureClears);
    }

    [Fact]
    public void A_local_game_uploads_nothing_and_clears_the_signatures_at_once()
    {
        // Manual makes every local game lookup report a non-remote game, so no scoresheet is
        // expected.
        _gameKind = GameKind.Manual;
        using var coordinator = Coordinator();

        // Runs the finalization directly and blocks on it, so the assertions below need no
        // polling. The game is never completed in this test.
        coordinator.ExecuteAsync(Game.FixtureId, Guid.NewGuid()).Wait();

        Assert.Empty(_uploads);
        Assert.Equal(1, _signatureClears);
    }

    /// <summary>
    /// Copies the whole stream before returning, so the bytes are kept even if the stream is
    /// disposed afterwards.
    /// </summary>
    public async Task UploadReportAsync(string fixtureId, string reportType, Stream stream, Guid correlationId, CancellationToken cancellationToken)
    {
        var bytes = new MemoryStream();
        await stream.CopyToAsync(bytes, cancellationToken);
        _uploads.Add((reportType, bytes.ToArray()));
    }

    public ReportStorePublishStatus Get(string fixtureId) => _published.GetValueOrDefault(fixtureId);
    public void Store(ReportStorePublishStatus status) => _published[status.FixtureId] = status;
    void IReportStorePublishStatusRepository.Delete(string fixtureId) => _published.Remove(fixtureId);

    /// <summary>
    /// Never raises: adding and removing handlers does nothing.
    /// </summary>
    public event EventHandler<LocalGameArgs> GameUpdated { add { } remove { } }
    /// <summary>
    /// Every lookup, whatever the id or predicate, returns one new game for the test fixture,
    /// stamped with the current time and the current _gameKind.
    /// </summary>
    public LocalGame[] GetAll() => [Get((LocalGame _) => true)];
    LocalGame ILocalGameRepository.Get(string fixtureId) => Get((LocalGame _) => true);
    public LocalGame Get(Func<LocalGame, bool> predicate) => new()
    {
        FixtureId = Game.FixtureId, LastUpdatedAtUtc = DateTime.UtcNow, StreamKey = "stream", GameKind = _gameKind
    };
    /// <summary>
    /// Stores and deletes are ignored, so each later lookup still builds the same game.
    /// </summary>
    public void Store(LocalGame localGame) { }
    void ILocalGameRepository.Delete(string fixtureId) { }

    /// <summary>
    /// No signatures of any kind exist; only the clearing of them is observed.
    /// </summary>
    public GameSignature[] GetPostGameSignatures(string fixtureId) => [];
    public GameSignature[] GetPreGameSignatures(string fixtureId) => [];
    public GameSignature[] GetSignedGameProtestSignatures(string fixtureId) => [];
    public GameSignature[] GetAllSignedGameSignatures(string fixtureId) => [];
    public void ClearAllSignatures(string fixtureId) => _signatureClears++;
}
