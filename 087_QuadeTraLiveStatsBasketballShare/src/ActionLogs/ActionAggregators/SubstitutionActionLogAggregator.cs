/*
 * Turns substitution events into substitution entries in each fixture's action log, which is held
 * by the shared ActionLogAggregator. RegisterEvents subscribes one HandleEvent overload per event
 * type with the aggregator's dispatcher. Each handler sends its event to helpers that append,
 * insert at a position, retime or disable entries. Every helper fetches the fixture's log through
 * GetOrCreateActionLogValue, changes it, and raises an added, updated or deleted notification for
 * each affected substitution, carrying the event's correlation id and UTC time.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Substitution;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators
{
    internal sealed class SubstitutionActionLogAggregator
    {
        /// <summary>
        /// Owns the per-fixture logs and the event dispatcher; this class keeps no other state and
        /// works only through it.
        /// </summary>
        private readonly ActionLogAggregator _aggregator;

        public SubstitutionActionLogAggregator(ActionLogAggregator aggregator)
        {
            _aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            var dispatcher = _aggregator.EventDispatcher;

            // The generic type argument picks the matching HandleEvent overload from the method
            // group, so each event type reaches its own handler.
            dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, HandleEvent);
            dispatcher.Register<SubstitutionGroupEditedEventDto>(this, HandleEvent);
            dispatcher.Register<SubstitutionsRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<SubstitutionsEditedEventDto>(this, HandleEvent);
            dispatcher.Register<SubstitutionsInsertedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(SubstitutionGroupRegisteredEventDto @event)
        {
            // A group-registered event covers one team, and its entries are appended to the end of
            // the log.
            AddSubstitutions(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.PlayerSubstitutions, @event);
        }

        private void HandleEvent(SubstitutionGroupInsertedEventDto @event)
        {
            // A group-inserted event covers one team and is placed relative to an existing action,
            // not appended.
            InsertSubstitutions(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.PlayerSubstitutions, @event.Position, @event);
        }

        private void HandleEvent(SubstitutionGroupEditedEventDto @event)
        {
            // Modified entries are updated in place first, then additions and then deletions are
            // applied.
            var fixtureValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            // Update modified substitutions
            var inGameTime = @event.GameTime.ToAggregatorInGameTime();

            foreach (var playerSubstitution in @event.ModifiedSubstitutions)
            {
                // A modified entry keeps its group, id and type; only its time, its player and
                // UpdatedUtc change, and EditedUtc is not stamped here.
                var substitution = fixtureValue.GetGameAction<SubstitutionModel>(playerSubstitution.SubstitutionId);

                substitution.InGameTime = inGameTime;
                substitution.Player = fixtureValue.GetPlayer(@event.TeamId, playerSubstitution.PlayerId);
                substitution.Metadata.UpdatedUtc = @event.UtcEventTime;

                _aggregator.RaiseActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, substitution, @event.UtcEventTime);
            }

            // Add new substitutions to existing group
            AddSubstitutionsToExistingGroup(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.AddedSubstitutions, @event);

            // Delete removed substitutions
            DeleteSubstitutions(@event.FixtureId, @event.DeletedSubstitutionIds, @event);
        }

        private void HandleEvent(SubstitutionsRegisteredEventDto @event)
        {
            // Both teams share one group id; team 1 entries are appended before team 2 entries, so
            // the log lists team 1 first.
            AddSubstitutions(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, TeamIdDto.Team1, @event.Team1PlayerSubstitutions, @event);
            AddSubstitutions(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, TeamIdDto.Team2, @event.Team2PlayerSubstitutions, @event);
        }

        private void HandleEvent(SubstitutionsEditedEventDto @event)
        {
            // Additions run before deletions so that new entries are anchored next to the group's
            // current entries.
            AddSubstitutionsToExistingGroup(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, TeamIdDto.Team1, @event.Team1AddedSubstitutions, @event);
            AddSubstitutionsToExistingGroup(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, TeamIdDto.Team2, @event.Team2AddedSubstitutions, @event);

            DeleteSubstitutions(@event.FixtureId, @event.Team1DeletedSubstitutionIds, @event);
            DeleteSubstitutions(@event.FixtureId, @event.Team2DeletedSubstitutionIds, @event);

            // Retiming runs last and covers every entry carrying the group id, including those
            // just added, so the added entries also raise an update notification.
            SetSubstitutionsTime(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, @event);
        }

        private void HandleEvent(SubstitutionsInsertedEventDto @event)
        {
            InsertSubstitutions(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, @event.Team1PlayerSubstitutions, @event.Team2PlayerSubstitutions, @event.Position, @event);
        }

        /// <summary>
        /// Stamps both EditedUtc and UpdatedUtc on each entry it retimes; the group is found by
        /// filtering all substitution actions of the fixture.
        /// </summary>
        private void SetSubstitutionsTime(string fixtureId, Guid groupId, GameActionTimeInfoDto gameTime, Event @event)
        {
            var substitutionValue = _aggregator.GetOrCreateActionLogValue(fixtureId);

            var inGameTime = gameTime.ToAggregatorInGameTime();
            foreach (var substitution in substitutionValue.GetGameActions<SubstitutionModel>().Where(s => s.SubstitutionGroupId == groupId))
            {
                substitution.InGameTime = inGameTime;
                substitution.Metadata.EditedUtc = @event.UtcEventTime;
                substitution.Metadata.UpdatedUtc = @event.UtcEventTime;

                _aggregator.RaiseActionUpdated(fixtureId, @event.GetCorrelationId(), substitution, @event.UtcEventTime);
            }
        }

        /// <summary>
        /// Adds entries directly after the team's last entry in the group, or after the group's
        /// last entry if the team has none yet. For example, with team 1 entries 10 and 11 and team
        /// 2 entry 12, adding team 1 entries 20 and 21 gives the order 10, 11, 20, 21, 12.
        /// </summary>
        private void AddSubstitutionsToExistingGroup(string fixtureId, Guid groupId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, PlayerSubstitutionDto[] substitutions, Event @event)
        {
            // The early return leaves the log untouched when there is nothing to add.
            if (substitutions.Length == 0)
            {
                return;
            }

            var fixtureValue = _aggregator.GetOrCreateActionLogValue(fixtureId);

            var inGameTime = gameTime.ToAggregatorInGameTime();

            var serverGroupActions = fixtureValue.GetGameActions<SubstitutionModel>(s => s.SubstitutionGroupId == groupId, false);
            var teamActions = serverGroupActions.Where(s => s.TeamId == teamId).ToArray();

            // The group must already have at least one entry from this query, because Last()
            // throws on an empty sequence.
            var insertAfter = teamActions.Length > 0 ? teamActions.Last().Id : serverGroupActions.Last().Id;

            foreach (var playerSubstitution in substitutions)
            {
                var player = fixtureValue.GetPlayer(teamId, playerSubstitution.PlayerId);

                var substitution = new SubstitutionModel(groupId, playerSubstitution.SubstitutionId, inGameTime, playerSubstitution.Type, player)
                {
                    TeamId = teamId,
                    Metadata = Metadata.FromRegisteredEvent(@event),
                };

                // The anchor moves to each new entry, so a batch keeps its input order instead of
                // reversing behind a fixed anchor.
                fixtureValue.InsertGameAction(substitution, insertAfter, RelativeOrderDto.After, out var nextGameActionId);
                insertAfter = substitution.Id;

                // Passes true here, as the insert paths do, while plain appends in
                // AddSubstitutions pass false.
                _aggregator.RaiseActionAddedAfter(fixtureId, @event.GetCorrelationId(), substitution, @event.UtcEventTime, nextGameActionId, true);
            }
        }

        /// <summary>
        /// Appends each entry to the end of the log. An empty array adds nothing, but the fixture's
        /// log value is still created.
        /// </summary>
        private void AddSubstitutions(string fixtureId, Guid groupId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, PlayerSubstitutionDto[] substitutions, Event @event)
        {
            var fixtureValue = _aggregator.GetOrCreateActionLogValue(fixtureId);

            var inGameTime = gameTime.ToAggregatorInGameTime();
            foreach (var playerSubstitution in substitutions)
            {
                var player = fixtureValue.GetPlayer(teamId, playerSubstitution.PlayerId);

                var substitution = new SubstitutionModel(groupId, playerSubstitution.SubstitutionId, inGameTime, playerSubstitution.Type, player)
                {
                    TeamId = teamId,
                    Metadata = Metadata.FromRegisteredEvent(@event),
                };

                fixtureValue.AddGameAction(substitution, out var nextGameActionId);

                _aggregator.RaiseActionAddedAfter(fixtureId, @event.GetCorrelationId(), substitution, @event.UtcEventTime, nextGameActionId, false);
            }
        }

        /// <summary>
        /// Entries are disabled rather than removed; DisableGameAction returns the model so that
        /// DeletedUtc can be stamped and the deletion raised. An empty id array does nothing.
        /// </summary>
        private void DeleteSubstitutions(string fixtureId, int[] substitutionIds, Event @event)
        {
            var fixtureValue = _aggregator.GetOrCreateActionLogValue(fixtureId);

            foreach (var substitutionId in substitutionIds)
            {
                fixtureValue.DisableGameAction(substitutionId, out var substitution, @event.UtcEventTime);

                substitution.Metadata.DeletedUtc = @event.UtcEventTime;

                _aggregator.RaiseActionDeleted(fixtureId, @event.GetCorrelationId(), substitution, @event.UtcEventTime);
            }
        }

        /// <summary>
        /// Inserts both teams' entries as one run after a single anchor. An After position anchors
        /// on the given action itself; any other order anchors on the action before it, so
        /// everything is added after that anchor.
        /// </summary>
        private void InsertSubstitutions(string fixtureId, Guid groupId, GameActionTimeInfoDto gameTime, PlayerSubstitutionDto[] team1Substitutions, PlayerSubstitutionDto[] team2Substitutions, GameActionRelativePositionDto position, Event @event)
        {
            var fixtureValue = _aggregator.GetOrCreateActionLogValue(fixtureId);

            var inGameTime = gameTime.ToAggregatorInGameTime();
            var insertAfter = position.Order == RelativeOrderDto.After ? position.GameActionId : fixtureValue.GetPreviousGameAction(position.GameActionId).Id;

            // If the anchor is a parent action, the run moves past its last child so it does not
            // split the parent from its children. For example, inserting before action 30, whose
            // predecessor 25 is a parent with children 26 and 27, anchors on 27, and team 1
            // entries 40 and 41 followed by team 2 entry 50 give 27, 40, 41, 50, 30.
            if (fixtureValue.GetGameAction(insertAfter) is Models.Common.ActionBase.ParentGameAction parentGameAction)
            {
                var lastChildGameAction = parentGameAction.GetChildren().LastOrDefault();
                insertAfter = lastChildGameAction?.Id ?? insertAfter;
            }

            foreach (var playerSubstitution in team1Substitutions)
            {
                var player = fixtureValue.GetPlayer(TeamIdDto.Team1, playerSubstitution.PlayerId);

                var substitution = new SubstitutionModel(groupId, playerSubstitution.SubstitutionId, inGameTime, playerSubstitution.Type, player)
                {
                    TeamId = TeamIdDto.Team1,
                    Metadata = Metadata.FromInsertedEvent(@event),
                };

                fixtureValue.AddAfter(insertAfter, substitution);

                // Unlike the other paths, this notification receives the anchor id that the entry
                // was placed after.
                _aggregator.RaiseActionAddedAfter(fixtureId, @event.GetCorrelationId(), substitution, @event.UtcEventTime, insertAfter, true);

                // Team 2 continues from the last team 1 entry, so team 1 entries always come first
                // in the run.
                insertAfter = playerSubstitution.SubstitutionId;
            }

            foreach (var playerSubstitution in team2Substitutions)
            {
                var player = fixtureValue.GetPlayer(TeamIdDto.Team2, playerSubstitution.PlayerId);

                var substitution = new SubstitutionModel(groupId, playerSubstitution.SubstitutionId, inGameTime, playerSubstitution.Type, player)
                {
                    TeamId = TeamIdDto.Team2,
                    Metadata = Metadata.FromInsertedEvent(@event),
                };

                fixtureValue.AddAfter(insertAfter, substitution);

                _aggregator.RaiseActionAddedAfter(fixtureId, @event.GetCorrelationId(), substitution, @event.UtcEventTime, insertAfter, true);

                insertAfter = playerSubstitution.SubstitutionId;
            }
        }

        /// <summary>
        /// Leaves the handling of the position to InsertGameAction, using the requested order, and
        /// each new entry becomes the reference for the next one.
        /// </summary>
        private void InsertSubstitutions(string fixtureId, Guid groupId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, 
            PlayerSubstitutionDto[] substitutions, GameActionRelativePositionDto position, Event @event)
        {
            var fixtureValue = _aggregator.GetOrCreateActionLogValue(fixtureId);

            var inGameTime = gameTime.ToAggregatorInGameTime();
            var positionActionId = position.GameActionId;

            // For a Before position the entries are walked in reverse, through Enumerable.Reverse,
            // which leaves the array unchanged. Inserting A, B, C before X places C before X, then
            // B before C, then A before B, which gives A, B, C, X. After order gives X, A, B, C.
            foreach (var playerSubstitution in position.Order != RelativeOrderDto.After ? substitutions.Reverse() : substitutions)
            {
                var player = fixtureValue.GetPlayer(teamId, playerSubstitution.PlayerId);

                var substitution = new SubstitutionModel(groupId, playerSubstitution.SubstitutionId, inGameTime, playerSubstitution.Type, player)
                {
                    TeamId = teamId,
                    Metadata = Metadata.FromInsertedEvent(@event),
                };

                fixtureValue.InsertGameAction(substitution, positionActionId, position.Order, out var nextGameActionId);
                positionActionId = substitution.Id;

                _aggregator.RaiseActionAddedAfter(fixtureId, @event.GetCorrelationId(), substitution, @event.UtcEventTime, nextGameActionId, true);
            }
        }
    }
}
