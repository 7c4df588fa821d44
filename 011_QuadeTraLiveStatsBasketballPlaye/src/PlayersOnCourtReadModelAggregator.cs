/*
 * Keeps, for each fixture, a model of which players are on court at each game action. It builds
 * that model from a stream of basketball events and answers queries by game action, substitution
 * group, period or match time range. The constructor maps each event DTO type to an ApplyEvent
 * overload through the base class dispatcher. Each handler gets the fixture's PlayersOnCourtValue
 * from GetOrCreateAggregatedValue and changes it while holding a lock on that object. The events
 * come in four kinds: fixture-wide resets and rule or starter changes, substitution groups (in a
 * legacy one-team form and a two-team form), game actions that are appended or inserted at a
 * position, and child actions linked to an existing parent. Queries take the same per-fixture
 * lock, so a read never overlaps an update to that fixture.
 */
namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;

using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Participation;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model;
using QuadeTra.LiveStats.DataContracts.Events;

/// <summary>
/// Connects the event stream to one PlayersOnCourtValue per fixture id and declares no fields of
/// its own, so all fixture state lives in those values.
/// </summary>
public sealed class PlayersOnCourtReadModelAggregator : ReadModelAggregator<PlayersOnCourtValue>
{
    /// <summary>
    /// The subscriber is passed on to the base class. Each Register call binds a method group to a
    /// delegate for one DTO type, so the compiler picks the ApplyEvent overload whose parameter
    /// matches that type.
    /// </summary>
    public PlayersOnCourtReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber)
        : base(eventStreamSubscriber)
    {
        // Set dispatcher handlers here so we can access private members of this object.
        this.Dispatcher.Register<GameRulesUpdatedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FixtureClearedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<StartingFiveUpdatedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<StartingFiveEditedEventDto>(this, this.ApplyEvent);
        // Legacy and two-team substitution events reach different PlayersOnCourtValue methods.
        // Legacy groups carry a single TeamId, while the newer events carry both teams'
        // substitutions plus each team's resulting players-on-court list.
        this.Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<SubstitutionsRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<SubstitutionsEditedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<SubstitutionsInsertedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<JumpBallRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<TimeoutRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<TurnoverRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FoulRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FoulDoubleRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<JumpBallSituationInsertedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FieldGoalRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<HeadCoachChallengeRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FreeThrowRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FreeThrowInsertedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FreeThrowEditedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<ParticipationRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<ParticipationInsertedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FightingFoulRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FightingFoulInsertedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FoulOnRegisteredEventDto>(this, this.ApplyEvent);
        // These event types are linked to an existing parent action by id instead of being placed
        // on the timeline with their own game time.
        this.Dispatcher.Register<JumpBallRecoveredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<StealRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<ReboundRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<BlockRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<AssistRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FreeThrowAutoReboundRegisteredEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FieldGoalInsertedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<TimeoutInsertedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<TurnoverInsertedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<FoulInsertedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<HeadCoachChallengeInsertedEventDto>(this, this.ApplyEvent);
        // Removal and move events work on actions that are already recorded, addressed by their
        // ids.
        this.Dispatcher.Register<GameActionRemovedEventDto>(this, this.ApplyEvent);
        this.Dispatcher.Register<GameActionsMovedEventDto>(this, this.ApplyEvent);
    }

    /// <summary>
    /// Queries and updates both go through GetOrCreateAggregatedValue with the same fixture id, so
    /// they share one object and one lock. This read waits for any handler currently updating that
    /// fixture.
    /// </summary>
    public PlayersOnCourt GetPlayersOnCourt(string fixtureId, int gameActionId)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(fixtureId);
        lock (value)
        {
            return value.GetPlayersOnCourt(gameActionId);
        }
    }

    /// <summary>
    /// The free-throw flag is passed straight through. How it changes the returned lineup is
    /// decided inside PlayersOnCourtValue.GetPlayersOnCourtBoxScoreCalculations.
    /// </summary>
    public PlayersOnCourt GetPlayersOnCourtForBoxScoreCalculations(string fixtureId, int gameActionId, bool getFoulPlayersOnCourtForFreeThrows)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(fixtureId);
        lock (value)
        {
            return value.GetPlayersOnCourtBoxScoreCalculations(gameActionId, getFoulPlayersOnCourtForFreeThrows);
        }
    }

    /// <summary>
    /// Keyed by a substitution group id, the value the substitution handlers pass as
    /// SubstitutionGroupId, and not by a game action id.
    /// </summary>
    public PlayersOnCourt GetPlayersOnCourtAfterSubstitution(string fixtureId, int substitutionId)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(fixtureId);
        lock (value)
        {
            return value.GetPlayersOnCourtAfterSubstitution(substitutionId);
        }
    }

    /// <summary>
    /// Period starters are read under the fixture lock like every other query.
    /// </summary>
    public PlayersOnCourt GetPeriodStarters(string fixtureId, Period period)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(fixtureId);
        lock (value)
        {
            return value.GetPeriodStarters(period);
        }
    }

    /// <summary>
    /// The time range is handed to the value unchanged; the stats are computed while the lock is
    /// held.
    /// </summary>
    public PlayingStats GetPlayersPlayingStats(string fixtureId, MatchTimeRange timeRange)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(fixtureId);
        lock (value)
        {
            return value.GetPlayingStats(timeRange);
        }
    }

    /// <summary>
    /// The rotation sequence for one team is obtained while the lock is held and returned to the
    /// caller.
    /// </summary>
    public IEnumerable<RotationIntervalWithSub> GetRotations(string fixtureId, TeamIdDto teamId)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(fixtureId);
        lock (value)
        {
            return value.GetRotations(teamId);
        }
    }

    protected override void AfterRebootstrap(string fixtureId, PlayersOnCourtValue aggregatedValue)
    {
        // If this was a delayed bootstrap it may be redundant to recalculate - but it would defeat the whole purpose of
        // a delayed bootstrap.
    }

    /// <summary>
    /// Clears the existing value in place rather than replacing it, so the object that callers lock
    /// for this fixture stays the same.
    /// </summary>
    private void ApplyEvent(FixtureClearedEventDto @event)
        => this.OnEvent(@event, value => value.Clear());

    /// <summary>
    /// The rules object from the event is assigned directly onto the fixture's value.
    /// </summary>
    private void ApplyEvent(GameRulesUpdatedEventDto @event)
        => this.OnEvent(@event, value => value.GameRules = @event.GameRules);

    /// <summary>
    /// The updated and edited starting-five events both pass the two teams' lists to SetStarters as
    /// a whole, with no per-player diff.
    /// </summary>
    private void ApplyEvent(StartingFiveUpdatedEventDto @event)
        => this.OnEvent(@event, value => value.SetStarters(@event.Team1StartingFive, @event.Team2StartingFive));

    private void ApplyEvent(StartingFiveEditedEventDto @event)
        => this.OnEvent(@event, value => value.SetStarters(@event.Team1StartingFive, @event.Team2StartingFive));

    /// <summary>
    /// A legacy group holds one team's substitutions under a group id, stamped with the event's
    /// game time.
    /// </summary>
    private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event)
        => this.OnEvent(@event, value =>
            value.AddLegacySubstitutions(@event.SubstitutionGroupId, @event.PlayerSubstitutions, @event.TeamId, @event.GameTime));

    /// <summary>
    /// The two-team form also passes each team's players-on-court list after the group, next to the
    /// individual substitutions.
    /// </summary>
    private void ApplyEvent(SubstitutionsRegisteredEventDto @event)
        => this.OnEvent(@event, value =>
            value.AddSubstitutions(
                @event.SubstitutionGroupId, 
                @event.Team1PlayerSubstitutions, 
                @event.Team2PlayerSubstitutions, 
                @event.Team1PlayersOnCourt, 
                @event.Team2PlayersOnCourt,
                @event.GameTime));

    /// <summary>
    /// An edit lists added substitutions and deleted substitution ids separately for each team,
    /// together with the resulting on-court lists for both teams.
    /// </summary>
    private void ApplyEvent(SubstitutionsEditedEventDto @event)
        => this.OnEvent(@event, value =>
            value.EditSubstitutions(
                @event.SubstitutionGroupId,
                @event.Team1AddedSubstitutions,
                @event.Team1DeletedSubstitutionIds,
                @event.Team2AddedSubstitutions,
                @event.Team2DeletedSubstitutionIds,
                @event.Team1PlayersOnCourt,
                @event.Team2PlayersOnCourt, 
                @event.GameTime));

    /// <summary>
    /// The insert variants add a Position that places the group relative to actions already
    /// recorded, instead of appending it.
    /// </summary>
    private void ApplyEvent(SubstitutionGroupInsertedEventDto @event)
        => this.OnEvent(@event, value =>
            value.InsertSubstitutionsLegacy(
                @event.SubstitutionGroupId,
                @event.PlayerSubstitutions,
                @event.TeamId,
                @event.Position,
                @event.GameTime));

    private void ApplyEvent(SubstitutionsInsertedEventDto @event)
        => this.OnEvent(@event, value =>
            value.InsertSubstitutions(
                @event.SubstitutionGroupId,
                @event.Team1PlayerSubstitutions,
                @event.Team2PlayerSubstitutions,
                @event.Team1PlayersOnCourt,
                @event.Team2PlayersOnCourt,
                @event.Position,
                @event.GameTime));

    /// <summary>
    /// Of the substitution paths here, only this legacy edit also carries a list of modified
    /// substitutions.
    /// </summary>
    private void ApplyEvent(SubstitutionGroupEditedEventDto @event)
        => this.OnEvent(@event, value =>
            value.EditSubstitutionsLegacy(
                @event.SubstitutionGroupId,
                @event.AddedSubstitutions,
                @event.ModifiedSubstitutions,
                @event.DeletedSubstitutionIds,
                @event.TeamId,
                @event.GameTime));

    /// <summary>
    /// Registered actions are appended with their own game time through the shared AddGameAction
    /// helper.
    /// </summary>
    private void ApplyEvent(JumpBallRegisteredEventDto @event)
        => this.AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);

    private void ApplyEvent(TimeoutRegisteredEventDto @event)
        => this.AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);

    private void ApplyEvent(HeadCoachChallengeRegisteredEventDto @event)
        => this.AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);

    private void ApplyEvent(TurnoverRegisteredEventDto @event)
        => this.AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);

    private void ApplyEvent(FoulRegisteredEventDto @event)
        => this.AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);

    /// <summary>
    /// A double foul does not use a game time from the event. Its time is copied from the action
    /// recorded under FirstFoulId.
    /// </summary>
    private void ApplyEvent(FoulDoubleRegisteredEventDto @event)
        => this.OnEvent(@event, value => value.AddGameActionCopyGameTimeFrom(@event.GameActionId, @event.FirstFoulId));

    private void ApplyEvent(JumpBallSituationRegisteredEventDto @event)
        => this.AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);

    /// <summary>
    /// Inserted actions go through InsertGameAction, which also passes the relative position from
    /// the event.
    /// </summary>
    private void ApplyEvent(JumpBallSituationInsertedEventDto @event)
        => this.InsertGameAction(@event.FixtureId, @event.GameActionId, @event.Position, @event.GameTime);

    private void ApplyEvent(FieldGoalRegisteredEventDto @event)
        => this.AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);

    /// <summary>
    /// Here the event's GameActionId is the parent, and the won and lost jump-ball ids are each
    /// linked to it as children. The two links are made in separate calls, each taking the fixture
    /// lock on its own.
    /// </summary>
    private void ApplyEvent(JumpBallRecoveredEventDto @event)
    {
        this.AddChildGameAction(@event.FixtureId, @event.JumpBallWonId, @event.GameActionId);
        this.AddChildGameAction(@event.FixtureId, @event.JumpBallLostId, @event.GameActionId);
    }

    /// <summary>
    /// A steal is linked as a child of the turnover id carried in the event.
    /// </summary>
    private void ApplyEvent(StealRegisteredEventDto @event)
        => this.AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.TurnoverId);

    /// <summary>
    /// Rebounds and assists are linked to the shot they follow, and blocks to the field goal.
    /// </summary>
    private void ApplyEvent(ReboundRegisteredEventDto @event)
        => this.AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.ShotId);

    private void ApplyEvent(BlockRegisteredEventDto @event)
        => this.AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.FieldGoalId);

    private void ApplyEvent(AssistRegisteredEventDto @event)
        => this.AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.ShotId);

    /// <summary>
    /// Offensive-foul turnovers and foul-on events are both linked to the foul id in the event.
    /// </summary>
    private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto @event)
        => this.AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.FoulId);

    private void ApplyEvent(FreeThrowAutoReboundRegisteredEventDto @event)
        => this.AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.FreeThrowId);

    private void ApplyEvent(FoulOnRegisteredEventDto @event)
        => this.AddChildGameAction(@event.FixtureId, @event.GameActionId, @event.FoulId);

    /// <summary>
    /// Removes the action by id; what happens to its children is decided by DeleteGameAction.
    /// </summary>
    private void ApplyEvent(GameActionRemovedEventDto @event)
        => this.OnEvent(@event, value => value.DeleteGameAction(@event.GameActionId));

    /// <summary>
    /// The first argument is the id to insert after, and the second holds the ids of the actions
    /// being moved.
    /// </summary>
    private void ApplyEvent(GameActionsMovedEventDto @event)
        => this.OnEvent(@event, value => value.MoveGameActions(@event.TargetEventIdToInsertAfter, @event.GameEventIds));

    private void ApplyEvent(TimeoutInsertedEventDto @event)
        => this.InsertGameAction(@event.FixtureId, @event.GameActionId, @event.Position, @event.GameTime);

    private void ApplyEvent(HeadCoachChallengeInsertedEventDto @event)
        => this.InsertGameAction(@event.FixtureId, @event.GameActionId, @event.Position, @event.GameTime);

    private void ApplyEvent(TurnoverInsertedEventDto @event)
        => this.InsertGameAction(@event.FixtureId, @event.GameActionId, @event.Position, @event.GameTime);

    private void ApplyEvent(FieldGoalInsertedEventDto @event)
        => this.InsertGameAction(@event.FixtureId, @event.GameActionId, @event.Position, @event.GameTime);

    private void ApplyEvent(FoulInsertedEventDto @event)
        => this.InsertGameAction(@event.FixtureId, @event.GameActionId, @event.Position, @event.GameTime);

    /// <summary>
    /// Free-throw handlers lock the value directly instead of calling OnEvent, with the same
    /// effect. A registered free throw records its game time and the id of the foul it belongs to.
    /// </summary>
    private void ApplyEvent(FreeThrowRegisteredEventDto @event)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(@event.FixtureId);
        lock (value)
        {
            value.AddFreeThrow(@event.GameActionId, @event.GameTime, @event.FoulId);
        }
    }

    private void ApplyEvent(FreeThrowInsertedEventDto @event)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(@event.FixtureId);
        lock (value)
        {
            // Insertion adds a relative position to the same data that registration passes.
            value.InsertFreeThrow(@event.GameActionId, @event.Position, @event.GameTime, @event.FoulId);
        }
    }

    /// <summary>
    /// An edit passes only the action id and its possibly changed foul id, with no time or
    /// position.
    /// </summary>
    private void ApplyEvent(FreeThrowEditedEventDto @event)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(@event.FixtureId);
        lock (value)
        {
            value.EditFreeThrow(@event.GameActionId, @event.FoulId);
        }
    }

    private void ApplyEvent(ParticipationRegisteredEventDto @event)
        => this.AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);

    private void ApplyEvent(ParticipationInsertedEventDto @event)
        => this.InsertGameAction(@event.FixtureId, @event.GameActionId, @event.Position, @event.GameTime);

    private void ApplyEvent(FightingFoulRegisteredEventDto @event)
        => this.AddGameAction(@event.FixtureId, @event.GameActionId, @event.GameTime);

    private void ApplyEvent(FightingFoulInsertedEventDto @event)
        => this.InsertGameAction(@event.FixtureId, @event.GameActionId, @event.Position, @event.GameTime);

    /// <summary>
    /// Shared by every "registered" action handler: it gets the fixture's value, locks it, and
    /// appends the action with its time.
    /// </summary>
    private void AddGameAction(string fixtureId, int gameActionId, GameActionTimeInfoDto time)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(fixtureId);
        lock (value)
        {
            value.AddGameAction(gameActionId, time);
        }
    }

    /// <summary>
    /// Like AddGameAction, except the action is placed using the relative position instead of at
    /// the end.
    /// </summary>
    private void InsertGameAction(string fixtureId, int gameActionId, GameActionRelativePositionDto position, GameActionTimeInfoDto time)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(fixtureId);
        lock (value)
        {
            value.InsertGameAction(gameActionId, position, time);
        }
    }

    /// <summary>
    /// The child gets no time of its own here; only its link to parentActionId is passed on.
    /// </summary>
    private void AddChildGameAction(string fixtureId, int gameActionId, int parentActionId)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(fixtureId);
        lock (value)
        {
            value.AddChildGameAction(gameActionId, parentActionId);
        }
    }
    /// <summary>
    /// Every OnEvent updater runs while the fixture lock is held. FixtureId comes from the Event
    /// base type, so any event type can use this path.
    /// </summary>
    private void OnEvent(Event @event, Action<PlayersOnCourtValue> updater)
    {
        PlayersOnCourtValue value = this.GetOrCreateAggregatedValue(@event.FixtureId);
        lock (value)
        {
            updater(value);
        }
    }
}
