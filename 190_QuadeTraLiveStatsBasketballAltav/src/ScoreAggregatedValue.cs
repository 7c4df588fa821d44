/*
 * Keeps an ordered, id-keyed list of game actions (shots, substitutions and plain timed actions)
 * and a running score that changes whenever a shot is added, inserted, edited or deleted. Shots
 * apply their points to CurrentScore as they enter the list and revert them as they leave or
 * before an edit, so the total follows the list without a recount. The read methods replay shots
 * into fresh Score objects to derive statistics, per-period and half-period scores, score deltas
 * between two actions, per-player scoring and filtered shot lists. GameRules must be set before
 * timed actions are created or time ranges are converted, and Clear sets it back to null.
 */
using QuadeTra.LiveStats.Aggregation;
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;
using GameAction = QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models.GameAction;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator
{
    public class ScoreAggregatedValue : AggregatedValueBase
    {
        /// <summary>
        /// Holds every action in list order, with shots mixed among other actions; position in this
        /// list, not match time, decides the order used by most replays below.
        /// </summary>
        private readonly KeyedList<int, GameAction> gameActions;
        /// <summary>
        /// Running total of every shot applied through AddShot, InsertShot or DoShotEdit, less
        /// those reverted by DoShotEdit and DeleteGameAction.
        /// </summary>
        internal Score CurrentScore { get; private set; }
        public GameRulesInfoDto GameRules { get; set; }

        public ScoreAggregatedValue()
        {
            gameActions = new KeyedList<int, GameAction>();
            CurrentScore = new Score();
        }

        public override void StartRebootstrapping()
        {
            // Local state is emptied before the base rebootstrap, so replayed events rebuild the
            // list and score from zero.
            Clear();
            base.StartRebootstrapping();
        }

        public void Clear()
        {
            gameActions.Clear();
            CurrentScore = new Score();
            // After this, GameRules must be assigned again before any call that builds a
            // GameAction or converts a time range.
            GameRules = null;
        }

        internal void AddShot(Shot shot)
        {
            gameActions.Add(shot);
            shot.Apply(CurrentScore);
        }

        internal void InsertShot(Shot shot, GameActionRelativePositionDto position)
        {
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
            // Looks the id up with the indexer; an action that is not a Shot is left unedited.
            if (gameActions[id] is Shot shot)
            {
                DoShotEdit(shot, edit);
            }
        }

        internal void EditShotSafe(int id, Action<Shot> edit)
        {
            // Unlike EditShot, an id that TryGetItem does not find is skipped silently.
            if (gameActions.TryGetItem(id, out var action))
            {
                if (action is Shot shot)
                {
                    DoShotEdit(shot, edit);
                }
            }
        }

        private void DoShotEdit(Shot shot, Action<Shot> edit)
        {
            // Reverting before the edit and applying after means any change the edit makes to the
            // shot is carried into CurrentScore instead of leaving its old contribution in place.
            shot.Revert(CurrentScore);
            edit(shot);
            shot.Apply(CurrentScore);
        }

        internal void DeleteGameAction(int id)
        {
            if (gameActions.TryGetItem(id, out var action))
            {
                // A shot's points leave CurrentScore before it leaves the list; other actions are
                // removed without touching the score.
                if (action is Shot shot) shot.Revert(CurrentScore);
                gameActions.Remove(id);
            }
        }

        internal ScoringStatistics GetScoringStatistics(MatchTimeRange timeRange)
        {
            var shots = FilterShots(timeRange);

            var scoringStatistics = new ScoringStatistics();
            var score = new Score();
            TimeSpan? team1LeadTimeSince = null;
            TimeSpan? team2LeadTimeSince = null;

            var currentScoringRunTeamId = TeamIdDto.Unspecified;
            var currentScoringRunPoints = 0;
            // The last team that held a lead; ties do not reset it, so a tie followed by the same
            // team leading again is not a lead change.
            var lastLeadingTeam = TeamIdDto.Unspecified;

            foreach (var shot in shots)
            {
                // The leader before this shot is taken so lastLeadingTeam reflects the state the
                // shot changes.
                var leadingTeam = GetLeadingTeamByScore(score);
                if (leadingTeam != TeamIdDto.Unspecified) lastLeadingTeam = leadingTeam;

                shot.Apply(score);

                // Shots with zero points neither extend nor break a run. Example: Team1 scores 2
                // then 3, so its run is 5; a Team2 basket of 2 then starts a new run of 2.
                if (shot.Points != 0)
                {
                    if (currentScoringRunTeamId != shot.TeamId)
                    {
                        currentScoringRunTeamId = shot.TeamId;
                        currentScoringRunPoints = 0;
                    }

                    currentScoringRunPoints += shot.Points;
                    scoringStatistics.TryUpdateBiggestScoringRun(currentScoringRunTeamId, currentScoringRunPoints, score);
                }

                leadingTeam = GetLeadingTeamByScore(score);
                var time = shot.MatchTime;
                // The first lead of the range counts as a change because lastLeadingTeam starts
                // Unspecified. Example: 2-0 counts 1; after 2-2 then 4-2 Team1 leads again but
                // nothing is counted.
                var didLead = leadingTeam != TeamIdDto.Unspecified && leadingTeam != lastLeadingTeam;
                if (didLead) scoringStatistics.LeadChangesCount++;

                if (leadingTeam == TeamIdDto.Team1)
                {
                    scoringStatistics.Team1.UpdateBiggestLead(score);
                    // A lead interval opens at this shot's match time when the lead is new or when
                    // it restarts after a tie closed the previous interval.
                    if (didLead || team1LeadTimeSince == null)
                    {
                        team1LeadTimeSince = time;
                        if (team2LeadTimeSince != null)
                        {
                            scoringStatistics.Team2.TimeWithLead += (time - team2LeadTimeSince.Value);
                            team2LeadTimeSince = null;
                        }
                    }
                }
                else if (leadingTeam == TeamIdDto.Team2)
                {
                    scoringStatistics.Team2.UpdateBiggestLead(score);
                    if (didLead || team2LeadTimeSince == null)
                    {
                        team2LeadTimeSince = time;
                        if (team1LeadTimeSince != null)
                        {
                            scoringStatistics.Team1.TimeWithLead += (time - team1LeadTimeSince.Value);
                            team1LeadTimeSince = null;
                        }
                    }
                }
                else
                {
                    // A tie is counted only when a scoring shot produces it and the score is above
                    // 0-0.
                    if (shot.Points != 0 && score.Team1Score == score.Team2Score && score.Team1Score > 0) scoringStatistics.TimesTiedCount++;
                    if (team1LeadTimeSince != null)
                    {
                        scoringStatistics.Team1.TimeWithLead += (time - team1LeadTimeSince.Value);
                        team1LeadTimeSince = null;
                    }

                    if (team2LeadTimeSince != null)
                    {
                        scoringStatistics.Team2.TimeWithLead += (time - team2LeadTimeSince.Value);
                        team2LeadTimeSince = null;
                    }
                }
            }

            // Lead intervals still open are closed at the match time of the last action in list
            // order, which may lie outside the time range and need not be a shot.
            var lastEvent = gameActions.LastOrDefault();
            if (lastEvent != null)
            {
                var time = lastEvent.MatchTime;
                if (team1LeadTimeSince != null)
                {
                    scoringStatistics.Team1.TimeWithLead += (time - team1LeadTimeSince.Value);
                }

                if (team2LeadTimeSince != null)
                {
                    scoringStatistics.Team2.TimeWithLead += (time - team2LeadTimeSince.Value);
                }
            }

            return scoringStatistics;
        }

        /// <summary>
        /// Each period group is replayed into its own fresh ScoreWithPeriod, so the values are
        /// points scored within that period rather than a running total.
        /// </summary>
        internal List<ScoreWithPeriod> GetScoresByPeriod(MatchTimeRange timeRange)
        {
            return FilterShots(timeRange)
                .GroupBy(shot => shot.Period)
                .Select(GetPeriodScoreChange)
                .ToList();
        }

        private TeamIdDto GetLeadingTeamByScore(Score score)
        {
            var diff = score.Team1Score - score.Team2Score;
            var leadingTeamId = TeamIdDto.Unspecified;
            if (diff > 0) leadingTeamId = TeamIdDto.Team1;
            else if (diff < 0) leadingTeamId = TeamIdDto.Team2;
            return leadingTeamId;
        }

        private static ScoreWithPeriod GetPeriodScoreChange(IGrouping<Period, Shot> shotGroup)
        {
            var score = new ScoreWithPeriod(shotGroup.Key);

            foreach (var shot in shotGroup)
            {
                shot.Apply(score);
            }

            return score;
        }

        /// <summary>
        /// Builds two slots per regulation period (one per half) plus one slot per overtime up to
        /// the current one, then fills them from shots in match-time order. GameRules must be set.
        /// </summary>
        internal List<ScoreWithPeriod> GetScoresByInterval()
        {
            if (!gameActions.Any())
                return new List<ScoreWithPeriod>();

            var scoreList = new List<ScoreWithPeriod>();
            // The current period comes from the action with the largest match time, including
            // non-shot actions.
            var gameTime = gameActions.OrderBy(x => x.MatchTime).Last().Time;
            var currentPeriod = gameTime.PeriodTime.Period;

            if (currentPeriod.IsOvertime)
            {
                // In overtime, every regulation period from GameRules gets its pair of slots, then
                // each overtime period up to the current number gets a single slot.
                for (var i = 0; i < GameRules.NumberOfPeriods; ++i)
                {
                    scoreList.Add(new ScoreWithPeriod(new Period(i + 1)));
                    scoreList.Add(new ScoreWithPeriod(new Period(i + 1)));
                }
                for (var i = 0; i < currentPeriod.Number; i++)
                {
                    scoreList.Add(new ScoreWithPeriod(new Period(i + 1, true)));
                }
            }
            else
            {
                for (var i = 0; i < currentPeriod.Number; ++i)
                {
                    scoreList.Add(new ScoreWithPeriod(new Period(i+1)));
                    scoreList.Add(new ScoreWithPeriod(new Period(i+1)));
                }
            }

            foreach (var shot in gameActions.Where(a => a is Shot).OrderBy(x => x.MatchTime).Cast<Shot>())
            {
                ScoreWithPeriod period;

                if (shot.Period.IsOvertime)
                {
                    // Single requires exactly one matching overtime slot.
                    period = scoreList.Single(x => x.Period.IsOvertime && x.Period.Number == shot.Period.Number);
                }
                else if (shot.Time.PeriodTime.Time > TimeSpan.FromMinutes(GameRules.PeriodLength.TotalMinutes / 2))
                {
                    period = scoreList.First(x => !x.Period.IsOvertime && x.Period.Number == shot.Period.Number);
                }
                else
                {
                    period = scoreList.Last(x => !x.Period.IsOvertime && x.Period.Number == shot.Period.Number);
                }

                shot.Apply(period);
            }

            // When the latest action's time is above the half mark, the final slot is dropped; in
            // regulation that is the second slot of the current period.
            if (gameTime.PeriodTime.Time > TimeSpan.FromMinutes(GameRules.PeriodLength.TotalMinutes / 2))
            {
                scoreList.RemoveAt(scoreList.Count - 1);
            }

            return scoreList;
        }

        /// <summary>
        /// Sums shots strictly between the two action ids in list order; either id may be null to
        /// leave that side open, and both null covers every shot.
        /// </summary>
        internal Score GetScoreChange(int? fromActionId, int? toActionId)
        {
            var score = new Score();
            var shots = FilterShots(fromActionId, toActionId);

            foreach (var shot in shots)
            {
                shot.Apply(score);
            }

            // Only the two team totals are copied into the returned Score.
            return new Score
            {
                Team1Score = score.Team1Score,
                Team2Score = score.Team2Score
            };
        }

        internal QuarterByQuarterScoring GetQuarterByQuarterPlayerScorings(MatchTimeRange timeRange)
        {
            var shots = FilterShots(timeRange);

            // Shots are folded into one QuarterByQuarterScoring in list order through ApplyShot.
            return shots.Aggregate(new QuarterByQuarterScoring(), ApplyShot);
        }

        internal void AddGameAction(int actionId, GameActionTimeInfoDto time)
        {
            // The action's time is interpreted against GameRules when it is created, so rules must
            // be set before this call.
            var newGameAction = new GameAction(actionId, time, GameRules);
            gameActions.Add(newGameAction);
        }

        internal void EditGameAction(int actionId, GameActionTimeInfoDto time)
        {
            gameActions[actionId].SetTime(time, GameRules);
        }

        internal void InsertGameAction(int actionId, GameActionTimeInfoDto time, GameActionRelativePositionDto position)
        {
            var newGameAction = new GameAction(actionId, time, GameRules);
            if (position.Order == RelativeOrderDto.After)
            {
                gameActions.AddAfter(position.GameActionId, newGameAction);
            }
            else
            {
                gameActions.AddBefore(position.GameActionId, newGameAction);
            }
        }

        /// <summary>
        /// Each moved action is placed after the one moved before it, so the ids keep their given
        /// order. Example: ids [5, 7] with target 2 give 2, 5, 7.
        /// </summary>
        internal void MoveGameActions(int[] actionIds, int originalTargetId)
        {
            var targetId = originalTargetId;
            foreach (var id in actionIds)
            {
                var gameAction = gameActions[id];
                gameActions.Remove(id);
                gameActions.AddAfter(targetId, gameAction);
                targetId = id;
            }
        }

        private static QuarterByQuarterScoring ApplyShot(QuarterByQuarterScoring scoring, Shot shot)
        {
            // Only scoring shots credited to a player are recorded; missed or unattributed shots
            // leave the scoring unchanged.
            if (shot.Points > 0)
            {
                if (shot.PlayerId.HasValue)
                {
                    scoring.Add(shot.TeamId, shot.PlayerId.GetValueOrDefault(), shot.Period, shot.Points);
                }
            }

            return scoring;
        }

        internal Shots GetShots(MatchTimeRange timeRange, int[] team1PlayerIds, int[] team2PlayerIds, bool includeMade, bool includeMissed, bool include2Pointers, bool include3Pointers)
        {
            // The range filter is materialized once so both team filters read the same array
            // instead of re-enumerating the list.
            var shots = FilterShots(timeRange).ToArray();

            var team1Shots = FilterShots(shots, TeamIdDto.Team1, team1PlayerIds, includeMade, includeMissed, include2Pointers, include3Pointers);
            var team2Shots = FilterShots(shots, TeamIdDto.Team2, team2PlayerIds, includeMade, includeMissed, include2Pointers, include3Pointers);

            return new Shots(team1Shots.Select(s => s.ToShotInfo()), team2Shots.Select(s => s.ToShotInfo()));
        }

        private static IEnumerable<Shot> FilterShots(IEnumerable<Shot> shotsToFilter, TeamIdDto teamId, int[] playerIds, bool includeMade, bool includeMissed, bool include2Pointers, bool include3Pointers)
        {
            // Shots without a player id never pass, and a player must appear in the given id
            // array.
            var shots = shotsToFilter.Where(s => s.TeamId == teamId)
                .Where(s => s.PlayerId.HasValue && s.PlayerId.Value.In(playerIds));

            // The made and missed flags exclude each other's shots, so with both false nothing is
            // returned.
            if (!includeMade) shots = shots.Where(s => s.Points == 0);
            if (!includeMissed) shots = shots.Where(s => s.Points > 0);
            // Shots without a Location pass both point filters.
            if (!include2Pointers) shots = shots.Where(s => s.Location == null || s.Location.Points != ScoringPointsDto.Two);
            if (!include3Pointers) shots = shots.Where(s => s.Location == null || s.Location.Points != ScoringPointsDto.Three);

            return shots;
        }

        /// <summary>
        /// One Substituion action is appended per entry, all sharing the same time and group id.
        /// </summary>
        internal void RegisterSubstitutions(PlayerSubstitutionDto[] substitutions, GameActionTimeInfoDto time, Guid groupId)
        {
            foreach (var action in substitutions)
            {
                gameActions.Add(new Substituion(action.SubstitutionId, time, GameRules, groupId));
            }
        }

        internal void InsertSubstitutions(PlayerSubstitutionDto[] subs, GameActionRelativePositionDto position,
            GameActionTimeInfoDto time, Guid groupId)
        {
            // With Before the anchor is the given action itself, with After it is the action that
            // follows it; inserting each substitution before the anchor keeps them in input order.
            var gameAction = position.Order == RelativeOrderDto.Before ? gameActions[position.GameActionId] : gameActions.Next(position.GameActionId);

            // When no anchor is found the substitutions are appended at the end of the list.
            if (gameAction == null)
            {
                RegisterSubstitutions(subs, time, groupId);
                return;
            }
            foreach (var action in subs)
            {
                gameActions.AddBefore(gameAction.Id, new Substituion(action.SubstitutionId, time, GameRules, groupId));
            }
        }

        internal void EditSubstitutions(PlayerSubstitutionDto[] modifiedSubstitutions,
            PlayerSubstitutionDto[] insertedSubstitutions, int[] deletedSubstitutions, GameActionTimeInfoDto time, Guid groupId)
        {
            // The position defaults to the action just before the group's first substitution, or 0
            // when the group has none.
            var currentSubstitutionEvent =
                gameActions.OfType<Substituion>().FirstOrDefault(s => s.GroupId == groupId);
            var position = currentSubstitutionEvent != null ? gameActions.Previous(currentSubstitutionEvent.Id).Id : 0;

            foreach (var actionId in deletedSubstitutions)
            {
                DeleteGameAction(actionId);
            }

            if (modifiedSubstitutions.Length > 0)
            {
                // When substitutions are modified, new ones are inserted after the highest
                // modified substitution id instead.
                position = modifiedSubstitutions.Max(s => s.SubstitutionId);
                foreach (var action in modifiedSubstitutions)
                {
                    gameActions[action.SubstitutionId].SetTime(time, GameRules);
                }
            }

            // Inserted substitutions take the same time and group id as the modified ones.
            InsertSubstitutions(insertedSubstitutions, new GameActionRelativePositionDto
            {
                GameActionId = position,
                Order = RelativeOrderDto.After
            }, time, groupId);
        }

        private IEnumerable<Shot> FilterShots(MatchTimeRange timeRange)
        {
            ConvertMatchTimeRange(timeRange, out var from, out var to);

            // Both bounds are inclusive and the list order is kept.
            return gameActions.Where(a => a is Shot).Cast<Shot>()
                .Where(s => s.MatchTime >= from && s.MatchTime <= to);
        }

        private IEnumerable<Shot> FilterShots(int? fromActionId, int? toActionId)
        {
            IEnumerable<GameAction> enumerableGameActions = gameActions;

            if (fromActionId.HasValue)
            {
                // Skip(1) drops the first action EnumerateFrom yields, so the starting action
                // itself is excluded.
                enumerableGameActions = gameActions.EnumerateFrom(fromActionId.Value).Skip(1);
            }

            if (toActionId.HasValue)
            {
                // TakeWhile stops before the end action and excludes it; if that id never appears,
                // enumeration runs to the end of the list.
                enumerableGameActions = enumerableGameActions
                    .TakeWhile(a => a.Id != toActionId);
            }

            return enumerableGameActions.Where(a => a is Shot).Cast<Shot>();
        }

        private void ConvertMatchTimeRange(MatchTimeRange range, out TimeSpan from, out TimeSpan to)
        {
            // A null range or a null end leaves that side open, from TimeSpan.Zero up to
            // TimeSpan.MaxValue.
            from = range?.From?.CalculateMatchTime(GameRules) ?? TimeSpan.Zero;
            to = range?.To?.CalculateMatchTime(GameRules) ?? TimeSpan.MaxValue;
        }
    }
}
