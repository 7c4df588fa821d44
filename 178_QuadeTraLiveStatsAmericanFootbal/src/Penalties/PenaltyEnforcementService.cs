/*
 * Turns a play's penalties into yard lines and yard totals under a league ruleset. Each public
 * method builds a new PenaltyEnforcementContext from the play, the penalties action and the
 * ruleset's penalty and field rules, then passes it to the injected spot resolver or enforcement
 * strategy. GetPlayEndSpot uses both: the resolver picks the enforcement spot, the accepted
 * penalties are applied one after another from that spot, and the per-team yard totals are added
 * to the spot to give where the play ends.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties
{
    public class PenaltyEnforcementService : IPenaltyEnforcementService
    {
        private readonly IEnforcementSpotResolver _enforcementSpotResolver;
        private readonly IPenaltyEnforcementStrategy _penaltyEnforcementStrategy;

        public PenaltyEnforcementService(IEnforcementSpotResolver enforcementSpotResolver, IPenaltyEnforcementStrategy penaltyEnforcementStrategy)
        {
            _enforcementSpotResolver = enforcementSpotResolver;
            _penaltyEnforcementStrategy = penaltyEnforcementStrategy;
        }

        public YardLine GetPlayEndSpot(Play play, GameAction[] playActions, PenaltiesAction penaltiesAction, YardLine deadBallYardLine, ILeagueRuleset ruleset)
        {
            var penaltyRules = ruleset.GameAction.Penalty;
            var fieldRules = ruleset.Field;
            var enforcementContext = new PenaltyEnforcementContext(play, penaltiesAction, penaltyRules, fieldRules) { PlayActions = playActions,
                DeadBallSpot = deadBallYardLine };

            // If the resolver returns null, the method returns null and no penalty yards are
            // applied.
            var enforcementYardLine = _enforcementSpotResolver.GetEnforcementYardLine(enforcementContext);
            if (enforcementYardLine == null)
                return null;

            // The loop in ApplyPenalties moves only a local copy of the spot, so the totals are
            // added here to the original spot. For example, with TeamOne totals of 15 and TeamTwo
            // totals of 5, the spot moves by a 15-yard difference tied to TeamOne and then by a
            // 5-yard difference tied to TeamTwo, each step going through the field rules.
            var teamPenaltyYards = ApplyPenalties(enforcementYardLine, enforcementContext);
            return enforcementYardLine.AddYards(new YardDifference(teamPenaltyYards.TeamOne, TeamId.TeamOne), fieldRules).AddYards(new YardDifference(teamPenaltyYards.TeamTwo, TeamId.TeamTwo), fieldRules);
        }

        /// <summary>
        /// Only resolves the spot. Unlike GetPlayEndSpot, it sets no PlayActions and takes the
        /// dead-ball spot from the penalties action itself.
        /// </summary>
        public YardLine GetEnforcementLine(Play play, PenaltiesAction penaltiesAction, ILeagueRuleset ruleset)
        {
            var penaltyRules = ruleset.GameAction.Penalty;
            var fieldRules = ruleset.Field;
            var enforcementContext = new PenaltyEnforcementContext(play, penaltiesAction, penaltyRules, fieldRules)
            {
                DeadBallSpot = penaltiesAction.DeadBallSpot
            };

            return _enforcementSpotResolver.GetEnforcementYardLine(enforcementContext);
        }

        /// <summary>
        /// Uses the same context shape as GetEnforcementLine plus the play actions; the answer for
        /// this one penalty comes entirely from the strategy.
        /// </summary>
        public bool IsAutoFirstDown(Play play, GameAction[] playActions, Penalty penalty, PenaltiesAction penaltiesAction, ILeagueRuleset ruleset)
        {
            var penaltyRules = ruleset.GameAction.Penalty;
            var fieldRules = ruleset.Field;
            var enforcementContext = new PenaltyEnforcementContext(play, penaltiesAction, penaltyRules, fieldRules)
            {
                PlayActions = playActions,
                DeadBallSpot = penaltiesAction.DeadBallSpot
            };

            return _penaltyEnforcementStrategy.IsAutoFirstDown(penalty, enforcementContext);
        }

        /// <summary>
        /// Builds the same context as IsAutoFirstDown and asks the strategy whether this penalty
        /// costs a down.
        /// </summary>
        public bool IsLossOfADown(Play play, GameAction[] playActions, Penalty penalty, PenaltiesAction penaltiesAction, ILeagueRuleset ruleset)
        {
            var penaltyRules = ruleset.GameAction.Penalty;
            var fieldRules = ruleset.Field;
            var enforcementContext = new PenaltyEnforcementContext(play, penaltiesAction, penaltyRules, fieldRules)
            {
                PlayActions = playActions,
                DeadBallSpot = penaltiesAction.DeadBallSpot
            };

            return _penaltyEnforcementStrategy.IsLossOfADown(penalty, enforcementContext);
        }
             
        /// <summary>
        /// Additional penalties are measured from the given ending line, and the context leaves
        /// PlayActions and DeadBallSpot at their defaults.
        /// </summary>
        public TeamPenaltyYards GetAdditionalPenaltyYards(Play play, PenaltiesAction penaltiesAction, YardLine endingYardLine, ILeagueRuleset ruleset)
        {
            var penaltyRules = ruleset.GameAction.Penalty;
            var fieldRules = ruleset.Field;
            return ApplyAdditionalPenalties(endingYardLine, new PenaltyEnforcementContext(play, penaltiesAction, penaltyRules, fieldRules));
        }

        private TeamPenaltyYards ApplyPenalties(YardLine enforcementYardLine, PenaltyEnforcementContext enforcementContext)
        {
            var penaltiesAction = enforcementContext.PenaltiesAction;
            // While the penalties entry is incomplete, the totals are empty, so GetPlayEndSpot
            // returns the resolved spot unchanged.
            if (!penaltiesAction.IsEntryComplete())
                return new TeamPenaltyYards();

            var penalties = penaltiesAction.GetAcceptedPenalties();
            return ApplyPenalties(enforcementYardLine, penalties, enforcementContext);
        }

        private TeamPenaltyYards ApplyAdditionalPenalties(YardLine enforcementYardLine, PenaltyEnforcementContext enforcementContext)
        {
            var penalties = enforcementContext.PenaltiesAction.GetAdditionalPenalties();
            return ApplyPenalties(enforcementYardLine, penalties, enforcementContext);
        }

        /// <summary>
        /// Each strategy call receives the spot as already moved by the earlier penalties in the
        /// sequence, so each penalty is measured from where the previous one left the ball.
        /// </summary>
        private TeamPenaltyYards ApplyPenalties(YardLine enforcementYardLine, IEnumerable<Penalty> penalties, PenaltyEnforcementContext enforcementContext)
        {
            var teamPenaltyYards = new TeamPenaltyYards();
            foreach (var penalty in penalties)
            {
                var yardDifference = _penaltyEnforcementStrategy.GetPenaltyYardDifference(penalty, enforcementYardLine, enforcementContext);
                enforcementYardLine = enforcementYardLine.AddYards(yardDifference, enforcementContext.FieldRules);

                // The totals keep the yards with the difference's TowardEndZone value. The moved
                // spot is dropped when the loop ends.
                teamPenaltyYards.AddYards(yardDifference.Yards, yardDifference.TowardEndZone);
            }
            return teamPenaltyYards;
        }
    }
}
