/*
 * Holds the live box-score state for one game: the game rules and efficiency formula, the active
 * rosters of the two teams, the periods, and an ordered list of per-action statistics keyed by
 * game action id. Aggregation code adds, inserts, edits, moves and deletes statistics by id, and
 * reads them back by id, type, time window or id range. A child statistic points to its parent
 * through ParentId, and the parent also keeps the child's id, so deletes and moves update both
 * sides. The value reports itself ready only after game rules arrive, and a rebootstrap wipes all
 * state before the base class restarts.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.BoxScore.Statistics;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;

namespace QuadeTra.LiveStats.Basketball.BoxScore
{
    public class BoxScoreValue : AggregatedValueBase
    {
        /// <summary>
        /// Statistics in game-action order, reachable by game action id; the position-based helpers
        /// below depend on this order.
        /// </summary>
        private readonly KeyedList<int, BoxScoreStatistic> statistics;
        /// <summary>
        /// Active players per team, keyed by player id; only Team1 and Team2 are created, so other
        /// team ids fail on lookup.
        /// </summary>
        private readonly Dictionary<TeamIdDto, Dictionary<int, PlayerEntry>> players;

        internal GameRulesInfoDto GameRules { get; private set; }

        /// <summary>
        /// Each read builds a new array from the current roster, so adding or removing players
        /// later does not change an array already returned.
        /// </summary>
        internal PlayerEntry[] Team1Players => players[TeamIdDto.Team1].Values.ToArray();
        internal PlayerEntry[] Team2Players => players[TeamIdDto.Team2].Values.ToArray();

        internal EfficiencyCalculator EfficiencyCalculator { get; private set; }

        internal List<PeriodInfoDto> Periods { get; }

        public override bool IsMessageReady
        {
            get
            {
                // Game rules are also needed before a message can be built, even when the base
                // class is ready.
                return base.IsMessageReady && GameRules != null;
            }
        }

        internal LicenseOptionsDto LicenseOptions { get; set; }

        public BoxScoreValue()
        {
            statistics = new KeyedList<int, BoxScoreStatistic>();
            players = new Dictionary<TeamIdDto, Dictionary<int, PlayerEntry>>
            {
                { TeamIdDto.Team1, new Dictionary<int, PlayerEntry>() },
                { TeamIdDto.Team2, new Dictionary<int, PlayerEntry>() }
            };
            Periods = new List<PeriodInfoDto>();
        }

        public void Clear()
        {
            GameRules = null;
            LicenseOptions = null;

            statistics.Clear();
            players[TeamIdDto.Team1].Clear();
            players[TeamIdDto.Team2].Clear();
            Periods.Clear();
        }

        public override void StartRebootstrapping()
        {
            // State is wiped before the base restart so that replayed events rebuild the roster
            // and statistics from empty.
            Clear();
            base.StartRebootstrapping();
        }

        internal void UpdateGameRules(GameRulesInfoDto gameRules)
        {
            GameRules = gameRules;

            // A null, empty or whitespace-only formula falls back to the default; gameRules itself
            // must not be null.
            EfficiencyCalculator = new EfficiencyCalculator(String.IsNullOrWhiteSpace(GameRules.EfficiencyFormula)
                ? EfficiencyCalculator.DefaultFormula
                : GameRules.EfficiencyFormula);
        }

        internal void SetPlayers(TeamIdDto teamId, PlayerInfoDto[] playerDetails)
        {
            // Checked up front so an unknown team gives a clear error instead of a missing-key
            // failure below.
            if (teamId != TeamIdDto.Team1 && teamId != TeamIdDto.Team2)
            {
                throw new NotSupportedException($"Team {teamId} is not supported");
            }

            // Acts as an upsert: known active players are updated in place, known inactive ones
            // are dropped, new active ones are added, and new inactive ones are ignored.
            foreach (var p in playerDetails)
            {
                if (players[teamId].TryGetValue(p.PlayerId, out var playerEntry))
                {
                    if (p.IsActive)
                    {
                        playerEntry.Name = p.Name;
                        playerEntry.Surname = p.Surname;
                        playerEntry.InternationalName = p.InternationalName;
                        playerEntry.InternationalSurname = p.InternationalSurname;
                        playerEntry.ShirtNumber = p.ShirtNumber;
                        playerEntry.IsCaptain = p.IsCaptain;
                        playerEntry.Position = p.Position;
                        playerEntry.SportClass = p.SportClass;
                    }
                    else
                    {
                        players[teamId].Remove(p.PlayerId);
                    }
                }
                else
                {
                    if (p.IsActive)
                    {
                        playerEntry = new PlayerEntry(p.PlayerId,
                                                      p.ShirtNumber,
                                                      p.Name,
                                                      p.Surname,
                                                      p.InternationalName,
                                                      p.InternationalSurname,
                                                      p.IsCaptain,
                                                      p.Position,
                                                      p.SportClass);
                        players[teamId].Add(p.PlayerId, playerEntry);
                    }
                }
            }
        }

        public void SetStarters(int[] team1Starters, int[] team2Starters)
        {
            // Every listed player gets IsStarter set from membership, so a player missing from the
            // array is reset to false.
            Team1Players.ForEach(p => p.IsStarter = team1Starters.Contains(p.Id));
            Team2Players.ForEach(p => p.IsStarter = team2Starters.Contains(p.Id));
        }

        internal void AddStatistic(BoxScoreStatistic statistic)
        {
            statistics.Add(statistic);
        }

        internal void AddChildStatistic(int parentId, BoxScoreStatistic statistic)
        {
            statistics.AddAfter(parentId, statistic);
        }

        internal void InsertStatistic(BoxScoreStatistic statistic, GameActionRelativePositionDto position)
        {
            // An order that is neither After nor Before inserts nothing.
            if (position.Order.Equals(RelativeOrderDto.After))
            {
                statistics.AddAfter(position.GameActionId, statistic);
            }
            else if (position.Order.Equals(RelativeOrderDto.Before))
            {
                statistics.AddBefore(position.GameActionId, statistic);
            }
        }

        internal void EditStatistic<TStat>(int gameActionId, Action<TStat> updater)
            where TStat : BoxScoreStatistic
        {
            var item = statistics[gameActionId];
            // The indexer requires the id to exist, and the cast throws if the stored statistic is
            // not a TStat.
            updater((TStat)item);
        }

        internal void DeleteStatistic(int gameActionId)
        {
            // An unknown id is ignored.
            if (statistics.TryGetItem(gameActionId, out var statistic))
            {
                // A child must be removed from its parent's child list first, otherwise the parent
                // would keep a dangling id.
                if (statistic is ChildStatistic childStatistic)
                {
                    var parentAction = statistics[childStatistic.ParentId];
                    parentAction.RemoveChildAction(gameActionId);
                }

                // A turnover linked to a foul is also listed as a child of that foul, so it is
                // detached there too.
                if (statistic is TurnoverStatistic turnover)
                {
                    if (turnover.FoulId != null)
                    {
                        statistics[turnover.FoulId.Value].RemoveChildAction(gameActionId);
                    }
                }

                statistics.Remove(gameActionId);
            }
        }


        internal TStat GetStatistic<TStat>(int gameActionId)
            where TStat : BoxScoreStatistic
        {
            // Unlike EditStatistic, a statistic of another type gives null rather than an
            // exception.
            return statistics[gameActionId] as TStat;
        }

        internal ShotStatistic GetShotStatistic(int gameActionId)
        {
            return GetStatistic<ShotStatistic>(gameActionId);
        }

        internal BoxScoreStatistic GetNextStatistic(int gameActionId)
        {
            return statistics.Next(gameActionId);
        }

        internal IEnumerable<TStat> FindStatistic<TStat>(Func<TStat, bool> filter)
            where TStat : BoxScoreStatistic
        {
            return statistics.OfType<TStat>().Where(filter);
        }

        internal TStat GetStatisticByParentId<TStat>(int parentId)
            where TStat : ChildStatistic
        {
            return statistics.OfType<TStat>().FirstOrDefault(s => s.ParentId == parentId);
        }

        internal IEnumerable<BoxScoreStatistic> Filter(PeriodTime fromTime, PeriodTime toTime)
        {
            // Scans from the end for the last statistic at or before toTime; if none exists, the
            // window is empty.
            var upperBound = statistics.ReverseEnumerate().FirstOrDefault(s => s.Time.PeriodTime <= toTime);
            if (upperBound == null)
            {
                return Enumerable.Empty<BoxScoreStatistic>();
            }

            // Only leading statistics earlier than fromTime are skipped, which relies on the list
            // being in time order. The result is lazy, so it is read from the list when the caller
            // enumerates it.
            var lowerBoundStatistics = statistics.SkipWhile(s => s.Time.PeriodTime < fromTime);
            var afterUpperBound = statistics.Next(upperBound.Id);
            if (afterUpperBound == null)
            {
                return lowerBoundStatistics;
            }

            // Example: times 1,2,3,4 with from 2 and to 3 give upper bound 3 and next 4, so the
            // result is 2,3. Reference equality is used to stop at that exact statistic.
            var lowerUpperBoundStatistics = lowerBoundStatistics.TakeWhile(s => !ReferenceEquals(s, afterUpperBound));

            return lowerUpperBoundStatistics;
        }

        internal IEnumerable<FoulStatistic> GetTechnicalAndTeamFouls(PeriodTime fromTime, PeriodTime toTime)
        {
            // ShouldNotAggregate fouls are included along with technical and team fouls.
            return Filter(fromTime, toTime).OfType<FoulStatistic>().Where(f => f.IsTechnicalFoul || f.IsTeamFoul || f.ShouldNotAggregate);
        }

        /// <summary>
        /// The from id is inclusive and the to id is exclusive; a null from starts at the first
        /// statistic. Example: ids 3,5,7,9 with from null and to 7 give 3,5. A to id that never
        /// appears runs to the end.
        /// </summary>
        internal IEnumerable<BoxScoreStatistic> Filter(int? from, int? to)
        {
            if (!statistics.Any())
            {
                return new List<BoxScoreStatistic>();
            }

            var firstStatistic = statistics.First().Id;

            if (to == null)
            {
                return statistics.EnumerateFrom(from ?? firstStatistic);
            }

            return statistics.EnumerateFrom(from ?? firstStatistic).TakeWhile(s => s.Id != to.Value);
        }

        internal void AddPeriod(PeriodInfoDto period)
        {
            Periods.Add(period);
        }

        internal void MoveGameActions(int targetId, IEnumerable<int> gameEventIds)
        {
            // The insertion point moves forward after each placement, so moved actions and their
            // children keep their relative order after targetId.
            var targetEventId = targetId;

            foreach (var gameEventId in gameEventIds)
            {
                var gameAction = statistics[gameEventId];

                statistics.Remove(gameAction.Id);
                // Removal comes before re-adding so the id is not held twice in the keyed list.
                statistics.AddAfter(targetEventId, gameAction);

                var childs = gameAction.ChildActionIds;

                targetEventId = gameAction.Id;

                // Children follow their parent; field goals get their own placement rules for
                // blocks and rebounds.
                if (childs.Any())
                {
                    if (gameAction is FieldGoalStatistic)
                    {
                        HandleFieldGoalMove(childs, gameAction, ref targetEventId);
                    }
                    else
                    {
                        foreach (var childId in childs)
                        {
                            var childAction = statistics[childId];
                            statistics.Remove(childId);
                            statistics.AddAfter(targetEventId, childAction);
                            targetEventId = childId;
                        }
                    }
                }
            }
        }

        private void HandleFieldGoalMove(IEnumerable<int> childActionIds, BoxScoreStatistic gameAction, ref int targetEventId)
        {
            // Id of the most recent block seen so far; a rebound is placed after it rather than
            // after the shot.
            int? previousBlockedId = null;

            foreach (var gameEventId in childActionIds)
            {
                // Read before this child is handled, so a block never counts as its own previous
                // block.
                var hasPreviousBlock = previousBlockedId != null;

                var fgChildGameAction = statistics[gameEventId];

                if (fgChildGameAction is BlockStatistic)
                {
                    previousBlockedId = gameEventId;
                    statistics.Remove(gameEventId);
                    statistics.AddAfter(gameAction.Id, fgChildGameAction);
                }
                else if (fgChildGameAction is ReboundStatistic)
                {
                    statistics.Remove(gameEventId);
                    statistics.AddAfter(hasPreviousBlock ? previousBlockedId.Value : gameAction.Id, fgChildGameAction);
                }
                else
                {
                    statistics.Remove(gameEventId);
                    statistics.AddAfter(gameAction.Id, fgChildGameAction);
                }

                // Leaves the caller's insertion point at the last child id processed, for the next
                // moved action.
                targetEventId = gameEventId;
            }
        }

        internal GameActionRelativePositionDto GetSubsGroupId(Guid substitutionGroupId)
        {
            // Last throws if no substitution in the list has this group id.
            var gameAction = statistics.OfType<SubstitutionStatistic>().Last(x => x.SubstitutionGroupId == substitutionGroupId);
            // New statistics for the group go after its last substitution.
            return new GameActionRelativePositionDto(gameAction.Id, RelativeOrderDto.After);
        }

        internal GameActionRelativePositionDto GetReboundPositionForInsert(int shotId)
        {
            var shotStatistic = GetShotStatistic(shotId);
            var gameActionPosition = new GameActionRelativePositionDto {GameActionId = shotId, Order = RelativeOrderDto.After};

            // A block that directly follows the shot and belongs to it moves the rebound's
            // position to after the block.
            if (GetNextStatistic(shotId) is BlockStatistic blockStatistic && blockStatistic.ParentId == shotStatistic.Id)
            {
                gameActionPosition.GameActionId = blockStatistic.Id;
            }

            return gameActionPosition;
        }
    }
}
