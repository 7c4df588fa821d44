/*
 * Decides which team, if any, a sanction awards a point to. A sanction scores only when it is
 * confirmed and one of four ruleset-gated cases applies. The point goes to the team opposite the
 * sanctioned team.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Extensions
{
    public static class SanctionExtensions
    {
        public static Point? GetPoint(this Sanction sanction, IVolleyballRepository repository)
        {
            return repository.GetPointCreatedByActionId(sanction.FixtureId, sanction.Id);
        }

        public static TeamId? GetScoringTeamIdOrDefault(this Sanction sanction)
        {
            // The && operators bind tighter than ||. The sanction scores nothing if it is
            // unconfirmed, or if none of the four checks holds. For example, a confirmed team
            // delay warning passes no check and returns null.
            if (!sanction.IsConfirmed || !IsTeamDelayPenalty(sanction.SanctionContainer) && !IsPlayerPenalty(sanction.SanctionContainer) && !IsExpulsion(sanction.SanctionContainer) && !IsDisqualification(sanction.SanctionContainer))
            {
                return default(TeamId?);
            }

            // The scoring team is always derived by flipping the sanctioned team, never read from
            // the sanction itself.
            return sanction.SanctionContainer.SanctionedTeamId.GetOppositeTeam();
        }

        private static bool IsTeamDelayPenalty(SanctionContainer sanctionContainer)
        {
            // A delay penalty needs all three of outcome, target and type to match. A warning or a
            // player delay falls through to false.
            if (sanctionContainer.SanctionOutcome == SanctionOutcome.Penalty &&
                sanctionContainer.SanctionFor == SanctionFor.Team &&
                sanctionContainer.SanctionType == SanctionType.Delay)
            {
                // Even a matching penalty scores only when the ruleset flag is set.
                return Ruleset.Sanction.IsDelaySanctionAssignPointToTheOpponentTeam;
            }
            return false;
        }

        private static bool IsPlayerPenalty(SanctionContainer sanctionContainer)
        {
            // Any player penalty matches here whatever its SanctionType, delay included.
            if (sanctionContainer.SanctionOutcome == SanctionOutcome.Penalty && sanctionContainer.SanctionFor == SanctionFor.Player)
            {
                return Ruleset.Sanction.IsPlayerPenaltiesAssignPointToTheOpponentTeam;
            }
            return false;
        }

        private static bool IsExpulsion(SanctionContainer sanctionContainer)
        {
            // Expulsion and disqualification check only the outcome and the flag, not SanctionFor.
            return sanctionContainer.SanctionOutcome == SanctionOutcome.Expulsion && Ruleset.Sanction.IsPlayerExpulsionSanctionAssignPointToTheOpponentTeam;
        }

        private static bool IsDisqualification(SanctionContainer sanctionContainer)
        {
            return sanctionContainer.SanctionOutcome == SanctionOutcome.Disqualification && Ruleset.Sanction.IsDisqualificationSanctionAssignPointToTheOpponentTeam;
        }
    }
}
