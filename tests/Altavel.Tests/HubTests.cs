using Microsoft.AspNet.SignalR;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Scoreboard;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.GeneralRestModels;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using EnvironmentType = QuadeTra.LiveStats.Configuration.Environments.EnvironmentType;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using Xunit;

namespace Altavel.Tests;

/// <summary>The services behind the ALTAVEL match and licensing hubs, joined as the desktop joins them.</summary>
public sealed class HubTests : IDisposable
{
    private readonly string _database = Path.Combine(Path.GetTempPath(), "altavel-" + Guid.NewGuid().ToString("N") + ".sqlite");
    private readonly Repository _repository;

    public HubTests()
    {
        _repository = new Repository(_database);
        _repository.StoreGame(new LocalGame { FixtureId = AltavelGame.FixtureId, Team1Name = "Home", Team2Name = "Away", Mode = MatchStateDto.InGame });
    }

    public void Dispose() => File.Delete(_database);

    [Fact]
    public void MatchScreenShowsTheFieldGoalTheFoulAndTheSubstitution()
    {
        var game = new AltavelGame();
        var environment = LiveStatsEnvironment.CreateFactory()
            .CreateLiveStatsEnvironment(new EnvironmentDetails(EnvironmentType.Uat, DateTime.UtcNow), Path.GetTempPath());
        var manager = new GameDataManager(_repository, new InMemoryEventStore(), new InMemoryEventStore(), null);
        var match = new MatchReadModelAggregator(game.Stream, null, manager, null, new LiveStatsWebcastUrlFormatter(environment));
        game.SetUp();

        game.Publish(new FieldGoalRegisteredEventDto
        {
            GameActionId = 1, GameTime = AltavelGame.At(1, 9), TeamId = TeamIdDto.Team1, Succeeded = true,
            Location = new CourtLocationInfoDto { X = 50, Y = 20, Area = CourtAreaDto.OutsideCenter, Points = ScoringPointsDto.Three }
        });
        game.Publish(new FieldGoalAllocatedToPlayerEventDto { GameActionId = 1, PlayerId = 1 });
        game.Publish(new FoulRegisteredEventDto { GameActionId = 2, GameTime = AltavelGame.At(1, 8), TeamId = TeamIdDto.Team2, FoulType = ActionSubtypeDto.NonShooting });
        game.Publish(new FoulAllocatedEventDto { GameActionId = 2, PlayerId = 12 });
        game.Publish(new SubstitutionGroupRegisteredEventDto
        {
            GameTime = AltavelGame.At(1, 8), TeamId = TeamIdDto.Team1, SubstitutionGroupId = Guid.NewGuid(),
            PlayerSubstitutions =
            [
                new PlayerSubstitutionDto { SubstitutionId = 3, Type = SubstitutionTypeDto.Out, PlayerId = 1 },
                new PlayerSubstitutionDto { SubstitutionId = 4, Type = SubstitutionTypeDto.In, PlayerId = 6 }
            ]
        });
        game.Publish(new PlayersOnCourtChangedEventDto { TeamId = TeamIdDto.Team1, PlayerOnCourtIds = [2, 3, 4, 5, 6] });

        var view = match.Get(AltavelGame.FixtureId);
        Assert.Equal(3, view.Team1Scoreboard.Score);
        Assert.Equal(0, view.Team2Scoreboard.Score);
        Assert.Equal(1, view.Team2Scoreboard.TotalTeamFoulsCount);
        Assert.Equal(1, view.Team2Players.Single(p => p.Id == 12).FoulsCount);
        Assert.False(view.Team1Players.Single(p => p.Id == 1).IsOnCourt);
        Assert.True(view.Team1Players.Single(p => p.Id == 6).IsOnCourt);
        Assert.Contains(view.GameActions, c => c is ShotContainerViewModel);
        Assert.Contains(view.GameActions, c => c is FoulContainerViewModel);
        Assert.Contains(view.GameActions, c => c is SubstitutionsContainerViewModel);
    }

    [Fact]
    public void ShotContainerWithoutAShotHasNoMasterAction()
    {
        Assert.Equal(0, new ShotContainerViewModel().MasterActionId());
    }

