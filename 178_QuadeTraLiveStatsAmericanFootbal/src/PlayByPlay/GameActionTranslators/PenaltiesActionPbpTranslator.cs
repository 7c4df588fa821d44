/*
 * Produces one line that starts with PENALTY. For each penalty that has both a team and a reason,
 * it appends the team's report short code, the ruleset's title for the reason and a suffix chosen
 * by the decision. Accepted penalties add the offending player in parentheses when known, while
 * declined and offsetting ones add that word. A decision outside these three adds nothing, and
 * with no usable penalty the message is just PENALTY.
 */
using System.Linq;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using ActionLogs.Actions;
    using PlayByPlayMessageUtilities;
    using Services;
    using Domain.Shared.Penalties;
    using Domain.Shared.Extension;

    public class PenaltiesActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;
        private readonly ILeagueRulesetService _leagueRulesetService;

        public PenaltiesActionPbpTranslator(IPlayByPlayMessageUtilities utilities, ILeagueRulesetService leagueRulesetService)
        {
            _utilities = utilities;
            _leagueRulesetService = leagueRulesetService;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is PenaltiesAction penaltiesAction))
            {
                return PlayMessage.Empty;
            }

            var penaltiesMessage = "PENALTY";

            foreach (var penalty in penaltiesAction.Penalties.Where(x => x.TeamId.HasValue))
            {
                if (!penalty.Reason.HasValue)
                {
                    continue;
                }

                if (!penalty.TeamId.HasValue)
                {
                    continue;
                }

                // The title comes from the fixture's league ruleset, looked up by this penalty's
                // reason code.
                var description = _leagueRulesetService.GetLeagueRuleset(context.FixtureId).GameAction.Penalty.GetPenaltyDescription(penalty.Reason.Value).Title;

                var shortCode = context.GetTeamShortCodeForReport(penalty.TeamId.Value);

                switch (penalty.Decision)
                {
                    case PenaltyDecision.Accepted:
                        var playerText = penalty.CommittedByPlayerId.HasValue
                                ? "(" + _utilities.GetPlayerText(context.FixtureId, penalty.CommittedByPlayerId, context.PlayerNameFormat) + ")"
                                : string.Empty;

                        // Each entry is prefixed by a space; without a committing player it ends
                        // with a trailing space.
                        penaltiesMessage += $"{" "}{shortCode} {description} {playerText}";
                        break;

                    case PenaltyDecision.Declined:
                        penaltiesMessage += $"{" "}{shortCode} {description} {"declined"}";
                        break;

                    case PenaltyDecision.Offsetting:
                        penaltiesMessage += $"{" "}{shortCode} {description} {"offsetting"}";
                        break;
                }
            }

            return new PlayMessage(penaltiesMessage, false, " ");
        }
    }
}
