/*
 * Keeps the stored local game records up to date as fixture events arrive. These records hold the
 * competition, schedule, team names, statisticians and game state. Each registered handler hands
 * UpdateGame a change to apply to one LocalGame. UpdateGame skips fixtures that are
 * rebootstrapping or absent from the repository. Otherwise it applies the change, stamps the event
 * time, stores the game and broadcasts the whole translated game list. The per-fixture aggregated
 * value carries no data. It is only used to read the rebootstrapping flag.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using GameState = QuadeTra.LiveStats.Models.GameState;

namespace QuadeTra.LiveStats.Football.Hubs.ExistingGames;

public sealed class ExistingGamesAggregator : ReadModelAggregatorBase<EmptyAggregatedValue>
{
    private readonly ILocalGameRepository _localGamesRepository;
    private readonly IExistingGamesHubBroadcaster? _existingGamesHubBroadcaster;
    private readonly PhaseAggregator _phaseAggregator;

    /// <summary>
    /// Creates the per-fixture value on first use. UpdateGame checks this flag so that events
    /// replayed during a rebootstrap neither rewrite stored games nor trigger broadcasts.
    /// </summary>
    private bool IsRebootstrapping(string fixtureId) => GetOrCreateAggregatedValue(fixtureId).IsRebootstrapping;

    public ExistingGamesAggregator(
        IEventStreamSubscriber eventStreamSubscriber,
        ILocalGameRepository localGamesRepository,
        IExistingGamesHubBroadcaster? existingGamesHubBroadcaster,
        PhaseAggregator phaseAggregator)
        : base(eventStreamSubscriber, invocationPriority: 0)
    {
        // Only the repository is guarded. A null broadcaster is allowed: updates are then stored
        // but not pushed to clients.
        Guard.ArgumentNotNull(localGamesRepository, nameof(localGamesRepository));
        _localGamesRepository = localGamesRepository;
        _existingGamesHubBroadcaster = existingGamesHubBroadcaster;
        _phaseAggregator = phaseAggregator;

        // Every handler below goes straight to UpdateGame, except the PeriodStartDeletedEvent
        // handler, which first checks the current period.
        Dispatcher.Register<GameDetailsUpdatedEvent>(this, HandleEvent);
        Dispatcher.Register<TeamDetailsUpdatedEvent>(this, HandleEvent);
        Dispatcher.Register<StatisticiansUpdatedEvent>(this, HandleEvent);
        Dispatcher.Register<SetupConfirmedEvent>(this, HandleEvent);
        Dispatcher.Register<GameStartedEvent>(this, HandleEvent);
        Dispatcher.Register<GameAbandonedEvent>(this, HandleEvent);
        Dispatcher.Register<GameFinishedEvent>(this, HandleEvent);
        Dispatcher.Register<GameFinalizedEvent>(this, HandleEvent);
        Dispatcher.Register<GameFinishDeletedEvent>(this, HandleEvent);
        Dispatcher.Register<PeriodStartDeletedEvent>(this, HandleEvent);
    }

    /// <summary>
    /// Returns every game in the repository, not only fixtures whose events this aggregator has
    /// handled.
    /// </summary>
    public LocalGame[] GetGames()
    {
        var games = _localGamesRepository.GetAll();
        return games.ToArray();
    }

    /// <summary>
    /// Nothing is recomputed after a rebootstrap. Stored game records keep whatever values they had
    /// before the replay.
    /// </summary>
    protected override void AfterRebootstrap(string fixtureId, EmptyAggregatedValue aggregatedValue)
    {
    }

    private void HandleEvent(GameDetailsUpdatedEvent @event)
    {
        UpdateGame(
            @event.FixtureId,
            @event.UtcEventTime,
            (LocalGame localGame) =>
            {
                localGame.CompetitionName = @event.GameDetails.CompetitionName;
                localGame.ScheduledDate = @event.GameDetails.ScheduledOn;
            });
    }

    private void HandleEvent(TeamDetailsUpdatedEvent @event)
    {
        UpdateGame(
            @event.FixtureId,
            @event.UtcEventTime,
            (LocalGame localGame) =>
            {
                localGame.TeamOneName = @event.TeamOne.Name;
                localGame.TeamTwoName = @event.TeamTwo.Name;
            });
    }

    private void HandleEvent(StatisticiansUpdatedEvent @event)
    {
        // Creates StatisticianData if it is missing, then replaces the whole statistician list
        // rather than merging it. A statistician left out of the event therefore disappears from
        // the stored game.
        UpdateGame(
            @event.FixtureId,
            @event.UtcEventTime,
            (LocalGame localGame) =>
            {
                (localGame.StatisticianData ??= new()).Statisticians =
                    @event.Statisticians.Select(
                        s =>
                            new Statistician { Id = s.Id, Name = s.Name, Surname = s.Surname, Role = ModelTranslator.Translate(s.Role) })
                    .ToArray();
            });
    }

    private void HandleEvent(SetupConfirmedEvent @event)
    {
        UpdateGame(@event.FixtureId, @event.UtcEventTime, (LocalGame localGame) => localGame.GameState = GameState.SetupCompleted);
    }

    private void HandleEvent(GameStartedEvent @event)
    {
        UpdateGame(@event.FixtureId, @event.UtcEventTime, (localGame) => localGame.GameState = GameState.InProgress);
    }

    private void HandleEvent(GameAbandonedEvent @event)
    {
        UpdateGame(@event.FixtureId, @event.UtcEventTime, (localGame) => localGame.GameState = GameState.Abandoned);
    }

    private void HandleEvent(GameFinishedEvent @event)
    {
        UpdateGame(@event.FixtureId, @event.UtcEventTime, (localGame) => localGame.GameState = GameState.Finished);
    }

    private void HandleEvent(GameFinalizedEvent @event)
    {
        UpdateGame(@event.FixtureId, @event.UtcEventTime, (localGame) => localGame.GameState = GameState.Completed);
    }

    private void HandleEvent(GameFinishDeletedEvent @event)
    {
        // Deleting the finish moves the game from Finished back to InProgress.
        UpdateGame(@event.FixtureId, @event.UtcEventTime, (localGame) => localGame.GameState = GameState.InProgress);
    }

    private void HandleEvent(PeriodStartDeletedEvent @event)
    {
        // The state is reset to SetupCompleted only when the phase aggregator reports regular
        // period 1 as current. For any other period this event leaves the stored game unchanged.
        var period = _phaseAggregator.GetCurrentPeriod(@event.FixtureId);
        if (period.Id.Type == PhaseType.Regular && period.Id.Number == 1)
        {
            UpdateGame(
                @event.FixtureId, 
                @event.UtcEventTime,
                (localGame) => localGame.GameState = GameState.SetupCompleted);
        }
    }

    private void UpdateGame(string fixtureId, DateTime lastUpdatedOn, Action<LocalGame> action)
    {
        if (IsRebootstrapping(fixtureId))
        {
            return;
        }
        
        var localGame = _localGamesRepository.Get(fixtureId);
        if (localGame is null)
        {
            return;
        }

        // The order matters: mutate, stamp, then store before broadcasting. The broadcast reads
        // the repository back, so the change is already included. LastUpdatedAtUtc takes the
        // event's UTC time, not the time of processing.
        action.Invoke(localGame);
        localGame.LastUpdatedAtUtc = lastUpdatedOn;
        _localGamesRepository.Store(localGame);
        // Sends the full list every time: with three stored games, one event on any of them pushes
        // all three.
        _existingGamesHubBroadcaster?.NotifyGamesUpdated(GetGames().Select<LocalGame, ExistingGame>(ModelTranslator.Translate).ToArray());
    }
    
    protected override EmptyAggregatedValue CreateAggregatedValue(string fixtureId)
    {
        return new EmptyAggregatedValue { FixtureId = fixtureId };
    }
}
