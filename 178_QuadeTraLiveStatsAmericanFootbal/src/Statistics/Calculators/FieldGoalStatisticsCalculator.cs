/*
 * Builds field goal statistics for a play that is not a try by scanning its actions in order. A
 * snap records the holder's yard line, and penalties actions are passed over. The first field goal
 * action that has a result produces the statistics. A field goal without a result, or any other
 * action, ends the scan with null.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    internal class FieldGoalStatisticsCalculator
    {
        public FieldGoalStatistics Calculate(Play play, GameAction[] playActions, FieldRules fieldRules)
        {
            if (play.PlayType == PlayType.Try)
            {
                return null;
            }

            // Stays null until a snap is seen, and is not reset by later snaps beyond overwriting
            // it.
            FieldGoalStatistics fieldGoalStatistics = null;
            YardLine snapOrHolderYardLine = null;
            foreach (var playAction in playActions)
            {
                // Penalties actions are skipped. Any other action that is neither a SnapAction nor
                // a FieldGoalAction stops the search.
                if (!playAction.Type.In(ActionType.Penalties))
                {
                    if (playAction is SnapAction snapAction)
                    {
                        snapOrHolderYardLine = snapAction.HolderPosition;
                    }
                    else if (playAction is FieldGoalAction fieldGoalAction)
                    {
                        // An unresolved field goal yields no statistics.
                        if (fieldGoalAction.Result == null)
                        {
                            break;
                        }

                        var endOfPlay = new YardLine(play.TeamId.GetOppositeTeam(), 0);

                        var ballPlacementYards = snapOrHolderYardLine.GetDistanceOrDefault(endOfPlay, play.TeamId, fieldRules);
                        var kickDistance = 0;
                        // Kick distance is the placement distance plus 10, so a hold 27 yards out
                        // gives 37; a placement of 0 or less leaves it at 0.
                        if (ballPlacementYards > 0)
                        {
                            kickDistance = ballPlacementYards + 10;
                        }

                        fieldGoalStatistics = new FieldGoalStatistics(play.TeamId, fieldGoalAction.PlayerOrTeam)
                        {
                            PlayId = play.Id,
                            Result = fieldGoalAction.Result.Value,
                            KickDistance = kickDistance,
                            PlayType = play.PlayType
                        };
                        break;
                    }
                    else
                    {
                        // Any action other than a snap, penalties or field goal stops the scan, so
                        // null is returned.
                        break;
                    }
                }
            }

            return fieldGoalStatistics;
        }
    }
}
