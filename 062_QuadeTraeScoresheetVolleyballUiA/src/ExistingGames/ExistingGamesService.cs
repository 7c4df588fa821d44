/*
 * Keeps the locally stored game list in step with game setup and match events. The constructor
 * subscribes six handlers to the shared action aggregator. Each handler passes a small change to
 * UpdateGame, which loads the game by fixture id, applies the change, stamps the event time,
 * stores the game and then notifies listeners. GetGames reads straight from the repository, so a
 * listener that reads again after the notification sees the stored change.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.LocalStorage;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using LocalGame = QuadeTra.LiveStats.LocalStorage.LocalGames.LocalGame;
using GameState = QuadeTra.LiveStats.Models.GameState;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames;

public class ExistingGamesService : IExistingGamesService
{
    private readonly ILocalGameRepository _localGameRepository;
    private readonly IExistingGamesNotifier _existingGamesNotifier;

    public ExistingGamesService(ILocalGameRepository localGameRepository, IExistingGamesNotifier existingGamesNotifier, ISharedActionAggregator sharedActionAggregator)
    {
        _localGameRepository = localGameRepository;
        _existingGamesNotifier = existingGamesNotifier;

        // Updates only reach the repository after this constructor has run, because the handlers
        // are attached here.
        sharedActionAggregator.GameSetupEvents.SetupConfirmed += HandleSetupConfirmed;
        sharedActionAggregator.GameSetupEvents.GameDetailsUpdated += HandleGameDetailsUpdated;
        sharedActionAggregator.GameSetupEvents.TeamDetailsUpdated += HandleTeamDetailsUpdated;
        
        sharedActionAggregator.MatchEvents.MatchStarted += HandleMatchStarted;
        sharedActionAggregator.MatchEvents.MatchEnded += HandleMatchEnded;
        sharedActionAggregator.MatchEvents.MatchFinalized += HandleMatchFinalized;
    }

    public LocalGame[] GetGames()
    {
        return _localGameRepository.GetAll().ToArray();
    }

    private void HandleSetupConfirmed(object sender, SetupConfirmedEventArgs @event)
        => UpdateGame(@event, localGame => { localGame.GameState = GameState.SetupCompleted; });

    private void HandleGameDetailsUpdated(object sender, GameDetailsUpdatedEventArgs @event)
        => UpdateGame(@event, localGame =>
        {
            // Existing sport data is kept and only Court is overwritten. A fresh GameData is used
            // when the game has none, and SetSportData below writes it back in either case.
            var gameData = localGame.GetSportData<GameData>() ?? new GameData();
            gameData.Court = @event.GameDetails.Court;

            localGame.CompetitionName = @event.GameDetails.CompetitionName;
            localGame.ScheduledDate = @event.GameDetails.ScheduledOn;

            localGame.SetSportData(gameData);
        });

    private void HandleTeamDetailsUpdated(object sender, TeamDetailsUpdatedEventArgs @event)
        => UpdateGame(@event, localGame =>
        {
            localGame.TeamOneName = @event.TeamOneDetails.Name;
            localGame.TeamTwoName = @event.TeamTwoDetails.Name;
        });

    private void HandleMatchStarted(object sender, MatchStartedEventArgs @event)
        => UpdateGame(@event, localGame => { localGame.GameState = GameState.InProgress; });

    private void HandleMatchEnded(object sender, MatchEndedEventArgs @event)
        => UpdateGame(@event, localGame => { localGame.GameState = GameState.Finished; });

    private void HandleMatchFinalized(object sender, BaseEventArgs @event)
        => UpdateGame(@event, localGame => { localGame.GameState = GameState.Finalized; });

    private void UpdateGame(BaseEventArgs eventArgs, Action<LocalGame> action)
    {
        // Events flagged as rebootstrapping change nothing here, so the stored game, its timestamp
        // and the notification are all left alone.
        if (eventArgs.IsRebootstrapping)
        {
            return;
        }

        var localGame = _localGameRepository.Get(eventArgs.FixtureId);
        // Events for a fixture with no stored game are dropped; no game is created for them.
        if (localGame == null)
        {
            return;
        }

        action.Invoke(localGame);
        // The timestamp comes from the event, not the clock, and is set after the change, so every
        // handler records it the same way.
        localGame.LastUpdatedAtUtc = eventArgs.EventTimeUtc;
        
        _localGameRepository.Store(localGame);
        
        // Notifying after Store means a listener that calls GetGames already sees the update.
        _existingGamesNotifier.NotifyGamesUpdated();
    }
}