    [Fact]
    public void FouledPlayerAddedAfterTheFreeThrowsUpdatesTheirContainerOnScreen()
    {
        var game = new AltavelGame();
        var manager = new GameDataManager(_repository, new InMemoryEventStore(), new InMemoryEventStore(), null);
        var match = new MatchReadModelAggregator(game.Stream, null, manager, null, null);
        var updated = new List<ActionContainerViewModel>();
        match.GameActionUpdated += (_, args) => updated.Add(args.ActionContainer);
        game.SetUp();

        game.Publish(new FoulRegisteredEventDto { GameActionId = 2, GameTime = AltavelGame.At(1, 8), TeamId = TeamIdDto.Team2, FoulType = ActionSubtypeDto.NonShooting });
        game.Publish(new FreeThrowRegisteredEventDto
        {
            GameActionId = 3, GameTime = AltavelGame.At(1, 8), TeamId = TeamIdDto.Team1, FoulId = 2, PlayerId = 1,
            ShotSequenceNo = 1, SequenceLength = 1, Succeeded = true, SetId = Guid.NewGuid()
        });
        game.Publish(new FoulOnRegisteredEventDto { GameActionId = 4, FoulId = 2, PlayerId = 1 });

        Assert.Contains(updated, c => c is FreeThrowContainerViewModel { FoulOnPlayerId: 1 });
    }

    [Fact]
    public async Task LeagueLicenceTheServiceRefusesIsNotAddedAndGrantsNothing()
    {
        var client = new LicensingClient(new RefusingLicenceService(), "machine-1");
        var hub = new LicensingHub(_repository, client, _repository);

        await Assert.ThrowsAsync<HubException>(() => hub.AddLeagueLicense(new RequestMetadata { TimeStampUtc = DateTime.UtcNow }, "LEAGUE-KEY"));

        Assert.Null(((ILicenseRepository)_repository).GetLicense("LEAGUE-KEY"));
        Assert.Throws<HubException>(() => hub.SetActiveLicense(new RequestMetadata { TimeStampUtc = DateTime.UtcNow }, "LEAGUE-KEY"));
        var details = _repository.GetActiveLicenseDetails(client).LicenseOptions;
        Assert.False(details.Scoreboard);
        Assert.False(details.AllowPostGameEdits);
    }

    [Fact]
    public async Task PreMatchTestsStartedAgainBetweenTwoChecksRunOnlyOnce()
    {
        var runner = new PreMatchTestsRunner(null, null, null);
        var updates = 0;
        Task second = null;
        runner.TestsStateChanged += (_, e) =>
        {
            Interlocked.Increment(ref updates);
            if (e.Tests[0].State == TestState.Executed)
                second ??= runner.RunTests(AltavelGame.FixtureId, true);
        };

        await runner.RunTests(AltavelGame.FixtureId, true);
        await second;

        Assert.Equal(2 * Enum.GetValues<TestType>().Length, updates);
    }

    [Fact]
    public async Task TwoClosesOfOneGameSendOneStopCommand()
    {
        var sender = new HeldStopCommandSender();
        var games = new GameManager(sender, null, new NoScoreboards());
        games.OpenGame(AltavelGame.FixtureId);

        var first = Task.Run(() => games.CloseGame(AltavelGame.FixtureId));
        await sender.StopSent.WaitAsync();
        var second = Task.Run(() => games.CloseGame(AltavelGame.FixtureId));
        await Task.WhenAny(second, Task.Delay(500));
        sender.Held.SetResult(new InfrastructureCommandResultDto { WasSuccessful = true });
        await Task.WhenAll(first, second);

        Assert.Equal(1, sender.StopCommands);
    }

    /// <summary>The game server as the tests meet it: every command succeeds, a stop command only once released.</summary>
    private sealed class HeldStopCommandSender : ICommandSender
    {
        public readonly TaskCompletionSource<InfrastructureCommandResultDto> Held = new(TaskCreationOptions.RunContinuationsAsynchronously);
        public readonly SemaphoreSlim StopSent = new(0);
        public int StopCommands;

        public void Start(string connectionId) { }

        public void Stop(string connectionId) { }

        public Task<CommandResultDto> SendAndWait(Command command) => throw new NotSupportedException();

        public Task<InfrastructureCommandResultDto> SendAndWait(InfrastructureCommandDto infrastructureCommand)
        {
            if (infrastructureCommand is not StopGameCommandDto)
                return Task.FromResult(new InfrastructureCommandResultDto { WasSuccessful = true });
            Interlocked.Increment(ref StopCommands);
            StopSent.Release();
            return Held.Task;
        }
    }

    private sealed class NoScoreboards : IScoreboardController
    {
        public bool CanShowScoreboard => false;

        public ScoreboardPage[] GetScoreboards() => [];

        public void UpdateScoreboards(string fixtureId, ScoreboardPage[] scoreboardPages) { }

        public void CloseScoreboards() { }
    }

    /// <summary>The licence server as the tests meet it: every request is answered with a refusal.</summary>
    private sealed class RefusingLicenceService : ILicensingHttpTransport
    {
        public Task<LicensingHttpRequestResult> GetLicense(string licenseCode, string machineId) =>
            Task.FromResult(new LicensingHttpRequestResult { IsSuccessful = false });

        public Task<ImageResultModel> GetImage(string imageUrl) => Task.FromResult<ImageResultModel>(null);

        public void Dispose() { }
    }
}
