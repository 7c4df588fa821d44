/*
 * Builds the next court state from the previous one and a single logged game action, so replaying
 * a log one action at a time tracks who is on court, who serves and which side each team occupies.
 * Recalculate copies the previous state, then hands that copy to one setup method per action type.
 * Lineups fill the position-to-player maps. Coin tosses and court switches set the serving team
 * and the sides. Substitutions, injuries and sanctions swap players in place. A point won by the
 * receiving team causes a side-out, which either rotates all players or only advances the serving
 * position, depending on the ruleset.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Utils;

public static class CourtStateCalculator
{
    public static CourtState Recalculate(
        CourtState previousCourtState,
        IGameAction gameAction,
        SharedActionValue sharedActionValue)
    {
        // Every branch below writes only to newCourtState; action types not listed fall through
        // and return it as copied.
        var newCourtState = previousCourtState.Copy();

        switch (gameAction)
        {
            case RallyAction rally:
                // Skip it if the rally is disabled or if it has no point.
                if (rally.IsDisabled)
                    break;
                // A null point passes null, which the score step treats as no change.
                SetupCourtStateByScoreAction(newCourtState, rally.Point?.AwardedTo);
                break;

            case LineupAction lineup:
                // A lineup counts only once its workflow is finished; an unfinished one leaves the
                // state as copied.
                if (!lineup.IsWorkflowFinished)
                    break;
                SetupCourtStateByLineupAction(newCourtState, lineup);
                break;

            case CoinTossAction coinToss:
                SetupCourtStateByCoinTossAction(newCourtState, coinToss);
                break;

            case SubstitutionAction substitution:
                if (!substitution.IsWorkflowFinished)
                    break;
                SetupCourtStateByActionWithSubstitution(newCourtState, substitution.Substitutions);
                break;

            case SanctionAction sanction:
                if (!sanction.IsWorkflowFinished)
                    break;
                SetupCourtStateBySanctionAction(newCourtState, sanction);
                // The player swap runs before the point, so a penalty point that causes a side-out
                // rotates a team that already has the replacement in place.
                SetupCourtStateByScoreAction(newCourtState, sanction.Point?.AwardedTo);
                break;

            case MedicalTimeoutAction medicalTimeout:
                if (!medicalTimeout.IsWorkflowFinished)
                    break;
                // Injuries are SubstitutionItem entries, so they follow exactly the same rules as
                // substitutions.
                SetupCourtStateByActionWithSubstitution(newCourtState, medicalTimeout.Injuries);
                break;

            case CourtSwitchAction courtSwitch:
                newCourtState.TeamOnLeft = courtSwitch.TeamOnLeft;
                break;
        }

        return newCourtState;
    }
    
    private static void SetupCourtStateByLineupAction(CourtState courtState, LineupAction lineupAction)
    {
        // First throws if no lineup entry is marked serving, and ToDictionary throws on two
        // entries with the same position, so each team's finished lineup needs one server and
        // unique positions.
        courtState.TeamOneServingPosition = lineupAction.TeamOneLineup.First(x => x.IsServing).Position;
        courtState.TeamTwoServingPosition = lineupAction.TeamTwoLineup.First(x => x.IsServing).Position;
        courtState.TeamOnePlayers = lineupAction.TeamOneLineup.ToDictionary(k => k.Position, v => v.PlayerId);
        courtState.TeamTwoPlayers = lineupAction.TeamTwoLineup.ToDictionary(k => k.Position, v => v.PlayerId);
    }

    private static void SetupCourtStateByCoinTossAction(CourtState courtState, CoinTossAction coinToss)
    {
        courtState.ServingTeamId = coinToss.ServingTeamId;
        // The ??= keeps the first team ever recorded as server, while ServingTeamId follows each
        // later toss.
        courtState.FirstServingTeamId ??= coinToss.ServingTeamId;

        // The serving team is taken even from an unfinished toss, but sides are assigned only once
        // it is finished.
        if (!coinToss.IsWorkflowFinished)
            return;

        // Team one goes left if it picked LeftSide or team two picked RightSide; in every other
        // case, including no side choice at all, team two goes left.
        if (coinToss.TeamOneChoice == CoinTossOption.LeftSide
            || coinToss.TeamTwoChoice == CoinTossOption.RightSide)
        {
            courtState.TeamOnLeft = TeamId.TeamOne;
            return;
        }

        courtState.TeamOnLeft = TeamId.TeamTwo;
    }

    private static void SetupCourtStateByActionWithSubstitution(CourtState courtState,
        IEnumerable<SubstitutionItem> substitutions)
    {
        foreach (var substitution in substitutions)
        {
            var teamPositions = substitution.TeamId == TeamId.TeamOne
                ? courtState.TeamOnePlayers
                : courtState.TeamTwoPlayers;

            // An item whose outgoing player is not on court is skipped.
            if (!teamPositions.ContainsValue(substitution.PlayerOutId))
                continue;

            var playerPosition = teamPositions.First(x => x.Value == substitution.PlayerOutId).Key;
            // With no incoming player the position is removed and the method returns at once,
            // without looking at later items.
            if (!substitution.PlayerInId.HasValue)
            {
                teamPositions.Remove(playerPosition);
                return;
            }

            // An incoming player who is already on court would then appear twice, so such an item
            // is skipped.
            if (teamPositions.ContainsValue(substitution.PlayerInId.Value))
                continue;

            // The incoming player takes over the outgoing player's position number.
            teamPositions[playerPosition] = substitution.PlayerInId.Value;
        }
    }

    private static void SetupCourtStateBySanctionAction(CourtState courtState, SanctionAction action)
    {
        // A sanction swaps players only when it names both players and the court is full.
        if (!action.SanctionedPlayerId.HasValue || !action.SubstitutedInPlayerId.HasValue ||
            !courtState.IsFull())
            return;

        var teamPositions = action.SanctionedTeamId == TeamId.TeamOne
            ? courtState.TeamOnePlayers
            : courtState.TeamTwoPlayers;

        // Nothing changes unless the sanctioned player is on court and the replacement is not.
        if (!teamPositions.ContainsValue(action.SanctionedPlayerId.Value) ||
            teamPositions.ContainsValue(action.SubstitutedInPlayerId.Value))
            return;

        var position = teamPositions.First(x => x.Value == action.SanctionedPlayerId.Value).Key;
        teamPositions[position] = action.SubstitutedInPlayerId.Value;
    }

    private static void SetupCourtStateByScoreAction(CourtState courtState, TeamId? scoringTeamId)
    {
        // There is no side-out when there is no point, when the serving team scores again, or when
        // the court is not full.
        if (scoringTeamId == null || scoringTeamId == courtState.ServingTeamId || !courtState.IsFull())
        {
            return;
        }

        courtState.PossessionCount++;
        courtState.ServingTeamId = scoringTeamId;

        // With rotation disabled, the first side-out only hands over service, and serving
        // positions start advancing from the second possession change.
        if (courtState.PossessionCount == 1 && !Ruleset.IsPlayerRotationEnabled)
            return;

        RotatePlayers(courtState, scoringTeamId.Value);
    }

    private static void RotatePlayers(CourtState courtState, TeamId scoringTeamId)
    {
        if (Ruleset.IsPlayerRotationEnabled)
        {
            RotatePlayerPositions(courtState, scoringTeamId);
            return;
        }

        RotateServingPosition(courtState, scoringTeamId);
    }

    private static void RotatePlayerPositions(CourtState courtState, TeamId scoringTeamId)
    {
        var teamPositions = scoringTeamId == TeamId.TeamOne ? courtState.TeamOnePlayers : courtState.TeamTwoPlayers;
        // Each position takes the player from the next position, and the player from position 1
        // moves to the last one. With 6 players, the player at 2 goes to 1 and the player at 1
        // goes to 6. This relies on keys 1 to Count all existing, with Count equal to
        // PlayersOnCourt.
        var lastIndexPlayer = teamPositions[1];

        for (var i = 1; i < teamPositions.Count; i++)
        {
            teamPositions[i] = teamPositions[i + 1];
        }

        teamPositions[Ruleset.Player.PlayersOnCourt] = lastIndexPlayer;
    }

    private static void RotateServingPosition(CourtState courtState, TeamId scoringTeamId)
    {
        // ServingTeamId was already set to the scoring team before this call, so this reads the
        // scoring team's own serving position.
        var nextPosition = CalculateNextServingPosition(courtState.ServingTeamId == TeamId.TeamOne
            ? courtState.TeamOneServingPosition
            : courtState.TeamTwoServingPosition);
        if (scoringTeamId == TeamId.TeamOne)
        {
            courtState.TeamOneServingPosition = nextPosition;
            return;
        }

        courtState.TeamTwoServingPosition = nextPosition;
    }

    internal static int CalculateNextServingPosition(int oldServingPosition)
    {
        var maxPosition = Ruleset.Player.PlayersOnCourt;
        // The result wraps within 1 to max. With 6 players, 5 becomes 6, because 6 % 6 is 0, which
        // is mapped to 6, and 6 becomes 1.
        var nextPosition = (oldServingPosition + 1) % maxPosition;
        return nextPosition == 0 ? maxPosition : nextPosition;
    }
}
