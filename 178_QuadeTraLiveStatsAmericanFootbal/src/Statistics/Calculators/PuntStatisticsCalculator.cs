using System;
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
    class PuntStatisticsCalculator
    {
        private readonly IPlayEndService _playEndService;

        public PuntStatisticsCalculator(IPlayEndService playEndService)
        {
            _playEndService = playEndService;
        }

        /// <summary>
        /// Only the last action that ends this team's play decides the result. A touchdown, or a
        /// play that has not ended, is never inside the twenty.
        /// </summary>
        private bool IsInsideTwenty(GameAction[] playActions, TeamId playTeamId,
            FieldRules fieldRules)
        {
            IPlayEndingAction playEndAction = playActions.OfType<IPlayEndingAction>()
                .LastOrDefault(x => x.EndsPlay(playTeamId));

            if (playEndAction is null || playEndAction is TouchdownAction)
            {
                return false;
            }

            var kickAt = new YardLine();

            // For a penalty the spot depends on the enforcement type. Any other enforcement type
            // leaves the default yard line in place.
            if (playEndAction is PenaltiesAction penalties)
            {
                if (penalties.EnforcementSpot != null)
                {
                    switch (penalties.EnforcementSpot.Value)
                    {
                        case PenaltyEnforcementSpot.Succeeding:
                            kickAt = penalties.SucceedingSpot;
                            break;
                        case PenaltyEnforcementSpot.DeadBall:
                            kickAt = penalties.DeadBallSpot;
                            break;
                        case PenaltyEnforcementSpot.Previous:
                            kickAt = penalties.SpottedAt;
                            break;
                    }
                }
            }

            // Any action that carries a yard line overrides the penalty spot chosen above; a
            // safety is placed in its end zone instead.
            if (playEndAction.Type != ActionType.Safety && playEndAction is IActionWithYardLine yardLineAction)
            {
                kickAt = yardLineAction.YardLine;
            }

            if (playEndAction is SafetyAction safeyAction)
            {
                kickAt = new YardLine(safeyAction.EndZone);
            }

            // The zone spans the opponent's goal line through their 19, measured in the kicking
            // team's direction.
            var twentyYardLineEnd = new YardLine(playTeamId.GetOppositeTeam());
            var twentyYardLineStart = new YardLine(playTeamId.GetOppositeTeam(), 19);

            return kickAt != null && kickAt.IsBetween(twentyYardLineEnd, twentyYardLineStart, playTeamId, fieldRules);
        }
    }
}
