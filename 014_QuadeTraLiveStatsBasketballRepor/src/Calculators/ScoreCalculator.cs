/*
 * Maintains both teams' running score on the scoresheet. PointCells is indexed by cumulative
 * score: a successful field goal or free throw adds its points to LastScore and writes the point
 * value, shirt number and period ink into the cell at the new total. Each action first closes any
 * earlier period, recording its subtotal and flagging the cell at the total reached. HandleGameEnd
 * closes the final period, trims the overtime list and flags each team's last cell. While
 * PointCells is empty, totals still grow but no cell is written.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Points;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Team;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Calculators
{
    public sealed class ScoreCalculator
    {
        public static void UpdateScoresheetModel(FieldGoalModel fieldGoal, ScoresheetModel model,
            IGameRuleset rules)
        {
            // The period is closed before the miss check, so even a missed shot in a new period
            // records the previous period's total, taken before this action.
            HandlePeriodIfEnded(model, fieldGoal.InGameTime.Period);

            if (!fieldGoal.Succeeded)
            {
                return;
            }

            HandleScoringAction(
                fieldGoal.Points,
                fieldGoal.Player?.ShirtNumber,
                fieldGoal.InGameTime.Period,
                fieldGoal.TeamId.IsHome(model),
                model,
                rules);
        }

        public static void UpdateScoresheetModel(FreeThrowModel freeThrow, ScoresheetModel model, IGameRuleset rules)
        {
            HandlePeriodIfEnded(model, freeThrow.InGameTime.Period);

            if (!freeThrow.Succeeded)
            {
                return;
            }

            // A made free throw always scores 1.
            HandleScoringAction(
                1,
                freeThrow.Player?.ShirtNumber,
                freeThrow.InGameTime.Period,
                freeThrow.TeamId.IsHome(model),
                model,
                rules);
        }

        private static void HandleScoringAction(
            int points,
            string playerShirtNumber,
            Period period,
            bool isHomeTeam,
            ScoresheetModel model,
            IGameRuleset ruleset)
        {
            var team = isHomeTeam
                ? model.HomeTeam
                : model.AwayTeam;

            // The total rises even when no cell is left to write, which keeps LastScore and the
            // subtotals correct beyond the sheet's capacity. For example, LastScore 10 plus a
            // three-pointer gives 13, and cell 13 gets Three.
            team.Score.LastScore += points;

            if (team.Score.LastScore >= team.Score.PointCells.Length)
            {
                return;
            }

            // Any other point count still advances the total but leaves the cell value Empty.
            var value = points switch
            {
                1 => PointsValue.One,
                2 => PointsValue.Two,
                3 => PointsValue.Three,
                _ => PointsValue.Empty
            };
            
            team.Score.PointCells[team.Score.LastScore].Value = value;
            team.Score.PointCells[team.Score.LastScore].PlayerShirtNumber = playerShirtNumber;
            team.Score.PointCells[team.Score.LastScore].Ink = period.GetForegroundColor(ruleset.Report.Configuration.Scoresheet);
        }

        public static void EnsureRunningScoreCellsPresent(ScoresheetModel model, IGameRuleset rules)
        {
            // Cells are allocated only when both arrays are empty, so existing cells are never
            // replaced.
            if (model.HomeTeam.Score.PointCells.Length > 0 || model.AwayTeam.Score.PointCells.Length > 0)
            {
                return;
            }

            var maxScore = rules.Report.Configuration.Scoresheet.RunningScore.MaxPoints;

            // The extra cell lets index MaxPoints itself exist: MaxPoints 160 gives cells 0 to
            // 160.
            model.HomeTeam.Score.PointCells = new PointCell[maxScore + 1];
            model.AwayTeam.Score.PointCells = new PointCell[maxScore + 1];
        }

        /// <summary>
        /// Each period subtotal is set at most once, while it is still null. Because &amp;&amp;
        /// binds tighter than ||, it is taken when currentPeriod is after that period, or when
        /// isPeriodEnded and currentPeriod is that period. For example, the first action of period
        /// 2 sets FirstPeriodScore to the total before that action.
        /// </summary>
        public static void HandlePeriodIfEnded(ScoresheetModel model, Period currentPeriod, bool isPeriodEnded = false, bool matchEnded = false)
        {
            void HandlePeriodEndForTeam(Team team)
            {
                if (team.Score.FirstPeriodScore == null &&
                    currentPeriod.IsAfter(new Period(1, false)) ||
                    isPeriodEnded &&
                    team.Score.FirstPeriodScore == null &&
                    currentPeriod.Is(1, false))
                {
                    team.Score.FirstPeriodScore = team.Score.LastScore;
                    // The cell is marked only when LastScore is within the cell array.
                    MarkLastActionInPeriod(team);
                }

                if (team.Score.SecondPeriodScore == null &&
                    currentPeriod.IsAfter(new Period(2, false)) ||
                    isPeriodEnded &&
                    team.Score.SecondPeriodScore == null &&
                    currentPeriod.Is(2, false))
                {
                    team.Score.SecondPeriodScore = team.Score.LastScore;
                    MarkLastActionInPeriod(team);
                }

                if (team.Score.ThirdPeriodScore == null &&
                    currentPeriod.IsAfter(new Period(3, false)) ||
                    isPeriodEnded &&
                    team.Score.ThirdPeriodScore == null &&
                    currentPeriod.Is(3, false))
                {
                    team.Score.ThirdPeriodScore = team.Score.LastScore;
                    MarkLastActionInPeriod(team);
                }

                if (team.Score.FourthPeriodScore == null &&
                    currentPeriod.IsAfter(new Period(4, false)) ||
                    isPeriodEnded &&
                    team.Score.FourthPeriodScore == null &&
                    currentPeriod.Is(4, false))
                {
                    team.Score.FourthPeriodScore = team.Score.LastScore;
                    MarkLastActionInPeriod(team);
                }

                // An overtime action appends an entry while fewer entries exist than its number,
                // and matchEnded appends one more once any exist. The first entry is the
                // end-of-regulation total, taken on the first overtime action. With one overtime
                // the list becomes [regulation end], then [regulation end, final].
                if (currentPeriod.IsOvertime && team.Score.OvertimesScore.Count < currentPeriod.Number ||
                    team.Score.OvertimesScore.Count > 0 && matchEnded)
                {
                    team.Score.OvertimesScore.Add(team.Score.LastScore);
                    MarkLastActionInPeriod(team);
                }
            }

            HandlePeriodEndForTeam(model.HomeTeam);
            HandlePeriodEndForTeam(model.AwayTeam);
        }

        /// <summary>
        /// Flags the cell at the current total, which is cell 0 when the team has not scored.
        /// </summary>
        private static void MarkLastActionInPeriod(Team team)
        {
            if (team.Score.LastScore < team.Score.PointCells.Length)
            {
                team.Score.PointCells[team.Score.LastScore].IsLastActionInPeriod = true;
            }
        }
        
        public static void HandleGameEnd(ScoresheetModel model, GameValue gameValue)
        {
            if (gameValue.GameState.LastEndedPeriod != null)
            {
                // isPeriodEnded is true when the last started period equals the last ended period,
                // so a final regulation period gets its subtotal. An overtime total depends on
                // matchEnded instead.
                HandlePeriodIfEnded(model, gameValue.GameState.LastEndedPeriod,
                    isPeriodEnded: gameValue.GameState.LastStartedPeriod?.Period ==
                                   gameValue.GameState.LastEndedPeriod,
                    matchEnded: gameValue.GameState.MatchInfo.IsFinished);
            }

            // Drops the end-of-regulation entry added with the first overtime, so one overtime
            // leaves just [final].
            if (model.HomeTeam.Score.OvertimesScore.Count > 0)
            {
                model.HomeTeam.Score.OvertimesScore.RemoveAt(0);
            }

            if (model.AwayTeam.Score.OvertimesScore.Count > 0)
            {
                model.AwayTeam.Score.OvertimesScore.RemoveAt(0);
            }

            // Only a finished match flags the cell at each team's final total as the game's last
            // action.
            if (gameValue.GameState.MatchInfo.IsFinished)
            {
                if (model.HomeTeam.Score.LastScore < model.HomeTeam.Score.PointCells.Length)
                {
                    model.HomeTeam.Score.PointCells[model.HomeTeam.Score.LastScore].IsLastActionInGame = true;
                }

                if (model.AwayTeam.Score.LastScore < model.AwayTeam.Score.PointCells.Length)
                {
                    model.AwayTeam.Score.PointCells[model.AwayTeam.Score.LastScore].IsLastActionInGame = true;
                }
            }
        }
    }
}
