/*
 * Validates inserting a kick-off after a scoring action: the time must be valid, it must not fall
 * into a period break, and the scoring action link must hold.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Extensions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.KickOffs
{
    /// <summary>
    /// Validation for <see cref="InsertKickOffAfterScoringCommand"/>.
    /// </summary>
    internal class InsertKickOffAfterScoringCommandValidation : FootballCommandValidation<InsertKickOffAfterScoringCommand>
    {
        public InsertKickOffAfterScoringCommandValidation()
        {
            AddValidation(new InsertActionTimeValidation<KickOffAfterScoringAction>());
            AddValidation(new InsertIntoPeriodBreakValidation<KickOffAfterScoringAction>());
            AddValidation(ValidateScoringActionLink);
        }

        private static void ValidateScoringActionLink(InsertKickOffAfterScoringCommand command, Fixture fixture)
        {
            // Null is passed where the edit variant gives the existing kick-off's id, as no
            // existing kick-off is being edited.
            CausedAndEffectLinkValidations.ValidateKickOffLink(fixture, command.GameAction.ScoringActionId, null);
        }
    }
}
