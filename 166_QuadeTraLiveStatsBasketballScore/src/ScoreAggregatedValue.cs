/*
 * Keeps an ordered, id-keyed list of game actions (shots, substitutions and plain timed actions)
 * and a running score. Adding, inserting, editing or deleting a shot updates that score by
 * applying or reverting the shot. Queries for per-period, half-period, id-range and per-player
 * totals do not read the running score: they replay filtered shots into fresh score objects. Game
 * rules and the period list are set from outside and feed both action times and interval
 * boundaries. A stored clock reading, its timestamp and its running flag let the current game time
 * be estimated. Clear wipes all of this and runs when rebootstrapping starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;
using QuadeTra.LiveStats.Core;
using GameActionTimeInfoDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.GameActionTimeInfoDto;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator
{
    public class ScoreAggregatedValue : AggregatedValueBase
    {
        /// <summary>
        /// Actions are kept in game order and looked up by id. Id-range queries follow this list
        /// order, while interval queries sort by MatchTime instead.
        /// </summary>
        private readonly KeyedList<int, GameAction> gameActions = new();
        /// <summary>
        /// Kept in step with the shot list: each shot's Apply or Revert runs against it whenever
        /// that shot is added, inserted, edited or deleted.
        /// </summary>
        internal Score CurrentScore { get; private set; } = new Score();
        public GameRulesInfoDto GameRules { get; set; }
        public List<PeriodInfoDto> Periods { get; }

        /// <summary>
        /// The last reported clock reading, when it was taken and whether the clock was running;
        /// only GetLatestKnownGameTime reads these.
        /// </summary>
        private TimeSpan lastKnownClock;
        private DateTime lastKnownClockDateTime;
        private bool isClockRunning;

        public ScoreAggregatedValue()
        {
            Periods = new List<PeriodInfoDto>();
        }

        public override void StartRebootstrapping()
        {
            // Local state is emptied before the base class begins rebootstrapping.
            Clear();
            base.StartRebootstrapping();
        }

        public void Clear()
        {
            gameActions.Clear();
            CurrentScore = new Score();
            GameRules = null;
            Periods.Clear();

            lastKnownClock = TimeSpan.Zero;
            lastKnownClockDateTime = DateTime.MinValue;
            isClockRunning = false;
        }

        internal GameAction[] GetGameActions()
        {
            return gameActions.ToArray();
        }

        internal void AddShot(Shot shot)
        {
            gameActions.Add(shot);
            shot.Apply(CurrentScore);
        }

        internal void InsertShot(Shot shot, GameActionRelativePositionDto position)
        {
            // The new shot is placed next to an existing action id: after it for After, before it
            // for any other order.
            if (position.Order == RelativeOrderDto.After)
            {
                gameActions.AddAfter(position.GameActionId, shot);
            }
            else
            {
                gameActions.AddBefore(position.GameActionId, shot);
            }

            shot.Apply(CurrentScore);
        }

        internal void EditShot(int id, Action<Shot> edit)
        {
            // Actions that are not shots are ignored here; the indexer is used directly, so a
            // missing id is not checked first as it is in EditShotSafe.
            if (gameActions[id] is Shot shot)
            {
                DoShotEdit(shot, edit);
            }
        }

        internal void EditShotSafe(int id, Action<Shot> edit)
        {
            // TryGetItem makes an unknown id a silent no-op.
            if (this.gameActions.TryGetItem(id, out var gameAction))
            {
                if (gameAction is Shot shot)
                {
                    this.DoShotEdit(shot, edit);
                }
            }
        }

        private void DoShotEdit(Shot shot, Action<Shot> edit)
        {
            // Revert runs on the shot's values before the edit and Apply on its values after, so
            // the running score holds only the edited values; skipping the revert would leave the
            // old points counted as well.
            shot.Revert(CurrentScore);
            edit(shot);
            shot.Apply(CurrentScore);
        }

        internal void DeleteGameAction(int id)
        {
            if (gameActions.TryGetItem(id, out var gameAction))
            {
                if (gameAction is Shot shot)
                {
                    // Only shots affect the score; other actions are just removed, and an unknown
                    // id changes nothing.
                    shot.Revert(CurrentScore);
                }
                gameActions.Remove(id);
            }
        }

        internal List<ScoreWithPeriod> GetScoresByPeriod(MatchTimeRange timeRange)
        {
            // Only periods with at least one shot in the range get an entry, in the order their
            // first shot appears.
            return FilterShots(timeRange)
                .GroupBy(shot => shot.Period)
                .Select(GetPeriodScoreChange)
                .ToList();
        }

        private static ScoreWithPeriod GetPeriodScoreChange(
            IGrouping<Period, Shot> shotGroup)
        {
            // Each period's score starts at zero and receives only that period's shots.
            var periodScore = new ScoreWithPeriod(shotGroup.Key);
            foreach (var shot in shotGroup)
            {
                shot.Apply(periodScore);
            }

            return periodScore;
        }

        internal List<ScoreWithPeriod> GetScoresByInterval()
        {
            // Without any actions there is nothing to bucket, and GameRules is never read.
            if (gameActions.Any() == false)
            {
                return new List<ScoreWithPeriod>();
            }

            var scoresByPeriodCollection = new List<ScoreWithPeriod>();

            // The latest action by MatchTime, of any kind, decides how many buckets exist.
            var lastKnownTimeInGame = gameActions.OrderBy(x => x.MatchTime).Last().Time;
            var lastKnownPeriod = lastKnownTimeInGame.PeriodTime.Period;
            // With overtime reached, there are two entries for every regulation period and one per
            // overtime period. For example, NumberOfPeriods 4 with the last action in overtime 2
            // gives 8 + 2 = 10 entries.
            if (lastKnownPeriod.IsOvertime)
            {
                for (int i = 0; i < this.GameRules.NumberOfPeriods; i++)
                {
                    scoresByPeriodCollection.Add(new ScoreWithPeriod(new Period(i + 1, false)));
                    scoresByPeriodCollection.Add(new ScoreWithPeriod(new Period(i + 1, false)));
                }

                for (int i = 0; i < lastKnownPeriod.Number; i++)
                {
                    scoresByPeriodCollection.Add(new ScoreWithPeriod(new Period(i + 1, true)));
                }
            }
            else
            {
                // Without overtime, there are two entries per period up to the latest one. For
                // example, a last action in period 3 gives 6 entries.
                for (int i = 0; i < lastKnownPeriod.Number; i++)
                {
                    scoresByPeriodCollection.Add(new ScoreWithPeriod(new Period(i + 1, false)));
                    scoresByPeriodCollection.Add(new ScoreWithPeriod(new Period(i + 1, false)));
                }
            }

            foreach (var shot in gameActions.Where(a => a is Shot).OrderBy(x => x.MatchTime).Cast<Shot>())
            {
                ScoreWithPeriod scores;

                if (shot.Period.IsOvertime)
                {
                    // An overtime shot goes to its single overtime entry, matched by number.
                    scores = scoresByPeriodCollection.Single(x => x.Period.IsOvertime && x.Period.Number == shot.Period.Number);
                }
                else if (shot.Time.PeriodTime.Time > TimeSpan.FromMinutes(this.GameRules.PeriodLength.TotalMinutes / 2))
                {
                    // A period-clock value above half the period length selects the first entry of
                    // the pair; otherwise the shot goes to the second. With 10-minute periods, a
                    // shot at 6:00 lands in the first entry and one at exactly 5:00 in the second.
                    scores = scoresByPeriodCollection.First(x => !x.Period.IsOvertime && x.Period.Number == shot.Period.Number);
                }
                else
                {
                    scores = scoresByPeriodCollection.Last(x => !x.Period.IsOvertime && x.Period.Number == shot.Period.Number);
                }

                shot.Apply(scores);
            }

            // When the latest action's clock is still above half the period length, the final
            // entry is dropped. In regulation this is the second half not yet reached: for
            // example, a last action in period 3 at 7:00 of 10 minutes leaves 5 entries.
            if (lastKnownTimeInGame.PeriodTime.Time > TimeSpan.FromMinutes(this.GameRules.PeriodLength.TotalMinutes / 2))
            {
                scoresByPeriodCollection.RemoveAt(scoresByPeriodCollection.Count - 1);
            }

            return scoresByPeriodCollection;
        }

        internal Score GetScoreChange(int? fromActionId, int? toActionId)
        {
            var score = new Score();

            foreach (var shot in FilterShots(fromActionId, toActionId))
            {
                shot.Apply(score);
            }

            // Only the two team totals are copied into the returned Score, so any other state
            // gathered while applying shots is left out.
            return new Score
            {
                Team1Score = score.Team1Score,
                Team2Score = score.Team2Score
            };
        }

        internal QuarterByQuarterScoring GetQuarterByQuarterPlayerScorings(MatchTimeRange timeRange)
        {
            // All filtered shots are folded into one QuarterByQuarterScoring, which is returned
            // from every step.
            return FilterShots(timeRange).Aggregate(new QuarterByQuarterScoring(), ApplyShot);
        }

        private static QuarterByQuarterScoring ApplyShot(QuarterByQuarterScoring scoring, Shot shot)
        {
            // Misses and shots without a player id are skipped, so only points credited to a known
            // player are recorded.
            if (shot.Points > 0 && shot.PlayerId.HasValue)
            {
                scoring.Add(shot.TeamId, shot.PlayerId.Value, shot.Period, shot.Points);
            }

            return scoring;
        }

        internal void AddGameAction(int actionId, GameActionTimeInfoDto time)
        {
            // The action's time is resolved with the current GameRules.
            gameActions.Add(new GameAction(actionId, time, GameRules));
        }

        internal void AddGameActionCopyGameTimeFrom(int actionId, int timeSourceActionId)
        {
            var timeSource = gameActions[timeSourceActionId];
            // The new action reuses the source action's already-built Time, so no rules are
            // passed.
            var gameAction = new GameAction(actionId, timeSource.Time);
            gameActions.Add(gameAction);
        }

        internal void EditGameAction(int actionId, GameActionTimeInfoDto time)
        {
            var action = gameActions[actionId];
            // Only the action's time changes; CurrentScore is not touched.
            action.SetTime(time, GameRules);
        }

        internal void InsertGameAction(int actionId, GameActionTimeInfoDto time, GameActionRelativePositionDto position)
        {
            var gameAction = new GameAction(actionId, time, GameRules);

            if (position.Order == RelativeOrderDto.After)
            {
                gameActions.AddAfter(position.GameActionId, gameAction);
            }
            else
            {
                gameActions.AddBefore(position.GameActionId, gameAction);
            }
        }

        internal void MoveGameActions(int[] actionIds, int originalTargetId)
        {
            // Each moved action is placed after the one moved before it, so the given order is
            // kept. For example, moving [5, 7] after 2 yields 2, 5, 7.
            var currentInsertAfterId = originalTargetId;
            foreach (var actionId in actionIds)
            {
                var action = this.gameActions[actionId];
                gameActions.Remove(actionId);
                gameActions.AddAfter(currentInsertAfterId, action);
                currentInsertAfterId = actionId;
            }
        }

        internal Shots GetShots(MatchTimeRange timeRange, long[] team1PlayerIds, long[] team2PlayerIds, bool includeMade, bool includeMissed, bool include2Pointers, bool include3Pointers, bool shotsByAllPlayersTeam1, bool shotsByAllPlayersTeam2)
        {
            // The range filter runs once and both team filters share its result.
            var shots = FilterShots(timeRange).ToArray();
            var team1Shots = FilterShots(shots, TeamIdDto.Team1, team1PlayerIds, includeMade, includeMissed, include2Pointers, include3Pointers, shotsByAllPlayersTeam1);
            var team2Shots = FilterShots(shots, TeamIdDto.Team2, team2PlayerIds, includeMade, includeMissed, include2Pointers, include3Pointers, shotsByAllPlayersTeam2);
            return new Shots(team1Shots.Select(s => s.ToShotInfo()), team2Shots.Select(s => s.ToShotInfo()));
        }

        private static IEnumerable<Shot> FilterShots(IEnumerable<Shot> shotsToFilter, TeamIdDto teamId, long[] playerIds, bool includeMade, bool includeMissed, bool include2Pointers, bool include3Pointers, bool shotsByAllPlayers)
        {
            var shots = shotsToFilter.Where(s => s.TeamId == teamId);
            if (!shotsByAllPlayers)
            {
                // When player filtering is on, shots with no player id are always excluded.
                shots = shots.Where(s => s.PlayerId.HasValue && s.PlayerId.Value.In(playerIds));
            }

            if (!includeMade)
            {
                // Keeps only misses, that is, shots worth zero points.
                shots = shots.Where(s => s.Points == 0);
            }

            if (!includeMissed)
            {
                // With made shots excluded too, no shots remain.
                shots = shots.Where(s => s.Points > 0);
            }

            if (!include2Pointers)
            {
                // Shots without a location pass both point-value filters.
                shots = shots.Where(s => s.Location == null || s.Location.Points != ScoringPointsDto.Two);
            }
            if (!include3Pointers)
            {
                shots = shots.Where(s => s.Location == null || s.Location.Points != ScoringPointsDto.Three);
            }

            return shots;
        }

        internal void RegisterSubstitutions(PlayerSubstitutionDto[] substitutions, GameActionTimeInfoDto time, Guid groupId)
        {
            foreach (var substitution in substitutions)
            {
                // Each substitution becomes its own action, keyed by SubstitutionId and sharing
                // the time and group id.
                gameActions.Add(new Substituion(
                    substitution.SubstitutionId,
                    time, GameRules, groupId));
            }
        }

        internal void InsertSubstitutions(PlayerSubstitutionDto[] subs, GameActionRelativePositionDto position, GameActionTimeInfoDto time, Guid groupId)
        {
            // The substitutions are inserted before an anchor: the given action for Before, or the
            // action after it for After. When nothing follows, they are appended at the end.
            var actionToBeInsteredBefore = position.Order == RelativeOrderDto.Before
                ? gameActions[position.GameActionId]
                : gameActions.Next(position.GameActionId);

            if (actionToBeInsteredBefore == null)
            {
                RegisterSubstitutions(subs, time, groupId);
                return;
            }

            foreach (var s in subs)
            {
                // Every substitution goes before the same anchor, so they keep their array order.
                gameActions.AddBefore(actionToBeInsteredBefore.Id, new Substituion(
                    s.SubstitutionId,
                    time, GameRules, groupId));
            }
        }

        internal void EditSubstitutions(PlayerSubstitutionDto[] modifiedSubstitutions, PlayerSubstitutionDto[] insertedSubstitutions, int[] deletedSubstitutions, GameActionTimeInfoDto time, Guid groupId)
        {
            // A group is found by groupId. When no member exists, nothing is re-timed, deleted or
            // inserted.
            var existingSubs = this.gameActions.OfType<Substituion>().Where(s => s.GroupId == groupId).ToArray();
            var firstSub = existingSubs.FirstOrDefault();
            if (firstSub == null)
            {
                return;
            }

            // Every existing member of the group is re-timed to the new time first.
            foreach (var s in existingSubs)
            {
                s.SetTime(time, GameRules);
            }
            // The anchor is the action just before the group's first member. It is taken before
            // deletions run, so it stays valid even if that member is deleted.
            var position = gameActions.Previous(firstSub.Id).Id;

            foreach (var id in deletedSubstitutions)
            {
                DeleteGameAction(id);
            }

            if (modifiedSubstitutions != null && modifiedSubstitutions.Length > 0)
            {
                // When there are modifications, the largest modified SubstitutionId becomes the
                // anchor after which new substitutions are inserted.
                position = modifiedSubstitutions.Max(s => s.SubstitutionId);
                foreach (var s in modifiedSubstitutions)
                {
                    gameActions[s.SubstitutionId].SetTime(time, this.GameRules);
                }
            }

            InsertSubstitutions(insertedSubstitutions, new GameActionRelativePositionDto
            {
                GameActionId = position,
                Order = RelativeOrderDto.After
            }, time, groupId);
        }

        private IEnumerable<Shot> FilterShots(MatchTimeRange timeRange)
        {
            return ShotsFilterer.FilterShots(gameActions, timeRange, GameRules);
        }

        private IEnumerable<Shot> FilterShots(int? fromActionId, int? toActionId)
        {
            IEnumerable<GameAction> filteredActions = gameActions;

            if (fromActionId != null)
            {
                // EnumerateFrom starts at fromActionId and Skip(1) drops it, and TakeWhile stops
                // before toActionId, so both ends are exclusive. For example, with actions 1 to 5,
                // from 2 to 5 covers 3 and 4. When toActionId is not found, the range runs to the
                // end.
                filteredActions = gameActions.EnumerateFrom(fromActionId.Value).Skip(1);
            }

            if (toActionId != null)
            {
                filteredActions = filteredActions.TakeWhile(a => a.Id != toActionId);
            }

            return filteredActions.Where(a => a is Shot).Cast<Shot>();
        }

        public void AddPeriod(PeriodInfoDto period)
        {
            // Periods are appended, and the last one added is treated as the latest.
            Periods.Add(period);
        }

        internal GameTime GetLatestKnownGameTime()
        {
            // Without rules no game time can be built.
            if (GameRules == null)
            {
                return null;
            }

            var startOfGame = GameTime.GetMatchStartTime(GameRules);
            // "Latest" here means last in list order, not greatest MatchTime.
            var latestGameActionTime = gameActions.LastOrDefault()?.Time ?? startOfGame;
            var latestPeriod = Periods.LastOrDefault();
            // Until a period is known, the match start time is returned, regardless of any
            // actions.
            if (latestPeriod == null)
            {
                return startOfGame;
            }

            GameTime dateBasedGameTime;
            if (isClockRunning)
            {
                // While the clock runs, the wall time elapsed since the reading is subtracted from
                // it, clamped at zero. For example, 5:00 read 30 seconds ago gives 4:30.
                var dateDiff = DateTime.UtcNow - lastKnownClockDateTime;
                var currentClockTime = lastKnownClock - dateDiff;
                startOfGame = new GameTime(new PeriodTime(latestPeriod.Number, latestPeriod.IsOvertime, currentClockTime < TimeSpan.Zero ? TimeSpan.Zero : currentClockTime), GameRules);
            }

            dateBasedGameTime = startOfGame;

            // The stored reading taken as-is also competes, and the greater MatchTime wins. The
            // latest action's time is then checked against that winner and returned if it is
            // later.
            var timingBasedGameTime = new GameTime(new PeriodTime(latestPeriod.Number, latestPeriod.IsOvertime, lastKnownClock), GameRules);
            if (timingBasedGameTime.MatchTime > startOfGame.MatchTime)
            {
                dateBasedGameTime = timingBasedGameTime;
            }

            if (latestGameActionTime.MatchTime > dateBasedGameTime.MatchTime)
            {
                return latestGameActionTime;
            }

            return dateBasedGameTime;
        }

        internal void SetGameClock(TimeSpan clock, DateTime dateTime, bool isRunning)
        {
            // The timestamp is later compared with DateTime.UtcNow, so it is expected in UTC.
            this.lastKnownClock = clock;
            this.lastKnownClockDateTime = dateTime;
            this.isClockRunning = isRunning;
        }
    }
}
