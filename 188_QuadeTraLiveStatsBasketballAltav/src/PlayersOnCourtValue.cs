/*
 * Keeps one ordered timeline of game actions, including substitutions that each hold the Team1 and
 * Team2 lineups before and after them, and answers lineup, playing-time and rotation queries from
 * it. Event methods add, insert, move, edit and delete actions. When substitutions change in the
 * middle of the timeline, RecalculatePlayersOnCourt walks forward from a chosen action and
 * rewrites each later substitution's before-lineup from the previous one's after-lineup. When no
 * earlier substitution exists, lineups fall back to the starters given to SetStarters. Each
 * GameTime is built from the current GameRules, and Clear wipes the rules, the starters and the
 * timeline together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator.Model;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator
{
    public class PlayersOnCourtValue : AggregatedValueBase
    {
        /// <summary>
        /// Timeline keyed by action id. Position in this list, not GameTime, decides which
        /// substitution counts as earlier when lineups are derived, so inserts and moves have to be
        /// followed by a recalculation to keep lineups consistent.
        /// </summary>
        private readonly KeyedList<int, GameAction> gameActions = new KeyedList<int, GameAction>();
        /// <summary>
        /// Starting lineups, used whenever no earlier substitution supplies a lineup; they stay
        /// null until SetStarters runs.
        /// </summary>
        private ReadOnlySet<int> teamOneStarters;
        private ReadOnlySet<int> teamTwoStarters;

        public GameRulesInfoDto GameRules { get; internal set; }

        public override void StartRebootstrapping()
        {
            // Clearing first means the state rebuilt during rebootstrapping starts from nothing
            // instead of being added to the old timeline.
            Clear();
            base.StartRebootstrapping();
        }

        public void Clear()
        {
            GameRules = null;
            teamOneStarters = null;
            teamTwoStarters = null;
            gameActions.Clear();
        }

        #region Game Data Methods

        internal void SetStarters(int[] team1Starters, int[] team2Starters)
        {
            teamOneStarters = new ReadOnlySet<int>(team1Starters);
            teamTwoStarters = new ReadOnlySet<int>(team2Starters);
        }

        /// <summary>
        /// Adds a timed action that is not a substitution, so no lineup needs recalculating.
        /// </summary>
        internal void AddGameAction(int gameActionId, GameActionTimeInfoDto time)
        {
            gameActions.Add(new GameAction(gameActionId, new GameTime(time, GameRules)));
        }

        internal void AddChildGameAction(int gameActionId, int parentId)
        {
            // The parent must already be in the timeline because the indexer is used. The child is
            // linked both to the parent and to the timeline, directly after the parent and so
            // ahead of any children added earlier.
            var parent = gameActions[parentId];
            var child = new GameAction(gameActionId, parentId);
            parent.AddChildGameAction(child);
            gameActions.AddAfter(parentId, child);
        }

        /// <summary>
        /// Removes the action, unlinks it from a parent that still exists, then deletes its
        /// children recursively; lineups are not recalculated here.
        /// </summary>
        internal void DeleteGameAction(int gameActionId)
        {
            var actionToDelete = gameActions[gameActionId];
            gameActions.Remove(gameActionId);
            if (actionToDelete.ParentId.HasValue)
            {
                // When this call comes from deleting a parent recursively, that parent has already
                // been removed, so the lookup fails and nothing is unlinked.
                if (gameActions.TryGetItem(actionToDelete.ParentId.Value, out var parent))
                {
                    parent.RemoveChildGameAction(actionToDelete);
                }
            }

            // Grandchildren are reached through the recursion, so the whole subtree leaves the
            // timeline.
            var childrenIds = actionToDelete.GetChildActions().Select(c => c.Id).ToArray();
            if (childrenIds.Any())
            {
                foreach (var childGameActionId in childrenIds)
                {
                    DeleteGameAction(childGameActionId);
                }
            }
        }

        internal void InsertGameAction(
            int gameActionId,
            GameActionRelativePositionDto position,
            GameActionTimeInfoDto time)
        {
            // After places the action directly behind position.GameActionId; any other order
            // places it directly in front.
            if (position.Order == RelativeOrderDto.After)
            {
                gameActions.AddAfter(position.GameActionId, new GameAction(gameActionId, new GameTime(time, GameRules)));
            }
            else
            {
                gameActions.AddBefore(position.GameActionId, new GameAction(gameActionId, new GameTime(time, GameRules)));
            }
        }

        internal void AddSubstitutionGroup(
            Guid groupId,
            GameActionTimeInfoDto gameActionTimeInfo,
            TeamIdDto teamId,
            PlayerSubstitutionDto[] playerSubstitutions)
        {
            // The group starts from the after-lineup of the last substitution in timeline order,
            // or from the starters if there is none.
            var playersOnCourt = GetLatestPlayersOnCourt();
            var currentTeamOnCourt = playersOnCourt[TeamIdDto.Team1];
            var currentOppTeamOnCourt = playersOnCourt[TeamIdDto.Team2];

            // Each sub is built from the lineup left by the sub before it, so in a group of one
            // Out then one In, the In sees the lineup the Out produced.
            foreach (var sub in playerSubstitutions)
            {
                var substitution = new Substitution(sub.SubstitutionId, groupId,
                    new GameTime(gameActionTimeInfo, GameRules),
                    sub.Type == SubstitutionTypeDto.Out, sub.PlayerId, teamId,
                    currentTeamOnCourt, currentOppTeamOnCourt);

                // No recalculation follows here, unlike InsertSubstitutionGroup, which places subs
                // relative to an existing action.
                gameActions.Add(substitution);
                var newPlayersOnCourt = substitution.GetPlayersOnCourtAfterSub();
                currentTeamOnCourt = newPlayersOnCourt[TeamIdDto.Team1];
                currentOppTeamOnCourt = newPlayersOnCourt[TeamIdDto.Team2];
            }
        }

        internal void InsertSubstitutionGroup(
            Guid groupId,
            GameActionTimeInfoDto gameActionTimeInfo,
            TeamIdDto teamId,
            PlayerSubstitutionDto[] playerSubstitutions,
            GameActionRelativePositionDto position)
        {
            // For Before, the new subs are chained after the action that precedes the target, so
            // they end up directly in front of it. With no predecessor, the first sub goes directly
            // before the target.
            var relativeAction = position.Order == RelativeOrderDto.Before
                ? gameActions.Previous(position.GameActionId)
                : gameActions[position.GameActionId];

            // A substitution anchor gives its after-lineup directly. Otherwise, including a null
            // anchor when Before has no predecessor, the lineup comes from the nearest
            // substitution before the target, or from the starters.
            var playersOnCourt = relativeAction is Substitution relativeSub
                ? relativeSub.GetPlayersOnCourtAfterSub()
                : GetPlayersOnCourtForCalculation(position.GameActionId);
            var currentTeamOnCourt = playersOnCourt[TeamIdDto.Team1];
            var currentOppTeamOnCourt = playersOnCourt[TeamIdDto.Team2];

            // After the first sub this tracks the sub just added, so the group keeps its order:
            // subs A and B inserted Before target T with predecessor P give P, A, B, T.
            int? newSubIdAfter = relativeAction?.Id;
            foreach (var sub in playerSubstitutions)
            {
                var substitution = new Substitution(sub.SubstitutionId, groupId,
                    new GameTime(gameActionTimeInfo, GameRules),
                    sub.Type == SubstitutionTypeDto.Out, sub.PlayerId, teamId,
                    currentTeamOnCourt, currentOppTeamOnCourt);

                if (newSubIdAfter.HasValue)
                {
                    gameActions.AddAfter(newSubIdAfter.Value, substitution);
                }
                else
                {
                    gameActions.AddBefore(position.GameActionId, substitution);
                }

                var newPlayersOnCourt = substitution.GetPlayersOnCourtAfterSub();
                currentTeamOnCourt = newPlayersOnCourt[TeamIdDto.Team1];
                currentOppTeamOnCourt = newPlayersOnCourt[TeamIdDto.Team2];
                newSubIdAfter = substitution.Id;
            }

            // Recalculation starts at the last inserted sub, whose after-lineup seeds every later
            // substitution; the target id is used only when nothing was added and there was no
            // anchor action.
            RecalculatePlayersOnCourt(newSubIdAfter ?? position.GameActionId);
        }

        internal void EditSubstitutionGroup(
            Guid groupId,
            GameActionTimeInfoDto gameActionTimeInfo,
            TeamIdDto teamId,
            PlayerSubstitutionDto[] addedSubstitutions,
            PlayerSubstitutionDto[] modifiedSubstitutions,
            int[] deletedSubstitutions)
        {
            // Each modified sub is updated and the chain is recalculated from it right away, so
            // the next modified sub in this loop starts from corrected lineups.
            foreach (var modified in modifiedSubstitutions)
            {
                if (gameActions[modified.SubstitutionId] is Substitution sub)
                {
                    sub.Update(modified.PlayerId, modified.Type == SubstitutionTypeDto.Out);
                    RecalculatePlayersOnCourt(sub.Id);
                }
            }

            // Group members are gathered in timeline order; the group must still have at least one
            // sub, or First throws.
            var subsInGroup = gameActions.OfType<Substitution>().Where(s => s.GroupId == groupId).ToArray();
            var firstSubInGroup = subsInGroup.First();
            var newMatchStartTime = new GameTime(gameActionTimeInfo, GameRules);
            // Only the times change; the subs keep their positions in the timeline, so lineup
            // order is unaffected.
            if (firstSubInGroup.GameTime.MatchTime != newMatchStartTime.MatchTime)
            {
                foreach (var subToMove in subsInGroup)
                {
                    subToMove.SetGameTime(newMatchStartTime);
                }
            }

            // Captured before additions and deletions because the group's first sub may be among
            // those deleted, and this action is where the final recalculation starts.
            var previousAction = gameActions.Previous(firstSubInGroup.Id);
            var actionAfterGroup = subsInGroup.Last();
            var playersOnCourt = actionAfterGroup.GetPlayersOnCourtAfterSub();
            var currentTeamOnCourt = playersOnCourt[TeamIdDto.Team1];
            var currentOppTeamOnCourt = playersOnCourt[TeamIdDto.Team2];
            // New subs are chained after the group's last sub, each seeded with the lineup after
            // that original last sub; the final recalculation rewrites these before-lineups from
            // the real chain.
            foreach (var sub in addedSubstitutions)
            {
                var substitution = new Substitution(sub.SubstitutionId, groupId,
                    newMatchStartTime,
                    sub.Type == SubstitutionTypeDto.Out, sub.PlayerId, teamId,
                    currentTeamOnCourt, currentOppTeamOnCourt);

                gameActions.AddAfter(actionAfterGroup.Id, substitution);

                actionAfterGroup = substitution;
            }

            foreach (var subId in deletedSubstitutions)
            {
                gameActions.Remove(subId);
            }

            // Recalculating from the action before the group rebuilds the group and every later
            // substitution; with no earlier action it starts from action id 1.
            RecalculatePlayersOnCourt(previousAction?.Id ?? 1);
        }

        private void RecalculatePlayersOnCourt(int fromGameAction = 1)
        {
            // The seed lineup is the start action's after-lineup if it is a substitution,
            // otherwise the after-lineup of the nearest earlier substitution or the starters.
            var initialAction = gameActions[fromGameAction];
            int[] currentTeamOnCourt;
            int[] currentOppTeamOnCourt;
            if (initialAction is Substitution sub)
            {
                var playersOnCourt = sub.GetPlayersOnCourtAfterSub();
                currentTeamOnCourt = playersOnCourt[TeamIdDto.Team1];
                currentOppTeamOnCourt = playersOnCourt[TeamIdDto.Team2];
            }
            else
            {
                var playersOnCourt = GetPlayersOnCourtForCalculation(fromGameAction);
                currentTeamOnCourt = playersOnCourt[TeamIdDto.Team1];
                currentOppTeamOnCourt = playersOnCourt[TeamIdDto.Team2];
            }

            // Skip(1) leaves the start action alone, so a substitution used as the start keeps its
            // own before-lineup. For timeline S1, X, S2, S3 starting at S1, S2 is rewritten from
            // S1's after-lineup, then S3 from S2's.
            foreach (var substitution in gameActions.EnumerateFrom(fromGameAction).Skip(1).OfType<Substitution>())
            {
                substitution.ChangePlayersBeforeSub(currentTeamOnCourt, currentOppTeamOnCourt);
                var playersOnCourt = substitution.GetPlayersOnCourtAfterSub();
                currentTeamOnCourt = playersOnCourt[TeamIdDto.Team1];
                currentOppTeamOnCourt = playersOnCourt[TeamIdDto.Team2];
            }
        }

        private Dictionary<TeamIdDto, int[]> GetLatestPlayersOnCourt()
        {
            // Latest means last in timeline order, not greatest GameTime.
            var latestSub = gameActions.ReverseEnumerate().OfType<Substitution>().FirstOrDefault();
            if (latestSub == null)
            {
                return new Dictionary<TeamIdDto, int[]>
                {
                    {TeamIdDto.Team1, teamOneStarters.ToArray()},
                    {TeamIdDto.Team2, teamTwoStarters.ToArray()}
                };
            }

            return latestSub.GetPlayersOnCourtAfterSub();
        }

        private Dictionary<TeamIdDto, int[]> GetPlayersOnCourtForCalculation(int actionId)
        {
            // Skip(1) excludes the action itself, so for a substitution id this yields the lineup
            // before it, not after it.
            var previousSub = gameActions.ReverseEnumerateFrom(actionId).Skip(1).OfType<Substitution>().FirstOrDefault();
            if (previousSub == null)
            {
                return new Dictionary<TeamIdDto, int[]>
                {
                    { TeamIdDto.Team1, teamOneStarters.ToArray() },
                    { TeamIdDto.Team2, teamTwoStarters.ToArray() }
                };
            }

            return previousSub.GetPlayersOnCourtAfterSub();
        }

        internal Dictionary<TeamIdDto, int[]> GetPlayersOnCourt(int actionId)
        {
            var action = gameActions[actionId];
            if (action is Substitution sub)
            {
                // Every member of a group reports the lineup before the group's first sub, so all
                // subs in one group share the same pre-group lineup.
                return gameActions.OfType<Substitution>().First(s => s.GroupId == sub.GroupId).GetPlayersOnCourtBeforeSub();
            }

            return GetPlayersOnCourtForCalculation(actionId);
        }

        internal Dictionary<TeamIdDto, int[]> GetPeriodStarters(Period period)
        {
            var subs = gameActions.OfType<Substitution>().ToArray();
            // The first regulation period opens with the starters, as does every period when no
            // substitutions exist.
            if (subs.Length == 0 || (period.Number == 1 && period.IsOvertime == false))
            {
                return new Dictionary<TeamIdDto, int[]>
                {
                    { TeamIdDto.Team1, teamOneStarters.ToArray() },
                    { TeamIdDto.Team2, teamTwoStarters.ToArray() }
                };
            }

            var periodLength = GameRules.PeriodLength(period.IsOvertime);
            var periodStartTime = new PeriodTime(period.Number, period.IsOvertime, periodLength);
            // The last sub in timeline order whose time is at or before the period start supplies
            // the lineup carried into the period.
            var firstSubBeforePeriodStart = subs.LastOrDefault(s => s.GameTime.PeriodTime <= periodStartTime);
            if (firstSubBeforePeriodStart != null)
            {
                return firstSubBeforePeriodStart.GetPlayersOnCourtAfterSub();
            }

            // If no sub lies at or before the period start, the first one at or after it supplies
            // its before-lineup; the latest lineup is the last fallback.
            var firstSubAfterPeriodStart = subs.FirstOrDefault(s => s.GameTime.PeriodTime >= periodStartTime);
            if (firstSubAfterPeriodStart != null)
            {
                return firstSubAfterPeriodStart.GetPlayersOnCourtBeforeSub();
            }

            return GetLatestPlayersOnCourt();
        }

        #endregion

        #region Queries methods

        internal PlayingStats GetPlayingStats(MatchTimeRange range)
        {
            // ActionIdFrom is the last timed action before the range and ActionIdTo the first
            // timed action after it; an open bound gives null.
            var actionIdFrom = GetActionIdForRangeStart(range);
            var actionIdTo = GetActionIdForRangeEnd(actionIdFrom, range);

            var playingStats = new PlayingStats
            {
                ActionIdFrom = actionIdFrom,
                ActionIdTo = actionIdTo,
                PlayerStats = new[] { TeamIdDto.Team1, TeamIdDto.Team2 }
                    .ToDictionary(teamId => teamId, teamId => GetTeamPlayingStats(teamId, range.From, range.To))
            };

            return playingStats;
        }

        internal Player[] GetTeamPlayingStats(TeamIdDto teamId, PeriodTime fromPeriodTime, PeriodTime toPeriodTime)
        {
            // Only subs strictly before fromPeriodTime count as earlier; a sub exactly at
            // fromPeriodTime is picked up by GetSubstitutionsInRange, whose lower bound is
            // inclusive, so it is applied once.
            var pastSubs = fromPeriodTime == null ? new Substitution[0]
                : gameActions.OfType<Substitution>().Where(s => s.TeamId == teamId).Where(s => s.GameTime.PeriodTime < fromPeriodTime).ToArray();
            var starters = teamId == TeamIdDto.Team1 ? teamOneStarters : teamTwoStarters;
            // With no lower bound, playing time is measured from match time zero.
            var fromMatchTime = fromPeriodTime == null ? TimeSpan.Zero : fromPeriodTime.CalculateMatchTime(GameRules);
            Dictionary<int, Player> teamPlayers;
            if (!pastSubs.Any())
            {
                // With no earlier subs the starters are on court from fromMatchTime; if
                // SetStarters has not run, the team starts empty.
                teamPlayers = starters == null 
                    ? new Dictionary<int, Player>() 
                    : starters.ToDictionary(id => id, p => new Player(p, teamId, fromMatchTime));
            }
            else
            {
                // Distinct keeps ToDictionary from throwing if a player id appears twice in the
                // lineup.
                teamPlayers = pastSubs.Last().GetPlayersOnCourtAfterSub()[teamId].Distinct()
                    .ToDictionary(id => id, p => new Player(p, teamId, fromMatchTime));

                foreach (var player in teamPlayers.Values)
                {
                    // Looks for the player's last sub-in among the earlier subs; the match is on
                    // PlayerId.
                    var lastPlayerOnSub = pastSubs.LastOrDefault(p => p.PlayerId == player.Id && p.IsOut == false);
                    if (lastPlayerOnSub != null)
                    {
                        player.SubIn(lastPlayerOnSub.GameTime.MatchTime, lastPlayerOnSub.Id);
                    }
                }
            }

            var substitutionsInRange = GetSubstitutionsInRange(fromPeriodTime, toPeriodTime, teamId);
            foreach (var sub in substitutionsInRange)
            {
                // A player first seen inside the range is created with a null start time before
                // the sub below is applied.
                if (!teamPlayers.TryGetValue(sub.PlayerId, out var player))
                {
                    player = new Player(sub.PlayerId, teamId, null);
                    teamPlayers.Add(sub.PlayerId, player);
                }

                if (sub.IsOut)
                {
                    player.SubOut(sub.GameTime.MatchTime, sub.Id);
                }
                else
                {
                    player.SubIn(sub.GameTime.MatchTime, sub.Id);
                }
            }

            // Every player's interval is closed at the match time of the range end.
            teamPlayers.Values.ForEach(p => p.FinalizePlayingInterval(toPeriodTime.CalculateMatchTime(GameRules)));

            return teamPlayers.Values.ToArray();
        }

        internal int? GetActionIdForRangeStart(MatchTimeRange range)
        {
            if (range == null)
            {
                return null;
            }

            if (range.From == null)
            {
                return null;
            }

            if (gameActions == null || gameActions.Any() == false)
            {
                return null;
            }

            // A range that starts at match time zero has no action before it, so null is returned
            // and the end search then scans the whole timeline.
            if (range.From.CalculateMatchTime(GameRules) == TimeSpan.Zero)
            {
                return null;
            }        

            // Actions without a GameTime are skipped; the result is the last remaining action, in
            // timeline order, before range.From.
            var lastActionBeforeStart = gameActions.Where(s => s.GameTime != null).LastOrDefault(s => s.GameTime.PeriodTime < range.From);
            return lastActionBeforeStart?.Id;
        }

        internal int? GetActionIdForRangeEnd(int? from, MatchTimeRange range)
        {
            if (range == null)
            {
                return null;
            }

            if (range.To == null)
            {
                return null;
            }

            if (gameActions == null || gameActions.Any() == false)
            {
                return null;
            }

            // Given a start id, the end search runs from that action onward, so the end id cannot
            // fall before the start id in the timeline.
            IEnumerable<GameAction> actions =
                !from.HasValue ? gameActions : gameActions.EnumerateFrom(from.Value);
            var firstActionAfterEnd = actions.Where(s => s.GameTime != null).FirstOrDefault(s => s.GameTime.PeriodTime > range.To);
            return firstActionAfterEnd?.Id;
        }

        private IEnumerable<Substitution> GetSubstitutionsInRange(PeriodTime from, PeriodTime to, TeamIdDto teamId)
        {
            // Both bounds are inclusive and a null bound stays open; the query is lazy and runs
            // when the caller enumerates it.
            var subsInRange = gameActions.OfType<Substitution>().Where(s => s.TeamId == teamId);
            if (from != null)
            {
                subsInRange = subsInRange.Where(s => s.GameTime.PeriodTime >= from);
            }

            if (to != null)
            {
                subsInRange = subsInRange.Where(s => s.GameTime.PeriodTime <= to);
            }

            return subsInRange;
        }

        #endregion

        internal IEnumerable<RotationIntervalWithSub> GetRotations(TeamIdDto teamId)
        {
            var rotations = new List<RotationIntervalWithSub>();
            // Rotations begin with the starters at match start. Each of the team's substitution
            // groups closes the current interval at its first sub's time and id, and the lineup
            // after the group's last sub opens the next, so one group gives two intervals, the
            // second open-ended.
            IReadOnlyList<int> currentRotation = teamId == TeamIdDto.Team1
                ? teamOneStarters.ToArray()
                : teamTwoStarters.ToArray();
            GameTime startInterval = GameTime.GetMatchStartTime(GameRules);
            int? actionIdStart = null;
            // GroupBy yields groups in the order their first sub appears in the timeline, and
            // keeps the subs in each group in timeline order.
            var groupsQuery = from sub in gameActions.OfType<Substitution>()
                              where sub.TeamId == teamId
                              group sub by sub.GroupId;
            foreach (var group in groupsQuery)
            {
                var subs = (from sub in @group
                            select sub).ToArray();
                if (subs.Length == 0)
                {
                    continue;
                }

                var firstGroupSub = subs.First();
                var lastGroupSub = subs.Last();

                rotations.Add(new RotationIntervalWithSub(currentRotation.ToArray(), startInterval, actionIdStart,
                    firstGroupSub.GameTime, firstGroupSub.Id));
                currentRotation = lastGroupSub.GetPlayersOnCourtAfterSub()[teamId];
                // The next interval is tied to the group's first sub as its starting action.
                actionIdStart = firstGroupSub.Id;
                startInterval = firstGroupSub.GameTime;
            }

            // Finalize interval with last sub on court
            rotations.Add(new RotationIntervalWithSub(currentRotation.ToArray(), startInterval, actionIdStart, null, null));

            return rotations;
        }

        internal void MoveGameActions(int targetId, int[] gameEventIds)
        {
            var lastActionId = targetId;
            var rebuildPlayersOnCourt = false;
            foreach (var gameEventId in gameEventIds)
            {
                var gameAction = gameActions[gameEventId];
                gameActions.Remove(gameAction.Id);
                // Each moved action goes right after the one placed before it, followed by its
                // children, so target 10 with ids [5, 7], where 5 has child 6, ends as 10, 5, 6,
                // 7.
                gameActions.AddAfter(lastActionId, gameAction);
                if (gameAction is Substitution)
                {
                    rebuildPlayersOnCourt = true;
                }

                var childActions = gameAction.GetChildActions();
                lastActionId = gameAction.Id;
                if (childActions.Any())
                {
                    foreach (var childAction in childActions)
                    {
                        gameActions.Remove(childAction.Id);
                        gameActions.AddAfter(lastActionId, childAction);
                        lastActionId = childAction.Id;
                    }
                }
            }

            if (rebuildPlayersOnCourt)
            {
                // A full recalculation from action id 1 runs only when one of the listed actions
                // is a Substitution; moving other actions leaves lineups as they are.
                RecalculatePlayersOnCourt(1);
            }
        }
    }
}
