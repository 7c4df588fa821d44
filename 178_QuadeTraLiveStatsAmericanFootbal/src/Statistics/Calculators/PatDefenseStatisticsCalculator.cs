/*
 * Records defensive scoring chances on a try by walking the actions in order. Offensive actions
 * set the attempt type and close any open defensive record as Blocked. A defensive return opens a
 * record, and a defensive touchdown marks the open record, or a new one, as Good and closes it.
 * The attempt type and the interception flag pick the defense type.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    public class PatDefenseStatisticsCalculator
    {
        public PatDefenseStatistics[] Calculate(Play play, GameAction[] playActions, FieldRules fieldRules)
        {
            // Non-try plays return null, not an empty array.
            if (play.PlayType != Domain.Shared.PlayType.Try)
            {
                return null;
            }

            var statistics = new List<PatDefenseStatistics>();
            // Defaults to Rush, so a defensive return before any offensive action is typed as a
            // fumble return.
            var patType = PatType.Rush;
            var patPassIntercepted = false;
            PatDefenseStatistics pat = null;
            YardLine returnEndYardLine = null;
            TeamId defensiveTeam = play.TeamId.GetOppositeTeam();
            foreach (var action in playActions)
            {
                // Actions with no team, or a null team, neither open nor close a record.
                if (!(action is IActionWithTeam withTeam))
                {
                    continue;
                }

                var actionTeamId = withTeam.GetTeam();
                if (!actionTeamId.HasValue)
                {
                    continue;
                }

                // Action by the team attempting the PAT
                if (actionTeamId == play.TeamId)
                {
                    // A pending defensive return is closed as blocked
                    if (pat != null)
                    {
                        // The close happens before the switch, so any offensive action with a team
                        // ends the pending return, even one the switch then skips.
                        pat.PatResult = PatResult.Blocked;
                        AddAndReset(ref pat, statistics);
                    }

                    switch (action)
                    {
                        case FieldGoalAction _:
                            patType = PatType.Kick;
                            break;

                        case PassAction passAction:
                            patPassIntercepted = passAction.Result == PassResult.Intercepted;
                            patType = PatType.Pass;
                            break;

                        // An offensive return or rush after a pass clears the interception flag.
                        case ReturnAction _:
                        case RushAction _:
                            patType = PatType.Rush;
                            patPassIntercepted = false;
                            break;

                        default:
                            continue;
                    }
                }
                // Action by the defending team
                else if (action is ReturnAction returnAction)
                {
                    // Kept as the start spot for ScoringYards in case a touchdown follows.
                    returnEndYardLine = returnAction.YardLine;
                    // A defensive return starts as Blocked and becomes Good only if a
                    // touchdown follows.
                    pat = new PatDefenseStatistics(defensiveTeam, returnAction.PlayerOrTeam)
                    {
                        PatDefenseType = GetPatDefenseType(patType, patPassIntercepted),
                        PatResult = PatResult.Blocked,
                    };
                }
                else if (action is TouchdownAction)
                {
                    if (pat == null)
                    {
                        // A touchdown with no open return is credited to the defending team with
                        // no player.
                        pat = new PatDefenseStatistics(defensiveTeam, null)
                        {
                            PatDefenseType = GetPatDefenseType(patType, patPassIntercepted),
                        };
                    }
                    pat.PatResult = PatResult.Good;

                    // Scoring yards are only known when a return was recorded
                    if (returnEndYardLine != null)
                    {
                        // The offense's zero line is the goal the defense scores at; yards run
                        // from the return's spot to it in the defense's direction.
                        var endYardLine = new YardLine(play.TeamId, 0);
                        pat.ScoringYards = endYardLine.GetYardDistance(returnEndYardLine, defensiveTeam,
                            fieldRules);
                    }

                    // Clearing pat here keeps the final AddAndReset from adding the record twice.
                    AddAndReset(ref pat, statistics);
                }
            }

            // A return still open when the actions run out is kept with its Blocked result.
            AddAndReset(ref pat, statistics);
            return statistics.ToArray();
        }

        private void AddAndReset(ref PatDefenseStatistics pat, ICollection<PatDefenseStatistics> collection)
        {
            if (pat == null)
            {
                return;
            }

            collection.Add(pat);
            pat = null;
        }

        /// <summary>
        /// A kick maps to a blocked kick return and an intercepted pass to an interception return;
        /// a rush or a pass not intercepted maps to a fumble return.
        /// </summary>
        private static PatDefenseType GetPatDefenseType(PatType offensePatType, bool passIntercepted) =>
            offensePatType switch
            {
                PatType.Kick => PatDefenseType.BlockedKickReturn,
                PatType.Pass when passIntercepted => PatDefenseType.InterceptionReturn,
                _ => PatDefenseType.FumbleReturn,
            };
    }
}
