/*
 * Builds a per-fixture action log from a stream of basketball game events. The aggregator creates
 * one ActionLogValue per fixture id on demand, and its constructor wires a set of small handler
 * classes onto the shared dispatcher, each registering handlers for one family of event types.
 * Every handler looks up the fixture's log by the event's fixture id, then either adds a new
 * action model or finds an existing one by game action id and changes it in place. Child actions
 * such as assists and blocks are attached to their parent shot and placed right after it in the
 * log, so the shot must be handled before its children. Match-state changes can be passed to
 * outside listeners through OnMatchStateChanged.
 */
using System;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.StateChangeNotifications;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators
{
    public class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>
    {
        /// <summary>
        /// Exposes the base class's protected dispatcher so the internal handler classes below can
        /// register on it.
        /// </summary>
        public Dispatcher EventDispatcher => Dispatcher;

        public ActionLogAggregator(IEventStreamSubscriber eventStreamSubscriber)
            : base(eventStreamSubscriber)
        {
            // The handler objects are not stored here; each one passes itself to Register along
            // with its handler methods, all on the same dispatcher.
            new AssistActionLogAggregator(this).RegisterEvents();
            new BlockActionLogAggregator(this).RegisterEvents();
            new ClockActionLogAggregator(this).RegisterEvents();
            new FieldGoalActionLogAggregator(this).RegisterEvents();
            new FoulActionLogAggregator(this).RegisterEvents();
            new FreeThrowActionLogAggregator(this).RegisterEvents();
            new GameActionLogAggregator(this).RegisterEvents();
            new JumpBallActionLogAggregator(this).RegisterEvents();
            new MatchActionLogAggregator(this).RegisterEvents();
            new PeriodActionLogAggregator(this).RegisterEvents();
            new ReboundActionLogAggregator(this).RegisterEvents();
            new StartingFiveActionLogAggregator(this).RegisterEvents();
            new StealActionLogAggregator(this).RegisterEvents();
            new SubstitutionActionLogAggregator(this).RegisterEvents();
            new TeamActionLogAggregator(this).RegisterEvents();
            new TimeoutActionLogAggregator(this).RegisterEvents();
            new TurnoverActionLogAggregator(this).RegisterEvents();
        }

        /// <summary>
        /// Entry point every handler uses to reach a fixture's log; when one is needed, it is built
        /// by CreateAggregatedValue below.
        /// </summary>
        public ActionLogValue GetOrCreateActionLogValue(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId);
        }

        /// <summary>
        /// Called through the base lookup when a fixture id has no log yet; the new log is keyed by
        /// that id.
        /// </summary>
        protected override ActionLogValue CreateAggregatedValue(string fixtureId)
        {
            return new ActionLogValue(fixtureId);
        }

        protected override void AfterRebootstrap(string fixtureId, ActionLogValue aggregatedValue)
        {
        }

        public event EventHandler<MatchStateChangedEventArgs> OnMatchStateChanged;

        /// <summary>
        /// Builds the event args and raises OnMatchStateChanged; with no subscribers, the
        /// null-conditional call does nothing.
        /// </summary>
        internal void RaiseMatchStateChanged(string fixtureId, MatchStateDto matchState)
        {
            var matchStateChangedEventArgs = new MatchStateChangedEventArgs
            {
                FixtureId = fixtureId,
                MatchState = matchState
            };
            OnMatchStateChanged?.Invoke(this, matchStateChangedEventArgs);
        }
    }

    /// <summary>
    /// Links assists to the action they belong to, which may be a field goal or a free throw,
    /// because the shot is fetched as the shared base type ScoringActionModel.
    /// </summary>
    internal class AssistActionLogAggregator
    {
        private readonly ActionLogAggregator _aggregator;

        public AssistActionLogAggregator(ActionLogAggregator aggregator)
        {
            _aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            var eventDispatcher = _aggregator.EventDispatcher;
            eventDispatcher.Register<AssistRegisteredEventDto>(this, HandleEvent);
            eventDispatcher.Register<AssistEditedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(AssistRegisteredEventDto @event)
        {
            var actionLogAggregate = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            // The shot must already be in the log, and its team decides which roster the assisting
            // player is looked up in.
            var fieldGoalModel = actionLogAggregate.GetGameAction<ScoringActionModel>(@event.ShotId);
            var playerModel = actionLogAggregate.GetPlayer(fieldGoalModel.TeamId, @event.PlayerId);

            var assistModel = new AssistModel(@event.GameActionId, fieldGoalModel, playerModel);
            // The assist is stored both on the shot, where GetChildren and RemoveChild find it,
            // and in the log directly after the shot.
            fieldGoalModel.Assist = assistModel;
            actionLogAggregate.AddAfter(fieldGoalModel.Id, assistModel);
        }

        private void HandleEvent(AssistEditedEventDto @event)
        {
            var actionLogAggregate = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var assistModel = actionLogAggregate.GetGameAction<AssistModel>(@event.GameActionId);
            // The edit carries only a new player, so the team is read again from the parent shot,
            // which may have changed team since the assist was registered.
            var shotModel = actionLogAggregate.GetGameAction(assistModel.ParentId);

            assistModel.TeamId = shotModel.TeamId;
            assistModel.Player = actionLogAggregate.GetPlayer(assistModel.TeamId, @event.PlayerId);
        }
    }

    /// <summary>
    /// Blocks attach only to field goals, and the blocker is taken from the team opposing the
    /// shooting team.
    /// </summary>
    internal class BlockActionLogAggregator
    {
        private readonly ActionLogAggregator _aggregator;

        public BlockActionLogAggregator(ActionLogAggregator aggregator)
        {
            _aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            var eventDispatcher = _aggregator.EventDispatcher;
            eventDispatcher.Register<BlockRegisteredEventDto>(this, HandleEvent);
            eventDispatcher.Register<BlockEditedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(BlockRegisteredEventDto @event)
        {
            var actionLogAggregate = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var fieldGoalModel = actionLogAggregate.GetGameAction<FieldGoalModel>(@event.FieldGoalId);
            // Opponent() flips the shooting team, so a block on a shot by one side is credited to
            // a player of the other side.
            var playerModel = actionLogAggregate.GetPlayer(fieldGoalModel.TeamId.Opponent(), @event.PlayerId);

            var blockModel = new BlockModel(@event.GameActionId, fieldGoalModel, playerModel);
            fieldGoalModel.Block = blockModel;
            actionLogAggregate.AddAfter(fieldGoalModel.Id, blockModel);
        }

        private void HandleEvent(BlockEditedEventDto @event)
        {
            var actionLogAggregate = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var blockModel = actionLogAggregate.GetGameAction<BlockModel>(@event.GameActionId);
            var fieldGoalModel = actionLogAggregate.GetGameAction<FieldGoalModel>(blockModel.ParentId);

            // Common attributes are refreshed from the field goal before the player lookup, so the
            // lookup uses the team the copy leaves on the block rather than the team stored at
            // registration.
            blockModel.CopyCommonAttributes(fieldGoalModel, true);
            blockModel.Player = actionLogAggregate.GetPlayer(blockModel.TeamId, @event.PlayerId);
        }
    }

    internal class ClockActionLogAggregator
    {
        private readonly ActionLogAggregator _aggregator;

        public ClockActionLogAggregator(ActionLogAggregator aggregator)
        {
            _aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            var eventDispatcher = _aggregator.EventDispatcher;
            eventDispatcher.Register<ClockStartedEventDto>(this, HandleEvent);
            eventDispatcher.Register<ClockStoppedEventDto>(this, HandleEvent);
            eventDispatcher.Register<ClockAdjustedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(ClockStartedEventDto @event)
        {
            UpdateClock(@event.FixtureId, @event.ClockState);
        }

        private void HandleEvent(ClockStoppedEventDto @event)
        {
            UpdateClock(@event.FixtureId, @event.ClockState);
        }

        private void HandleEvent(ClockAdjustedEventDto @event)
        {
            UpdateClock(@event.FixtureId, @event.ClockStateAfterAdjustment);
        }

        /// <summary>
        /// All three clock events overwrite the fixture's game clock with the state the event
        /// carries; for an adjustment, that is the state after the adjustment. Whichever event is
        /// handled last wins, whatever its kind.
        /// </summary>
        private void UpdateClock(string fixtureId, ClockStateDto clock)
        {
            var actionLogAggregate = _aggregator.GetOrCreateActionLogValue(fixtureId);
            actionLogAggregate.GameTime.GameClock.IsRunning = clock.IsRunning;
            actionLogAggregate.GameTime.GameClock.RemainingTime = clock.RemainingTime;
            actionLogAggregate.GameTime.GameClock.TimeStampUtc = clock.TimeStampUtc;
        }
    }

    /// <summary>
    /// A field goal arrives either in steps (registered, then allocated to a player, then given a
    /// shot type) or complete through an insert, and edits later rewrite it in place.
    /// </summary>
    internal class FieldGoalActionLogAggregator
    {
        private readonly ActionLogAggregator _aggregator;

        public FieldGoalActionLogAggregator(ActionLogAggregator aggregator)
        {
            _aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            var eventDispatcher = _aggregator.EventDispatcher;
            eventDispatcher.Register<FieldGoalRegisteredEventDto>(this, HandleEvent);
            eventDispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, HandleEvent);
            eventDispatcher.Register<FieldGoalShotTypeAssignedEventDto>(this, HandleEvent);
            eventDispatcher.Register<FieldGoalInsertedEventDto>(this, HandleEvent);
            eventDispatcher.Register<FieldGoalEditedEventDto>(this, HandleEvent);
        }

        /// <summary>
        /// Player, subtype and fast-break flag stay at their defaults here; the allocation and
        /// shot-type events fill them in later.
        /// </summary>
        private void HandleEvent(FieldGoalRegisteredEventDto @event)
        {
            var actionLogAggregate = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var model = new FieldGoalModel
            {
                Id = @event.GameActionId,
                InGameTime = @event.GameTime.Translate(),
                FieldLocation = @event.Location.Translate(),
                TeamId = @event.TeamId,
                Succeeded = @event.Succeeded,
                SecondChancePoints = @event.SecondChancePoints,
                PointsFromTurnover = @event.PointsFromTurnover
            };
            // Appended to the log, unlike inserted field goals, which are placed by position.
            actionLogAggregate.AddGameAction(model);
        }

        private void HandleEvent(FieldGoalAllocatedToPlayerEventDto @event)
        {
            var actionLogAggregate = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var model = actionLogAggregate.GetGameAction<FieldGoalModel>(@event.GameActionId);
            model.Player = actionLogAggregate.GetPlayer(model.TeamId, @event.PlayerId);
        }

        private void HandleEvent(FieldGoalShotTypeAssignedEventDto @event)
        {
            // The field goal must already be registered for this fixture.
            var model = _aggregator.GetOrCreateActionLogValue(@event.FixtureId).GetGameAction<FieldGoalModel>(@event.GameActionId);
            model.IsFastBreak = @event.IsFastBreak;
            model.Subtype = @event.ShotType.Translate();
        }

        /// <summary>
        /// Builds the full model in one step, then places it relative to the existing action named
        /// in Position, passing Position.Order along.
        /// </summary>
        private void HandleEvent(FieldGoalInsertedEventDto @event)
        {
            var actionLogAggregate = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var model = new FieldGoalModel
            {
                Id = @event.GameActionId,
                InGameTime = @event.GameTime.Translate(),
                FieldLocation = @event.Location.Translate(),
                TeamId = @event.TeamId,
                Succeeded = @event.Succeeded,
                SecondChancePoints = @event.SecondChancePoints,
                PointsFromTurnover = @event.PointsFromTurnover,
                Player = actionLogAggregate.GetPlayer(@event.TeamId, @event.PlayerId),
                IsFastBreak = @event.IsFastBreak,
                Subtype = @event.ShotType.Translate()
            };
            actionLogAggregate.InsertGameAction(model, @event.Position.GameActionId, @event.Position.Order);
        }

        private void HandleEvent(FieldGoalEditedEventDto @event)
        {
            var actionLogAggregate = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var location = @event.Location.Translate();
            var model = actionLogAggregate.GetGameAction<FieldGoalModel>(@event.GameActionId);
            // A null value on the event keeps the stored value for these two counts; every other
            // field below is overwritten.
            model.SecondChancePoints = @event.SecondChancePoints ?? model.SecondChancePoints;
            model.PointsFromTurnover = @event.PointsFromTurnover ?? model.PointsFromTurnover;
            // The change flags compare old and new values, so they must be computed before the
            // fields are overwritten. For example, a made two edited into a missed two sets
            // IsScoreChanged because Succeeded differs. The flags reflect only the latest edit: an
            // edit that changes nothing resets them to false.
            model.IsLocationChanged = model.FieldLocation.IsDifferentFrom(location);
            model.IsTeamChanged = model.TeamId != @event.TeamId;
            model.IsScoreChanged = model.Succeeded != @event.Succeeded
                                   || model.FieldLocation.ScoringPoints != @event.Location.Points;
            model.FieldLocation = @event.Location.Translate();
            model.Subtype = @event.ShotType.Translate();
            model.InGameTime = @event.GameTime.Translate();
            model.TeamId = @event.TeamId;
            model.Player = actionLogAggregate.GetPlayer(@event.TeamId, @event.PlayerId);
            model.Succeeded = @event.Succeeded;
            model.IsFastBreak = @event.IsFastBreak;
            // Children are re-synced from the edited shot so that an assist or block follows
            // changes to team and time; the block copy passes the same true flag used when a block
            // is edited.
            model.Assist?.CopyCommonAttributes(model);
            model.Block?.CopyCommonAttributes(model, true);
        }
    }
}
