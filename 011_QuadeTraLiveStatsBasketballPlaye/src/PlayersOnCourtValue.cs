/*
 * Tracks which players are on court at any point of a basketball game by keeping two ordered
 * lists: a log of game actions keyed by action id, and a list of substitution groups keyed by
 * group id. Each substitution is both an entry in the action log and a member of its group, so
 * inserting, moving or deleting a substitution updates both lists in matching order. A lineup
 * query finds the nearest substitution group before an action in the log and returns that group's
 * lineup after its substitutions, or the starters if there is none. Legacy groups work out their
 * lineups by chaining from the previous group, and Recalculate redoes that chain after edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Calculators;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator
{
    /// <summary>
    /// Lineup state for one game, rebuilt through Clear and the internal add, insert, edit and move
    /// calls, and read through the public GetPlayersOnCourt-style queries.
    /// </summary>
    public sealed class PlayersOnCourtValue : AggregatedValueBase
    {
        /// <summary>
        /// Position in this list is game order, and every anchor-based insert, previous or next
        /// lookup relies on it.
        /// </summary>
        private readonly KeyedList<int, GameAction> _gameActions = new KeyedList<int, GameAction>();

        /// <summary>
        /// Null until SetStarters runs; Starters and Recalculate treat null as an empty lineup.
        /// </summary>
        private ReadOnlySet<long> _teamOneStarters;
        private ReadOnlySet<long> _teamTwoStarters;
        /// <summary>
        /// Set by the legacy add and insert calls and reset only by Clear; while false, Recalculate
        /// does nothing.
        /// </summary>
        private bool _containsLegacyGroups;
        /// <summary>
        /// Starts null and is created by Clear, so Clear or StartRebootstrapping must run before
        /// the first substitution is added.
        /// </summary>
        private KeyedList<Guid, SubstitutionGroupBase> _substitutionGroups;

        /// <summary>
        /// Every GameTime built here takes the current rules, so they should be set before actions
        /// arrive; GetPeriodStarters reads them without a null check.
        /// </summary>
        public DataContracts.Events.GameRulesInfoDto GameRules { get; internal set; }

        /// <summary>
        /// Local state is wiped before the base class starts rebootstrapping, so the replayed
        /// events rebuild both lists from empty.
        /// </summary>
        public override void StartRebootstrapping()
        {
            Clear();
            base.StartRebootstrapping();
        }

        /// <summary>
        /// Empties the action log in place but gives the group list a fresh instance; GameRules and
        /// starters return to null.
        /// </summary>
        public void Clear()
        {
            _containsLegacyGroups = false;
            GameRules = null;

            _teamOneStarters = null;
            _teamTwoStarters = null;
            _gameActions.Clear();
            _substitutionGroups = new KeyedList<Guid, SubstitutionGroupBase>();
        }

        /// <summary>
        /// Later lineup queries fall back to these sets whenever no substitution group precedes an
        /// action.
        /// </summary>
        internal void SetStarters(long[] team1Starters, long[] team2Starters)
        {
            _teamOneStarters = new ReadOnlySet<long>(team1Starters);
            _teamTwoStarters = new ReadOnlySet<long>(team2Starters);
        }

        /// <summary>
        /// Appends to the end of the log, so callers must send actions in game order.
        /// </summary>
        internal void AddGameAction(int gameActionId, GameActionTimeInfoDto time)
            => _gameActions.Add(new GameAction(gameActionId, new GameTime(time, GameRules)));

        internal void AddFreeThrow(int gameActionId, GameActionTimeInfoDto time, int? foulId)
            => _gameActions.Add(new FreeThrow(gameActionId, new GameTime(time, GameRules), foulId));

        /// <summary>
        /// The new action takes the game time of an action already in the log rather than a time
        /// from the caller.
        /// </summary>
        internal void AddGameActionCopyGameTimeFrom(int gameActionId, int timeSourceGameActionId)
        {
            var source = _gameActions[timeSourceGameActionId];
            var gameAction = new GameAction(gameActionId, source.GameTime);
            _gameActions.Add(gameAction);
        }

        /// <summary>
        /// Children stay contiguous after their parent, in the order they were added.
        /// </summary>
        internal void AddChildGameAction(int gameActionId, int parentId)
        {
            var parent = _gameActions[parentId];
            // Read before the child is attached, otherwise the new child would be its own anchor;
            // with no children yet, the child goes straight after the parent.
            var lastChild = parent.GetChildActions().LastOrDefault();
            var child = new GameAction(gameActionId, parentId);
            parent.AddChildGameAction(child);
            _gameActions.AddAfter(lastChild?.Id ?? parentId, child);
        }

        /// <summary>
        /// Unknown ids are ignored. The action leaves its parent's child list, and its own children
        /// are removed recursively, so a whole subtree disappears.
        /// </summary>
        internal void DeleteGameAction(int gameActionId)
        {
            if (_gameActions.TryGetItem(gameActionId, out var gameAction))
            {
                _gameActions.Remove(gameActionId);
                if (gameAction.ParentId != null)
                {
                    if (_gameActions.TryGetItem(gameAction.ParentId.Value, out var parentGameAction))
                    {
                        parentGameAction.RemoveChildGameAction(gameAction);
                    }
                }

                // Ids are copied to an array before the recursive deletes run.
                var childActionIds = gameAction.GetChildActions().Select(c => c.Id).ToArray();
                if (childActionIds.Any())
                {
                    foreach (var childActionId in childActionIds)
                    {
                        DeleteGameAction(childActionId);
                    }
                }
            }
        }

        internal void InsertGameAction(int gameActionId, GameActionRelativePositionDto position, GameActionTimeInfoDto time)
        {
            var gameAction = new GameAction(gameActionId, new GameTime(time, GameRules));
            InsertGameAction(gameAction, position);
        }

        internal void InsertFreeThrow(int gameActionId, GameActionRelativePositionDto position, GameActionTimeInfoDto time, int? foulId)
        {
            var gameAction = new FreeThrow(gameActionId, new GameTime(time, GameRules), foulId);
            InsertGameAction(gameAction, position);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the id belongs to an action that is not a free
        /// throw.
        /// </summary>
        internal void EditFreeThrow(int gameActionId, int? foulId)
        {
            ((FreeThrow)_gameActions[gameActionId]).FoulId = foulId;
        }

        /// <summary>
        /// Places the given actions one after another directly behind the target, each followed by
        /// its child actions, then pulls the target's own children back right behind the target.
        /// Only the group of the last moved substitution is moved.
        /// </summary>
        internal void MoveGameActions(int targetId, int[] gameEventIds)
        {
            var previousActionId = targetId;
            Guid? substitutionGroupId = null;
            foreach (var gameEventId in gameEventIds)
            {
                var gameAction = _gameActions[gameEventId];
                _gameActions.Remove(gameAction.Id);
                // Each action is chained after the previously placed one, so the order of
                // gameEventIds is kept.
                _gameActions.AddAfter(previousActionId, gameAction);

                if (gameAction is Substitution substitution)
                {
                    substitutionGroupId = substitution.GroupId;
                }

                var childActions = gameAction.GetChildActions();
                previousActionId = gameAction.Id;
                if (childActions.Any())
                {
                    foreach (var childAction in childActions)
                    {
                        _gameActions.Remove(childAction.Id);
                        _gameActions.AddAfter(previousActionId, childAction);
                        previousActionId = childAction.Id;
                    }
                }
            }

            // The first moved action was put straight after the target, ahead of its children;
            // this loop restores the target's children next to it.
            var target = _gameActions[targetId];
            var targetChildActions = target.GetChildActions();
            previousActionId = target.Id;
            foreach (var childAction in targetChildActions)
            {
                _gameActions.Remove(childAction.Id);
                _gameActions.AddAfter(previousActionId, childAction);
                previousActionId = childAction.Id;
            }

            // Group order only matters for lineups, so nothing is recomputed when no substitution
            // was moved.
            if (substitutionGroupId.HasValue)
            {
                MoveSubstitutionGroup(substitutionGroupId.Value, targetId);
                Recalculate();
            }
        }

        /// <summary>
        /// Keeps group order in step with the log: the group goes after the target's own group, or
        /// after the group of the nearest substitution before the target, or first when there is
        /// none.
        /// </summary>
        private void MoveSubstitutionGroup(Guid groupId, int targetId)
        {
            var substitutionGroup = _substitutionGroups[groupId];
            _substitutionGroups.Remove(substitutionGroup.Id);
            var targetSubstitutionGroupId = _gameActions[targetId] is Substitution substitution
                ? (Guid?)substitution.GroupId
                : GetPreviousSubstitutionGroupId(targetId);
            if (targetSubstitutionGroupId.HasValue)
            {
                _substitutionGroups.AddAfter(targetSubstitutionGroupId.Value, substitutionGroup);
            }
            else
            {
                _substitutionGroups.AddFirst(substitutionGroup);
            }
        }

        /// <summary>
        /// After inserts go behind the anchor's last child so a parent stays next to its children;
        /// Before inserts go directly in front of the given action.
        /// </summary>
        private void InsertGameAction(GameAction gameAction, GameActionRelativePositionDto position)
        {
            if (position.Order == RelativeOrderDto.After)
            {
                var addAfter = GetActionToAddAfter(position);
                _gameActions.AddAfter(addAfter.Id, gameAction);
            }
            else
            {
                _gameActions.AddBefore(position.GameActionId, gameAction);
            }
        }

        /// <summary>
        /// Takes one team's substitutions per call; the first call for a group id creates the group
        /// and later calls reuse it.
        /// </summary>
        internal void AddLegacySubstitutions(Guid groupId, PlayerSubstitutionDto[] playerSubstitutions, TeamIdDto teamId, GameActionTimeInfoDto gameTime)
        {
            _containsLegacyGroups = true;
            var time = new GameTime(gameTime, GameRules);
            AddSubstitutions(groupId, playerSubstitutions, teamId, time, () => new SubstitutionGroupLegacy(groupId, time));
            // The lineup is worked out from earlier groups right away, so this assumes the group
            // was appended last.
            CalculatePlayersOnCourtLegacy(groupId);
        }

        /// <summary>
        /// With no earlier group the lineup comes from the starter sets, so SetStarters must have
        /// run before the first legacy group.
        /// </summary>
        private void CalculatePlayersOnCourtLegacy(Guid groupId)
        {
            var group = _substitutionGroups[groupId];
            var previousGroup = _substitutionGroups.Previous(groupId);
            var team1PlayersOnCourt = previousGroup != null ? previousGroup.Team1PlayersOnCourtAfterSubstitutions.ToArray() : _teamOneStarters.ToArray();
            var team2PlayersOnCourt = previousGroup != null ? previousGroup.Team2PlayersOnCourtAfterSubstitutions.ToArray() : _teamTwoStarters.ToArray();

            group.SetPlayersOnCourt(team1PlayersOnCourt, team2PlayersOnCourt);
        }

        /// <summary>
        /// Unlike the legacy path, the lineups come from the caller and are stored as given, not
        /// chained from earlier groups.
        /// </summary>
        internal void AddSubstitutions(Guid groupId,
            PlayerSubstitutionDto[] team1PlayerSubstitutions, PlayerSubstitutionDto[] team2PlayerSubstitutions,
            long[] team1PlayersOnCourt, long[] team2PlayersOnCourt,
            GameActionTimeInfoDto gameTime)
        {
            var time = new GameTime(gameTime, GameRules);
            // The team 1 call creates the group; the team 2 call finds it and ignores its factory.
            // Team 1 entries are logged before team 2.
            AddSubstitutions(groupId, team1PlayerSubstitutions, TeamIdDto.Team1, time, () => new SubstitutionGroup(groupId, time));
            AddSubstitutions(groupId, team2PlayerSubstitutions, TeamIdDto.Team2, time, () => new SubstitutionGroup(groupId, time));
            SetGroupPlayersOnCourt(groupId, team1PlayersOnCourt, team2PlayersOnCourt);
        }

        /// <summary>
        /// Appends each substitution to the end of the log and to the group, building the group
        /// lazily through the factory.
        /// </summary>
        private void AddSubstitutions(Guid groupId, PlayerSubstitutionDto[] playerSubstitutions, TeamIdDto teamId, GameTime gameTime,
            Func<SubstitutionGroupBase> groupFactory)
        {
            if (!_substitutionGroups.TryGetItem(groupId, out var group))
            {
                group = groupFactory();
                _substitutionGroups.Add(group);
            }

            foreach (var sub in playerSubstitutions)
            {
                // The direction is stored as a flag that is true only for Out substitutions.
                var substitution = new Substitution(sub.SubstitutionId, groupId, gameTime, sub.Type == SubstitutionTypeDto.Out, sub.PlayerId, teamId);
                _gameActions.Add(substitution);
                group.AddSubstitution(substitution);
            }
        }

        /// <summary>
        /// Removals run after additions, and the caller's lineups then replace the group's lineup.
        /// </summary>
        internal void EditSubstitutions(Guid groupId,
            PlayerSubstitutionDto[] team1AddedSubstitutions, int[] team1RemovedSubstitutions,
            PlayerSubstitutionDto[] team2AddedSubstitutions, int[] team2RemovedSubstitutions,
            long[] team1PlayersOnCourt, long[] team2PlayersOnCourt,
            GameActionTimeInfoDto gameTime)
        {
            var group = _substitutionGroups[groupId];
            var time = new GameTime(gameTime, GameRules);
            group.GameTime = time;
            AddSubstitutions(team1AddedSubstitutions, group, time, TeamIdDto.Team1);
            AddSubstitutions(team2AddedSubstitutions, group, time, TeamIdDto.Team2);
            RemoveSubstitutions(team1RemovedSubstitutions, group);
            RemoveSubstitutions(team2RemovedSubstitutions, group);
            SetGroupPlayersOnCourt(groupId, team1PlayersOnCourt, team2PlayersOnCourt);
            // Every substitution in the group, old and new, takes the edited game time.
            UpdateSubstitutionsTime(group, time);
            Recalculate();
        }

        /// <summary>
        /// Null arrays count as empty.
        /// </summary>
        internal void EditSubstitutionsLegacy(Guid groupId,
            PlayerSubstitutionDto[]? addedSubstitutions, PlayerSubstitutionDto[]? modifiedSubstitutions,
            int[]? deletedSubstitutions, TeamIdDto teamId, GameActionTimeInfoDto gameTime)
        {
            var group = _substitutionGroups[groupId];
            var time = new GameTime(gameTime, GameRules);
            group.GameTime = time;
            AddSubstitutions(addedSubstitutions ?? [], group, time, teamId);
            ModifySubstitutions(modifiedSubstitutions ?? []);
            RemoveSubstitutions(deletedSubstitutions ?? [], group);
            UpdateSubstitutionsTime(group, time);
            Recalculate();
        }

        private void UpdateSubstitutionsTime(SubstitutionGroupBase group, GameTime gameTime)
        {
            foreach (var substitution in group.GetSubstitutions())
            {
                substitution.SetGameTime(gameTime);
            }
        }

        /// <summary>
        /// New entries go after the last logged substitution of this group and team, or after the
        /// group's last substitution of any team; Last throws InvalidOperationException if the
        /// group has no substitution in the log at all.
        /// </summary>
        private void AddSubstitutions(PlayerSubstitutionDto[] subs, SubstitutionGroupBase group, GameTime time, TeamIdDto teamId)
        {
            var previous = _gameActions.OfType<Substitution>().LastOrDefault(s => s.GroupId == group.Id && s.TeamId == teamId) ??
                           _gameActions.OfType<Substitution>().Last(s => s.GroupId == group.Id);
            foreach (var sub in subs)
            {
                var substitution = new Substitution(sub.SubstitutionId, group.Id, time, sub.Type == SubstitutionTypeDto.Out, sub.PlayerId, teamId);
                _gameActions.AddAfter(previous.Id, substitution);
                group.AddSubstitution(substitution);
                // Chaining on the newest entry keeps the input order.
                previous = substitution;
            }
        }

        /// <summary>
        /// Changes player and direction in place, leaving the entry's position in the log and its
        /// group unchanged.
        /// </summary>
        private void ModifySubstitutions(PlayerSubstitutionDto[] subs)
        {
            foreach (var sub in subs)
            {
                ((Substitution)_gameActions[sub.SubstitutionId]).Edit(sub.PlayerId, sub.Type == SubstitutionTypeDto.In);
            }
        }

        /// <summary>
        /// Each id leaves both the log and the group.
        /// </summary>
        private void RemoveSubstitutions(int[]? ids, SubstitutionGroupBase group)
        {
            foreach (var substitutionId in ids)
            {
                _gameActions.Remove(substitutionId);
                group.RemoveSubstitution(substitutionId);
            }
        }

        /// <summary>
        /// Creates a new non-legacy group, orders it among the other groups by the first
        /// substitution that follows the insert point, and inserts team 1's entries and then team
        /// 2's into the log.
        /// </summary>
        internal void InsertSubstitutions(Guid groupId,
            PlayerSubstitutionDto[] team1Subs, PlayerSubstitutionDto[] team2Subs,
            long[] team1PlayersOnCourt, long[] team2PlayersOnCourt,
            GameActionRelativePositionDto position, GameActionTimeInfoDto gameTime)
        {
            // Both orders are reduced to an After anchor where an earlier action exists. Inserting after the anchor's last child
            // keeps a parent and its child actions next to each other.
            var addAfter = GetActionToAddAfter(position);
            // Its group is the one the new group must come before; with no following substitution
            // the new group is appended.
            var followingSubstitution = GetFollowingSubstitution(addAfter);
            var time = new GameTime(gameTime, GameRules);
            var group = new SubstitutionGroup(groupId, time);
            if (followingSubstitution == null)
            {
                _substitutionGroups.Add(group);
            }
            else
            {
                _substitutionGroups.AddBefore(followingSubstitution.GroupId, group);
            }

            // Without an earlier action, the caller's position is used unchanged.
            var gameActionRelativePositionDto = addAfter != null ? new GameActionRelativePositionDto { Order = RelativeOrderDto.After, GameActionId = addAfter.Id} : position;
            var position2 = gameActionRelativePositionDto;
            var position1 = gameActionRelativePositionDto;
            InsertSubstitutions(team1Subs, group, TeamIdDto.Team1, position1);
            // Team 2's entries are anchored after the id of the last element of team1Subs.
            if (team1Subs.Any())
            {
                position2 = new GameActionRelativePositionDto { GameActionId = team1Subs.Last().SubstitutionId, Order = RelativeOrderDto.After };
            }

            InsertSubstitutions(team2Subs, group, TeamIdDto.Team2, position2);
            SetGroupPlayersOnCourt(groupId, team1PlayersOnCourt, team2PlayersOnCourt);

            Recalculate();
        }

        /// <summary>
        /// Same placement rules as the non-legacy insert, but an existing group with this id is
        /// reused and keeps its place in the group list.
        /// </summary>
        internal void InsertSubstitutionsLegacy(Guid groupId, PlayerSubstitutionDto[] subs, TeamIdDto teamId,
            GameActionRelativePositionDto position, GameActionTimeInfoDto gameTime)
        {
            _containsLegacyGroups = true;
            var addAfter = GetActionToAddAfter(position);
            var followingSubstitution = GetFollowingSubstitution(addAfter);
            var time = new GameTime(gameTime, GameRules);
            if (!_substitutionGroups.TryGetItem(groupId, out var group))
            {
                group = new SubstitutionGroupLegacy(groupId, time);
                if (followingSubstitution == null)
                {
                    _substitutionGroups.Add(group);
                }
                else
                {
                    _substitutionGroups.AddBefore(followingSubstitution.GroupId, group);
                }
            }

            // For After the anchor becomes the anchor's last child; Before keeps the caller's
            // position.
            InsertSubstitutions(subs, group, teamId, position.Order == RelativeOrderDto.After ? new GameActionRelativePositionDto { Order = RelativeOrderDto.After, GameActionId = addAfter.Id } : position);

            Recalculate();
        }

        /// <summary>
        /// All entries take the group's game time. In the After case each entry is chained after
        /// the one before it; in the Before case the input is reversed and each entry is added
        /// before the same anchor id.
        /// </summary>
        private void InsertSubstitutions(PlayerSubstitutionDto[] substitutions, SubstitutionGroupBase group, TeamIdDto teamId, GameActionRelativePositionDto position)
        {
            var sorted = substitutions;
            if (position.Order == RelativeOrderDto.Before)
            {
                sorted = substitutions.Reverse().ToArray();
            }

            var previousGameEventId = position.GameActionId;
            foreach (var sub in sorted)
            {
                var substitution = new Substitution(sub.SubstitutionId, group.Id, group.GameTime, sub.Type == SubstitutionTypeDto.Out, sub.PlayerId, teamId);
                if (position.Order == RelativeOrderDto.Before)
                {
                    _gameActions.AddBefore(previousGameEventId, substitution);
                }
                else
                {
                    _gameActions.AddAfter(previousGameEventId, substitution);
                    previousGameEventId = substitution.Id;
                }

                group.AddSubstitution(substitution);
            }
        }

        /// <summary>
        /// For Before this is the action preceding the given one, which is null when that action
        /// comes first; for After it is the last child of the given action, or the action itself.
        /// </summary>
        private GameAction GetActionToAddAfter(GameActionRelativePositionDto position)
            => position.Order == RelativeOrderDto.Before
                ? _gameActions.Previous(position.GameActionId)
                : _gameActions[position.GameActionId].GetChildActions().LastOrDefault() ?? _gameActions[position.GameActionId];

        // With no action to add after, the following substitution is the first in the log.
        private Substitution? GetFollowingSubstitution(GameAction? action)
            => (action == null ? _gameActions : _gameActions.EnumerateFrom(action.Id).Skip(1)).FirstOrDefault(a => a is Substitution) as Substitution;

        /// <summary>
        /// Throws if the group id is not in the group list, since the indexer is used directly.
        /// </summary>
        private void SetGroupPlayersOnCourt(Guid groupId, long[] team1PlayersOnCourt, long[] team2PlayersOnCourt)
            => _substitutionGroups[groupId].SetPlayersOnCourt(team1PlayersOnCourt, team2PlayersOnCourt);

        /// <summary>
        /// Walks the legacy groups in group order: the first gets the starters (empty if unset),
        /// and each next one gets the previous legacy group's lineup after substitutions. With
        /// starters S and legacy groups G1 then G2, G1 receives S and G2 receives G1's after
        /// lineup. Non-legacy groups keep the lineups they were given and are skipped.
        /// </summary>
        private void Recalculate()
        {
            if (!_containsLegacyGroups)
            {
                return;
            }
            long[] team1PlayersOnCourt = _teamOneStarters?.ToArray() ?? [];
            var team2PlayersOnCourt = _teamTwoStarters?.ToArray() ?? [];
            foreach (var group in _substitutionGroups.Where(g => g is SubstitutionGroupLegacy))
            {
                group.SetPlayersOnCourt(team1PlayersOnCourt, team2PlayersOnCourt);
                team1PlayersOnCourt = group.Team1PlayersOnCourtAfterSubstitutions;
                team2PlayersOnCourt = group.Team2PlayersOnCourtAfterSubstitutions;
            }
        }

        /// <summary>
        /// For a substitution, entries of its own group are skipped, so the result is the group
        /// before it and a lineup query gives the players on court just before that group took
        /// effect.
        /// </summary>
        private Guid? GetPreviousSubstitutionGroupId(int gameActionId)
        {
            var gameAction = _gameActions[gameActionId];
            var substitution = gameAction is Substitution sub2
                ? _gameActions.ReverseEnumerateFrom(gameActionId).FirstOrDefault(ga => ga is Substitution s && s.GroupId != sub2.GroupId)
                    as Substitution
                : _gameActions.ReverseEnumerateFrom(gameActionId).FirstOrDefault(ga => ga is Substitution) as Substitution;
            return substitution?.GroupId;
        }

        /// <summary>
        /// When team one's starters are missing, both teams come back empty.
        /// </summary>
        private PlayersOnCourt Starters
            => _teamOneStarters != null
                ? new PlayersOnCourt(_teamOneStarters.ToArray(), _teamTwoStarters?.ToArray() ?? [])
                : new PlayersOnCourt([], []);

        /// <summary>
        /// Returns the lineup after the closest earlier substitution group in the log, or the
        /// starters if no substitution comes before the action.
        /// </summary>
        public PlayersOnCourt GetPlayersOnCourt(int gameActionId)
        {
            var previousSubstitutionGroupId = GetPreviousSubstitutionGroupId(gameActionId);
            if (previousSubstitutionGroupId == null)
            {
                return Starters;
            }

            var group = _substitutionGroups[previousSubstitutionGroupId.Value];
            return new PlayersOnCourt(group.Team1PlayersOnCourtAfterSubstitutions, group.Team2PlayersOnCourtAfterSubstitutions);
        }

        /// <summary>
        /// Throws a plain Exception when the id belongs to a non-substitution action.
        /// </summary>
        public PlayersOnCourt GetPlayersOnCourtAfterSubstitution(int substitutionId)
        {
            if (_gameActions[substitutionId] is not Substitution substitution)
            {
                throw new Exception("Not a substitution");
            }

            var group = _substitutionGroups[substitution.GroupId];
            return new PlayersOnCourt(group.Team1PlayersOnCourtAfterSubstitutions, group.Team2PlayersOnCourtAfterSubstitutions);
        }

        /// <summary>
        /// With the flag set, a free throw tied to a foul is judged at the foul's position, so
        /// substitutions logged between the foul and the shot do not change who is credited; a free
        /// throw without a foul id uses its own position.
        /// </summary>
        public PlayersOnCourt GetPlayersOnCourtBoxScoreCalculations(int gameActionId, bool getFoulPlayersForFreeThrows)
        {
            if (!getFoulPlayersForFreeThrows)
            {
                return GetPlayersOnCourt(gameActionId);
            }

            if (_gameActions[gameActionId] is FreeThrow ft)
            {
                return GetPlayersOnCourt(ft.FoulId ?? gameActionId);
            }

            return GetPlayersOnCourt(gameActionId);
        }

        public PlayersOnCourt GetPeriodStarters(Period period)
        {
            // Starters are the answer for the first regular period or when no group exists.
            if (_substitutionGroups.Count == 0 || (period.Number == 1 && !period.IsOvertime))
            {
                return Starters;
            }

            // Picks the last group in group-list order whose period time is not later than a
            // PeriodTime built from the period number, overtime flag and that period's length from
            // GameRules.
            var group = _substitutionGroups.LastOrDefault(sg =>
                   sg.GameTime.PeriodTime <= new PeriodTime(period.Number, period.IsOvertime, GameRules.PeriodLength(period.IsOvertime))
            );

            return group?.PlayersOnCourtBothTeams ?? Starters;
        }

        /// <summary>
        /// The range is mapped to action ids bounding the log, then passed with all groups, rules
        /// and starters to the stats calculator.
        /// </summary>
        public PlayingStats GetPlayingStats(MatchTimeRange timeRange)
        {
            var from = GetActionIdForRangeStart(timeRange);
            var to = GetActionIdForRangeEnd(timeRange, from);
            return PlayingStatsCalculator.GetPlayingStats(timeRange, _substitutionGroups.ToArray(), GameRules, Starters, from, to);
        }

        /// <summary>
        /// Null when there is no range start, the log is empty, or the start is match time zero;
        /// otherwise the last action in the log whose time is before the start.
        /// </summary>
        private int? GetActionIdForRangeStart(MatchTimeRange range)
        {
            if (range?.From == null || _gameActions == null || !_gameActions.Any() || range.From.CalculateMatchTime(GameRules) == TimeSpan.Zero)
            {
                return null;
            }

            var matchingSubs = _gameActions.Where(s => s.GameTime != null);
            return matchingSubs.LastOrDefault(s => s.GameTime.PeriodTime < range.From)?.Id;
        }

        /// <summary>
        /// The search starts at the range-start action when there is one and returns the first
        /// timed action after the range end, or null if none is later.
        /// </summary>
        private int? GetActionIdForRangeEnd(MatchTimeRange range, int? from)
        {
            if (range?.To == null || _gameActions == null || !_gameActions.Any())
            {
                return null;
            }

            var matchingSubs = (from.HasValue ? _gameActions.EnumerateFrom(from.Value) : _gameActions).Where(s => s.GameTime != null);
            return matchingSubs.FirstOrDefault(s => s.GameTime.PeriodTime > range.To)?.Id;
        }

        /// <summary>
        /// Rotations are derived from the groups in list order with the starters as the opening
        /// lineup.
        /// </summary>
        internal IEnumerable<RotationIntervalWithSub> GetRotations(TeamIdDto teamId)
            => RotationsCalculator.GetRotations(teamId, _substitutionGroups.ToArray(), Starters, GameRules);
    }
}
