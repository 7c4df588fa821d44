/*
 * Tracks which players are on the pitch in one fixture by turning domain events into per-action
 * lineup changes keyed by game action id. Events that create, edit, confirm or delete
 * substitutions, goalkeeper changes, cards and penalty shootout players update the stored changes,
 * while PlayersUpdatedEvent sets the starting lineup. No lineup is kept over time: each query
 * starts from the starters and replays the stored changes in the order given by an IActionLog.
 * Card changes are skipped unless a query asks for ejections, so the two kinds of query can give
 * different lineups for the same action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.GoalKeeperChanges;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking.Changes;

namespace QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking;

public class PlayersOnPitchTracker
{
    #region Private fields

    /// <summary>
    /// Stays null until a PlayersUpdatedEvent arrives, is replaced whole by each later one, and
    /// goes back to null on Clear.
    /// </summary>
    private PlayersOnPitch _starters;
    /// <summary>
    /// Holds at most one change per game action id, so an Add for an id already present throws
    /// ArgumentException; lookups that use the indexer throw KeyNotFoundException for an unknown
    /// id.
    /// </summary>
    private readonly Dictionary<int, PlayerOnPitchChange> _playerChanges;

    /// <summary>
    /// Sets the confirmed flag given to changes made by live events; inserted substitutions,
    /// goalkeeper changes and bookings always pass true instead.
    /// </summary>
    private bool _actionsConfirmedByDefault = false;

    #endregion Private fields

    #region Constructor

    public PlayersOnPitchTracker(Func<string> fixtureIdProvider, IEventSource eventSource)
    {
        _playerChanges = new Dictionary<int, PlayerOnPitchChange>();
        // The filter calls the provider for each event it checks, so a change to the fixture id
        // affects every event filtered after that.
        Initialize(eventSource, e => e.FixtureId == fixtureIdProvider());
    }

    #endregion Constructor

    #region Public methods

    /// <summary>
    /// This is called from the constructor through Initialize, so an override runs before the body
    /// of a derived class constructor has set any derived fields.
    /// </summary>
    protected virtual void RegisterEvents(IEventSource eventSource, Func<Event, bool> eventFilter)
    {
        eventSource.Register<PlayersUpdatedEvent>(this, ApplyEvent, eventFilter);
        // Substitutions
        eventSource.Register<SubstitutionRegisteredEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<PlayerDeletedFromSubstitutionEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<SubstitutionDeletedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<SubstitutionEditedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<SubstitutionsConfirmedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<PlayerSetInSubstitutionEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<SubstitutionInsertedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<GoalKeeperChangedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<GoalKeeperChangeInsertedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<CardAwardedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<BookingEditedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<CardTypeAssignedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<BookingInsertedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<CardAllocatedToTeamMemberEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<GameActionConfirmedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<TradingSupportChangedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<GameActionDeletedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<PlayersForPenaltyShootoutChangedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<PlayersForPenaltyShootoutChangeDeletedEvent>(this, ApplyEvent, eventFilter);
        eventSource.Register<PenaltyShootoutPlayersChangeEditedEvent>(this, ApplyEvent, eventFilter);
    }

    private void ApplyEvent(TradingSupportChangedEvent @event)
    {
        // Turning trading support off makes later changes start as confirmed; for example,
        // IsTradingSupportEnabled false sets the flag to true.
        _actionsConfirmedByDefault = !@event.IsTradingSupportEnabled;
    }

    public PlayersOnPitch GetStarters()
    {
        // Returns null until a PlayersUpdatedEvent has been applied.
        return _starters;
    }

    public PlayersOnPitch GetPlayersOnPitchBeforeAction(int gameActionId, IActionLog actionLog)
    {
        // Card changes are not replayed here, so a player shown a card is not taken off by that
        // card.
        return CalculatePlayersOnPitchBefore(gameActionId, actionLog, IsCardChange);
    }

    public PlayersOnPitch GetLatestPlayersOnPitch(IActionLog actionLog)
    {
        // Uses -1 as an id that should not match any logged action, so the whole log is replayed;
        // a change stored under -1 would also be applied.
        return GetPlayersOnPitchAfterAction(-1, actionLog);
    }

    public PlayersOnPitch GetPlayersOnPitchAfterAction(int gameActionId, IActionLog actionLog)
    {
        return CalculatePlayersOnPitchAfter(gameActionId, actionLog, IsCardChange);
    }

    public PlayersOnPitch GetPlayersOnPitchIncludingEjectionsBeforeAction(int gameActionId, IActionLog actionLog)
    {
        // Nothing is excluded, so card changes are replayed together with substitutions and
        // goalkeeper changes.
        return CalculatePlayersOnPitchBefore(gameActionId, actionLog, _ => false);
    }

    public PlayersOnPitch GetLatestPlayersOnPitchIncludingEjections(IActionLog actionLog)
    {
        return GetPlayersOnPitchIncludingEjectionsAfterAction(-1, actionLog);
    }

    public PlayersOnPitch GetPlayersOnPitchIncludingEjectionsAfterAction(int gameActionId, IActionLog actionLog)
    {
        return CalculatePlayersOnPitchAfter(gameActionId, actionLog, _ => false);
    }

    /// <summary>
    /// Goes through the starters and then the state after each stored change, with no exclusions
    /// and no check of confirmation. It returns an empty set when there are no starters.
    /// </summary>
    public TeamGoalKeepers GetAllPlayedGoalKeepers(IActionLog actionLog)
    {
        var goalKeepers = new TeamGoalKeepers();

        foreach (var playersOnPitch in EnumeratePlayerOnPitchChanges(actionLog))
        {
            var goalKeeperTeamOne = playersOnPitch.TeamOneGoalKeeper;
            var goalKeeperTeamTwo = playersOnPitch.TeamTwoGoalKeeper;

            // A missing goalkeeper in a state is skipped rather than added.
            if (goalKeeperTeamOne.HasValue)
            {
                goalKeepers.AddTeamOneGoalKeeperIfNew(goalKeeperTeamOne.Value);
            }

            if (goalKeeperTeamTwo.HasValue)
            {
                goalKeepers.AddTeamTwoGoalKeeperIfNew(goalKeeperTeamTwo.Value);
            }
        }

        return goalKeepers;
    }

    public IEnumerable<SubstitutionChange> EnumerateSubstitutionChangesFromAction(IActionLog actionLog, int actionId)
    {
        // The lineup just before actionId is built first, so the goalkeeper check for the first
        // yielded substitution compares against the right players.
        var currentPlayersOnPitch = CalculatePlayersOnPitchBefore(actionId, actionLog, IsCardChange);

        return EnumerateSubstitutionChanges(currentPlayersOnPitch, actionLog.EnumerateActionIdsFrom(actionId), IsCardChange);
    }

    public IEnumerable<SubstitutionChange> EnumerateSubstitutionChanges(IActionLog actionLog)
    {
        // Yields nothing while the starters are unset.
        return EnumerateSubstitutionChanges(_starters, actionLog.EnumerateActionIds(), IsCardChange);
    }

    public IEnumerable<SubstitutionChange> EnumerateSubstitutionChangesIncludingEjections(IActionLog actionLog)
    {
        return EnumerateSubstitutionChanges(_starters, actionLog.EnumerateActionIds(), _ => false);
    }
    #endregion Public methods

    #region Protected methods

    protected void ApplyEvent(PlayersUpdatedEvent @event)
    {
        // Keeps the players' order and takes only those marked as starters.
        int[] SelectStarterIds(IEnumerable<Player> players) => players.Where(p => p.IsStarter).Select(p => p.Id).ToArray();

        // FirstOrDefault gives 0 when a team has no starting goalkeeper, so the team's goalkeeper
        // id becomes 0 rather than null.
        int SelectStartingGoalkeeper(IEnumerable<Player> players) => players.Where(p => p.IsStarter && p.Position == PlayingPosition.GoalKeeper).Select(p => p.Id).FirstOrDefault();

        // Only the starting lineup is replaced; stored changes stay and are replayed on top of the
        // new starters.
        _starters = new PlayersOnPitch(SelectStarterIds(@event.TeamOnePlayers), SelectStartingGoalkeeper(@event.TeamOnePlayers), SelectStarterIds(@event.TeamTwoPlayers), SelectStartingGoalkeeper(@event.TeamTwoPlayers));
    }

    // Substitutions

    protected void ApplyEvent(SubstitutionRegisteredEvent @event)
    {
        // The new change starts out confirmed only if trading support was off when it was
        // registered.
        var change = new PlayerOnPitchSubstitutionChange(@event.GameActionId, @event.TeamId, _actionsConfirmedByDefault);

        change.SetPlayer(@event.PlayerId, @event.IsOut);

        // A second registration under the same game action id throws.
        _playerChanges.Add(@event.GameActionId, change);
    }

    protected void ApplyEvent(PlayerSetInSubstitutionEvent @event)
    {
        // Throws if the id is not stored, and throws InvalidCastException if it is stored as
        // another kind of change.
        GetPlayersOnPitchChange<PlayerOnPitchSubstitutionChange>(@event.GameActionId).SetPlayer(@event.PlayerId, @event.IsOut);
    }

    protected void ApplyEvent(PlayerDeletedFromSubstitutionEvent @event)
    {
        GetPlayersOnPitchChange<PlayerOnPitchSubstitutionChange>(@event.GameActionId).RemovePlayer(@event.PlayerId);
    }

    protected void ApplyEvent(SubstitutionDeletedEvent @event)
    {
        // Removing an id that is not stored does nothing.
        _playerChanges.Remove(@event.GameActionId);
    }

    protected void ApplyEvent(SubstitutionEditedEvent @event)
    {
        var substitution = GetPlayersOnPitchChange<PlayerOnPitchSubstitutionChange>(@event.GameActionId);

        // Editing confirms the substitution and then overwrites both players and the team.
        substitution.Confirm();
        substitution.SetPlayer(@event.OutPlayerId, true);
        substitution.SetPlayer(@event.InPlayerId, false);
        substitution.TeamId = @event.TeamId;
    }

    protected void ApplyEvent(SubstitutionsConfirmedEvent @event)
    {
        // Each id must already be stored; because Select is lazy, changes before an unknown id are
        // confirmed before the indexer throws.
        foreach (var change in @event.SubstitutionIds.Select(id => _playerChanges[id]))
        {
            change.Confirm();
        }
    }

    protected void ApplyEvent(SubstitutionInsertedEvent @event)
    {
        // Inserted substitutions are always created as confirmed, whatever the trading support
        // setting.
        var change = new PlayerOnPitchSubstitutionChange(@event.GameActionId, @event.TeamId, true);

        change.SetPlayer(@event.InPlayerId, false);
        change.SetPlayer(@event.OutPlayerId, true);

        _playerChanges.Add(@event.GameActionId, change);
    }

    protected void ApplyEvent(GoalKeeperChangedEvent @event)
    {
        // Uses the default confirmed flag, and stores both goalkeepers and the game time from the
        // event.
        var change = new PlayerOnPitchGoalKeeperChange(@event.GameActionId, @event.TeamId, _actionsConfirmedByDefault)
        {
            NewGoalKeeper = @event.GoalKeeperEnteringId,
            OldGoalKeeper = @event.GoalKeeperLeavingId,
            GameTime = @event.GameTime
        };

        _playerChanges.Add(@event.GameActionId, change);
    }

    protected void ApplyEvent(GoalKeeperChangeInsertedEvent @event)
    {
        // Same as a live goalkeeper change but always confirmed.
        var change = new PlayerOnPitchGoalKeeperChange(@event.GameActionId, @event.TeamId, true)
        {
            NewGoalKeeper = @event.GoalKeeperEnteringId,
            OldGoalKeeper = @event.GoalKeeperLeavingId,
            GameTime = @event.GameTime
        };

        _playerChanges.Add(@event.GameActionId, change);
    }

    // Booking

    protected void ApplyEvent(BookingEditedEvent @event)
    {
        // Replaces the ejected player, card type and team, then confirms the card.
        var card = GetPlayersOnPitchChange<PlayerOnPitchCardChange>(@event.GameActionId);

        card.EjectedPlayer = @event.TeamMemberId;
        card.CardType = @event.CardType;
        card.TeamId = @event.TeamId;
        card.Confirm();
    }

    protected void ApplyEvent(BookingInsertedEvent @event)
    {
        // Created confirmed, with the card type and ejected player both set at once.
        var change = new PlayerOnPitchCardChange(@event.GameActionId, @event.TeamId, true) { CardType = @event.CardType, EjectedPlayer = @event.TeamMemberId };

        _playerChanges.Add(@event.GameActionId, change);
    }

    // Cards

    protected void ApplyEvent(CardTypeAssignedEvent @event)
    {
        // Only the card type changes; the ejected player and the confirmed flag stay as they were.
        GetPlayersOnPitchChange<PlayerOnPitchCardChange>(@event.GameActionId).CardType = @event.RecalculatedCardType;
    }

    protected void ApplyEvent(CardAllocatedToTeamMemberEvent @event)
    {
        GetPlayersOnPitchChange<PlayerOnPitchCardChange>(@event.GameActionId).EjectedPlayer = @event.TeamMemberId;
    }

    protected void ApplyEvent(CardAwardedEvent @event)
    {
        // The ejected player is left unset here and is filled in later by
        // CardAllocatedToTeamMemberEvent.
        var change = new PlayerOnPitchCardChange(@event.GameActionId, @event.TeamId, _actionsConfirmedByDefault) { CardType = @event.CardType };

        _playerChanges.Add(@event.GameActionId, change);
    }

    // Timeline

    protected void ApplyEvent(GameActionConfirmedEvent @event)
    {
        // TryGetValue makes confirmations of actions that have no stored change do nothing.
        if (_playerChanges.TryGetValue(@event.GameActionId, out var change))
        {
            change.Confirm();
        }
    }

    protected void ApplyEvent(GameActionDeletedEvent @event)
    {
        // Any deleted game action removes its change, whatever its kind; unknown ids are ignored.
        _playerChanges.Remove(@event.GameActionId);
    }

    protected void ApplyEvent(PlayersForPenaltyShootoutChangedEvent @event)
    {
        var takers = TeamsValue.Of(@event.TeamOneTakers, @event.TeamTwoTakers);
        var goalketerIds = TeamsValue.Of(@event.TeamOneGoalkeeperId, @event.TeamTwoGoalkeeperId);
        // One change holds both teams' takers and goalkeepers; TeamId.TeamOne is only the owning team
        // passed to the constructor.
        var change = new PenaltyShootoutPlayersChange(@event.GameActionId, TeamId.TeamOne, takers, goalketerIds, _actionsConfirmedByDefault);

        _playerChanges.Add(@event.GameActionId, change);
    }

    protected void ApplyEvent(PlayersForPenaltyShootoutChangeDeletedEvent @event)
    {
        _playerChanges.Remove(@event.GameActionId);
    }

    protected void ApplyEvent(PenaltyShootoutPlayersChangeEditedEvent @event)
    {
        var change = GetPlayersOnPitchChange<PenaltyShootoutPlayersChange>(@event.GameActionId);

        // Both teams' takers and goalkeepers are replaced together from the edit event.
        change.TeamsTakers = TeamsValue.Of(@event.TeamOneTakers, @event.TeamTwoTakers);
        change.TeamsGoalkeepers = TeamsValue.Of(@event.TeamOneGoalkeeperId, @event.TeamTwoGoalkeeperId);
    }

    #endregion Protected methods

    #region Private methods

    private T GetPlayersOnPitchChange<T>(int gameActionId) where T : PlayerOnPitchChange
    {
        // A direct cast, so a mismatched kind of change throws rather than returning null.
        return (T)_playerChanges[gameActionId];
    }

    /// <summary>
    /// The trading support flag and the event registrations are kept, so later events still apply
    /// with the same default.
    /// </summary>
    public void Clear()
    {
        _playerChanges.Clear();
        _starters = null;
    }

    private void Initialize(IEventSource eventSource, Func<Event, bool> eventFilter)
    {
        RegisterEvents(eventSource, eventFilter);
    }

    private IEnumerable<SubstitutionChange> EnumerateSubstitutionChanges(PlayersOnPitch currentPlayersOnPitch, IEnumerable<int> actions, Func<PlayerOnPitchChange, bool> excludePlayerChange)
    {
        // With no lineup to start from, no substitution can be checked, so nothing is yielded.
        if (currentPlayersOnPitch == null)
        {
            yield break;
        }

        foreach (var id in actions)
        {
            if (_playerChanges.TryGetValue(id, out var change) && !excludePlayerChange(change))
            {
                if (change is PlayerOnPitchSubstitutionChange substitutionChange)
                {
                    // Called at once when yielding, so it compares with the lineup before this
                    // substitution is applied; for example, team one's goalkeeper 7 as PlayerOff
                    // gives true.
                    bool IsGoalkeeperOut() => currentPlayersOnPitch.GetTeamGoalkeeper(change.TeamId) == substitutionChange.PlayerOff;

                    yield return new SubstitutionChange(substitutionChange.Id, substitutionChange.TeamId, substitutionChange.PlayerOff, substitutionChange.PlayerIn, IsGoalkeeperOut());
                }

                // Every change that is not excluded, not only substitutions, moves the lineup
                // forward so later goalkeeper checks stay correct.
                currentPlayersOnPitch = change.Change(currentPlayersOnPitch);
            }
        }
    }

    private IEnumerable<PlayersOnPitch> EnumeratePlayerOnPitchChanges(IActionLog actionLog)
    {
        if (_starters == null)
        {
            yield break;
        }

        // The starting lineup is yielded first, so its goalkeepers are counted even when no change
        // follows.
        yield return _starters;

        var previousPlayersOnPitch = _starters;

        foreach (var id in actionLog.EnumerateActionIds())
        {
            if (_playerChanges.TryGetValue(id, out var change))
            {
                // Each change works on the state produced by the previous one, in log order.
                var newPlayersOnPitch = change.Change(previousPlayersOnPitch);

                yield return newPlayersOnPitch;

                previousPlayersOnPitch = newPlayersOnPitch;
            }
        }
    }

    private PlayersOnPitch CalculatePlayersOnPitchAfter(int actionId, IActionLog actionLog, Func<PlayerOnPitchChange, bool> excludePlayerChange)
    {
        // After replaying up to the action, the action's own change is applied, unless it is
        // missing or excluded.
        var playersOnPitch = CalculatePlayersOnPitchBefore(actionId, actionLog, excludePlayerChange);

        if (!_playerChanges.TryGetValue(actionId, out var change))
        {
            return playersOnPitch;
        }

        if (excludePlayerChange(change))
        {
            return playersOnPitch;
        }

        return change.Change(playersOnPitch);
    }

    private PlayersOnPitch CalculatePlayersOnPitchBefore(int actionId, IActionLog actionLog, Func<PlayerOnPitchChange, bool> excludePlayerChange)
    {
        // With no starters, replay begins from an empty lineup instead of failing.
        var playersOnPitch = _starters ?? new PlayersOnPitch();

        foreach (var id in actionLog.EnumerateActionIds())
        {
            // Stops before the target action's change; if actionId is not in the log, every logged
            // change is replayed.
            if (id == actionId)
            {
                return playersOnPitch;
            }

            if (_playerChanges.TryGetValue(id, out var change) && !excludePlayerChange(change))
            {
                playersOnPitch = change.Change(playersOnPitch);
            }
        }

        return playersOnPitch;
    }

    /// <summary>
    /// Used as the exclusion filter by the queries that leave cards out.
    /// </summary>
    private static bool IsCardChange(PlayerOnPitchChange change)
    {
        return change is PlayerOnPitchCardChange;
    }

    #endregion Private methods
}
