/*
 * Stops one player from taking part in more than one substitution within the same action. Checks
 * for a single player take an optional item id, which is left out of the search, so a player may
 * stay in the item being changed. Checks for a whole list also require each item to bring in a
 * player different from the one going out.
 */
using System.Linq;

using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;

using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.ErrorCodes;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.ErrorCodes.Game;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using static QuadeTra.LiveStats.Core.Guard;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Validations;

public static class SubstitutionValidator
{
    public static void ValidateSubstitutingPlayer(
        IEnumerable<SubstitutionItem> substitutions,
        Guid? substitutionItemId,
        long playerId)
    {
        // With an item id, the player may appear in that item but in no other; without one, the
        // player must not appear in any item yet.
        if (substitutionItemId != null)
        {
            ValidatePlayerNotInOtherSubstitutions(substitutions, substitutionItemId.Value, playerId);
            return;
        }

        ValidatePlayerNotSubstitutedYet(substitutions, playerId);
    }

    public static void ValidateSubstitutionItems(List<SubstitutionItem> substitutions)
    {
        ArgumentNotEmpty(substitutions, nameof(substitutions));

        foreach (var substitution in substitutions)
        {
            // An item without an incoming player, or one bringing in the same player it takes out,
            // fails before the overlap checks.
            if (substitution.PlayerInId == null || substitution.PlayerInId == substitution.PlayerOutId)
            {
                throw Shared.ErrorCodes.Exception(InvalidSubstitutionPlayerIds, "Substitution contains invalid player ID values.");
            }

            // Both sides of each item are searched in every other item: items (out 5, in 9) and
            // (out 9, in 12) fail because player 9 appears in both.
            ValidatePlayerNotInOtherSubstitutions(substitutions, substitution.Id, substitution.PlayerOutId);
            ValidatePlayerNotInOtherSubstitutions(substitutions, substitution.Id, substitution.PlayerInId.Value);
        }
    }

    private static void ValidatePlayerNotSubstitutedYet(
        IEnumerable<SubstitutionItem> substitutions,
        long playerId)
    {
        var anyAssignedPlayers =
            substitutions.Any(x => x.PlayerOutId == playerId || x.PlayerInId == playerId);

        if (anyAssignedPlayers)
        {
            throw Shared.ErrorCodes.Exception(PlayerAlreadySubstituted, "Player is a part of multiple substitutions in the same action.");
        }
    }

    private static void ValidatePlayerNotInOtherSubstitutions(
        IEnumerable<SubstitutionItem> substitutions,
        Guid substitutionItemId,
        long playerId)
    {
        var anyAssignedPlayers =
            substitutions.Any(x => x.Id != substitutionItemId && (x.PlayerOutId == playerId || x.PlayerInId == playerId));

        if (anyAssignedPlayers)
        {
            throw Shared.ErrorCodes.Exception(PlayerAlreadySubstituted, "Player is a part of multiple substitutions in the same action.");
        }
    }
}
