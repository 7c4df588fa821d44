/*
 * Holds the live box score for one basketball game: the game rules, each team's roster keyed by
 * player id, an ordered list of statistics keyed by game action id, and the last reported period
 * and clock. The aggregation code fills it through internal methods. Statistics can be appended,
 * placed relative to another action, edited through a typed callback or removed. The Filter
 * overloads return slices of the ordered list by match time or by action id.
 * GetLatestKnownGameTime combines rules, period, clock and the last statistic, and returns null
 * until UpdateGameRules has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore
{
    public class BoxScoreValue : AggregatedValueBase
    {
        /// <summary>
        /// Ordered statistics keyed by game action id; the list order, not the ids, decides what
        /// the Filter methods and GetNextStatistic return.
        /// </summary>
        private readonly KeyedList<int, BoxScoreStatistic> statistics;
        /// <summary>
        /// The constructor creates exactly the Team1 and Team2 entries and SetPlayers rejects any
        /// other team, so the Team1Players and Team2Players lookups always find a key.
        /// </summary>
        private readonly Dictionary<TeamIdDto, Dictionary<int, PlayerEntry>> players;

        internal GameRulesInfoDto GameRules { get; private set; }

        /// <summary>
        /// Builds a new array on every access, so callers get a snapshot of the roster.
        /// </summary>
        internal PlayerEntry[] Team1Players => players[TeamIdDto.Team1].Values.ToArray();

        internal PlayerEntry[] Team2Players => players[TeamIdDto.Team2].Values.ToArray();

        internal EfficiencyCalculator EfficiencyCalculator { get; private set; }

        /// <summary>
        /// A message cannot be sent until game rules have arrived, because time and efficiency
        /// calculations need them.
        /// </summary>
        public override bool IsMessageReady => (base.IsMessageReady) && GameRules != null;

        internal LicenseOptionsDto LicenseOptions { get; set; }

        private PeriodInfoDto currentPeriod;
        private TimeSpan lastKnownClock;
        private DateTime lastKnownClockDateTime;
        private bool isClockRunning;

        public BoxScoreValue()
        {
            statistics = new KeyedList<int, BoxScoreStatistic>();
            players = new Dictionary<TeamIdDto, Dictionary<int, PlayerEntry>>
            {
                {TeamIdDto.Team1, new Dictionary<int, PlayerEntry>()},
                {TeamIdDto.Team2, new Dictionary<int, PlayerEntry>()}
            };

            lastKnownClock = TimeSpan.Zero;
        }

        /// <summary>
        /// Inner team dictionaries are emptied rather than removed, so both team keys stay present
        /// after a reset.
        /// </summary>
        public void Clear()
        {
            GameRules = null;
            currentPeriod = null;
            LicenseOptions = null;
            lastKnownClock = TimeSpan.Zero;
            statistics.Clear();
            players[TeamIdDto.Team1].Clear();
            players[TeamIdDto.Team2].Clear();
        }
        public override void StartRebootstrapping()
        {
            Clear();
            base.StartRebootstrapping();
        }
        internal void UpdateGameRules(GameRulesInfoDto gameRules)
        {
            GameRules = gameRules;
            // A null, empty or whitespace-only formula in the rules falls back to the calculator's
            // default formula.
            EfficiencyCalculator = new EfficiencyCalculator(String.IsNullOrWhiteSpace(GameRules.EfficiencyFormula) ?
                                                                EfficiencyCalculator.DefaultFormula :
                                                                GameRules.EfficiencyFormula);
        }

        /// <summary>
        /// Merges the given details into the roster: a known active player gets updated details, a
        /// known inactive player is removed, an unknown active player is added, and an unknown
        /// inactive player is ignored. Players missing from the array are left as they are.
        /// Updating in place keeps flags such as IsStarter.
        /// </summary>
        internal void SetPlayers(TeamIdDto teamId, PlayerInfoDto[] playerDetails)
        {
            if (teamId != TeamIdDto.Team1 && teamId != TeamIdDto.Team2)
            {
                throw new NotSupportedException($"Team {teamId} is not supported");
            }

            foreach (var p in playerDetails)
            {
                if (players[teamId].TryGetValue(p.PlayerId, out var player))
                {
                    if (p.IsActive)
                    {
                        player.Name = p.Name;
                        player.Surname = p.Surname;
                        player.InternationalName = p.InternationalName;
                        player.InternationalSurname = p.InternationalSurname;
                        player.ShirtNumber = (ShirtNumber)p.ShirtNumber;
                        player.IsCaptain = p.IsCaptain;
                    }
                    else
                    {
                        players[teamId].Remove(p.PlayerId);
                    }
                }
                else if (p.IsActive)
                {
                    player = new PlayerEntry(p.PlayerId, p.ShirtNumber, p.Name, p.Surname, p.InternationalName, p.InternationalSurname, p.IsCaptain);
                    players[teamId].Add(p.PlayerId, player);
                }
            }
        }

        /// <summary>
        /// Every rostered player gets IsStarter set, true only when its id appears in its team's
        /// array, so earlier starter flags are overwritten.
        /// </summary>
        public void SetStarters(int[] team1Starters, int[] team2Starters)
        {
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

        /// <summary>
        /// Any order other than After or Before inserts nothing.
        /// </summary>
        internal void InsertStatistic(BoxScoreStatistic statistic, GameActionRelativePositionDto position)
        {
            if (position.Order == RelativeOrderDto.After)
            {
                statistics.AddAfter(position.GameActionId, statistic);
                return;
            }

            if (position.Order == RelativeOrderDto.Before)
            {
                statistics.AddBefore(position.GameActionId, statistic);
            }
        }

        /// <summary>
        /// The direct cast throws if the stored statistic is not a TStat, unlike GetStatistic,
        /// which returns null.
        /// </summary>
        internal void EditStatistic<TStat>(int gameActionId, Action<TStat> updater) where TStat : BoxScoreStatistic
        {
            var statistic = statistics[gameActionId];
            updater((TStat)statistic);
        }

        internal void DeleteStatistic(int gameActionId)
        {
            // Checking first makes deleting an unknown action id a no-op.
            if (statistics.TryGetItem(gameActionId, out var _))
            {
                statistics.Remove(gameActionId);
            }
        }

        internal TStat GetStatistic<TStat>(int gameActionId) where TStat : BoxScoreStatistic
        {
            var stat = statistics[gameActionId];

            // Returns null when the stored statistic is of another type.
            return stat as TStat;
        }

        internal ShotStatistic GetShotStatistic(int gameActionId)
        {
            return GetStatistic<ShotStatistic>(gameActionId);
        }

        internal BoxScoreStatistic GetNextStatistic(int gameActionId)
        {
            return statistics.Next(gameActionId);
        }

        internal IEnumerable<TStat> FindStatistic<TStat>(Func<TStat, bool> filter) where TStat : BoxScoreStatistic
        {
            return statistics.OfType<TStat>().Where(filter);
        }

        internal TStat GetStatisticByParentId<TStat>(int parentId) where TStat : ChildStatistic
        {
            // Returns the first matching child in list order, or null if none exists.
            return statistics.OfType<TStat>().FirstOrDefault(s => s.ParentId == parentId);
        }

        /// <summary>
        /// Yields statistics from the first one with MatchTime at or after fromMatchTime up to and
        /// including the last one with MatchTime at or before toMatchTime. Example: times 1, 2, 3,
        /// 4 and range 2..3 give a lower bound at the time-3 stat and an upper bound at time 4, so
        /// the result is 2, 3. The sequence is lazy and reads the list when enumerated.
        /// </summary>
        internal IEnumerable<BoxScoreStatistic> Filter(TimeSpan fromMatchTime, TimeSpan toMatchTime)
        {
            // Searches from the end for the last statistic still inside the range; if none is that
            // early, the range is empty.
            var lowerBoundStat = statistics.ReverseEnumerate().FirstOrDefault(s => s.Time.MatchTime <= toMatchTime);
            if (lowerBoundStat == null)
            {
                return Enumerable.Empty<BoxScoreStatistic>();
            }

            var result =
                statistics
                    .SkipWhile(s => s.Time.MatchTime < fromMatchTime);

            // The statistic after the lower bound is the first one to exclude; when the lower
            // bound is the last item, everything after the skip is kept.
            var upperBound = statistics.Next(lowerBoundStat.Id);
            if (upperBound == null)
            {
                return result;
            }

            return result.TakeWhile(s => s != upperBound);
        }

        /// <summary>
        /// Enumerates from the id in from, or from the first item when from is null, and stops
        /// before the id in to. Example: ids 10, 11, 12, 13 with from 11 and to 13 yield 11, 12. If
        /// to is null or never met, enumeration runs to the end.
        /// </summary>
        internal IEnumerable<BoxScoreStatistic> Filter(int? from, int? to)
        {
            if (!statistics.Any())
            {
                return new List<BoxScoreStatistic>();
            }

            var firstIndex = statistics.First().Id;
            if (to == null)
            {
                return statistics.EnumerateFrom(from ?? firstIndex);
            }
            
            return statistics
                   .EnumerateFrom(from ?? firstIndex)
                   .TakeWhile(s => s.Id != to.Value);
        }

        internal void SetCurrentPeriod(PeriodInfoDto period)
        {
            currentPeriod = period;
        }

        internal void SetGameClock(TimeSpan clock, DateTime dateTime, bool isRunning)
        {
            lastKnownClock = clock;
            lastKnownClockDateTime = dateTime;
            isClockRunning = isRunning;
        }

        /// <summary>
        /// Estimates the current game time as the latest of three values: the last statistic's
        /// time, the clock as last reported, and, while the clock runs, that clock moved on by the
        /// wall time since it was reported. Returns null without rules and the match start when no
        /// period is known.
        /// </summary>
        internal GameTime GetLatestKnownGameTime()
        {
            if (GameRules == null)
            {
                return null;
            }

            var matchStartTime = GameTime.GetMatchStartTime(GameRules);
            var lastStatTime = statistics.LastOrDefault()?.Time ?? matchStartTime;

            if (currentPeriod == null)
            {
                return matchStartTime;
            }

            GameTime calculatedTime;
            if (isClockRunning)
            {
                // lastKnownClockDateTime is compared with UtcNow, so SetGameClock must get a UTC
                // time. Example: 5:00 reported 30 s ago gives 4:30; reported 6 min ago it would go
                // negative and is clamped to zero.
                var diff = DateTime.UtcNow - lastKnownClockDateTime;
                var newClock = lastKnownClock - diff;
                matchStartTime = new GameTime(
                    new PeriodTime(currentPeriod.Number, currentPeriod.IsOvertime, newClock < TimeSpan.Zero ? TimeSpan.Zero : newClock),
                    GameRules);
            }

            calculatedTime = matchStartTime;

            var getEndTime = new GameTime(
                new PeriodTime(currentPeriod.Number, currentPeriod.IsOvertime, lastKnownClock),
                GameRules);

            if (getEndTime.MatchTime > matchStartTime.MatchTime)
            {
                calculatedTime = getEndTime;
            }

            // The result is never earlier than the last recorded statistic.
            return lastStatTime.MatchTime > calculatedTime.MatchTime ? lastStatTime : calculatedTime;
        }
    }
}
