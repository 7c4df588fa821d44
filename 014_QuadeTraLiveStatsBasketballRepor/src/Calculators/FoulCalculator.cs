/*
 * Builds each team member's row of foul boxes on the scoresheet, then draws half-time markings
 * across those rows. ProcessFouls maps the calculated fouls of the Team1/Team2 sides onto the home
 * and away teams. It appends one period-coloured box per recorded foul and pads each row with
 * empty boxes up to the configured regular count. CrossOutUnusedBoxes then works on the filled
 * rows: once the game has reached the last first-half period, it sets Right, Left and Top border
 * flags that form a stepped half-time line down the players and, separately, the coaches. When the
 * match is finished, it completes every row.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Configuration;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Team;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;
using QuadeTra.LiveStats.Basketball.SharedAggregators;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Calculators
{
    public static class FoulCalculator
    {
        /// <summary>
        /// The foul dictionaries are keyed by side (Team1/Team2) while the model is split into home
        /// and away, so each dictionary is swapped when Team1 is not the home team.
        /// </summary>
        public static void ProcessFouls(ScoresheetModel model, CalculatedFoulsModel fouls, IGameRuleset ruleset)
        {
            var isHomeTeamBench = TeamIdDto.Team1.IsHome(model);
            ProcessTeam(model.HomeTeam, isHomeTeamBench ? fouls.Team1PlayersFouls : fouls.Team2PlayersFouls,
                ruleset);
            ProcessTeam(model.AwayTeam, isHomeTeamBench ? fouls.Team2PlayersFouls : fouls.Team1PlayersFouls,
                ruleset);

            var team1Coaches = isHomeTeamBench ? fouls.Team1CoachFouls : fouls.Team2CoachFouls;
            var team2Coaches = isHomeTeamBench ? fouls.Team2CoachFouls : fouls.Team1CoachFouls;
            // A coach with no entry gets an empty array rather than being skipped, so the row is
            // still padded to CoachRegularFoulsCount.
            ProcessTeamMember(model.HomeTeam.HeadCoach,
                team1Coaches.TryGetValue(model.HomeTeam.HeadCoach.LiveStatsId, out var coaches) ? coaches : Array.Empty<FoulNotationModel>(),
                ruleset,
                ruleset.Report.Configuration.Scoresheet.Fouls.CoachRegularFoulsCount);
            ProcessTeamMember(model.AwayTeam.HeadCoach,
                team2Coaches.TryGetValue(model.AwayTeam.HeadCoach.LiveStatsId, out coaches) ? coaches : Array.Empty<FoulNotationModel>(),
                ruleset,
                ruleset.Report.Configuration.Scoresheet.Fouls.CoachRegularFoulsCount);
            ProcessTeamMember(model.HomeTeam.AssistantCoach,
                team1Coaches.TryGetValue(model.HomeTeam.AssistantCoach.LiveStatsId, out coaches) ? coaches : Array.Empty<FoulNotationModel>(),
                ruleset,
                ruleset.Report.Configuration.Scoresheet.Fouls.CoachRegularFoulsCount);
            ProcessTeamMember(model.AwayTeam.AssistantCoach,
                team2Coaches.TryGetValue(model.AwayTeam.AssistantCoach.LiveStatsId, out coaches) ? coaches : Array.Empty<FoulNotationModel>(),
                ruleset,
                ruleset.Report.Configuration.Scoresheet.Fouls.CoachRegularFoulsCount);
        }
        
        private static void ProcessTeam(Team team, Dictionary<long, FoulNotationModel[]> fouls, IGameRuleset ruleset)
        {
            foreach (var player in team.Players)
            {
                // A player with no recorded foul is padded here directly, since there is no foul
                // array to hand to ProcessTeamMember.
                if (!fouls.TryGetValue(player.LiveStatsId, out var individualFouls))
                {
                    FillInEmptyBoxesIfNeeded(player.Fouls, ruleset.Report.Configuration.Scoresheet.Fouls.PlayerRegularFoulsCount, ruleset);
                    continue;
                }

                ProcessTeamMember(player, individualFouls, ruleset, ruleset.Report.Configuration.Scoresheet.Fouls.PlayerRegularFoulsCount);
            }
        }

        /// <summary>
        /// Boxes follow the order of the foul array, and padding is added after them, so empty
        /// boxes always sit at the end of the row.
        /// </summary>
        private static void ProcessTeamMember(TeamMember teamMember, FoulNotationModel[] fouls, IGameRuleset ruleset, int regularFoulsCount)
        {
            foreach (var foul in fouls)
            {
                var period = new Period(foul.Period.Number, foul.Period.IsOvertime);
                var ink = period.GetForegroundColor(ruleset.Report.Configuration.Scoresheet);

                teamMember.Fouls.Add(new FoulBox(period, foul.Type, foul.FreeThrowsCount) { ForegroundColor = ink });
            }

            FillInEmptyBoxesIfNeeded(teamMember.Fouls, regularFoulsCount, ruleset);
        }
        
        private static void FillInEmptyBoxesIfNeeded(List<FoulBox> playerFouls, int minimalBoxCount, IGameRuleset ruleset)
        {
            // The list only grows. With minimalBoxCount 5 and 3 boxes it adds 2; with 6 boxes the
            // negative difference is clamped to 0 and nothing is added.
            var missingBoxCount = Math.Max(minimalBoxCount - playerFouls.Count, 0);
            for (var i = 0; i < missingBoxCount; i++)
            {
                // Padding boxes have no period, so the half tests treat them as empty.
                playerFouls.Add(new FoulBox { CrossStrokeColor = ruleset.Report.Configuration.Scoresheet.ReportInk.FourthPeriodInk });
            }
        }

        public static void CrossOutUnusedBoxes(ScoresheetModel model, ScoresheetConfiguration configuration, GameValue gameValue)
        {
            void FinishTeamFouls(Team team)
            {
                foreach (var teamPlayer in team.Players)
                {
                    teamPlayer.Fouls.Complete();
                }

                team.HeadCoach.Fouls.Complete();
                team.AssistantCoach.Fouls.Complete();
            }
            
            // Half-time markings are placed as soon as the last ended period is at or after the
            // last first-half regulation period, even while the game is still running.
            var lastPeriodInFirstHalf = new Period(configuration.Fouls.LastRegulationPeriodNumberInFirstHalf, false);
            var lastEndedPeriod = gameValue.GameState.LastEndedPeriod;
            if (lastEndedPeriod != null && lastEndedPeriod.IsExactOrAfter(lastPeriodInFirstHalf))
            {
                PlacePeriodInformationMarkings(model.HomeTeam, lastPeriodInFirstHalf, model.Configuration);
                PlacePeriodInformationMarkings(model.AwayTeam, lastPeriodInFirstHalf, model.Configuration);
            }
            
            if (gameValue.GameState.MatchInfo.IsFinished)
            {
                FinishTeamFouls(model.HomeTeam);
                FinishTeamFouls(model.AwayTeam);
            }
        }

        /// <summary>
        /// Players and coaches are marked as separate sequences, so the stepped line never joins
        /// the last player row to the head coach row. The regular counts here come from
        /// model.Configuration.Teams, not from the ruleset values used for padding.
        /// </summary>
        private static void PlacePeriodInformationMarkings(Team team, Period lastPeriodInFirstHalf, Models.Configuration.Configuration configuration)
        {
            var teamMembers = team.Players;
            PlacePersonsPeriodInformationMarkings(teamMembers, lastPeriodInFirstHalf, configuration.Teams.PlayerRegularFoulsCount);
            if (team.AssistantCoach.Exists())
            {
                PlacePersonsPeriodInformationMarkings([team.HeadCoach, team.AssistantCoach], lastPeriodInFirstHalf, configuration.Teams.CoachRegularFoulsCount);
            }
            else
            {
                PlacePersonsPeriodInformationMarkings([team.HeadCoach], lastPeriodInFirstHalf, configuration.Teams.CoachRegularFoulsCount);
            }
        }

        /// <summary>
        /// For each member in order, finds lastFoul, the index of the box carrying the vertical
        /// half-time mark, and joins it to the previous member's mark with Top borders. Every
        /// member must hold at least regularFoulsCount boxes, because Fouls[i] is read for each
        /// index below that count.
        /// </summary>
        private static void PlacePersonsPeriodInformationMarkings(TeamMember[] members, Period lastPeriodInFirstHalf, int regularFoulsCount)
        {
            TeamMember previousPerson = null;
            int? previousPersonLastFoul = null;
            foreach (var teamMember in members)
            {
                int? lastFoul = null;
                for (var i = 0; i < regularFoulsCount; i++)
                {
                    if (i == 0 && (IsInSecondHalf(teamMember.Fouls[i], lastPeriodInFirstHalf) || !teamMember.Fouls[i].IsCommitted))
                    {
                        // the first foul is in second half, or the person has not committed any fouls,
                        // should be border cell
                        teamMember.Fouls[i].HalfTimeBorder = BorderLocation.Left;
                        lastFoul = i;
                        continue;
                    }
                    
                    if (i < regularFoulsCount - 1)
                    {
                        // Example with last first-half period 2 and a row Q1, Q2, empty, empty,
                        // empty. Pair 0–1 is the same half. Pair 1–2 mixes a foul with an empty
                        // box while lastFoul is still null, so box 1 gets Right and lastFoul
                        // becomes 1. The later empty pairs count as the same half.
                        var areInSameHalf = AreInSameHalf(teamMember.Fouls[i], teamMember.Fouls[i + 1], lastPeriodInFirstHalf, lastFoul.HasValue);
                        if (!areInSameHalf)
                        {
                            teamMember.Fouls[i].HalfTimeBorder = BorderLocation.Right;
                            lastFoul = i;
                        }
                    }
                    else if (i == regularFoulsCount - 1)
                    {
                        // A row whose regular boxes all hold first-half fouls has no differing
                        // pair, so its mark lands here on the last box.
                        if (IsInFirstHalf(teamMember.Fouls[i], lastPeriodInFirstHalf))
                        {
                            teamMember.Fouls[i].HalfTimeBorder = BorderLocation.Right;
                            lastFoul = i;
                        }
                    }
                }

                // if we would apply Top border for teamMember, and previousPerson already has left border applied, we should not apply horizontal
                // border for teamMember
                var personIsInSecondHalfAlready = teamMember.Fouls.Count > 0 && teamMember.Fouls[0].HalfTimeBorder.HasFlag(BorderLocation.Left) &&
                                        previousPerson != null && previousPerson.Fouls.Count > 0 && previousPerson.Fouls[0].HalfTimeBorder.HasFlag(BorderLocation.Left);
                // Two consecutive members are joined only when both have a mark, and not when both
                // rows start with a Left mark in the same column.
                if (previousPerson != null && lastFoul != null && previousPersonLastFoul != null && !personIsInSecondHalfAlready)
                {
                    int startIndex = 0;
                    // startIndex is the first column of the horizontal segment on this member's
                    // row. For example, previous Right at 1 and this one Right at 3 puts Top on
                    // boxes 2 and 3. A previous Left mark at 0 with this Right at 2 starts the
                    // segment at 0, since Left lies on the box's own left edge.
                    if (lastFoul > previousPersonLastFoul)
                    {
                        // teamMember has more fouls than previousPerson
                        if (previousPerson.Fouls[previousPersonLastFoul.Value].HalfTimeBorder.HasFlag(BorderLocation.Left))
                        {
                            startIndex = previousPersonLastFoul.Value;
                        }
                        else
                        {
                            startIndex = previousPersonLastFoul.Value + 1;
                        }
                    }
                    else
                    {
                        // For example, previous Right at 3 and this one Right at 1, neither Left,
                        // puts Top on boxes 2 and 3.
                        if (teamMember.Fouls[lastFoul.Value].HalfTimeBorder.HasFlag(BorderLocation.Left) || previousPerson.Fouls[previousPersonLastFoul.Value].HalfTimeBorder.HasFlag(BorderLocation.Left))
                        {
                            startIndex = lastFoul.Value;
                        }
                        else
                        {
                            startIndex = lastFoul.Value + 1;
                        }
                    }
                    
                    // border location is important for the mark that indicates horizontal line
                    var maxFoul = Math.Max(lastFoul ?? -1, previousPersonLastFoul ?? -1);
                    for (var i = startIndex; i <= maxFoul; i++)
                    {
                        teamMember.Fouls[i].HalfTimeBorder |= BorderLocation.Top;
                    }
                }
                
                // These carry over even when lastFoul is null, and a null here stops the next
                // member from being joined.
                previousPerson = teamMember;
                previousPersonLastFoul = lastFoul;
            }
        }
        
        /// <summary>
        /// Two empty boxes always count as the same half, and two fouls match when both lie on the
        /// same side of lastPeriodInFirstHalf. A foul next to an empty box counts as the same half
        /// only after this row already has a mark, so the first foul-to-empty change places the
        /// mark.
        /// </summary>
        private static bool AreInSameHalf(FoulBox first, FoulBox second, Period lastPeriodInFirstHalf, bool considerEmptyBoxSameHalf)
        {
            if (!first.IsCommitted && !second.IsCommitted)
            {
                return true;
            }
            
            if (first.IsCommitted && second.IsCommitted)
            {
                return IsInFirstHalf(first, lastPeriodInFirstHalf) && IsInFirstHalf(second, lastPeriodInFirstHalf) ||
                       IsInSecondHalf(first, lastPeriodInFirstHalf) && IsInSecondHalf(second, lastPeriodInFirstHalf);
            }

            // one of the box is empty, the empty box should take position based on other marked box
            return considerEmptyBoxSameHalf;
        }

        private static bool IsInFirstHalf(FoulBox foul, Period lastPeriodInFirstHalf)
        {
            // An empty box has no period, so both IsInFirstHalf and IsInSecondHalf return false
            // for it.
            if (foul.Period == null)
            {
                return false;
            }

            return foul.Period.IsExactOrBefore(lastPeriodInFirstHalf);
        }
        
        private static bool IsInSecondHalf(FoulBox foul, Period lastPeriodInFirstHalf)
        {
            if (foul.Period == null)
            {
                return false;
            }

            return foul.Period.IsAfter(lastPeriodInFirstHalf);
        }
    }
}
