/*
 * Derives the down statistics of one completed snap: whether it counted as a down attempt and
 * whether, and how, it earned a first down. Calculate reads the play, its action log, the plays of
 * the down series, and the field and league rules. It narrows the last PenaltiesAction to its
 * accepted penalties and asks IPenaltyEnforcementService whether a penalty costs a down or grants
 * an automatic first down. The private helpers check whether the next play can be a first down for
 * the same team, find the play's own end line, and fill the rush, pass and conversion flags.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    public class DownStatisticsCalculator
    {
        /// <summary>
        /// Offense fouls that, when possession then passes to the other team, make Calculate return
        /// statistics crediting that team with a first down by penalty.
        /// </summary>
        private static readonly PenaltyReason[] DefenseFirstDownGrantingPenalties = new []
        {
            PenaltyReason.OffensiveHolding,
            PenaltyReason.UnnecessaryRoughness,
            PenaltyReason.RoughingThePasser,
            PenaltyReason.PersonalFoul,
            PenaltyReason.FaceMask
        };
        /// <summary>
        /// Judges single penalties for loss of a down and for automatic first downs; used by
        /// Calculate and HasAutoFirstDownPenaltyForDefense.
        /// </summary>
        private readonly IPenaltyEnforcementService _penaltyEnforcementService;

        public DownStatisticsCalculator(IPenaltyEnforcementService penaltyEnforcementService)
        {
            _penaltyEnforcementService = penaltyEnforcementService;
        }

        public DownStatistics Calculate(Play play, GameAction[] playActions, Play[] downSeries, FieldRules fieldRules, ILeagueRuleset leagueRuleset)
        {
            // Statistics belong to this play's offense; only the possession-change branch below
            // returns an instance for another team.
            var downStatistics = new DownStatistics(play.TeamId);

            // Non-snap plays and plays that are not completed get empty statistics with no down
            // attempt.
            if(play.PlayType != PlayType.Snap 
                || play.Status != PlayStatus.Completed)
            {
                return downStatistics;
            }

            // Only the last penalties action counts; penalties stays null when there is none, so
            // later checks fall back to false through ?? false.
            var penaltiesAction = playActions.OfType<PenaltiesAction>().LastOrDefault();
            var penalties = penaltiesAction?.Penalties.Where(x=> x.Decision == PenaltyDecision.Accepted).ToArray();

            // A down attempt is recorded when a run or pass happened, or when an accepted penalty
            // causes loss of a down even without one.
            if (playActions.Any(x => x.Type.In(ActionType.Rush, ActionType.Pass)) || (penalties?.Any(penalty=> _penaltyEnforcementService.IsLossOfADown(play, playActions, penalty, penaltiesAction, leagueRuleset))  ?? false))
            {
                downStatistics.DownAttempt = play.DownNumber;
            }

            // No first-down flags are set in this branch, but the down attempt may be undone, and
            // a possession change may hand a penalty first down to the other team.
            if (!IsFirstDownPossible(play))
            {
                if(!play.PossessionLoss && (penalties?.Any(y => y.TeamId == play.TeamId && y.Reason != PenaltyReason.Targeting) ?? false))
                { 
                    // An offense foul other than targeting, enforced from another spot at or
                    // beyond the line of scrimmage, cancels the down attempt, but only if the
                    // offense kept the ball.
                    if (penaltiesAction?.EnforcementSpot == PenaltyEnforcementSpot.OtherSpot && penaltiesAction.SpottedAt != null && penaltiesAction.SpottedAt.IsGreaterOrEqual(play.LineOfScrimmage, play.TeamId, fieldRules))
                        downStatistics.DownAttempt = null;
                }
                // Possession changes and the offense committed one of the listed fouls: the result
                // belongs to the next team, and the offense's down attempt is dropped.
                if (play.TeamId != play.NextPlayDefinition.TeamId && (penalties?.Any(x=> x.TeamId == play.TeamId &&  (x.Reason.HasValue && DefenseFirstDownGrantingPenalties.Contains(x.Reason.Value)))?? false))
                {
                    return new DownStatistics(play.NextPlayDefinition.TeamId)
                    {
                        FirstDownByPenalty = true,
                        DownAttempt = DownNumber.First
                    };
                }

                return downStatistics;
            }

            // The series length decides whether rush and pass first downs are credited; see
            // UpdateNonPenaltyFirstDownStatistics.
            var downSeriesDistanceToEndLine = GetDownSeriesDistanceToEndLine(downSeries, play.TeamId, fieldRules);
            var endLineWithoutPenalty = GetPlayEndLineWithoutPenalty(playActions, play.TeamId);

            // No accepted defensive penalty: the conversion is judged by comparing the next play's
            // PreviousEnd, held in the local named firstDownLine, with this play's FirstDownLine.
            if (penalties == null || !penalties.Any(y=> y.TeamId == play.TeamId.GetOppositeTeam()))
            {
                var firstDownLine = play.NextPlayDefinition.PreviousEnd;
                if (FirstDownConvertedWithoutPenalty(playActions, play.FirstDownLine, firstDownLine, downStatistics, fieldRules))
                {
                    UpdateNonPenaltyFirstDownStatistics(playActions, downStatistics, downSeriesDistanceToEndLine);
                }

                return downStatistics;
            }

            // For succeeding-spot or other-spot enforcement, the play's own end line decides whether the gain
            // already reached the line to gain. In that case the run or pass is credited as well,
            // and the penalty flag is set only for an automatic first down or a pre-snap foul.
            if (penaltiesAction.EnforcementSpot.In(PenaltyEnforcementSpot.SucceedingSpot, PenaltyEnforcementSpot.OtherSpot))
            {
                if (endLineWithoutPenalty != null && endLineWithoutPenalty.IsGreaterOrEqual(play.FirstDownLine,
                        play.TeamId, fieldRules))
                {
                    UpdateNonPenaltyFirstDownStatistics(playActions, downStatistics, downSeriesDistanceToEndLine);
                    downStatistics.FirstDownByPenalty = IsFirstDownByPenalty(play, penaltiesAction, playActions, leagueRuleset);
                }
                else
                {
                    // The gain fell short of the line, or no end line was found, so the first down
                    // is attributed to the penalty alone, with no rush, pass or conversion credit.
                    downStatistics.FirstDownByPenalty = true;
                }

                return downStatistics;
            }

            // For other enforcement spots the flag is also set when the penalty moved the line to
            // gain, so the next play's first down line differs from this one's. Rush, pass and
            // conversion flags stay unset.
            downStatistics.FirstDownByPenalty =
                IsFirstDownByPenalty(play, penaltiesAction, playActions, leagueRuleset) ||
                play.NextPlayDefinition.FirstDownLine != play.FirstDownLine;
            return downStatistics;
        }

        /// <summary>
        /// Returns true only if the next play is not a repeat at the same line to gain, is not a
        /// snap on a later down, and stays with the same team. Example: a next play that is a
        /// second-down snap gives false.
        /// </summary>
        private static bool IsFirstDownPossible(Play play)
        {
            if (play.FirstDownLine == play.NextPlayDefinition.FirstDownLine && play.NextPlayDefinition.IsRepeated)
            {
                return false;
            }

            if (play.NextPlayDefinition.PlayType == PlayType.Snap && play.NextPlayDefinition.DownNumber != DownNumber.First)
            {
                return false;
            }

            return play.TeamId == play.NextPlayDefinition.TeamId;
        }

        private bool FirstDownConvertedWithoutPenalty(IEnumerable<GameAction> playActions, YardLine firstDownLine, YardLine endLineWithoutPenalty,
            DownStatistics downStatistics, FieldRules fieldRules)
        {
            // A safety counts as converted whatever the yardage; otherwise the end line must be at
            // or past the line to gain in the offense's direction.
            return playActions.Any(x => x.Type == ActionType.Safety)
                   || (endLineWithoutPenalty != null && endLineWithoutPenalty.IsGreaterOrEqual(firstDownLine, downStatistics.TeamId, fieldRules))
                ;
        }
        private bool IsFirstDownByPenalty(Play play, PenaltiesAction penalty, GameAction[] playActions, ILeagueRuleset leagueRuleset)
        {
            // True for an automatic-first-down penalty on the defense, or when the penalties
            // action is marked as pre-snap.
            return HasAutoFirstDownPenaltyForDefense(play, playActions, penalty, leagueRuleset) || penalty.IsPreSnapPenalty;
        }

        /// <summary>
        /// Returns 0 when the series is null or empty, or its first play has no line of scrimmage;
        /// otherwise measures from that first line of scrimmage with YardsToEndZone for the
        /// defending team.
        /// </summary>
        private int GetDownSeriesDistanceToEndLine(Play[] downSeries, TeamId offenseTeamId, FieldRules fieldRules)
        {
            if (downSeries == null)
            {
                return 0;
            }

            var lineOfScrimmageAtBeginningOfDownSeries = downSeries.FirstOrDefault()?.LineOfScrimmage;

            if (lineOfScrimmageAtBeginningOfDownSeries == null)
            {
                return 0;
            }

            return lineOfScrimmageAtBeginningOfDownSeries.YardsToEndZone(offenseTeamId.GetOppositeTeam(), fieldRules);
        }

        private bool HasAutoFirstDownPenaltyForDefense(Play play, GameAction[] playActions, PenaltiesAction penaltiesAction, ILeagueRuleset leagueRuleset)
        {
            if (penaltiesAction == null)
            {
                return false;
            }

            // Rechecks acceptance itself, because it receives the whole action rather than the
            // filtered array.
            return penaltiesAction.Penalties.Any(penalty =>
                penalty.Decision == PenaltyDecision.Accepted &&
                penalty.TeamId == play.TeamId.GetOppositeTeam() &&
                _penaltyEnforcementService.IsAutoFirstDown(play, playActions, penalty, penaltiesAction, leagueRuleset));
        }

        private static YardLine GetPlayEndLineWithoutPenalty(GameAction[] playActions, TeamId offenseTeamId)
        {
            // Takes the last non-review action that ends the play for the offense; gives null if
            // there is none or if it carries no yard line.
            return (playActions.LastOrDefault(x => x.Type != ActionType.Review 
                                                   && x is IPlayEndingAction action 
                                                   && action.EndsPlay(offenseTeamId)) as IActionWithYardLine)?.YardLine;
        }

        private static void UpdateNonPenaltyFirstDownStatistics(GameAction[] playActions, DownStatistics downStatistics, int downSeriesDistanceToEndLine)
        {
            var passingAttempt = playActions.Any(x => x.Type == ActionType.Pass);
            var rushingAttempt = playActions.Any(x => x.Type == ActionType.Rush);
           
            // Rush and pass first downs are credited only when the series began at least 10 yards
            // out; a series starting 8 yards out gives 8, so only ConversionMade can be set. Both
            // flags can be true when the play had a run and a pass.
            if (downSeriesDistanceToEndLine >= 10)
            {
                downStatistics.FirstDownByRush = rushingAttempt;
                downStatistics.FirstDownByPass = passingAttempt;
            }
            if (passingAttempt || rushingAttempt)
            {
                downStatistics.ConversionMade = true;
            }
        }
    }
}
