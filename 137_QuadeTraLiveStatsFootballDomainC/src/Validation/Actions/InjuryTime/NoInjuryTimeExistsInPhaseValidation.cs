using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using InjuryTimeAction = QuadeTra.LiveStats.Football.Domain.Clocks.InjuryTimeAction;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.InjuryTime
{
    /// <summary>
    /// Validator for <see cref="InsertInjuryTimeCommand"/> that ensures there isn't any injury time in the same phase.
    /// </summary>
    public sealed class NoInjuryTimeExistsInPhaseValidation : ICommandValidation<InsertInjuryTimeCommand>
    {
        /// <summary>
        /// Validate <see cref="InsertInjuryTimeCommand"/> command.
        /// </summary>
        /// <param name="command">command to be validated.</param>
        /// <param name="fixture">fixture to be validated.</param>
        public void Validate(InsertInjuryTimeCommand command, Fixture fixture)
        {
            // Both period type and number must match, so first half number 1 and extra time number
            // 1 are different phases.
            var injuryTimeAction = fixture.ActionLog.OfType<InjuryTimeAction>()
                .FirstOrDefault(item => item.GameTime.Period.Id.Type == command.GameAction.Phase.Type
                                        && item.GameTime.Period.Id.Number == command.GameAction.Phase.Number);

            // Only one injury time action is allowed per phase; a second insert into the same
            // phase is rejected.
            if (injuryTimeAction != null)
            {
                throw ErrorCodes.Game.DuplicateInjuryTimeInPhase.Exception(Properties.Resources.Fixture_AddInjuryTime_Injury_time_is_already_added_to_the_current_phase);
            }
        }
    }
}
