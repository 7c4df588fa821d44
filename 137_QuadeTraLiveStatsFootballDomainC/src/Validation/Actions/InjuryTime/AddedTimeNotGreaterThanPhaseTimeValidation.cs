using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.InjuryTime
{
    /// <summary>
    /// Validator for <see cref="InsertInjuryTimeCommand"/> that ensures the added time is not greater than the phase time.
    /// </summary>
    public sealed class AddedTimeNotGreaterThanPhaseTimeValidation : ICommandValidation<InsertInjuryTimeCommand>
    {
        /// <summary>
        /// Validate <see cref="InsertInjuryTimeCommand"/> command.
        /// </summary>
        /// <param name="command">command to be validated.</param>
        /// <param name="fixture">fixture to be validated.</param>
        public void Validate(InsertInjuryTimeCommand command, Fixture fixture)
        {
            // First throws if the rules define no period with this phase's number and type, so the
            // phase must be among the available periods.
            var phaseLength = fixture.Rules.AvailablePeriods.First(x =>
                x.Id.Number == command.GameAction.Phase.Number && x.Id.Type == command.GameAction.Phase.Type)
                .Length;

            // Added time equal to the phase length is allowed; for a phase of length 45, 45 passes
            // and 46 is rejected.
            if (phaseLength < command.GameAction.InjuryTime)
            {
                throw ErrorCodes.Game.AddedTimeLargerThanPhaseTime.Exception(Resources.GameState_InjuryTime_AddedTimeLargerThanPhaseTime);
            }
        }
    }
}
