/*
 * Validates editing a kick-off that follows a scoring action by checking the link between the
 * scoring action and this kick-off.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Extensions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.KickOffs
{
    /// <summary>
    /// Validation for <see cref="EditKickOffAfterScoringCommand"/>.
    /// </summary>
    internal class EditKickOffAfterScoringCommandValidation : FootballCommandValidation<EditKickOffAfterScoringCommand>
    {
        public EditKickOffAfterScoringCommandValidation()
        {
            AddValidation(ValidateScoringAction);
        }

        private static void ValidateScoringAction(EditKickOffAfterScoringCommand command, Fixture fixture)
        {
            // Passes the edited kick-off's own action id, which the insert variant leaves null, so
            // the link check can tell which kick-off is being validated.
            CausedAndEffectLinkValidations.ValidateKickOffLink(fixture, command.GameAction.ScoringActionId, command.GameActionId);
        }
    }
}
