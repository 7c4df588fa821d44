/*
 * Keeps a fixture's action log in step with substitution events. Each of six event types is routed
 * through the aggregator's dispatcher to a handler that appends, inserts, edits or disables
 * SubstitutionModel entries in the ActionLogValue for that event's fixture. Group events carry one
 * team's substitutions, while the other events carry separate Team1 and Team2 arrays, which the
 * handlers process team 1 first. Every created model gets the event's translated game time, the
 * shared group id and a player looked up by team and player id; later edits and time changes use
 * the group id to find the group's members. RegisterEvents must run before events arrive for any
 * handler to fire.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Substitution;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators
{
    internal class SubstitutionActionLogAggregator
    {
        private readonly ActionLogAggregator aggregator;

        public SubstitutionActionLogAggregator(ActionLogAggregator aggregator)
        {
            this.aggregator = aggregator;
        }

        /// <summary>
        /// Registers one handler per event type against this instance; overload resolution picks
        /// the HandleEvent whose parameter matches each registered type.
        /// </summary>
        public void RegisterEvents()
        {
            Dispatcher dispatcher = aggregator.EventDispatcher;
            dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, HandleEvent);
            dispatcher.Register<SubstitutionGroupEditedEventDto>(this, HandleEvent);
            dispatcher.Register<SubstitutionsRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<SubstitutionsEditedEventDto>(this, HandleEvent);
            dispatcher.Register<SubstitutionsInsertedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(SubstitutionGroupRegisteredEventDto @event)
        {
            AddSubstitutions(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.PlayerSubstitutions);
        }

        private void HandleEvent(SubstitutionGroupInsertedEventDto @event)
        {
            InsertSubstitutions(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.PlayerSubstitutions, @event.Position);
        }

        /// <summary>
        /// Modified substitutions are changed in place, each getting the event's time and a freshly
        /// looked-up player; only those entries get the new time. Added ones are then placed after
        /// the team's existing group members, and deleted ids are disabled last.
        /// </summary>
        private void HandleEvent(SubstitutionGroupEditedEventDto @event)
        {
            ActionLogValue actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            Models.Common.Time.InGameTimeModel gameTime = EventTranslator.Translate(@event.GameTime);

            foreach (PlayerSubstitutionDto sub in @event.ModifiedSubstitutions)
            {
                var substitution = actionLog.GetGameAction<SubstitutionModel>(sub.SubstitutionId);
                substitution.InGameTime = gameTime;
                substitution.Player = actionLog.GetPlayer(@event.TeamId, sub.PlayerId);
            }

            AddSubstitutionsToExistingGroup(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.AddedSubstitutions);

            DeleteSubstitutions(@event.FixtureId, @event.DeletedSubstitutionIds);
        }

        private void HandleEvent(SubstitutionsRegisteredEventDto @event)
        {
            AddSubstitutions(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, TeamIdDto.Team1, @event.Team1PlayerSubstitutions);
            AddSubstitutions(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, TeamIdDto.Team2, @event.Team2PlayerSubstitutions);
        }

        /// <summary>
        /// Team 1 additions go in before team 2's, then both teams' deletions are disabled. The
        /// time update runs last so every group member, including those just added, carries the
        /// event's time.
        /// </summary>
        private void HandleEvent(SubstitutionsEditedEventDto @event)
        {
            AddSubstitutionsToExistingGroup(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, TeamIdDto.Team1, @event.Team1AddedSubstitutions);
            AddSubstitutionsToExistingGroup(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, TeamIdDto.Team2, @event.Team2AddedSubstitutions);

            DeleteSubstitutions(@event.FixtureId, @event.Team1DeletedSubstitutionIds);
            DeleteSubstitutions(@event.FixtureId, @event.Team2DeletedSubstitutionIds);

            SetSubstitutionsTime(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime);
        }

        private void HandleEvent(SubstitutionsInsertedEventDto @event)
        {
            InsertSubstitutions(@event.FixtureId, @event.SubstitutionGroupId, @event.GameTime, @event.Team1PlayerSubstitutions, @event.Team2PlayerSubstitutions, @event.Position);
        }

        /// <summary>
        /// Overwrites the time of each substitution whose group id matches, for both teams alike.
        /// </summary>
        private void SetSubstitutionsTime(string fixtureId, System.Guid groupId, GameActionTimeInfoDto gameTime)
        {
            ActionLogValue actionLog = aggregator.GetOrCreateActionLogValue(fixtureId);

            Models.Common.Time.InGameTimeModel inGameTime = EventTranslator.Translate(gameTime);

            foreach (var s in actionLog.GetGameActions<SubstitutionModel>().Where(s => s.SubstitutionGroupId == groupId))
            {
                s.InGameTime = inGameTime;
            }
        }

        /// <summary>
        /// Returns at once when there is nothing to add. Otherwise the group must already hold at
        /// least one substitution, because the anchor falls back to the group's last entry.
        /// </summary>
        private void AddSubstitutionsToExistingGroup(string fixtureId, System.Guid groupId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, PlayerSubstitutionDto[] substitutions)
        {
            if (!substitutions.Any())
            {
                return;
            }

            ActionLogValue actionLog = aggregator.GetOrCreateActionLogValue(fixtureId);

            var inGameTime = EventTranslator.Translate(gameTime);

            var groupSubstitutions = actionLog.GetGameActions<SubstitutionModel>(s => s.SubstitutionGroupId == groupId);
            var lastSubstitutionInTeam = groupSubstitutions.Where(s => s.TeamId == teamId).ToArray();
            // The anchor is the team's last substitution in the group, or else the group's last
            // one. RelativeOrderDto.Previous marks the anchor as the action before the new one, as
            // InsertSubstitutions reads it. Each new model then becomes the next anchor, so
            // additions keep their array order. Example: a group holding team 1 ids 10 and 11 and
            // team 2 id 12, given team 1 additions 20 and 21, becomes 10, 11, 20, 21, 12.
            int nextActionId = lastSubstitutionInTeam.Any() ? lastSubstitutionInTeam.Last().Id : groupSubstitutions.Last().Id;

            foreach (var sub in substitutions)
            {
                var player = actionLog.GetPlayer(teamId, sub.PlayerId);

                // As in the other creation paths, TeamId is set on these models.
                var newSub = new SubstitutionModel(groupId, sub.SubstitutionId, inGameTime, sub.Type, player) { TeamId = teamId };
                actionLog.InsertGameAction(newSub, nextActionId, RelativeOrderDto.Previous);
                nextActionId = newSub.Id;
            }
        }

        /// <summary>
        /// Appends each substitution at the end of the log in array order, with no positioning
        /// relative to other actions.
        /// </summary>
        private void AddSubstitutions(string fixtureId, System.Guid groupId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, PlayerSubstitutionDto[] substitutions)
        {
            ActionLogValue actionLog = aggregator.GetOrCreateActionLogValue(fixtureId);

            var inGameTime = EventTranslator.Translate(gameTime);

            foreach (var sub in substitutions)
            {
                var player = actionLog.GetPlayer(teamId, sub.PlayerId);

                var substitution = new SubstitutionModel(groupId, sub.SubstitutionId, inGameTime, sub.Type, player) { TeamId = teamId };
                actionLog.AddGameAction(substitution);
            }
        }

        /// <summary>
        /// Substitutions are disabled through the log rather than removed, one id at a time in
        /// array order.
        /// </summary>
        private void DeleteSubstitutions(string fixtureId, int[] substitutionIds)
        {
            ActionLogValue actionLog = aggregator.GetOrCreateActionLogValue(fixtureId);

            foreach (int id in substitutionIds)
            {
                actionLog.DisableGameAction(id);
            }
        }

        /// <summary>
        /// Resolves a single predecessor and chains every substitution after it, team 1 first and
        /// then team 2.
        /// </summary>
        private void InsertSubstitutions(string fixtureId, System.Guid groupId, GameActionTimeInfoDto gameTime, PlayerSubstitutionDto[] team1Substitutions, PlayerSubstitutionDto[] team2Substitutions, GameActionRelativePositionDto position)
        {
            ActionLogValue actionLog = aggregator.GetOrCreateActionLogValue(fixtureId);

            var inGameTime = EventTranslator.Translate(gameTime);

            // With Order Previous, the given action is itself the predecessor. Otherwise the
            // action before it is looked up, so the new entries land just ahead of the given one.
            int previousGameActionId = position.Order == RelativeOrderDto.Previous ? position.GameActionId : actionLog.GetPreviousGameAction(position.GameActionId).Id;

            // When the predecessor is a parent with children, the anchor moves to its last child
            // so the substitutions don't split a parent from its children. Example: inserting
            // before action 50, whose predecessor 49 is a parent with children 51 and 52, anchors
            // on 52 and gives 49, 51, 52, the new substitutions, then 50.
            if (actionLog.GetGameAction(previousGameActionId) is ParentGameAction parent)
            {
                ChildGameAction lastChild = parent.GetChildren().LastOrDefault();

                if (lastChild != null)
                {
                    previousGameActionId = lastChild.Id;
                }
            }

            foreach (var sub in team1Substitutions)
            {
                actionLog.AddAfter(previousGameActionId, CreateSubstitution(actionLog, groupId, sub, inGameTime, TeamIdDto.Team1));
                // The DTO's SubstitutionId, which is the id passed to the model's constructor,
                // becomes the next anchor so later entries follow this one.
                previousGameActionId = sub.SubstitutionId;
            }

            foreach (var sub in team2Substitutions)
            {
                actionLog.AddAfter(previousGameActionId, CreateSubstitution(actionLog, groupId, sub, inGameTime, TeamIdDto.Team2));
                previousGameActionId = sub.SubstitutionId;
            }
        }

        /// <summary>
        /// Looks up the player by team and player id and builds one team's model; used by the
        /// two-team insert.
        /// </summary>
        private static SubstitutionModel CreateSubstitution(ActionLogValue actionLog, System.Guid groupId, PlayerSubstitutionDto sub, Models.Common.Time.InGameTimeModel inGameTime, TeamIdDto teamId)
        {
            Models.Common.Team.PlayerModel player = actionLog.GetPlayer(teamId, sub.PlayerId);
            return new SubstitutionModel(groupId, sub.SubstitutionId, inGameTime, sub.Type, player) { TeamId = teamId };
        }

        /// <summary>
        /// Inserts one team's substitutions relative to position.GameActionId in the event's own
        /// order, without the parent-child adjustment of the two-team insert.
        /// </summary>
        private void InsertSubstitutions(string fixtureId, System.Guid groupId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, PlayerSubstitutionDto[] substitutions, GameActionRelativePositionDto position)
        {
            ActionLogValue actionLog = aggregator.GetOrCreateActionLogValue(fixtureId);

            var inGameTime = EventTranslator.Translate(gameTime);

            int gameActionId = position.GameActionId;

            // For Previous, entries are chained forward after the anchor. For the other order,
            // each entry goes before the last one placed, so the sequence is walked backwards to
            // keep array order; LINQ Reverse yields a reversed sequence and leaves the array
            // untouched. Example: A, B, C inserted before 50 places C, then B before C, then A
            // before B, giving A, B, C, 50.
            var subs = position.Order == RelativeOrderDto.Previous ? substitutions : substitutions.Reverse();

            foreach (var sub in subs)
            {
                var player = actionLog.GetPlayer(teamId, sub.PlayerId);

                var substitution = new SubstitutionModel(groupId, sub.SubstitutionId, inGameTime, sub.Type, player) { TeamId = teamId };
                actionLog.InsertGameAction(substitution, gameActionId, position.Order);
                gameActionId = substitution.Id;
            }
        }
    }
}
