/*
 * Applies game-wide edits from dispatched events to a fixture's action log: disabling actions,
 * changing their field location, clock time, flags and order, storing rules and general details,
 * and clearing the fixture. RegisterEvents hooks one handler per event type onto the parent
 * aggregator's dispatcher, and it must run before any of these events can reach this class. Each
 * handler starts by fetching the fixture's ActionLogValue by FixtureId from the parent aggregator
 * and then changes that shared object in place. Because of this, other aggregators working on the
 * same fixture see every change.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators
{
    #region Using Directives

    using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
    using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

    #endregion

    /// <summary>
    /// Holds no per-fixture state of its own; all state lives in the ActionLogValue objects owned
    /// by the parent aggregator.
    /// </summary>
    internal class GameActionLogAggregator
    {
        private readonly ActionLogAggregator aggregator;

        public GameActionLogAggregator(ActionLogAggregator aggregator)
        {
            this.aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            Dispatcher dispatcher = this.aggregator.EventDispatcher;

            // Each registration passes this instance as the subscriber, and the generic argument
            // picks which HandleEvent overload is bound.
            dispatcher.Register<GameActionRemovedEventDto>(this, this.HandleEvent);
            dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, this.HandleEvent);
            dispatcher.Register<GameActionTimeModifiedEventDto>(this, HandleEvent);
            dispatcher.Register<GameActionsFlagsModifiedEventDto>(this, HandleEvent);
            dispatcher.Register<GameRulesUpdatedEventDto>(this, HandleEvent);
            dispatcher.Register<GameActionsMovedEventDto>(this, HandleEvent);
            dispatcher.Register<FixtureClearedEventDto>(this, HandleEvent);
            dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(GameActionRemovedEventDto @event)
        {
            ActionLogValue fixture = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            // Removal goes through DisableGameAction on the given action id; nothing else in the
            // log is touched by this handler.
            fixture.DisableGameAction(@event.GameActionId);
        }

        private void HandleEvent(GameActionFieldLocationModifiedEventDto @event)
        {
            ActionLogValue fixture = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            GameAction model = fixture.GetGameAction(@event.GameActionId);

            // The incoming location is converted to the model's type through EventTranslator, not
            // assigned directly.
            model.FieldLocation = EventTranslator.Translate(@event.Location);
        }

        private void HandleEvent(GameActionTimeModifiedEventDto @event)
        {
            ActionLogValue fixture = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            GameAction model = fixture.GetGameAction(@event.GameActionId);

            // TotalMilliseconds is a double, and the int cast drops any fraction, so a clock time
            // of 5:30.75 becomes 330750 ms.
            model.InGameTime.PeriodTimeInMilliseconds = (int) @event.GameClockTime.TotalMilliseconds;
        }

        private void HandleEvent(GameActionsFlagsModifiedEventDto @event)
        {
            ActionLogValue fixture = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            foreach (GameActionFlagsDto eventData in @event.GameActionsWithFlagsUpdated)
            {
                GameAction action = fixture.GetGameAction(eventData.GameActionId);

                // The action's flag array is replaced as a whole, not merged, so an empty Flags
                // list clears every flag. Flag models that name a player read action.Player at
                // this moment.
                action.Flags = eventData.Flags.Select(flag => GetFlagModel(action, flag)).ToArray();
            }
        }

        /// <summary>
        /// Converts one DTO flag into its display model. The two player flags copy the shirt number
        /// and full name, or null when the action has no player. An unlisted value throws
        /// ArgumentOutOfRangeException, which stops the loop above, and actions earlier in the loop
        /// keep the flags already assigned to them.
        /// </summary>
        private static FlagModel GetFlagModel(GameAction action, GameActionFlagDto flag)
        {
            switch (flag)
            {
                case GameActionFlagDto.User:
                    return FlagModel.User();
                case GameActionFlagDto.PlayerNotOnCourt:
                    return FlagModel.PlayerNotOnCourt(action.Player?.ShirtNumber, action.Player?.FullName);
                case GameActionFlagDto.MissingRebound:
                    return FlagModel.MissingRebound();
                case GameActionFlagDto.InvalidFreeThrowTeam:
                    return FlagModel.InvalidFreeThrowTeam();
                case GameActionFlagDto.MissingLinkedFoul:
                    return FlagModel.FreeThrowNotLinkedToFoul();
                case GameActionFlagDto.PlayerAlreadyOnCourt:
                    return FlagModel.PlayerAlreadyOnCourt(action.Player?.ShirtNumber, action.Player?.FullName);
                case GameActionFlagDto.RegisteredAheadGameClock:
                    return FlagModel.RegisteredAheadGameClock();
                case GameActionFlagDto.InvalidBallPossessionForGivenAction:
                    return FlagModel.InvalidBallPossessionForGivenAction();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void HandleEvent(GameRulesUpdatedEventDto @event)
        {
            ActionLogValue fixture = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // The rules object is stored first, and then its bonus threshold is copied onto both
            // teams' scoreboards.
            fixture.GameRules = @event.GameRules;

            TeamModel team1 = fixture.GetTeam(TeamIdDto.Team1Id);
            TeamModel team2 = fixture.GetTeam(TeamIdDto.Team2Id);

            // Both teams get the same NumberOfTeamFoulsBeforeBonus value; the rules hold no
            // per-team threshold.
            team1.Scoreboard.TeamFoulsCountBeforeBonus = @event.GameRules.NumberOfTeamFoulsBeforeBonus;
            team2.Scoreboard.TeamFoulsCountBeforeBonus = @event.GameRules.NumberOfTeamFoulsBeforeBonus;
        }

        private void HandleEvent(GameActionsMovedEventDto @event)
        {
            ActionLogValue fixture = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // Each moved action is placed after the one moved before it, which keeps the event's
            // order. With target 10 and ids [4, 7], action 4 goes after 10 and then 7 goes after
            // 4, giving 10, 4, 7.
            int positionBeforeEventId = @event.TargetEventIdToInsertAfter;

            foreach (int gameEventId in @event.GameEventIds)
            {
                fixture.MoveGameAction(positionBeforeEventId, gameEventId);
                positionBeforeEventId = gameEventId;
            }
        }

        private void HandleEvent(GeneralGameDetailsUpdatedEventDto @event)
        {
            ActionLogValue fixture = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // The details object replaces the previous one wholesale.
            fixture.GameDetails = @event.GameDetails;
        }

        private void HandleEvent(FixtureClearedEventDto @event)
        {
            ActionLogValue fixture = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            // The fixture object itself stays registered, and only its contents are reset.
            fixture.Reset();
        }
    }
}
