/*
 * Inserted player recovery commands get only the shared insert-time check for
 * PlayerRecoveryAction, which is registered in the constructor.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Recoveries
{
    internal class InsertPlayerRecoveryCommandValidation : FootballCommandValidation<InsertPlayerRecoveryCommand>
    {
        public InsertPlayerRecoveryCommandValidation()
        {
            AddValidation(new InsertActionTimeValidation<PlayerRecoveryAction>());
        }
    }
}
